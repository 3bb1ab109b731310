/*
 * Shows a rewards page whose templates are bound to child view models of its view model, rebinding
 * them when those properties change. It refreshes the push notification prompt on app resume. Stop
 * undoes the messenger registration and the PropertyChanged handler, and stops the child views.
 */
using System.ComponentModel;
using Lanrovo.Mobile.Forms.Messages;
using Lanrovo.Mobile.Forms.ViewModels;
using CommunityToolkit.Mvvm.Messaging;

namespace Lanrovo.Mobile.Forms.Views
{
	public partial class MovieRewardsPage : TalvabexContentPage<MovieRewardsViewModel>, ITalvabexScrollableView
	{
		public MovieRewardsPage()
		{
			InitializeComponent();
			WeakReferenceMessenger.Default.Register<AppLifeCycleEventMessage>(this, OnAppLifeCycleEvent);
		}

		protected override void OnViewModelSet()
		{
			base.OnViewModelSet();

			PushNotificationPromptTemplate.ViewModel = ViewModel.PushNotificationPromptViewModel;
			ViewModel.PropertyChanged += ViewModel_PropertyChanged;
		}

		protected override void OnAppLifeCycleEvent(object r, AppLifeCycleEventMessage message)
		{
			base.OnAppLifeCycleEvent(r, message);

			if (message.EventThatHappened == AppLifeCycleEvent.OnResume)
			{
				// Null checks cover a resume message arriving before a view model is set.
				ViewModel?.PushNotificationPromptViewModel?.RefreshCardVisibility();
			}
		}

		public override void Stop()
		{
			base.Stop();
			WeakReferenceMessenger.Default.UnregisterAll(this);
			AccountDashboardView.Stop();
			PushNotificationPromptTemplate.Stop();
			ViewModel.PropertyChanged -= ViewModel_PropertyChanged;
		}

		private void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			switch (e.PropertyName)
			{
				case nameof(ViewModel.AccountDashboardViewModel):
					// Each replacement of the dashboard view model gets a new error view model
					// that pairs it with the page's retry command.
					var errorViewModel = new AccountSummaryErrorViewModel(ViewModel.AccountDashboardViewModel, ViewModel.TryAgainCommand);
					AccountDashboardView.SetTryAgainViewModel(errorViewModel);
					break;
				case nameof(ViewModel.PushNotificationPromptViewModel):
					PushNotificationPromptTemplate.ViewModel = ViewModel.PushNotificationPromptViewModel;
					break;
			}
		}

		public void ScrollToTop()
		{
			// The animated scroll is started but not awaited.
			ScrollView.ScrollToAsync(0, 0, true);
		}

		public override void ApplyTheme(AppTheme theme)
		{
			base.ApplyTheme(theme);

			foreach (var child in ContentLayout.Children)
			{
				// Only direct children are checked, so nested ForcedPauseView instances get no
				// theme.
				if (child is ForcedPauseView forceTheme)
				{
					forceTheme.ApplyTheme(theme);
				}
			}
		}
	}
}
