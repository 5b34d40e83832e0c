/*
 * Extracts a zip archive into a folder on a worker task, overwriting existing files and reporting
 * percent progress through an optional callback. A shared flag reads false from the call until
 * that task ends, whether it succeeds or fails.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Threading.Tasks;
using UnityEngine;

/// <summary>
/// Extracts downloaded zip files on a worker task. Progress goes to the callback in percent, 100 when
/// every entry is written; ExtractZipIsDone is false while an extraction runs.
/// </summary>
public static class ZipControl
{
    /// <summary>
    /// Volatile because the worker task writes it while other threads read it.
    /// </summary>
    private static volatile bool m_ExtractZipIsDone = true;

    public static bool ExtractZipIsDone
    {
        get { return m_ExtractZipIsDone; }
    }

    /// <param name="iPassword">System.IO.Compression reads no encrypted entries; the callers pass no password.</param>
    public static void ExtractZip(string iZipPath, string iTargetFolder, string iPassword, Action<float> iProgress)
    {
        // Cleared before Task.Run, so a check right after the call already sees false.
        m_ExtractZipIsDone = false;
        Task.Run(() =>
        {
            try
            {
                using (ZipArchive tArchive = ZipFile.OpenRead(iZipPath))
                {
                    int tCount = tArchive.Entries.Count;
                    int tDone = 0;
                    foreach (ZipArchiveEntry tEntry in tArchive.Entries)
                    {
                        string tDest = Path.Combine(iTargetFolder, tEntry.FullName);
                        // An entry with an empty Name is a directory entry, its FullName ending in
                        // a slash.
                        if (tEntry.Name.Length == 0)
                        {
                            Directory.CreateDirectory(tDest);
                        }
                        else
                        {
                            Directory.CreateDirectory(Path.GetDirectoryName(tDest));
                            tEntry.ExtractToFile(tDest, true);
                        }
                        tDone++;
                        // With 4 entries this reports 25, 50, 75 and 100.
                        if (iProgress != null) iProgress(tDone * 100f / tCount);
                    }
                    // An empty archive still reports 100.
                    if (tCount == 0 && iProgress != null) iProgress(100f);
                }
            }
            catch (Exception e)
            {
                Debug.LogError("ExtractZip " + iZipPath + " : " + e.Message);
            }
            finally
            {
                // Runs after errors too, which are only logged.
                m_ExtractZipIsDone = true;
            }
        });
    }

    public static void DeleteZip(string iZipPath)
    {
        if (File.Exists(iZipPath))
        {
            File.Delete(iZipPath);
        }
    }
}
