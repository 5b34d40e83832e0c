/*
 * Mirrors log, warning and error messages to the Unity console and to per-level text files under
 * the persistent data path. Each call adds a timestamped message to a shared in-memory queue. The
 * LogFileProc coroutine, started by SetPrivilege, takes the queue once a second and appends each
 * level's lines to its file. Output needs privilege above zero, which the static constructor sets.
 * Errors also go to a server sender found by reflection, and ToString renders an object's fields
 * for packet logging.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Net;

public sealed class oldDebug
{
    private sealed class Message
    {
        public Level level;

        public string text;
    }

    public enum Level
    {
        None = -1,
        Log,
        Warning,
        Error
    }

    /// <summary>
    /// Indexed by the Level value: Log 0, Warning 1, Error 2; None has no file.
    /// </summary>
    private static readonly string[] FileNames = new string[]
    {
        "log.txt",
        "warning.txt",
        "error.txt"
    };

    private static int privilege = 0;

    private static string _persistentDataPath = null;

    /// <summary>
    /// Filled by Println and drained by LogFileProc; messages wait here until the next flush.
    /// </summary>
    private static List<Message> queue = new List<Message>();

    static oldDebug()
    {
        // Privilege starts at 1, and the log and warning files are emptied. The error file keeps
        // its earlier contents.
        oldDebug.privilege = 1;
        oldDebug.Clear(oldDebug.Level.Log);
        oldDebug.Clear(oldDebug.Level.Warning);
    }

    public static void SetPrivilege(int value)
    {
        oldDebug.privilege = 1;
        if (oldDebug.privilege > 0)
        {
            // Messages reach the files only once this coroutine runs; until then they stay queued.
            TeldatiaThread.Start(oldDebug.LogFileProc());
        }
    }

    private static void Println(object text, oldDebug.Level level)
    {
        oldDebug.queue.Add(new oldDebug.Message
        {
            level = level,
            text = string.Format("[{0}]{1}", DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss"), text)
        });
    }

    public static void Clear(oldDebug.Level level)
    {
        // FileMode.Create truncates the file to zero length, or creates it.
        using (File.Open(oldDebug.GetPath(level), FileMode.Create))
        {
        }
    }

    public static string GetPath(oldDebug.Level level)
    {
        if (string.IsNullOrEmpty(oldDebug._persistentDataPath))
        {
            oldDebug._persistentDataPath = Application.persistentDataPath;
        }
        if (level == oldDebug.Level.None)
        {
            return oldDebug._persistentDataPath;
        }
        string result = string.Format("{0}/{1}", oldDebug._persistentDataPath, oldDebug.FileNames[(int)level]);
        return result;
    }

    private static IEnumerator LogFileProc()
    {
        while (true)
        {
            // Copying and then clearing means messages queued during the write go into the next
            // round.
            List<oldDebug.Message> queue = oldDebug.queue.ToList<oldDebug.Message>();
            oldDebug.queue.Clear();
            // Level.None is visited too, but Println is only given Log, Warning or Error, so None
            // writes nothing.
            Array values = Enum.GetValues(typeof(oldDebug.Level));
            IEnumerator enumerator = values.GetEnumerator();
            try
            {
                while (enumerator.MoveNext())
                {
                    oldDebug.Level level = (oldDebug.Level)enumerator.Current;
                    IEnumerable<string> source = from x in queue
                                                 where x.level == level
                                                 select x.text;
                    if (source.Count<string>() > 0)
                    {
                        using (FileStream fileStream = File.Open(oldDebug.GetPath(level), FileMode.Append))
                        {
                            using (StreamWriter streamWriter = new StreamWriter(fileStream))
                            {
                                foreach (string str in source)
                                {
                                    streamWriter.WriteLine(str);
                                }
                                fileStream.Flush();
                            }
                        }
                    }
                }
            }
            finally
            {
                IDisposable disposable;
                if ((disposable = (enumerator as IDisposable)) != null)
                {
                    disposable.Dispose();
                }
            }
            // Waits one second between flushes.
            yield return new WaitForSeconds(1f);
        }
    }

    public static void Log(object message)
    {
        if (oldDebug.privilege > 0)
        {
            Debug.Log(message);
            oldDebug.Println(message, oldDebug.Level.Log);
        }
    }

    public static void LogToServer(string text)
    {
        Assembly assembly = Assembly.Load("Assembly-CSharp");
        if (assembly == null)
        {
            return;
        }
        // The sender is looked up by name at run time; if the type or its Send method is missing,
        // nothing is sent.
        Type type = assembly.GetType("GameErrorCommand");
        if (type == null)
        {
            return;
        }
        MethodInfo method = type.GetMethod("Send");
        if (method == null)
        {
            return;
        }
        method.Invoke(null, new object[]
        {
            text
        });
    }

    public static void LogError(object message)
    {
        // Sent before the privilege check, so errors go to the server even when local output is
        // off.
        oldDebug.LogToServer(message.ToString());
        if (oldDebug.privilege > 0)
        {
            Debug.LogError(message);
            oldDebug.Println(message, oldDebug.Level.Error);
        }
    }

    public static void LogWarning(object message)
    {
        if (oldDebug.privilege > 0)
        {
            Debug.LogWarning(message);
            oldDebug.Println(message, oldDebug.Level.Warning);
        }
    }

    public static void LogPacket(object packet)
    {
        if (oldDebug.privilege > 0)
        {
            oldDebug.Log(oldDebug.ToString(packet));
        }
    }

    private static void ToJson(Array array, StringBuilder buf)
    {
        // Writes "[1,2,3]" for an int array and "[null]" for a null array. Enums, primitives and
        // strings are appended as they are, and anything else goes through ToString.
        buf.Append("[");
        if (array == null)
        {
            buf.Append("null");
        }
        else
        {
            for (int i = 0; i < array.Length; i++)
            {
                buf.Append((i == 0) ? string.Empty : ",");
                object value = array.GetValue(i);
                if (value.GetType().IsEnum)
                {
                    buf.Append(value);
                }
                else
                {
                    if (value.GetType().IsPrimitive)
                    {
                        buf.Append(value);
                    }
                    else
                    {
                        if (value is string)
                        {
                            buf.Append(value);
                        }
                        else
                        {
                            buf.Append(oldDebug.ToString(value));
                        }
                    }
                }
            }
        }
        buf.Append("]");
    }

    public static IEnumerator NetLogCoroutine(string account, string text)
    {
        // Uses the first address the DNS lookup returns and port 13000. The text is sent as bytes
        // in the default encoding.
        IPAddress iPAddress = Dns.GetHostEntry("netlog.example").AddressList[0];
        string url = string.Format("{0}:{1}", iPAddress.ToString(), 13000);
        WWWForm wWWForm = new WWWForm();
        wWWForm.AddField("account", account);
        wWWForm.AddBinaryData("text", Encoding.Default.GetBytes(text));
        WWW www = new WWW(url, wWWForm);
        yield return www;
        yield break;
    }

    public static string ToString(object obj)
    {
        StringBuilder stringBuilder = new StringBuilder();
        Type type = obj.GetType();
        if (type.IsArray)
        {
            oldDebug.ToJson(obj as Array, stringBuilder);
        }
        else
        {
            stringBuilder.AppendFormat("{0}", type).Append("{");
            if (type == typeof(string))
            {
                stringBuilder.Append(obj);
            }
            else
            {
                // Non-array objects render as "TypeName{field:value,...}", listing public,
                // private, instance and static fields. For example, a class with x=1 and y=null
                // gives "Foo{x:1,y:null}".
                FieldInfo[] fields = type.GetFields(BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public);
                for (int i = 0; i < fields.Length; i++)
                {
                    stringBuilder.Append((i == 0) ? string.Empty : ",").Append(fields[i].Name).Append(":");
                    if (fields[i].FieldType.IsArray)
                    {
                        oldDebug.ToJson(fields[i].GetValue(obj) as Array, stringBuilder);
                    }
                    else
                    {
                        object value = fields[i].GetValue(obj);
                        stringBuilder.Append((value == null) ? "null" : value);
                    }
                }
            }
            stringBuilder.Append("}");
        }
        return stringBuilder.ToString();
    }
}
