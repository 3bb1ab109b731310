/*
 * Holds one entry's kind, as a FileEntryType, together with its name.
 */
using System;
using Lanrovo.Mobile.Forms.Services;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    public class FileEntry
    {
        public FileEntryType Type { get; set; }
        public string Name { get; set; }
    }
}
