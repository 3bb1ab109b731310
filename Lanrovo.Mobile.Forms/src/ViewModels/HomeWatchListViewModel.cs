using System;
using System.Threading.Tasks;
using System.Collections.Specialized;
using Autofac;
using Lanrovo.Mobile.Forms.Enums;
using Lanrovo.Mobile.Forms.Messages;
using Lanrovo.Mobile.Forms.Utilities;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;

namespace Lanrovo.Mobile.Forms.ViewModels
{
	public partial class HomeWatchListViewModel : TalvabexViewModel
	{
		/// <summary>
		/// The ObservableProperty attribute generates the public HomeWatchList property from this
		/// field.
		/// </summary>
		[ObservableProperty] ObservableRangeCollection<HomeWatchListItemViewModel> _homeWatchList = new();
		
		public bool IsEmptyWatchList
		{
			get
			{
				// A null list counts as empty, so the empty-state view still shows.
				if (HomeWatchList == null) return true;
				return HomeWatchList.Count == 0;
			}
		}
		
		public HomeWatchListViewModel(ILifetimeScope scope) : base(scope)
		{
			MakeThreadSafe(HomeWatchList);

			// Any WatchListChangeMessage rebuilds the whole list. Stop unregisters this, so a
			// stopped view model gets no more reloads.
			WeakReferenceMessenger.Default.Register<WatchListChangeMessage>(this, OnWatchListChanged);

			IsBusy = false;
		}

		public override void Stop()
		{
			base.Stop();
			WeakReferenceMessenger.Default.UnregisterAll(this);
		}

		public void LoadWatchList()
		{
			try
			{
				// Set up the watch list list view for the home page.
				if (IsBusy) return;
				// A call that arrives while a load is running is dropped, not queued. The finally
				// block always clears the flag, even after an exception.
				IsBusy = true;

				// Convert to observable items
				var movieList = HomeWatchListItemViewModel.MovieMetaDataToViewModel(Scope, Account.Instance.MoviesWatchList);
				
				// Clearing before adding replaces the list rather than merging it, so removed
				// movies disappear.
				HomeWatchList.Clear();
				HomeWatchList.AddRange(movieList, NotifyCollectionChangedAction.Add);
				
				// IsEmptyWatchList is computed, and collection changes don't notify it, so it is
				// raised by hand.
				RaisePropertyChanged(nameof(IsEmptyWatchList));
				RaisePropertyChanged(nameof(HomeWatchList));
			}
			catch (Exception e)
			{
				MobileApp.Instance.LogException(e);
			}
			finally
			{
				IsBusy = false;
			}
		}
		
		void OnWatchListChanged(object recipient, WatchListChangeMessage message)
		{
			LoadWatchList();
		}

		#region Show Watch List

		[RelayCommand]
		private async Task ShowWatchList()
		{
			// Do not allow this to be tapped unless connected.
			if (MobileApp.Instance.Mode == ApplicationMode.Online)
			{
				// Ensure that the user is logged in
				if (Account.Instance.IsLoggedIn)
				{
					await Navigate<WatchListViewModel>(true);
				}
			}
			else
			{
				// Show an alert message if not connected that an internet connection is required to view the watch list.
				ShowAlert($"Offline", "You must be online to access your watch list.", "OK");
			}
		}

		#endregion
	}
}
