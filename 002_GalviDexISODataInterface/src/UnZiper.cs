/*
 * Opens a zip archive for reading and extracts chosen entries into a folder named after the
 * archive, under a given temp path. Entries are looked up by case-insensitive wildcard patterns.
 * Each extracted entry keeps its archive folder structure below that folder. The archive stays
 * open until Dispose, so all extraction calls must come before it.
 */
using System;
using System.Text.RegularExpressions;
using System.IO;
using System.IO.Compression;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using GalviDex.Base;

namespace GalviDex.ISODataInterface
{
    public class UnZiper : IDisposable
    {
        public const char DirectorySeparatorChar = '/';

        public readonly string ExtractDir;

        private readonly ZipArchive ZipArchive;

        private readonly string FilePath;

        public UnZiper(string zipFilePath, string tempPath)
        {
            // For "C:\in\job.zip" and temp "C:\Temp", the folder is "C:\Temp\job". It is created
            // only when an entry is extracted.
            ExtractDir = Path.Combine(tempPath, Path.GetFileNameWithoutExtension(zipFilePath)).Trim();
            FilePath = zipFilePath;
            ZipArchive = ZipFile.OpenRead(zipFilePath);
        }

        public string ExtractFile(string sourceFileName)
        {
            // Throws when no entry matches, since FindEntry uses First.
            return ExtractZipEntryToFile(FindEntry(sourceFileName));
        }

        /// <summary>
        /// Zip entry names use '/', which is swapped for the platform separator before the path is
        /// combined. For example, with ExtractDir "C:\Temp\job", the entry "../x" resolves to
        /// "C:\Temp\x" and is rejected.
        /// </summary>
        private string ExtractZipEntryToFile(ZipArchiveEntry entry)
        {
            // Gets the full path to ensure that relative segments are removed.
            string destinationPath = Path.GetFullPath(Path.Combine(ExtractDir, entry.FullName.Replace(DirectorySeparatorChar, Path.DirectorySeparatorChar)));

            // Ensures that the last character on the extraction path
            // is the directory separator char.
            // Without this, a malicious entry could chain a relative path (..)
            // to the extraction path, stepping outside of the expected
            // extraction path.
            string extractRoot = Path.GetFullPath(ExtractDir);
            if (!extractRoot.EndsWith(Path.DirectorySeparatorChar.ToString(), StringComparison.Ordinal))
                extractRoot += Path.DirectorySeparatorChar;
            if (!destinationPath.StartsWith(extractRoot, StringComparison.OrdinalIgnoreCase))
                throw new IOException("Zip entry is outside of the extraction directory: " + entry.FullName);

            string directoryPath = Path.GetDirectoryName(destinationPath);

            if (directoryPath != null)
            {
                // Creates any missing subfolders for entries stored inside archive folders.
                Directory.CreateDirectory(directoryPath);
            }

            // FileMode.Create overwrites a file left by an earlier extraction of the same name.
            using (Stream sourceStream = entry.Open(), destStream = new FileStream(destinationPath, FileMode.Create))
            {
                sourceStream.CopyTo(destStream);
                destStream.Close();
                sourceStream.Close();
            }

            return destinationPath;
        }

        private static string WildCardToRegular(string value)
        {
            // Escapes the whole pattern, then turns '*' back into ".*". For example, "*.xml"
            // becomes "^.*\.xml$", which must match the entire entry path.
            return "^" + Regex.Escape(value).Replace("\\*", ".*") + "$";
        }

        private ZipArchiveEntry FindEntry(string archiveFilePath)
        {
            // Both the entry name and the pattern are lowercased, so "Report.XML" matches "*.xml".
            // The first entry in archive order wins.
            return ZipArchive.Entries.First(entry => Regex.IsMatch(entry.FullName.ToLower(), WildCardToRegular(archiveFilePath.ToLower())));
        }
        private IEnumerable<ZipArchiveEntry> FindAllEntries(string archiveFilePath)
        {
            return ZipArchive.Entries.Where(entry => Regex.IsMatch(entry.FullName.ToLower(), WildCardToRegular(archiveFilePath.ToLower())));
        }

        public string ExtractBiggest(IEnumerable<string> fileNames)
        {
            // Collects the matches for every pattern, then extracts the one with the largest
            // uncompressed length. Ties go to the first match found, and having no match at all
            // throws.
            var entries = fileNames.SelectMany(FindAllEntries).ToList();

            var entry = entries.First(x => x.Length == entries.Max(e => e.Length));
            return ExtractZipEntryToFile(entry);
        }

        public void Dispose()
        {
            ZipArchive.Dispose();
        }

        public override string ToString()
        {
            return "ZipFile('" + FilePath + "', ExtractDir='" + ExtractDir + "')\nEntries:\n" +
                   string.Join("\n", ZipArchive.Entries.Select(e => e.Info()));
        }
    }

    public static class ZipArchiveEntryExtensions
    {
        public static string Info(this ZipArchiveEntry entry)
        {
            // Formats the name, full path, uncompressed and compressed sizes, and last write time
            // for ToString.
            return string.Format("<'{0}', '{1}', {2}/{3}, {4}>",
                                 entry.Name, entry.FullName, entry.Length, entry.CompressedLength, entry.LastWriteTime);
        }
    }
}
