/*
 * Shared test helpers: finding the repository root, making a unique scratch folder, and building
 * an in-memory zip from name/text pairs.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace GalviDex.Tests
{
    internal static class TestFiles
    {
        public static string RepoRoot
        {
            get
            {
                var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
                // The walk goes up from the test binaries until a folder holds GalviDex.sln. If
                // none does, dir becomes null above the root and the loop throws
                // NullReferenceException.
                while (!File.Exists(Path.Combine(dir.FullName, "GalviDex.sln")))
                {
                    dir = dir.Parent;
                }

                return dir.FullName;
            }
        }

        public static string NewFolder()
        {
            // These folders are not deleted here; the GUID keeps each call separate.
            string path = Path.Combine(Path.GetTempPath(), "galvidex-tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(path);
            return path;
        }

        /// <summary>A zip of the given entries, each name with its text.</summary>
        public static byte[] Zip(params (string Name, string Text)[] entries)
        {
            using (var stream = new MemoryStream())
            {
                // Disposing the archive before ToArray writes its central directory. That disposal
                // also closes the stream, and MemoryStream.ToArray still works after close.
                using (var archive = new ZipArchive(stream, ZipArchiveMode.Create))
                {
                    foreach (var (name, text) in entries)
                    {
                        // With Encoding.UTF8, StreamWriter writes a byte order mark, so each entry
                        // is three bytes longer than its text; File.ReadAllText drops the mark.
                        using (var writer = new StreamWriter(archive.CreateEntry(name).Open(), Encoding.UTF8))
                        {
                            writer.Write(text);
                        }
                    }
                }

                return stream.ToArray();
            }
        }
    }
}
