/*
 * Builds one print-type group of showtimes for a theater and movie: the header name, the format
 * icons, a combined accessibility line and a grid of start-time items. The full constructor does
 * all the work in a fixed order: it stores the inputs, wraps each showtime in a
 * StartTimeViewModel, pads the grid with spacers and an optional share button, builds the
 * print-type list, composes the accessibility text and then sets IsInitialized. Most getters read
 * straight from PrintTypeShowtimes and return null or empty when no group is set.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Autofac;
using Lanrovo.Mobile.Forms;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Lanrovo.Mobile.Forms.ViewModels
{
	public class ShowtimesByPrintTypeViewModel : TalvabexViewModel
	{
		public BasicMovie Movie
		{
			get => _movie;
			set => SetProperty(ref _movie, value);
		}

		private BasicMovie _movie;

		public BasicTheater Theater
		{
			get => _theater;
			set => SetProperty(ref _theater, value);
		}

		private BasicTheater _theater;

		public bool PassRestricted
		{
			get { return _passRestricted; }
			set
			{
				_passRestricted = value;
				RaisePropertyChanged("PassRestricted");
			}
		}

		bool _passRestricted;

		public ShowtimesByPrintType PrintTypeShowtimes
		{
			get { return _printTypeShowtimes; }
			set
			{
				_printTypeShowtimes = value;
				// Most getters here are derived from this group, so replacing it raises a change
				// for every property rather than for this one alone.
				this.RaiseAllPropertiesChanged();
			}
		}

		ShowtimesByPrintType _printTypeShowtimes;

		public string PrintTypeName
		{
			get
			{
				if (_printTypeShowtimes != null)
				{
					// A group named "IMAX 2D" with a non-empty seating string S shows as "IMAX 2D
					// - S"; with an empty one it shows just "IMAX 2D".
					if (_printTypeShowtimes.GetReservedSeatingDisplayString() != string.Empty)
					{
						return string.Format("{0} - {1}", _printTypeShowtimes.PrintTypeName, _printTypeShowtimes.GetReservedSeatingDisplayString());
					}
					else
					{
						return _printTypeShowtimes.PrintTypeName;
					}
				}
				else
				{
					return string.Empty;
				}
			}
		}

		public List<AccessibilityAttribute> AccessibilityAttributes
		{
			get
			{
				if (_printTypeShowtimes != null) return _printTypeShowtimes.AccessibilityAttributes;
				return null;
			}
		}

		public bool HasLuxuryLoungers
		{
			// Raises no change notification; it is only set by GeneratePrintTypeViewModels, before
			// the accessibility text that reads it is composed.
			set => _hasLuxuryLoungers = value;
			get => _hasLuxuryLoungers;
		}

		public string LuxuryLoungersText => "Luxury Loungers";

		private bool _hasLuxuryLoungers = false;

		public bool HasAccessibilityAttributes
		{
			get
			{
				// A null list and an empty list both count as having no attributes here and in
				// AccessibilityAttributesCount.
				return AccessibilityAttributes != null && AccessibilityAttributes.Count > 0;
			}
		}

		public int AccessibilityAttributesCount
		{
			get
			{
				if (AccessibilityAttributes == null)
					return 0;

				return AccessibilityAttributes.Count;
			}
		}

		public string RestrictionText
		{
			get => _restrictionText;
			set
			{
				if (value != _restrictionText)
				{
					_restrictionText = value;
					RaisePropertyChanged("RestrictionText");
				}
			}
		}

		private string _restrictionText = "No Passes";

		public string AccessabiltyText
		{
			get => _accessabiltyText;
			set
			{
				if (value != _accessabiltyText)
				{
					_accessabiltyText = value;
					RaisePropertyChanged("AccessabiltyText");
				}
			}
		}

		private string _accessabiltyText = "No Passes";

		public List<BasicShowtime> Showtimes
		{
			get
			{
				if (_printTypeShowtimes != null)
					return _printTypeShowtimes.Showtimes;
				return null;
			}
		}

		public List<PrintTypeViewModel> PrintTypes { get; set; }

		private ObservableCollection<StartTimeViewModel> _startTimesForiOS;
		public ObservableCollection<StartTimeViewModel> StartTimesForiOS
		{
			get => _startTimesForiOS;
			protected set 
			{ 
				_startTimesForiOS = value;
				RaisePropertyChanged("StartTimesForiOS"); 
			}
		}

		public List<StartTimeViewModel> SellableShowtimes
		{
			// Share buttons and spacers are both ShareShowtimeItemViewModel, so the type test
			// leaves only real showtimes that can still be sold. It needs StartTimesForiOS, which
			// only the full constructor creates.
			get => StartTimesForiOS.ToList().FindAll(x => x.CanSellTicket && x is not ShareShowtimeItemViewModel);
		}

		public bool IsShareShowtimesVisible
		{
			get => SellableShowtimes.Count > 0 && MobileApp.Instance.Settings.EnableShareShowTimes;
		}

		public ShowtimesByPrintTypeViewModel(ILifetimeScope scope) : base(scope) { }

		public ShowtimesByPrintTypeViewModel(ILifetimeScope scope, BasicTheater theater, ShowtimesByPrintType showtimes, bool passRestricted = false, BasicMovie movie = null) : base(scope)
		{
			_movie = movie;
			_theater = theater;
			PassRestricted = passRestricted;
			PrintTypeShowtimes = showtimes;
			StartTimesForiOS = new ObservableCollection<StartTimeViewModel>();

			MakeThreadSafe(StartTimesForiOS);

			// Each start time receives the group's display name and the group's accessibility
			// attributes, so they travel with it into the purchase flow.
			foreach (var t in PrintTypeShowtimes.Showtimes)
			{
				var startTimeVM = new StartTimeViewModel(Scope, _theater, PrintTypeName, t, _movie);
				startTimeVM.AccessibilityAttributes = PrintTypeShowtimes.AccessibilityAttributes;
				
				StartTimesForiOS.Add(startTimeVM);
			}

			// Checked only after every showtime is added, because visibility depends on there
			// being at least one sellable start time.
			if (IsShareShowtimesVisible)
			{
				// Phones lay the items out in rows of three and get padding so the share button
				// closes a row; other idioms just append the button.
				if (Device.Idiom == TargetIdiom.Phone)
				{
					AddShareShowtimeButtonWithSpacers();
				}
				else
				{
					InsertShareShowtimeButton();
				}
			}
			else if (Device.Idiom == TargetIdiom.Phone)
			{
				AddSpacers();
			}

			PrintTypes = new List<PrintTypeViewModel>();
			// Must run before GenerateAccessabilityProperty, since it is what sets
			// HasLuxuryLoungers from the print attributes.
			GeneratePrintTypeViewModels();
			GenerateAccessabilityProperty();

			IsInitialized = true;
		}

		private void AddShareShowtimeButtonWithSpacers()
		{
			// With 3 or 6 items the row is already full, so a new row is made of two spacers
			// followed by the button, e.g. 3 items become 6 with the button last.
			if (StartTimesForiOS.Count % 3 == 0 && StartTimesForiOS.Count >= 3)
			{
				InsertSpacer();
				InsertSpacer();
				InsertShareShowtimeButton();
				return;
			}

			// Otherwise the row is filled and the button takes its last cell: 4 items get one
			// spacer then the button (6), 5 items get only the button (6), 1 item gets a spacer
			// then the button (3).
			while (StartTimesForiOS.Count % 3 != 0)
			{
				if ((StartTimesForiOS.Count + 1) % 3 == 0)
				{
					InsertShareShowtimeButton();
				}
				else
				{
					InsertSpacer();
				}
			}
		}

		private void AddSpacers()
		{
			// With no showtimes the count is 0, so the loop never runs and Showtimes[0] is never
			// read.
			while (StartTimesForiOS.Count % 3 != 0)
			{
				InsertSpacer();
			}
		}

		private void InsertShareShowtimeButton()
		{
			// Uses the group's first showtime as the item's own showtime, so it needs at least
			// one; the sellable list is taken at the moment of insertion.
			StartTimesForiOS.Add(new ShareShowtimeItemViewModel(Scope, SellableShowtimes, _theater, PrintTypeName, PrintTypeShowtimes.Showtimes[0], _movie));
		}

		private void InsertSpacer()
		{
			// Spacers are the same type as the share button, flagged IsSpacer, which keeps them
			// out of SellableShowtimes.
			StartTimesForiOS.Add(new ShareShowtimeItemViewModel(Scope, SellableShowtimes, _theater, PrintTypeName, PrintTypeShowtimes.Showtimes[0], _movie) { IsSpacer = true });
		}

		private void GenerateAccessabilityProperty()
		{
			// Parts are joined with four spaces and the result is trimmed, so a leading separator
			// vanishes; e.g. pass restricted with loungers gives "No Passes    Luxury Loungers".
			string accesibiltyStatement = string.Empty;

			if (PassRestricted)
				accesibiltyStatement = RestrictionText;

			if (HasLuxuryLoungers && !string.IsNullOrWhiteSpace(LuxuryLoungersText))
				accesibiltyStatement += $"{"    "}{LuxuryLoungersText}";

			string reservedSeating = PrintTypeShowtimes.GetReservedSeatingDisplayString();
			if (!string.IsNullOrWhiteSpace(reservedSeating))
				accesibiltyStatement += $"{"    "}{reservedSeating}";

			if (HasAccessibilityAttributes)
			{
				foreach (var attribute in AccessibilityAttributes)
				{
					attribute.Name.Replace(" ", "-");
					accesibiltyStatement += $"{"    "}{attribute.Name}";
				}
			}

			AccessabiltyText = accesibiltyStatement.Trim();
		}

		private void GeneratePrintTypeViewModels()
		{
			// Computed once, so every attribute item gets the same linked flag: true when any
			// showtime has a non-zero LinkedShowtimeId.
			bool linkedShowtimeExists = PrintTypeShowtimes.Showtimes.Any(x => x.LinkedShowtimeId != 0);
			// Items are added in DisplayOrder, which sets the order in which the formats appear.
			foreach (var attribute in PrintTypeShowtimes.PrintAttributes.OrderBy(x => x.DisplayOrder))
			{
				var printTypeModel = new PrintTypeViewModel(Scope);
				printTypeModel.HasLinkedShowtime = linkedShowtimeExists;
				switch (attribute.DisplayName)
				{
					case "Lanrovo XD":
					case "RealD 3D":
					case "Auro Sound":
					case "D-BOX":
					case "D-BOX Some Seats":
					case "Immersive Cinema":
					case "IMAX 2D":
					case "IMAX 3D":
					case "Ultra 3D":
					case "Dolby Atmos":
					case "Camp Lanrovo":
					case "ScreenX":
						// Only these named formats are marked to show their image; every other
						// name, including Digital Cinema and 35mm Film, is shown without one.
						printTypeModel.ShowImage = true;
						printTypeModel.PrintTypeValue = attribute.DisplayName;
						break;
					case "Luxury Lounger":
						HasLuxuryLoungers = true;
						// Inside a switch within a foreach, continue moves on to the next
						// attribute, so a lounger adds no item and only sets the flag.
						continue;
					case "Digital Cinema":
					case "35mm Film":
						printTypeModel.ShowImage = false;
						printTypeModel.PrintTypeValue = attribute.DisplayName;
						break;
					default:
						printTypeModel.ShowImage = false;
						printTypeModel.PrintTypeValue = attribute.DisplayName;
						break;
				}
				printTypeModel.Description = attribute.Description;
				printTypeModel.ImageUrl = attribute.ImageUrl;
				PrintTypes.Add(printTypeModel);
			}

			//Add Attribute Text Item
			if (!string.IsNullOrEmpty(PrintTypeShowtimes.PrintAttributesText))
			{
				PrintTypeViewModel printTypeModel = new PrintTypeViewModel(Scope);
				printTypeModel.ShowImage = false;
				printTypeModel.PrintTypeValue = PrintTypeShowtimes.PrintAttributesText;
				printTypeModel.Description = PrintTypeShowtimes.PrintAttributesText;
				PrintTypes.Add(printTypeModel);
			}

			// Virtual reality age and height policies are appended last, each only when its text
			// is non-empty.
			if (_movie.FlagVirtualReality)
			{
				if (!string.IsNullOrEmpty(_movie.VrAgePolicy))
				{
					PrintTypeViewModel printTypeModel = new PrintTypeViewModel(Scope);
					printTypeModel.ShowImage = false;
					printTypeModel.PrintTypeValue = _movie.VrAgePolicy;
					PrintTypes.Add(printTypeModel);
				}
				if (!string.IsNullOrEmpty(_movie.VrHeightPolicy))
				{
					PrintTypeViewModel printTypeModel = new PrintTypeViewModel(Scope);
					printTypeModel.ShowImage = false;
					printTypeModel.PrintTypeValue = _movie.VrHeightPolicy;
					PrintTypes.Add(printTypeModel);
				}
			}
		}
	}
}
