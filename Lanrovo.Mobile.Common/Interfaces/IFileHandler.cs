using System;
using System.Collections.Generic;

namespace Lanrovo.Mobile.Common.Interfaces
{
    /// <summary>
    /// File access in a folder tree that belongs to the app.
    /// </summary>
    public interface IFileHandler
    {
        bool FileExists(string folder, string filename);
        void WriteAllText(string folder, string filename, string content);
        void WriteAllBytes(string folder, string filename, byte[] content);
        void AppendAllText(string folder, string filename, string content);
        string ReadAllText(string folder, string filename);
        byte[] ReadAllBytes(string folder, string filename);
        void DeleteFile(string folder, string filename);
        string UrlToFilename(string url, string extension);
        bool DirectoryExists(string directory, bool createIfNotExists = false);
        void CreateDirectory(string directory);
        string[] GetFileNames(string directory, string searchPattern);
        string[] GetDirectoryNames(string directory, string searchPattern);
        List<FileInfo> GetFileInfo(string directory);
        DateTime GetFileCreationDateTime(string folder, string filename);
    }

    /// <summary>
    /// The file handler over the device's local folders rather than isolated storage.
    /// </summary>
    public interface ILocalFileHandler : IFileHandler
    {
    }

    public class FileInfo
    {
        public string Filename { get; set; }
        public DateTime CreationDate { get; set; }
        public long Length { get; set; }
    }
}
