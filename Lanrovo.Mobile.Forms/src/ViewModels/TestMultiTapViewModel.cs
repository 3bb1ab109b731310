/*
 * Test screen for how commands behave under rapid repeated taps. Two buttons append timestamped
 * start and finish lines to Output around a random delay, so overlapping runs appear as
 * interleaved lines. A third button opens another instance of this screen, and Reset clears the
 * log.
 */
using System;
using System.Threading.Tasks;
using System.ComponentModel.DataAnnotations;
using Autofac;
using Xamarin.Forms;
using System.Windows.Input;
using Lanrovo.Mobile.Forms.Services;
using Lanrovo.Web.Umbraco.Mobile.ApiClients;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    public class TestMultiTapViewModel : TalvabexViewModel
    {
        #region Private properties

        private System.Random _random;
        private string _output;

        #endregion

        #region Public properties

        public string Output
        {
            get => _output;
            set => SetProperty(ref _output, value);
        }

        #endregion

        #region Construction and Initialization

        public TestMultiTapViewModel(ILifetimeScope scope) : base(scope)
        {
            Title = "Test Multi Tap";

            // All three async commands get the same two extra flags, so any difference in the log
            // comes from the handlers rather than the command setup.
            Button1Command = SetupAsyncCommand(Button1Handler, false, true);
            Button2Command = SetupAsyncCommand(Button2Handler, false, true);
            Button3Command = SetupAsyncCommand(Button3Handler, false, true);
            ResetCommand = SetupCommand(ResetHandler);
            _random = new System.Random();
        }

        #endregion

        #region Command handlers

        public ICommand Button1Command { get; protected set; }
        private async Task Button1Handler()
        {
            // Each line ends in \r\n and uses hh, a 12-hour clock with no AM/PM marker, with
            // millisecond precision.
            Output += $"Button 1 Started  {DateTime.Now:MM/dd/yyyy hh:mm:ss.fff}\r\n";
            // The upper bound of Random.Next is exclusive, so the delay is 100 to 999 ms.
            await Task.Delay(_random.Next(100, 1000));
            Output += $"Button 1 Finished {DateTime.Now:MM/dd/yyyy hh:mm:ss.fff}\r\n";
        }

        public ICommand Button2Command { get; protected set; }
        private async Task Button2Handler()
        {
            Output += $"Button 2 Started  {DateTime.Now:MM/dd/yyyy hh:mm:ss.fff}\r\n";
            await Task.Delay(_random.Next(100, 1000));
            Output += $"Button 2 Finished {DateTime.Now:MM/dd/yyyy hh:mm:ss.fff}\r\n";
        }

        public ICommand Button3Command { get; protected set; }
        private async Task Button3Handler()
        {
            // Opens a new TestMultiTapViewModel, whose own Output starts out empty.
            await Navigate<TestMultiTapViewModel>(true);
        }

        public ICommand ResetCommand { get; protected set; }
        public void ResetHandler()
        {
            Output = string.Empty;
        }

        #endregion
    }
}
