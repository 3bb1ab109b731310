/*
 * Wraps the application's isolated storage store to read, write, append, list and delete files
 * addressed by a folder and a filename, which each method joins with Path.Combine. Every method
 * opens the per-user application store, performs a single operation and disposes the store before
 * returning, so no handle or stream survives between calls. Only appends are serialized through an
 * instance lock. GetFileInfo builds on GetFileNames, and RatingMgr uses FileExists, ReadAllText
 * and WriteAllText to persist its JSON state.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.IsolatedStorage;
using Lanrovo.Mobile.Common.Interfaces;

namespace Lanrovo.Mobile.Forms.Services
{
    public class MobileFileHandler : Lanrovo.Mobile.Common.Interfaces.IFileHandler
    {
        /// <summary>
        /// Held only by AppendAllText, so appends made through this instance run one at a time;
        /// every other read and write runs without it.
        /// </summary>
        readonly object writeLock = new object();

        public MobileFileHandler()
        {
        }

        #region "IFileHandler"

        public bool FileExists(string folder, string filename)
        {
            // A fresh store is obtained for every call and disposed at the end, so calls hold no
            // shared state apart from writeLock.
            using (var isf = IsolatedStorageFile.GetUserStoreForApplication())
            {
                var filePath = Path.Combine(folder, filename);
                return isf.FileExists(filePath);
            }
        }

        public void WriteAllText(string folder, string filename, string content)
        {
            using (var isf = IsolatedStorageFile.GetUserStoreForApplication())
            {
                var filePath = Path.Combine(folder, filename);

                // FileMode.Create truncates an existing file or creates a new one, so the file
                // ends up holding exactly the new content.
                using (var isfs = isf.OpenFile(filePath, System.IO.FileMode.Create, System.IO.FileAccess.Write))
                {
                    // StreamWriter defaults to UTF-8 without a byte order mark; Flush pushes the
                    // buffered text into the stream before the using block disposes it.
                    var sw = new StreamWriter(isfs);
                    sw.Write(content);
                    sw.Flush();
                }
            }
        }

        public void WriteAllBytes(string folder, string filename, byte[] content)
        {
            using (var isf = IsolatedStorageFile.GetUserStoreForApplication())
            {
                var filePath = Path.Combine(folder, filename);

                using (var isfs = isf.OpenFile(filePath, System.IO.FileMode.Create, System.IO.FileAccess.Write))
                {
                    isfs.Write(content, 0, content.Length);
                    isfs.Close();
                }
            }
        }

        public void AppendAllText(string folder, string filename, string content)
        {
            lock (writeLock)
            {
                using (var isf = IsolatedStorageFile.GetUserStoreForApplication())
                {
                    var filePath = Path.Combine(folder, filename);

                    // FileMode.Append creates the file if it is missing and starts writing at its
                    // end, so each call adds after what earlier calls wrote.
                    using (var isfs = isf.OpenFile(filePath, System.IO.FileMode.Append, System.IO.FileAccess.Write))
                    {
                        var sw = new StreamWriter(isfs);
                        sw.Write(content);
                        sw.Flush();
                    }
                }
            }
        }

        public string ReadAllText(string folder, string filename)
        {
            using (var isf = IsolatedStorageFile.GetUserStoreForApplication())
            {
                var filePath = Path.Combine(folder, filename);

                // FileMode.Open throws when the file is missing, which is why RatingMgr calls
                // FileExists before reading.
                using (var isfs = isf.OpenFile(filePath, System.IO.FileMode.Open, System.IO.FileAccess.Read))
                using (var sr = new StreamReader(isfs))
                {
                    var text = sr.ReadToEnd();
                    return text;
                }
            }
        }

        public byte[] ReadAllBytes(string folder, string filename)
        {
            using (var isf = IsolatedStorageFile.GetUserStoreForApplication())
            {
                var filePath = Path.Combine(folder, filename);

                using (var isfs = isf.OpenFile(filePath, System.IO.FileMode.Open, System.IO.FileAccess.Read))
                {
                    // The buffer is sized from the stream's length, so an empty file returns a
                    // zero-length array.
                    byte[] ret = new byte[isfs.Length];
                    isfs.Read(ret, 0, ret.Length);
                    isfs.Close();

                    return ret;
                }
            }
        }

        public void DeleteFile(string folder, string filename)
        {
            using (var isf = IsolatedStorageFile.GetUserStoreForApplication())
            {
                var filePath = Path.Combine(folder, filename);

                // The existence check makes deleting a missing file do nothing instead of
                // throwing.
                if (isf.FileExists(filePath))
                {
                    isf.DeleteFile(filePath);
                }
            }
        }

        /// <summary>
        /// Replaces slash, colon, question mark, ampersand and equals with underscores, lowercases
        /// the result and appends the extension; for example, "Host/A?b=1" with "json" gives
        /// "host_a_b_1.json". Dots and other characters are kept unchanged.
        /// </summary>
        public string UrlToFilename(string url, string extension)
        {
            return url.Replace("/", "_")
                      .Replace(":", "_")
                      .Replace("?", "_")
                      .Replace("&", "_")
                      .Replace("=", "_")
                      .ToLower() +
                  "." + extension;
        }

        /// <summary>
        /// With create set, a missing directory is created and true is returned; without it, a
        /// missing directory returns false.
        /// </summary>
        public bool DirectoryExists(string directory, bool create = false)
        {
            using (var isf = IsolatedStorageFile.GetUserStoreForApplication())
            {
                if (isf.DirectoryExists(directory))
                {
                    return true;
                }
                else
                {
                    if (create)
                    {
                        isf.CreateDirectory(directory);
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
            }
        }

        public void CreateDirectory(string directory)
        {
            using (var isf = IsolatedStorageFile.GetUserStoreForApplication())
            {
                isf.CreateDirectory(directory);
            }
        }

        public string[] GetFileNames(string directory, string searchPattern)
        {
            using (var isf = IsolatedStorageFile.GetUserStoreForApplication())
            {
                return isf.GetFileNames(Path.Combine(directory, searchPattern));
            }
        }

        public string[] GetDirectoryNames(string directory, string searchPattern)
        {
            using (var isf = IsolatedStorageFile.GetUserStoreForApplication())
            {
                return isf.GetDirectoryNames(Path.Combine(directory, searchPattern));
            }
        }

        /// <summary>
        /// Lists every file in the directory through GetFileNames, then reopens the store for each
        /// file to read its creation time and length.
        /// </summary>
        public List<Lanrovo.Mobile.Common.Interfaces.FileInfo> GetFileInfo(string directory)
        {
            var ret = new List<Common.Interfaces.FileInfo>();

            var filenames = GetFileNames(directory, "*.*");

            foreach (var filename in filenames)
            {
                var fi = new Common.Interfaces.FileInfo();

                using (var isf = IsolatedStorageFile.GetUserStoreForApplication())
                {
                    fi.Filename = filename;
                    // Reported in local time here, whereas GetFileCreationDateTime returns UTC for
                    // the same file.
                    fi.CreationDate = isf.GetCreationTime(Path.Combine(directory, filename)).LocalDateTime;

                    using (var isfs = isf.OpenFile(Path.Combine(directory, filename), System.IO.FileMode.Open, System.IO.FileAccess.Read))
                    {
                        // The length is read by opening the file for reading, so a file that is
                        // missing or locked at this point makes the whole call throw.
                        fi.Length = isfs.Length;
                    }
                }
                ret.Add(fi);
            }

            return ret;
        }

        public System.DateTime GetFileCreationDateTime(string folder, string filename)
        {
            using (var isf = IsolatedStorageFile.GetUserStoreForApplication())
            {
                // DateTime.MinValue is returned only when no store was obtained.
                if (isf != null)
                {
                    var dto = isf.GetCreationTime(Path.Combine(folder, filename));
                    return dto.UtcDateTime;
                }

                return System.DateTime.MinValue;
            }
        }

        #endregion "IFileHandler"
    }
}
