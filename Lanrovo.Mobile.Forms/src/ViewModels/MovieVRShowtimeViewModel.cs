/*
 * Holds one VR showtime's movie id, theater and date, and turns a tap into navigation to the movie
 * detail page that carries those same three values. The constructor stores them and wires
 * NavigateToDetailsCommand through SetupAsyncCommand so that OnVrMovieTapped runs as an async
 * task.
 */
using System;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using Xamarin.Forms;
using Newtonsoft.Json;

using Lanrovo.Web.Umbraco.Mobile.ApiModels;
using Lanrovo.Mobile.Forms.Services;
using Attribute = Lanrovo.Web.Umbraco.Mobile.ApiModels.Attribute;
using System.Threading.Tasks;
using Autofac;

namespace Lanrovo.Mobile.Forms.ViewModels
{
	public class MovieVRShowtimeViewModel : TalvabexViewModel
	{
		private readonly int _lanrovoId;
		private readonly BasicTheater _theater;
		private readonly DateTime _selectedDate;

		#region Interactivity

		public ICommand NavigateToDetailsCommand { get; set; }

		#endregion Interactivity

		/// <summary>
		/// No argument is checked, so a null theater is passed to the detail parameters as it was
		/// given.
		/// </summary>
		public MovieVRShowtimeViewModel(ILifetimeScope scope, int lanrovoId, BasicTheater theater, DateTime selectedDate) : base(scope)
		{			
			_lanrovoId     = lanrovoId;
			_theater        = theater;
			_selectedDate   = selectedDate;

			NavigateToDetailsCommand = SetupAsyncCommand(OnVrMovieTapped);
		}

		private async Task OnVrMovieTapped()
		{
			await Navigate<MovieDetailViewModel, MovieDetailViewModel.Parameters>(new MovieDetailViewModel.Parameters()
			{
				LanrovoId = _lanrovoId,
				Theater = _theater,
				SelectedDate = _selectedDate
			});
		}
	}
}
