// Stand-in for Java.IO and Java.Nio.Channels (Mono.Android): files, file streams and their
// channels, on the local file system.
using System;
using System.IO;
using Java.Nio.Channels;

namespace Java.IO
{
    public class File : Java.Lang.Object
    {
        static readonly Random random = new Random();

        public string Path { get; }

        public File(string pathname)
        {
            Path = pathname;
        }

        /// <summary>
        /// Unlike Java's getAbsolutePath, GetFullPath also resolves "." and ".." segments.
        /// </summary>
        public string AbsolutePath => System.IO.Path.GetFullPath(Path);

        public bool Exists()
        {
            return System.IO.File.Exists(Path) || Directory.Exists(Path);
        }

        public bool CreateNewFile()
        {
            if (Exists())
            {
                return false;
            }
            new FileStream(Path, FileMode.CreateNew).Dispose();
            return true;
        }

        public static File CreateTempFile(string prefix, string suffix, File directory)
        {
            string dir = directory != null ? directory.Path : System.IO.Path.GetTempPath();
            // This creates a missing directory and has no three-character prefix check, whereas
            // Java's createTempFile throws in both cases.
            Directory.CreateDirectory(dir);
            while (true)
            {
                long n;
                lock (random)
                {
                    n = (long)(random.NextDouble() * long.MaxValue);
                }
                var file = new File(System.IO.Path.Combine(dir, prefix + n + (suffix ?? ".tmp")));
                if (file.CreateNewFile())
                {
                    return file;
                }
            }
        }

        public override string ToString()
        {
            return Path;
        }
    }

    public abstract class OutputStream : Java.Lang.Object
    {
        public abstract void Write(byte[] buffer);
    }

    public class FileInputStream : Java.Lang.Object
    {
        readonly FileStream stream;

        public FileInputStream(string name)
        {
            stream = new FileStream(name, FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete);
        }

        public FileChannel Channel => new FileChannel(stream);
    }

    public class FileOutputStream : OutputStream
    {
        readonly FileStream stream;

        public FileOutputStream(string name)
        {
            stream = new FileStream(name, FileMode.Create, FileAccess.Write, FileShare.ReadWrite | FileShare.Delete);
        }

        public FileOutputStream(File file) : this(file.Path)
        {
        }

        public FileChannel Channel => new FileChannel(stream);

        // Written through at once: callers may never close the stream.
        public override void Write(byte[] buffer)
        {
            stream.Write(buffer, 0, buffer.Length);
            stream.Flush();
        }
    }
}

namespace Java.Nio.Channels
{
    public class FileChannel : Java.Lang.Object
    {
        readonly FileStream stream;

        internal FileChannel(FileStream stream)
        {
            this.stream = stream;
        }

        public long Size()
        {
            return stream.Length;
        }

        // Copies up to count bytes from the source channel into this file at position.
        public long TransferFrom(FileChannel src, long position, long count)
        {
            var buffer = new byte[81920];
            long done = 0;
            // Java leaves this channel's position unchanged and copies nothing when position is
            // past the size; here the position moves and writes past the end extend the file.
            stream.Position = position;
            while (done < count)
            {
                int read = src.stream.Read(buffer, 0, (int)Math.Min(buffer.Length, count - done));
                if (read <= 0)
                {
                    break;
                }
                stream.Write(buffer, 0, read);
                done += read;
            }
            stream.Flush();
            return done;
        }

        public void Close()
        {
            stream.Dispose();
        }
    }
}
