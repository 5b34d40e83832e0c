// Stand-in for the tar-cs library (tar_cs): reads a real tar archive (ustar/GNU headers) from a stream, entry by entry.
using System;
using System.IO;
using System.Text;

namespace tar_cs
{
    /// <summary>Entry type, the typeflag byte of a tar header.</summary>
    public enum EntryType : byte
    {
        File = (byte)'0',
        Directory = (byte)'5',
    }

    public interface ITarHeader
    {
        string FileName { get; }
        EntryType EntryType { get; }
        long SizeInBytes { get; }
    }

    class TarHeader : ITarHeader
    {
        public string FileName { get; set; }
        public EntryType EntryType { get; set; }
        public long SizeInBytes { get; set; }
    }

    public class TarReader
    {
        const int BlockSize = 512;
        readonly Stream inStream;
        readonly byte[] block = new byte[BlockSize];
        long remaining;     // data bytes of the current entry not yet read
        long padding;       // bytes after the data up to the next 512-byte boundary

        public TarReader(Stream tarredData)
        {
            inStream = tarredData;
        }

        /// <summary>Header of the current entry (after a successful MoveNext).</summary>
        public ITarHeader FileInfo { get; private set; }

        /// <summary>
        /// Steps to the next entry, skipping what is left of the current entry's data.
        /// Returns false at the end of the archive.
        /// </summary>
        public bool MoveNext(bool skipData)
        {
            SkipRest();
            string longName = null;
            while (true)
            {
                if (!ReadBlock(block) || IsZeroBlock(block))
                {
                    FileInfo = null;
                    return false;
                }
                char type = (char)block[156];
                long size = ParseOctal(block, 124, 12);
                remaining = size;
                padding = (BlockSize - size % BlockSize) % BlockSize;
                if (type == 'L')
                {
                    // GNU long name: the data is the name of the next entry.
                    MemoryStream name = new MemoryStream();
                    Read(name);
                    longName = Encoding.UTF8.GetString(name.ToArray()).TrimEnd('\0');
                    continue;
                }
                if (type == 'x' || type == 'g' || type == 'K')
                {
                    SkipRest();
                    continue;
                }
                string fileName = longName ?? ReadString(block, 0, 100);
                if (longName == null && Encoding.ASCII.GetString(block, 257, 5) == "ustar")
                {
                    string prefix = ReadString(block, 345, 155);
                    if (prefix.Length > 0)
                        fileName = prefix + "/" + fileName;
                }
                FileInfo = new TarHeader
                {
                    FileName = fileName,
                    EntryType = type == '\0' ? EntryType.File : (EntryType)(byte)type,
                    SizeInBytes = size,
                };
                if (skipData)
                    SkipRest();
                return true;
            }
        }

        /// <summary>Copies the current entry's data into the given stream.</summary>
        public void Read(Stream dataDestination)
        {
            byte[] buffer = new byte[8192];
            while (remaining > 0)
            {
                int n = inStream.Read(buffer, 0, (int)Math.Min(buffer.Length, remaining));
                if (n <= 0)
                    throw new IOException("Unexpected end of tar data.");
                dataDestination.Write(buffer, 0, n);
                remaining -= n;
            }
            Skip(padding);
            padding = 0;
        }

        void SkipRest()
        {
            Skip(remaining + padding);
            remaining = 0;
            padding = 0;
        }

        void Skip(long count)
        {
            byte[] buffer = new byte[BlockSize];
            while (count > 0)
            {
                int n = inStream.Read(buffer, 0, (int)Math.Min(buffer.Length, count));
                if (n <= 0)
                    return;
                count -= n;
            }
        }

        bool ReadBlock(byte[] buffer)
        {
            int read = 0;
            while (read < BlockSize)
            {
                int n = inStream.Read(buffer, read, BlockSize - read);
                if (n <= 0)
                    return false;
                read += n;
            }
            return true;
        }

        static bool IsZeroBlock(byte[] buffer)
        {
            foreach (byte b in buffer)
                if (b != 0) return false;
            return true;
        }

        static string ReadString(byte[] buffer, int offset, int length)
        {
            int end = offset;
            while (end < offset + length && buffer[end] != 0) end++;
            return Encoding.UTF8.GetString(buffer, offset, end - offset);
        }

        static long ParseOctal(byte[] buffer, int offset, int length)
        {
            long value = 0;
            for (int i = offset; i < offset + length; i++)
            {
                byte b = buffer[i];
                if (b == 0 || b == (byte)' ')
                {
                    if (value != 0) break;
                    continue;
                }
                value = value * 8 + (b - (byte)'0');
            }
            return value;
        }
    }
}
