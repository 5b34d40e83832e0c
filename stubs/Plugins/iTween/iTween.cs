// Stand-in for the iTween plugin: MoveTo moves a GameObject's position (to a point or along a Catmull-Rom path)
// over the engine's frame clock; PointOnPath interpolates a path; Hash builds the argument table.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType
    {
        linear,
        easeInOutCubic,
    }

    Vector3[] path;
    float time;
    float elapsed;
    EaseType easeType;
    GameObject onCompleteTarget;
    string onComplete;

    /// <summary>Builds the argument table from name, value pairs.</summary>
    public static Hashtable Hash(params object[] args)
    {
        Hashtable table = new Hashtable(args.Length / 2);
        for (int i = 0; i + 1 < args.Length; i += 2)
            table[args[i]] = args[i + 1];
        return table;
    }

    /// <summary>Moves the object's world position to the point over time seconds.</summary>
    public static void MoveTo(GameObject target, Vector3 position, float time)
    {
        MoveTo(target, Hash("position", position, "time", time));
    }

    /// <summary>
    /// Moves the object's world position over "time" seconds (default 1), to "position" or along "path"
    /// (Vector3[], starting from the current position), eased by "easetype" (linear when absent). At the end
    /// "oncomplete" is sent to "oncompletetarget" (default: the moved object).
    /// </summary>
    public static void MoveTo(GameObject target, Hashtable args)
    {
        iTween tween = target.AddComponent<iTween>();
        if (args.Contains("path"))
        {
            Vector3[] points = (Vector3[])args["path"];
            tween.path = new Vector3[points.Length + 1];
            tween.path[0] = target.transform.position;
            Array.Copy(points, 0, tween.path, 1, points.Length);
        }
        else
        {
            tween.path = new Vector3[] { target.transform.position, (Vector3)args["position"] };
        }
        tween.time = args.Contains("time") ? Convert.ToSingle(args["time"]) : 1f;
        tween.easeType = args.Contains("easetype") ? (EaseType)args["easetype"] : EaseType.linear;
        tween.onComplete = args["oncomplete"] as string;
        tween.onCompleteTarget = args.Contains("oncompletetarget") ? (GameObject)args["oncompletetarget"] : target;
    }

    /// <summary>Stops every iTween running on the object.</summary>
    public static void Stop(GameObject target)
    {
        foreach (iTween tween in target.GetComponents<iTween>())
            Destroy(tween);
    }

    /// <summary>The point at percent (0..1) of a Catmull-Rom spline through the points.</summary>
    public static Vector3 PointOnPath(Vector3[] path, float percent)
    {
        if (path.Length == 1)
            return path[0];
        Vector3[] pts = new Vector3[path.Length + 2];
        Array.Copy(path, 0, pts, 1, path.Length);
        pts[0] = pts[1] + (pts[1] - pts[2]);
        pts[pts.Length - 1] = pts[pts.Length - 2] + (pts[pts.Length - 2] - pts[pts.Length - 3]);

        int sections = pts.Length - 3;
        int current = Math.Min((int)Math.Floor(percent * sections), sections - 1);
        if (current < 0) current = 0;
        float u = percent * sections - current;
        Vector3 a = pts[current], b = pts[current + 1], c = pts[current + 2], d = pts[current + 3];
        return 0.5f * ((-a + 3f * b - 3f * c + d) * (u * u * u)
                     + (2f * a - 5f * b + 4f * c - d) * (u * u)
                     + (-a + c) * u
                     + 2f * b);
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        float t = time <= 0f ? 1f : Mathf.Clamp01(elapsed / time);
        float eased = t;
        if (easeType == EaseType.easeInOutCubic)
            eased = t < 0.5f ? 4f * t * t * t : 1f - (float)Math.Pow(-2f * t + 2f, 3) / 2f;
        transform.position = path.Length == 2 ? Vector3.Lerp(path[0], path[1], eased) : PointOnPath(path, eased);
        if (t >= 1f)
        {
            Destroy(this);
            if (!string.IsNullOrEmpty(onComplete) && onCompleteTarget != null)
                onCompleteTarget.SendMessage(onComplete);
        }
    }
}
