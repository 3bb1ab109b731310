/*
 * Thin wrapper over System.IO that serves both file-handler interfaces. Each file method joins a
 * folder and file name with Path.Combine and passes the result straight to the matching File call,
 * so missing paths or denied access surface as the usual IO exceptions. Only appends are
 * serialized through a shared lock, and the directory helpers add optional creation and listing.
 */
using Lanrovo.Mobile.Common.Interfaces;
using System;
using System.Collections.Generic;
using System.IO;

namespace Lanrovo.Mobile.Forms.Services
{
    public class LocalFileHandler : ILocalFileHandler, IFileHandler
    {
        /// <summary>
        /// Guards AppendAllText only, and only among callers sharing this instance; the write, read
        /// and delete methods do not take it.
        /// </summary>
        private readonly object writeLock = new object();

        public bool FileExists(string folder, string filename)
        {
            return File.Exists(Path.Combine(folder, filename));
        }

        public void WriteAllText(string folder, string filename, string content)
        {
            File.WriteAllText(Path.Combine(folder, filename), content);
        }

        public void WriteAllBytes(string folder, string filename, byte[] content)
        {
            File.WriteAllBytes(Path.Combine(folder, filename), content);
        }

        public void AppendAllText(string folder, string filename, string content)
        {
            lock (writeLock)
            {
                File.AppendAllText(Path.Combine(folder, filename), content);
            }
        }

        public string ReadAllText(string folder, string filename)
        {
            return File.ReadAllText(Path.Combine(folder, filename));
        }

        public byte[] ReadAllBytes(string folder, string filename)
        {
            return File.ReadAllBytes(Path.Combine(folder, filename));
        }

        public void DeleteFile(string folder, string filename)
        {
            if (File.Exists(Path.Combine(folder, filename)))
            {
                File.Delete(Path.Combine(folder, filename));
            }
        }

        public string UrlToFilename(string url, string extension)
        {
            return url.Replace("/", "_").Replace(":", "_").ToLower() + "." + extension;
        }

        public bool DirectoryExists(string directory, bool create = false)
        {
            if (Directory.Exists(directory))
            {
                return true;
            }
            else if (create)
            {
                // With create set, a missing directory is created and then reported as existing.
                Directory.CreateDirectory(directory);
                return true;
            }

            return false;
        }

        public void CreateDirectory(string directory)
        {
            Directory.CreateDirectory(directory);
        }

        public string[] GetFileNames(string directory, string searchPattern)
        {
            // Directory.GetFiles returns full paths that include the directory, not bare file
            // names.
            return Directory.GetFiles(directory, searchPattern);
        }

        public string[] GetDirectoryNames(string directory, string searchPattern)
        {
            return Directory.GetDirectories(directory, searchPattern);
        }

        public List<Common.Interfaces.FileInfo> GetFileInfo(string directory)
        {
            throw new NotImplementedException("Not completely implemented...");
        }

        public DateTime GetFileCreationDateTime(string folder, string filename)
        {
            return File.GetCreationTimeUtc(Path.Combine(folder, filename));
        }
    }
}
