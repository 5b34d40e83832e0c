/*
 * Deep-copies a value by binary-serializing it into a memory stream and deserializing it back.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;


public static class ObjectCopier {

    public static T Clone<T>(T source) {
        // Checks T, the declared type, not the runtime type, so a serializable field whose value
        // is a non-serializable object still fails later in Serialize.
        if (!typeof(T).IsSerializable) {
            throw new ArgumentException("The type must be serializable.", "source");
        }

        // A null source returns default(T) without serializing.
        if (System.Object.ReferenceEquals(source, null)) {
            return default(T);
        }

        IFormatter formatter = new BinaryFormatter();
        Stream stream = new MemoryStream();
        using (stream) {
            formatter.Serialize(stream, source);
            // Rewinds to the start, since Serialize leaves the position at the end of the written
            // bytes.
            stream.Seek(0, SeekOrigin.Begin);
            return (T)formatter.Deserialize(stream);
        }
    }
}
