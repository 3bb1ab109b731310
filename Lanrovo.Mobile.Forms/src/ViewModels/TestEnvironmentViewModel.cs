/*
 * Lets a tester choose which backend environment the app runs against and opens test tools.
 * Choosing one of the six listed environments stores it on MobileApp.Instance and replaces the
 * main page with a fresh startup view. Other commands open the file manager for isolated or local
 * storage, open the testing screen, or report that custom URLs are unavailable. File-manager
 * navigation errors go to the injected tracer rather than to the user.
 */
using Lanrovo.Mobile.Common;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace Lanrovo.Mobile.Forms.ViewModels
{
	public class TestEnvironmentViewModel : TalvabexViewModel
    {
        ITalvabexTracer _tracer;
        public List<AppEnvironment> Environments { get { return _environments; } }
        private List<AppEnvironment> _environments = new List<AppEnvironment>();
		public TestEnvironmentViewModel(Autofac.ILifetimeScope scope, ITalvabexTracer tracer) : base(scope)
		{
            _tracer = tracer;
			Title = "Choose Your Environment";

			// The order of these calls is the order the environments appear in Environments.
			Environments.Add(AppEnvironments.Development);
			Environments.Add(AppEnvironments.QA1);
			Environments.Add(AppEnvironments.QA2);
            Environments.Add(AppEnvironments.QA3);
            Environments.Add(AppEnvironments.QA4);
            Environments.Add(AppEnvironments.ProductionTest);

            EnvironmentSelected = new Command<AppEnvironment>(EnvironmentSelectedHandler);
            CustomUrlSelected = new Command(CustomUrlSelectedHandler);
            IsolatedFilesSelected = new Command(IsolatedFilesHandler);
            LocalFilesSelected = new Command<string>(LocalFilesHandler);
            TestingSelected = SetupAsyncCommand(new Func<Task>(TestingHandler), true);
        }

        public ICommand EnvironmentSelected { get; protected set; }

		protected async void EnvironmentSelectedHandler(AppEnvironment environmentSelected)
		{
			// Stored before the page is replaced, so the startup sequence started next sees the
			// chosen environment.
			MobileApp.Instance.AppEnvironment = environmentSelected;
            await SetMainPage<StartupViewModel, StartupViewModel.Parameter>(new StartupViewModel.Parameter() { Restarting = false }, false);
		}

        public ICommand CustomUrlSelected { get; protected set; }

        private void CustomUrlSelectedHandler()
        {
            ShowAlert("Not implemented", "This feature has not been implemented yet.", "OK");
        }

        public ICommand IsolatedFilesSelected { get; protected set; }

        private void IsolatedFilesHandler()
        {
            try
            {
                // Isolated storage browsing starts with an empty current directory.
                TestFileManagerViewModel.Parameters NavParms = new TestFileManagerViewModel.Parameters
                {
                    FileType = FileHandlerType.Isolated,
                    CurrDir = String.Empty
                };

                Navigate<TestFileManagerViewModel, TestFileManagerViewModel.Parameters>(NavParms);
            }
            catch (Exception e)
            {
                // Failures are only traced under the "TestEnvironmentViewModel" tag, and the user
                // sees no alert.
                _tracer.TraceError("TestEnvironmentViewModel", "Exceptions encountered launching test file maneger. " + e.Message + ".");
            }
        }

        public ICommand LocalFilesSelected { get; protected set; }

        private void LocalFilesHandler(string dataDir)
        {
            try
            {
                // Unlike the isolated case, the starting directory comes from the command
                // parameter supplied by the view.
                TestFileManagerViewModel.Parameters NavParms = new TestFileManagerViewModel.Parameters
                {
                    CurrDir = dataDir,
                    FileType = FileHandlerType.Local
                };

                Navigate<TestFileManagerViewModel, TestFileManagerViewModel.Parameters>(NavParms);
            }
            catch (Exception e)
            {
                _tracer.TraceError("TestEnvironmentViewModel", "Exceptions encountered launching test file maneger. " + e.Message + ".");
            }
        }

        public ICommand TestingSelected { get; protected set; }

        private async Task TestingHandler()
        {
            await Navigate<TestingViewModel>();
        }
    }
}
