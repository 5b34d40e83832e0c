/*
 * An IMGUI tool that mirrors folder A into folder B. The button saves both roots to PlayerPrefs
 * and normalizes them. It then sorts A's files by whether B has them, and lists B's files that A
 * lacks. B's copy is overwritten when the line counts differ too much or an assetBundleName line
 * differs. Files missing from B are copied in, and B's extra files are deleted. Paths map between
 * the folders by replacing the root string.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;

public class z_Compare : MonoBehaviour
{
    string saveKeyA = "SaveKeyAwerwerww554";
    string saveKeyB = "SaveKeyBwerwerww554";

    public struct ComparStruct
    {
        public string APath;
        public string BPath;
    }

    List<ComparStruct> A_have_B_have = new List<ComparStruct>();
    List<ComparStruct> A_have_B_no = new List<ComparStruct>();
    List<ComparStruct> A_no_B_have = new List<ComparStruct>();

    // Use this for initialization
    void Start()
    {
        // Restores the roots saved by the last button press, if any.
        onUI_Path_a = PlayerPrefs.GetString(saveKeyA, onUI_Path_a);
        onUI_Path_b = PlayerPrefs.GetString(saveKeyB, onUI_Path_b);
    }

    string onUI_Path_a = string.Empty;
    string onUI_Path_b = string.Empty;

    void OnGUI()
    {
        onUI_Path_a = GUILayout.TextField(onUI_Path_a);
        onUI_Path_b = GUILayout.TextField(onUI_Path_b);

        if (GUILayout.Button("AAAAAA"))
        {
            PlayerPrefs.SetString(saveKeyA, onUI_Path_a);
            PlayerPrefs.SetString(saveKeyB, onUI_Path_b);
            A_have_B_have = new List<ComparStruct>();
            A_have_B_no = new List<ComparStruct>();
            A_no_B_have = new List<ComparStruct>();

            // These steps come after saving, so PlayerPrefs keeps the text as typed.
            onUI_Path_a = onUI_Path_a.Trim();
            onUI_Path_b = onUI_Path_b.Trim();

            onUI_Path_a = Path_To_Format(onUI_Path_a);
            onUI_Path_b = Path_To_Format(onUI_Path_b);
            // A have == B have
            string[] aAllFileList = Utility.PathAndFile.GetAllFilesFullPathList_ToAssetPath(onUI_Path_a);
            foreach (string s in aAllFileList)
            {
                // Swaps the A root for the B root, e.g. roots a/x and b/y turn a/x/f.txt into
                // b/y/f.txt.
                string bLoc = APath_To_BPath(s);
                if (File.Exists(bLoc))
                {
                    A_have_B_have.Add(new ComparStruct()
                    {
                        APath = s.ToLower(),
                        BPath = bLoc.ToLower()
                    });
                }
                else
                {
                    A_have_B_no.Add(new ComparStruct()
                    {
                        APath = s.ToLower(),
                        BPath = bLoc.ToLower()
                    });
                }
            }

            // A no  B have
            string[] bAllFileList = Utility.PathAndFile.GetAllFilesFullPathList_ToAssetPath(onUI_Path_b);
            foreach (string s in bAllFileList)
            {
                string aLoc = BPath_To_APath(s);
                if (!File.Exists(aLoc))
                {
                    A_no_B_have.Add(new ComparStruct()
                    {
                        APath = aLoc.ToLower(),
                        BPath = s.ToLower()
                    });
                }
            }
            // A have == B have

            foreach (ComparStruct c in A_have_B_have)
            {
                string[] aContent = File.ReadAllLines(c.APath);
                string[] bContent = File.ReadAllLines(c.BPath);
                // Overwrites B unless it has the same line count as A or exactly one more.
                // Example: 10 lines against 12 copies; 10 against 11 goes on to the line check.
                if (aContent.Length + 1 != bContent.Length && aContent.Length != bContent.Length)
                {
                    File.Copy(c.APath, c.BPath, true);
                    continue;
                }
                //assetBundleName: cityfestival_1600x1000_3
                //mainObjectFileID: -1

                int indexPlus = 0;
                for (int i = 0; i < aContent.Length; i++)
                {
                    int j = i + indexPlus;

                    if (aContent.Length != bContent.Length && bContent[j].Trim().ToLower() == "mainobjectfileid: -1")
                    {
                        indexPlus = 1;
                        j = i + indexPlus;
                    }

                    if (aContent[i] != bContent[j])
                    {
                        string[] aString = aContent[i].Split(':');
                        string[] bString = bContent[j].Split(':');
                        // Differences on other lines are ignored; only an assetBundleName line
                        // that differs in both files triggers the overwrite.
                        if (aString[0].Trim().ToLower() != "assetbundlename" || bString[0].Trim().ToLower() != "assetbundlename")
                            continue;
                        File.Copy(c.APath, c.BPath, true);
                    }
                }
            }

            foreach (ComparStruct c in A_have_B_no)
            {
                // A 有 B 沒有
                if (!Directory.Exists(Path.GetDirectoryName(c.BPath)))
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(c.BPath));
                }
                File.Copy(c.APath, c.BPath);
            }
            foreach (ComparStruct c in A_no_B_have)
            {
                // A 沒有 B 有
                File.Delete(c.BPath);
            }



        }
    }

    string APath_To_BPath(string _st)
    {
        // A plain, case-sensitive Replace that swaps every occurrence of the root.
        return _st.Replace(onUI_Path_a, onUI_Path_b);
    }

    string BPath_To_APath(string _st)
    {
        return _st.Replace(onUI_Path_b, onUI_Path_a);
    }

    private string Path_To_Format(string ipath)
    {
        // Lowercases and switches to forward slashes, e.g. C:\Data\A becomes c:/data/a.
        return ipath.ToLower().Replace("\\", "/");
    }
}
