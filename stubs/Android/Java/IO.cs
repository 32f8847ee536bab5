// Stand-in for Java.IO: files as paths on this machine; device folders live under the data directory.
using System;
using System.IO;

namespace Java.IO
{
    public interface ISerializable : Android.Runtime.IJavaObject { }

    public class File : Java.Lang.Object, ISerializable
    {
        public File(string pathname) { Path = pathname; }
        public File(File parent, string child) : this(System.IO.Path.Combine(parent.Path, child)) { }
        public File(string parent, string child) : this(System.IO.Path.Combine(parent, child)) { }

        /// <summary>A folder under the device's data directory, created if missing.</summary>
        internal static File Under(string relative)
        {
            var file = new File(Android.OS.Environment.DataDirectory, relative);
            file.Mkdirs();
            return file;
        }

        public string Path { get; }
        public string Name => System.IO.Path.GetFileName(Path);
        public string AbsolutePath => System.IO.Path.GetFullPath(Path);
        public string CanonicalPath => System.IO.Path.GetFullPath(Path).TrimEnd(System.IO.Path.DirectorySeparatorChar);
        public File CanonicalFile => new File(CanonicalPath);
        public string Parent => System.IO.Path.GetDirectoryName(Path);
        public File ParentFile => Parent == null || Parent.Length == 0 ? null : new File(Parent);
        public bool IsDirectory => Directory.Exists(Path);
        public bool IsFile => System.IO.File.Exists(Path);
        public bool Exists() => IsFile || IsDirectory;
        public long Length() => IsFile ? new FileInfo(Path).Length : 0;
        public bool Mkdirs()
        {
            if (Exists()) return false;
            Directory.CreateDirectory(Path);
            return true;
        }
        public bool Delete()
        {
            if (IsFile) System.IO.File.Delete(Path);
            else if (IsDirectory && Directory.GetFileSystemEntries(Path).Length == 0) Directory.Delete(Path);
            else return false;
            return true;
        }
        public bool CreateNewFile()
        {
            if (Exists()) return false;
            System.IO.File.WriteAllBytes(Path, new byte[0]);
            return true;
        }
        public static File CreateTempFile(string prefix, string suffix, File directory)
        {
            // Without a directory, the file goes into a cache folder under the device's data
            // directory instead of Java's temporary folder, and prefixes shorter than three
            // characters are accepted here, where Java throws.
            var file = new File(directory ?? Under("cache"), prefix + Guid.NewGuid().ToString("N") + (suffix ?? ".tmp"));
            file.CreateNewFile();
            return file;
        }
        public override string ToString() => Path;
        public override bool Equals(object obj) => obj is File f && f.Path == Path;
        public override int GetHashCode() => Path.GetHashCode();
    }
}

namespace Java.IO
{
    public class IOException : Java.Lang.Exception { public IOException(string message) : base(message) { } }
    public class FileNotFoundException : IOException { public FileNotFoundException(string message) : base(message) { } }
}
