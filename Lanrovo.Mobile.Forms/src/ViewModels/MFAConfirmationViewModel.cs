/*
 * Backs the screen shown after a device passes two-factor verification. It has fixed texts and two
 * exits: close, or close and then open the authorized-devices list. The manage-devices button is
 * shown by default and can be hidden only through a non-null parameter in Prepare.
 */
using System;
using System.Windows.Input;
using Xamarin.Forms;
using CommunityToolkit.Mvvm.Messaging;
using Autofac;
using System.Threading.Tasks;

namespace Lanrovo.Mobile.Forms.ViewModels
{
	public class MFAConfirmationViewModel : TalvabexViewModel<MFAConfirmationViewModel.Parameters>
	{
		private bool _showManageDevicesButton = false;

		public string TopMessage
		{
			get
			{
				return "Your Device has Been Verified for Two-Factor Authentication";
			}
		}

		public string Primary_Button_Text
		{
			get
			{
				return "Done";
			}
		}
		public string Secondary_Button_Text
		{
			get
			{
				return "Manage Authorized Devices";
			}
		}

		public bool ShowManageDevicesButton
		{
			get => _showManageDevicesButton;
			set
			{
				_showManageDevicesButton = value;
				RaisePropertyChanged(nameof(ShowManageDevicesButton));
			}
		}

		public MFAConfirmationViewModel(ILifetimeScope scope) : base(scope)
		{
			DoneCommand = SetupAsyncCommand(DoneHandler, waitProgress: true);
			ManageDevicesCommand = SetupAsyncCommand(ManageDevicesHandler, waitProgress: true);
			// Overrides the field's false default, so the button is shown when Prepare receives no
			// parameter.
			ShowManageDevicesButton = true;
		}

		public ICommand DoneCommand { get; protected set; }
		private async Task DoneHandler()
		{
			await Close();
		}

		public ICommand ManageDevicesCommand { get; protected set; }
		private async Task ManageDevicesHandler()
		{
			// Closing first means the confirmation is already gone when the devices list opens.
			await Close();
			await Navigate<MFAManageDevicesViewModel>(true);
		}

		public override void Prepare(Parameters parameter)
		{
			if (parameter != null)
			{
				ShowManageDevicesButton = parameter.ShowManageDevicesButton;
			}
		}

		public class Parameters
		{
			public bool ShowManageDevicesButton { get; set; }
		}
	}
}
