/*
 * Lists the directories and files of one directory through a file handler, and lets the user open,
 * delete or clear them or email a file's contents as an attachment. Prepare stores the handler
 * type and directory from Parameters. Initialize then resolves the matching handler from the scope
 * and fills Entries, and every later command works through that handler. Selecting a directory
 * opens another instance of this view model for that entry. Selecting a file opens the text viewer
 * with a block from GetFileContent that puts app and OS details ahead of the file text. Deletions
 * wait for a confirmation alert and reload the list afterwards.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Autofac;
using Lanrovo.Framework.Enums.Mobile;
using Lanrovo.Mobile.Common.Interfaces;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.CommunityToolkit.ObjectModel;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    public class TestFileManagerViewModel : TalvabexViewModel<TestFileManagerViewModel.Parameters>
    {
        private ObservableCollection<FileEntry> _entries;

        /// <summary>
        /// Replacing the whole collection raises a change for Entries; adding or removing items is
        /// signalled by the ObservableCollection itself.
        /// </summary>
        public ObservableCollection<FileEntry> Entries
        {
            get { return _entries; }
            protected set
            {
                _entries = value;
                RaisePropertyChanged(nameof(Entries));
            }
        }

        private FileEntry _selectedEntry;

        public FileEntry SelectedEntry
        {
            get { return _selectedEntry; }
            protected set
            {
                _selectedEntry = value;
                RaisePropertyChanged(nameof(SelectedEntry));
            }
        }

        private FileHandlerType _fileHandlerType;

        public FileHandlerType FileHandlerType
        {
            get { return _fileHandlerType; }
            protected set
            {
                _fileHandlerType = value;
                RaisePropertyChanged(nameof(FileHandlerType));
            }
        }

        /// <summary>
        /// These two raise no change notice of their own; PopulateHandler refreshes them through
        /// RaiseAllPropertiesChanged after it rebuilds Entries.
        /// </summary>
        public bool HasData => Entries.Count > 0;
        public bool HasNoData => Entries.Count < 1;

        /// <summary>
        /// Stays null until Initialize resolves it, so any command that reaches it before
        /// Initialize has nothing to work with.
        /// </summary>
        private IFileHandler _fileHandler;

        /// <summary>
        /// Starts as an empty string until Prepare sets it. GetFileContent reads this field
        /// directly rather than the property.
        /// </summary>
        private string _currentDir = "";
        public string CurrentDir
        {
            get { return _currentDir; }
            protected set
            {
                _currentDir = value;
                RaisePropertyChanged(nameof(CurrentDir));
            }
        }

        private IAppInfo _appInfo;
        private const string EMAIL_ADDR = "qa@company.example";

        public TestFileManagerViewModel(ILifetimeScope scope) : base(scope)
        {
            Entries = new ObservableCollection<FileEntry>();

            // If IAppInfo cannot be resolved, the failure is only logged as a warning and
            // construction continues with _appInfo null.
            if (!scope.TryResolve<IAppInfo>(out _appInfo))
            {
                MobileApp.Instance.TraceWarn(nameof(TestFileManagerViewModel), $"Could not resolve {nameof(IAppInfo)}.");
            }

            ClearDirectorySelected = new Command<string>(ClearDirectoryHandler);
            PopulateSelected = new Command<string>(PopulateHandler);
            ItemSelected = new Command<FileEntry>(ItemSelectedHandler);
            EmailSupportCommand = SetupAsyncCommand<FileEntry>(EmailSupportHandler, true);
            DeleteItemCommand = SetupCommand<FileEntry>(DeleteItemHandler);
        }

        /// <summary>
        /// Initialize reads the FileHandlerType stored here to decide which handler to resolve.
        /// </summary>
        public override void Prepare(Parameters parameter)
        {
            FileHandlerType = parameter.FileType;
            CurrentDir = parameter.CurrDir;
        }

        public override async Task Initialize()
        {
            await base.Initialize();

            // Any type other than Isolated gets ILocalFileHandler, which can be stored in the
            // IFileHandler field and so must derive from it.
            if (FileHandlerType == FileHandlerType.Isolated)
            {
                _fileHandler = Scope.Resolve<IFileHandler>();
            }
            else
            {
                _fileHandler = Scope.Resolve<ILocalFileHandler>();
            }

            // Fills the list for the directory supplied through Prepare.
            PopulateHandler(CurrentDir);
        }

        /// <summary>
        /// By default the handler type is Isolated and the directory is an empty string.
        /// </summary>
        public class Parameters
        {
            public FileHandlerType FileType { get; set; }
            public string CurrDir { get; set; }

            public Parameters()
            {
                FileType = FileHandlerType.Isolated;
                CurrDir = "";
            }
        }

        public ICommand ClearDirectorySelected
        {
            get;
            protected set;
        }
        /// <summary>
        /// Nothing is deleted until the user confirms. The callback then removes every name
        /// returned for "*.*" in the given directory and reloads CurrentDir.
        /// </summary>
        protected void ClearDirectoryHandler(string directory)
        {
            ShowConfirmationAlert("Delete", $"Delete all files in {directory}?", "Ok", "Cancel", () =>
            {
                var files = _fileHandler?.GetFileNames(directory, "*.*");
                foreach (var file in files)
                {
                    _fileHandler.DeleteFile(directory, file);
                }
                PopulateHandler(CurrentDir);
            });
        }


        public ICommand ItemSelected
        {
            get; protected set;
        }
        protected void ItemSelectedHandler(FileEntry selectedEntry)
        {
            // Directory entries navigate and File entries open the viewer; any other entry type
            // does nothing.
            if (selectedEntry.Type == FileEntryType.Directory)
            {
                // Only the entry's name is passed as the new directory, and the handler type is
                // kept, so the nested page reads from the same kind of storage.
                Parameters dirParams = new Parameters()
                {
                    CurrDir = selectedEntry.Name,
                    FileType = _fileHandlerType
                };

                Navigate<TestFileManagerViewModel, Parameters>(dirParams, true);
            }
            else if (selectedEntry.Type == FileEntryType.File)
            {
                var contents = GetFileContent(selectedEntry);

                TestTextFileViewerViewModel.Parameters fileParams = new TestTextFileViewerViewModel.Parameters()
                {
                    FileContents = contents,
                    FileName = selectedEntry.Name
                };

                Navigate<TestTextFileViewerViewModel, TestTextFileViewerViewModel.Parameters>(fileParams, true);
            }
        }

        public ICommand PopulateSelected
        {
            get;
            protected set;
        }

        /// <summary>
        /// Directories are added first and files after them, each in the order the handler returns
        /// them.
        /// </summary>
        protected void PopulateHandler(string directory)
        {
            var dirNames = _fileHandler.GetDirectoryNames(CurrentDir, "*.*");
            var fileNames = _fileHandler.GetFileNames(CurrentDir, "*.*");

            // Clearing happens only after both lookups have returned, so a lookup that throws
            // leaves the previous list in place.
            Entries.Clear();

            foreach (var dirName in dirNames)
            {
                Entries.Add(new FileEntry() { Type = FileEntryType.Directory, Name = dirName });
            }
            foreach (var fileName in fileNames)
            {
                Entries.Add(new FileEntry() { Type = FileEntryType.File, Name = fileName });
            }

            RaiseAllPropertiesChanged();
        }

        public ICommand EmailSupportCommand { get; protected set; }
        /// <summary>
        /// The attachment holds the output of GetFileContent, with the version header, rather than
        /// the raw file.
        /// </summary>
        private async Task EmailSupportHandler(FileEntry entry)
        {
            try
            {
                var platform = GetPlatform();

                var contents = GetFileContent(entry);

                var email = new EmailMessage()
                {
                    To = new List<string>() { EMAIL_ADDR },
                    Subject = $"Local file from {platform} app",
                    Body = "See Attached File",

                };

                //write file contents into attachment file
                var fileName = "Attachment.txt";
                // A fixed name in the cache directory is used, so each email overwrites the
                // previous attachment file.
                var attachPath = Path.Combine(FileSystem.CacheDirectory, fileName);
                File.WriteAllText(attachPath, contents);

                //add the attachment
                email.Attachments.Add(new EmailAttachment(attachPath));

                await Email.ComposeAsync(email);
            }
            catch (FeatureNotSupportedException ex)
            {
                // Email.ComposeAsync raises FeatureNotSupportedException when the device has no
                // usable email client, so that case gets its own alert and a log entry.
                ShowAlert("Can't Send Email", "Could not find an email client or account on this device. Please add an email account to your devices default e-mail application.", "OK");
                MobileApp.Instance.LogException(ex);
            }
            catch (Exception ex)
            {
                HandleException(ex, "Can't Send Email");
            }
            finally
            {
                // IsBusy is reset on success and on both error paths.
                IsBusy = false;
            }
        }

        public ICommand DeleteItemCommand { get; protected set; }
        protected void DeleteItemHandler(FileEntry entry)
        {
            try
            {
                // Only files can be deleted; directory entries only get an alert.
                if (entry.Type == FileEntryType.File)
                {
                    ShowConfirmationAlert("Delete", $"Delete file {entry.Name}?", "Ok", "Cancel", () =>
                    {
                        // The file is removed from CurrentDir, and the list is then reloaded so
                        // the entry disappears.
                        _fileHandler.DeleteFile(CurrentDir, entry.Name);
                        PopulateHandler(CurrentDir);
                    });
                }
                else
                {
                    ShowAlert("Delete Not Allowed", $"Only individual files are allowed to be deteled.", "OK");
                }
            }
            catch (Exception ex)
            {
                HandleException(ex, "Can't Delete Item");
            }

        }

        /// <summary>
        /// Only iOS and Android get a name. Other and any unlisted value give an empty string,
        /// which leaves the email subject with no platform word.
        /// </summary>
        private string GetPlatform()
        {
            string platform;
            switch (_appInfo.Platform)
            {
                case Platform.Ios:
                    platform = "iOS";
                    break;
                case Platform.Android:
                    platform = "Android";
                    break;
                case Platform.Other:
                    platform = string.Empty;
                    break;
                default:
                    platform = string.Empty;
                    break;
            }

            return platform;
        }

        protected string GetFileContent(FileEntry entry)
        {
            var platform = GetPlatform();

            var os_version = _appInfo.OsVersion;
            var app_version = _appInfo.AppVersionDisplay;

            var contents = _fileHandler.ReadAllText(_currentDir, entry.Name);
            // For example, app version 2.1, Android, OS 11, directory logs and file a.txt give
            // "App Version: 2.1", "Android Version: 11", a blank line, "Directory: logs", "File:
            // a.txt", then "Content:" followed by the file text, each on its own line after a
            // leading newline.
            var fileInfo = string.Format("\nApp Version: {0} \n{1} Version: {2} \n\nDirectory: {3} \nFile: {4} \nContent:\n{5}", app_version, platform, os_version, _currentDir, entry.Name, contents);

            return fileInfo;
        }
    }
}
