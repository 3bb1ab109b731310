/*
 * Text-file viewer view model: Prepare copies a file name and contents from a Parameters object
 * into properties that only this class or subclasses can set.
 */
using Autofac;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    public class TestTextFileViewerViewModel : TalvabexViewModel<TestTextFileViewerViewModel.Parameters>
    {
        public string SelectedFileContents { get; protected set; }
        public string SelectedFileName { get; protected set; }

        public TestTextFileViewerViewModel(ILifetimeScope scope) : base(scope)
        {
            Title = "Local Files";
        }

        /// <summary>
        /// A null parameter throws on dereference, and null fields are copied as they are.
        /// </summary>
        public override void Prepare(Parameters parameter)
        {
            SelectedFileContents = parameter.FileContents;
            SelectedFileName = parameter.FileName;
        }

        /// <summary>
        /// Carries the file data handed to Prepare.
        /// </summary>
        public class Parameters
        {
            public string FileContents { get; set; }
            public string FileName { get; set; }
        }
    }
}
