/*
 * Writes downloaded content to disk and deletes it again. The WWW and helper overloads choose by
 * extension: .txt goes to the string writer, and anything else goes to the byte writer. The byte
 * writer either saves one file or, for .tar, unpacks the archive into the destination's folder.
 * Both writers first create the missing parent folder through CheckFolder. DeleteFile and
 * CheckFolderIsNull call each other so that folders left empty are removed upward, stopping at the
 * local root from TordaRixUpdatesConfig.
 */
using System;
using System.IO;
using tar_cs;
using UnityEngine;

public class SoftUpdatesWriter
{
    public void WriteToFile(string iDestPath, WWW iWWW)
    {
        // ToLower makes this match case-insensitive, so "A.TXT" is written as text. Any other
        // extension, or none, goes to the byte writer.
        switch (Path.GetExtension(iDestPath).ToLower())
        {
            case ".txt":
                {
                    this.WriteToFile(iDestPath, iWWW.text);
                    break;
                }
            default:
                {
                    this.WriteToFile(iDestPath, iWWW.bytes);
                    break;
                }
        }
    }

    public void WriteToFile(string iDestPath, TeldatiaHttpHelper iHttpHelper)
    {
        switch (Path.GetExtension(iDestPath).ToLower())
        {
            case ".txt":
                {
                    this.WriteToFile(iDestPath, iHttpHelper.text);
                    break;
                }
            default:
                {
                    this.WriteToFile(iDestPath, iHttpHelper.bytes);
                    break;
                }
        }
    }


    public void WriteToFile(string iDestPath, string iText)
    {
        this.CheckFolder(iDestPath);

        StreamWriter iStreamWriter = new StreamWriter(iDestPath);

        try
        {
            iStreamWriter.Write(iText);
        }
        catch
            (Exception e)
        {
            throw e;
        }

        iStreamWriter.Close();
    }

    public void WriteToFile(string iDestPath, params byte[] iBytes)
    {
        oldDebug.LogWarning(iDestPath);
        this.CheckFolder(iDestPath);

        // Unlike the dispatch above, this check is case-sensitive, so "x.TAR" is written as a
        // plain file. Only the archive's entries are written; the .tar itself is not saved.
        if (Path.GetExtension(iDestPath).Equals(".tar"))
        {
            // "root/pkg/a.tar" extracts into "root/pkg"; a path without '/' makes Substring throw.
            string iDestPathDir = iDestPath.Substring(0, iDestPath.LastIndexOf('/'));

            Stream iStream = new MemoryStream(iBytes);
            TarReader tarReader = new TarReader(iStream);
            this.ExtractTar(tarReader, iDestPathDir);
        }
        else
        {
            FileStream iFileStream = new FileStream(iDestPath, FileMode.Create);
            BinaryWriter iBinaryWriter = new BinaryWriter(iFileStream);

            try
            {
                iBinaryWriter.Write(iBytes);
            }
            catch
                (Exception e)
            {
                throw e;
            }

            iFileStream.Close();
            iBinaryWriter.Close();
        }
    }

    private void ExtractTar(TarReader iTarReader, string iDestDir)
    {
        string iBaseDir = Path.GetFullPath(iDestDir);
        // Ending the prefix with a separator keeps a sibling such as "/data/rootX/f" from passing
        // a check against "/data/root".
        string iBasePrefix = iBaseDir.EndsWith(Path.DirectorySeparatorChar.ToString())
            ? iBaseDir
            : iBaseDir + Path.DirectorySeparatorChar;

        while (iTarReader.MoveNext(false))
        {
            string iEntryName = iTarReader.FileInfo.FileName;
            if (string.IsNullOrEmpty(iEntryName))
                continue;

            string iEntryPath = Path.GetFullPath(Path.Combine(iBaseDir, iEntryName));
            // GetFullPath resolves "..", so an entry like "../x" lands outside the base and stops
            // extraction with an IOException. Entries written before it stay on disk. An entry
            // that resolves to the base itself is allowed.
            if (!iEntryPath.StartsWith(iBasePrefix, StringComparison.Ordinal) &&
                !iEntryPath.Equals(iBaseDir, StringComparison.Ordinal))
            {
                throw new IOException("Archive entry is outside the destination folder. (Entry: " + iEntryName + ")");
            }

            char iLastChar = iEntryName[iEntryName.Length - 1];
            // Empty names were skipped above, so reading the last char is safe. A trailing slash
            // or backslash, or the header's directory type, marks a folder entry.
            if (iLastChar == '/' || iLastChar == '\\' || iTarReader.FileInfo.EntryType == EntryType.Directory)
            {
                Directory.CreateDirectory(iEntryPath);
                continue;
            }

            string iEntryDir = Path.GetDirectoryName(iEntryPath);
            if (!string.IsNullOrEmpty(iEntryDir))
            {
                Directory.CreateDirectory(iEntryDir);
            }

            using (FileStream iFileStream = File.Create(iEntryPath))
            {
                iTarReader.Read(iFileStream);
            }
        }
    }

    /// <summary>
    /// Directory.Delete is not recursive, so a folder must already be empty. After either delete,
    /// CheckFolderIsNull removes the parents left empty.
    /// </summary>
    public void DeleteFile(string iDestPath)
    {
        try
        {
            if (File.Exists(iDestPath)) // 刪除檔案
            {
                File.Delete(iDestPath);
                this.CheckFolderIsNull(iDestPath);
            }
            else if (Directory.Exists(iDestPath)) // 刪除資料夾
            {
                Directory.Delete(iDestPath);
                this.CheckFolderIsNull(iDestPath);
            }
            else
            {
                oldDebug.LogWarning("Invalid path or no read permission. (Path: " + iDestPath + ")");
            }
        }
        catch (Exception e)
        {
            throw e;
        }
    }

    private void CheckFolder(string iDestPath)
    {
        // Only '/' splits the path: "a/b/c.txt" creates "a/b" with every missing level, while
        // "c.txt" creates nothing.
        string[] nFolders = iDestPath.Split(new char[] { '/' });
        if (nFolders.Length == 1)
            // 代表不需要檢查資料夾創建
            return;

        // 移除檔案名稱,只要確認資料夾是否存在
        iDestPath = iDestPath.Remove(iDestPath.LastIndexOf('/'));

        if (!Directory.Exists(iDestPath))
        {
            Debug.LogWarning("iDestPath : " + iDestPath);
            Directory.CreateDirectory(iDestPath);
        }
    }

    private void CheckFolderIsNull(string iDestPath)
    {
        string[] nFolders = iDestPath.Split(new char[] { '/' });
        // Split returns at least one element, so the last segment is always cut: "root/a/b.txt"
        // checks "root/a".
        if (nFolders.Length > 0)
        {
            // 移除檔案名稱,只要確認資料夾是否存在
            iDestPath = iDestPath.Remove(iDestPath.LastIndexOf('/'));
        }

        // When the folder plus '/' equals MergeLocalFilePath of an empty string, the walk stops
        // and that folder is kept.
        if (TordaRixUpdatesConfig.MergeLocalFilePath(string.Empty).Equals(iDestPath + "/"))
        {
            return;
        }

        string[] directs = Directory.GetDirectories(iDestPath);

        string[] files = Directory.GetFiles(iDestPath);

        if (directs.Length == 0 && files.Length == 0)
        {
            // This re-enters DeleteFile, which checks the next parent. The walk climbs until a
            // folder still has content or the stop folder is reached.
            this.DeleteFile(iDestPath);
        }
    }
} // class SoftUpdatesWriter
