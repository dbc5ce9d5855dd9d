// Stand-in for Chilkat's Tar, Zip and Gzip (Chilkat can't be had here), over the framework's
// compression classes. Only the members the code calls; each returns false on failure and
// throws nothing. UnlockComponent: no key is valid here, it returns false; the other members
// work regardless.
// Tar writes a real .tar.gz: ustar headers written here (.NET Framework has no tar writer),
// a GNU long-name entry before any name over 100 bytes, over GZipStream.
// Paths may come with '\' (Mono's MONO_IOMAP maps them for file calls), so names are split on
// both '\' and '/'.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace Chilkat
{
    internal static class ArchivePaths
    {
        private static readonly char[] Separators = { '\\', '/' };

        // Last part of a path, whichever separator it uses.
        public static string LastName(string path)
        {
            path = path.TrimEnd(Separators);
            return path.Substring(path.LastIndexOfAny(Separators) + 1);
        }

        public static int LastSeparator(string path)
        {
            return path.LastIndexOfAny(Separators);
        }

        // The files below dir (matching pattern, in all levels when recurse) and, when recurse,
        // its directories, as (path on disk, name relative to dir with '/', is directory).
        public static void Walk(string dir, string relative, string pattern, bool recurse, List<Tuple<string, string, bool>> entries)
        {
            foreach (string file in Directory.GetFiles(dir, pattern))
                entries.Add(Tuple.Create(file, relative + LastName(file), false));
            if (!recurse)
                return;
            foreach (string sub in Directory.GetDirectories(dir))
            {
                string name = relative + LastName(sub) + "/";
                entries.Add(Tuple.Create(sub, name, true));
                Walk(sub, name, pattern, true, entries);
            }
        }
    }

    public class Tar
    {
        private readonly List<string> roots = new List<string>();

        public string WriteFormat { get; set; }

        public bool UnlockComponent(string unlockCode)
        {
            return false;
        }

        // The directory is stored under its own name.
        public bool AddDirRoot(string dirPath)
        {
            if (!Directory.Exists(dirPath))
                return false;
            roots.Add(dirPath);
            return true;
        }

        public bool WriteTarGz(string gzPath)
        {
            try
            {
                using (FileStream file = new FileStream(gzPath, FileMode.Create, FileAccess.Write))
                using (GZipStream gz = new GZipStream(file, CompressionMode.Compress))
                {
                    foreach (string root in roots)
                    {
                        string rootName = ArchivePaths.LastName(root) + "/";
                        WriteEntry(gz, rootName, root, true);
                        List<Tuple<string, string, bool>> entries = new List<Tuple<string, string, bool>>();
                        ArchivePaths.Walk(root, rootName, "*", true, entries);
                        foreach (Tuple<string, string, bool> entry in entries)
                            WriteEntry(gz, entry.Item2, entry.Item1, entry.Item3);
                    }
                    gz.Write(new byte[1024], 0, 1024);
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        private static void WriteEntry(Stream tar, string name, string path, bool isDirectory)
        {
            DateTime modified = isDirectory ? Directory.GetLastWriteTimeUtc(path) : File.GetLastWriteTimeUtc(path);
            long size = isDirectory ? 0 : new FileInfo(path).Length;
            byte[] nameBytes = Encoding.UTF8.GetBytes(name);
            if (nameBytes.Length > 100)
            {
                tar.Write(Header("././@LongLink", 'L', nameBytes.Length + 1, modified, false), 0, 512);
                tar.Write(nameBytes, 0, nameBytes.Length);
                tar.Write(new byte[512 - nameBytes.Length % 512], 0, 512 - nameBytes.Length % 512);
            }
            tar.Write(Header(name, isDirectory ? '5' : '0', size, modified, isDirectory), 0, 512);
            if (isDirectory)
                return;
            using (FileStream input = File.OpenRead(path))
                input.CopyTo(tar);
            if (size % 512 != 0)
                tar.Write(new byte[512 - size % 512], 0, (int)(512 - size % 512));
        }

        private static byte[] Header(string name, char type, long size, DateTime modifiedUtc, bool isDirectory)
        {
            byte[] header = new byte[512];
            byte[] nameBytes = Encoding.UTF8.GetBytes(name);
            Array.Copy(nameBytes, header, Math.Min(nameBytes.Length, 100));
            Field(header, 100, 8, isDirectory ? "0000755" : "0000644");
            Field(header, 108, 8, "0000000");
            Field(header, 116, 8, "0000000");
            Field(header, 124, 12, Convert.ToString(size, 8).PadLeft(11, '0'));
            long seconds = (long)(modifiedUtc - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds;
            Field(header, 136, 12, Convert.ToString(Math.Max(seconds, 0), 8).PadLeft(11, '0'));
            Field(header, 148, 8, "        ");
            header[156] = (byte)type;
            Field(header, 257, 6, "ustar");
            Field(header, 263, 2, "00");
            int sum = 0;
            foreach (byte b in header)
                sum += b;
            Field(header, 148, 8, Convert.ToString(sum, 8).PadLeft(6, '0'));
            header[155] = (byte)' ';
            return header;
        }

        private static void Field(byte[] header, int offset, int length, string value)
        {
            byte[] bytes = Encoding.ASCII.GetBytes(value);
            Array.Clear(header, offset, length);
            Array.Copy(bytes, 0, header, offset, Math.Min(bytes.Length, length));
        }
    }

    public class Zip
    {
        private string zipPath;
        private readonly List<Tuple<string, string, bool>> entries = new List<Tuple<string, string, bool>>();

        public bool UnlockComponent(string unlockCode)
        {
            return false;
        }

        // Starts a new, empty zip; it is written by WriteZipAndClose.
        public bool NewZip(string zipPath)
        {
            this.zipPath = zipPath;
            entries.Clear();
            return true;
        }

        // pattern is "<directory>\<file pattern>" (e.g. dir\*); the files are stored relative
        // to that directory.
        public bool AppendFiles(string filePattern, bool recurse)
        {
            try
            {
                int cut = ArchivePaths.LastSeparator(filePattern);
                string dir = cut < 0 ? "." : filePattern.Substring(0, cut);
                ArchivePaths.Walk(dir, "", filePattern.Substring(cut + 1), recurse, entries);
                return true;
            }
            catch
            {
                return false;
            }
        }

        public bool WriteZipAndClose()
        {
            try
            {
                using (FileStream file = new FileStream(zipPath, FileMode.Create, FileAccess.Write))
                using (ZipArchive zip = new ZipArchive(file, ZipArchiveMode.Create))
                {
                    foreach (Tuple<string, string, bool> entry in entries)
                    {
                        if (entry.Item3)
                            zip.CreateEntry(entry.Item2);
                        else
                            zip.CreateEntryFromFile(entry.Item1, entry.Item2);
                    }
                }
                entries.Clear();
                return true;
            }
            catch
            {
                return false;
            }
        }
    }

    public class Gzip
    {
        public bool UncompressFile(string srcPath, string destPath)
        {
            try
            {
                using (FileStream input = File.OpenRead(srcPath))
                using (GZipStream gz = new GZipStream(input, CompressionMode.Decompress))
                using (FileStream output = new FileStream(destPath, FileMode.Create, FileAccess.Write))
                    gz.CopyTo(output);
                return true;
            }
            catch
            {
                return false;
            }
        }
    }
}
