// Stand-in for the Unity engine: the Android Java bridge. No Java VM exists headless: calls do nothing and return
// default values, except that a Java object result is a fresh plain AndroidJavaObject so chained calls run on.
using System;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        public AndroidJavaObject(string className, params object[] args) { javaClassName = className; }

        internal string javaClassName { get; }

        internal static T Result<T>(string member)
        {
            if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject(member);
            if (typeof(T) == typeof(AndroidJavaClass)) return (T)(object)new AndroidJavaClass(member);
            return default(T);
        }

        public void Call(string methodName, params object[] args) { }
        public ReturnType Call<ReturnType>(string methodName, params object[] args) { return Result<ReturnType>(methodName); }
        public FieldType Get<FieldType>(string fieldName) { return Result<FieldType>(fieldName); }
        public void Set<FieldType>(string fieldName, FieldType val) { }
        public void CallStatic(string methodName, params object[] args) { }
        public ReturnType CallStatic<ReturnType>(string methodName, params object[] args) { return Result<ReturnType>(methodName); }
        public FieldType GetStatic<FieldType>(string fieldName) { return Result<FieldType>(fieldName); }
        public void SetStatic<FieldType>(string fieldName, FieldType val) { }
        public IntPtr GetRawObject() { return IntPtr.Zero; }
        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }

    public class AndroidJavaProxy
    {
        public readonly string javaInterface;
        public AndroidJavaProxy(string javaInterface) { this.javaInterface = javaInterface; }
    }

    public static class AndroidJNIHelper
    {
        // A Java array converts to an empty managed array.
        public static ArrayType ConvertFromJNIArray<ArrayType>(IntPtr array)
        {
            if (typeof(ArrayType).IsArray) return (ArrayType)(object)Array.CreateInstance(typeof(ArrayType).GetElementType(), 0);
            return default(ArrayType);
        }
    }
}
