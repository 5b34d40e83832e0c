// Stand-in for the Animator Timeline plugin's JSON export classes (JSONTake and its parts): plain data that
// JsonFx.Json.JsonReader fills from a take's JSON text, with the conversions to engine values that the callers use.
using UnityEngine;

public class JSONTake
{
    public string takeName;
    public JSONScene sceneSeting;
    public ObjID[] ObjIDs;
    public JSONInit[] inits;
    public JSONAction[] actions;
}

/// <summary>An object the take uses: its id in the take and the asset it is made from.</summary>
public class ObjID
{
    public string ID;
    public string Asset;
}

public class JSONScene
{
    public string SceneName;
    public bool isFog;
    public JSONColor FogColor;
    public float Density;
    public int FogMode;
    public string SkyBoxMat;
}

/// <summary>An initial value set before the actions run.</summary>
public class JSONInit
{
    public string type;
    public string typeExtra;
    public string Identify;
    public string Asset;
    public JSONVector3 position;
    public JSONQuaternion rotation;
    public float[] floats;
    public string[] strings;
    public bool[] bools;
    public int _int;
    public long _long;
    public double _double;
    public JSONVector2 _vect2;
    public JSONColor _color;
    public JSONRect _rect;
}

/// <summary>One timed action of the take; which arrays are used depends on the method.</summary>
public class JSONAction
{
    public string method;
    public string Identify;
    public string Asset;
    public float delay;
    public float time;
    public int StoryBlock;
    public int easeType;
    public float[] customEase = new float[0];
    public JSONVector3[] path;
    public string[] strings;
    public string[] stringsExtra;
    public int[] ints;
    public long[] longs;
    public float[] floats;
    public float[] floatsExtra;
    public double[] doubles;
    public bool[] bools;
    public JSONColor[] colors;
    public JSONVector2[] vect2s;
    public JSONRect[] rects;
    public JSONEventParameter[] eventParams;

    public Vector3[] getVector3Path()
    {
        Vector3[] points = new Vector3[path.Length];
        for (int i = 0; i < path.Length; i++)
            points[i] = path[i].toVector3();
        return points;
    }
}

public class JSONColor
{
    public float r;
    public float g;
    public float b;
    public float a;

    public JSONColor()
    {
    }

    public JSONColor(Color color)
    {
        setValue(color);
    }

    public void setValue(Color color)
    {
        r = color.r;
        g = color.g;
        b = color.b;
        a = color.a;
    }

    public Color toColor()
    {
        return new Color(r, g, b, a);
    }
}

public class JSONVector2
{
    public float x;
    public float y;

    public void setValue(Vector2 v)
    {
        x = v.x;
        y = v.y;
    }

    public Vector2 toVector2()
    {
        return new Vector2(x, y);
    }
}

public class JSONVector3
{
    public float x;
    public float y;
    public float z;

    public void setValue(Vector3 v)
    {
        x = v.x;
        y = v.y;
        z = v.z;
    }

    public Vector3 toVector3()
    {
        return new Vector3(x, y, z);
    }
}

public class JSONQuaternion
{
    public float x;
    public float y;
    public float z;
    public float w;

    public Quaternion toQuaternion()
    {
        return new Quaternion(x, y, z, w);
    }
}

public class JSONRect
{
    public float x;
    public float y;
    public float width;
    public float height;

    public Rect toRect()
    {
        return new Rect(x, y, width, height);
    }
}

/// <summary>One argument of an invoked method or sent message; valueType names which field holds it.</summary>
public class JSONEventParameter
{
    public string valueType;
    public bool val_bool;
    public int val_int;
    public float val_float;
    public string val_string;
    public JSONVector2 val_vect2;
    public JSONVector3 val_vect3;
    public JSONColor val_color;
    public JSONRect val_rect;

    /// <summary>The value as the method receives it ("bool", "int", "float", "string", "vector2", "vector3", "color", "rect").</summary>
    public object toObject()
    {
        switch (valueType)
        {
            case "bool": return val_bool;
            case "int": return val_int;
            case "float": return val_float;
            case "string": return val_string;
            case "vector2": return val_vect2.toVector2();
            case "vector3": return val_vect3.toVector3();
            case "color": return val_color.toColor();
            case "rect": return val_rect.toRect();
            default: return null;
        }
    }
}
