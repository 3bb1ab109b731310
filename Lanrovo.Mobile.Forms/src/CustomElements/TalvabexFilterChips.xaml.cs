/*
 * Displays a set of removable filter chips backed by the Chips collection of Item; tapping a
 * chip's close image removes that chip's Item from Chips, and because the collection is
 * observable, views bound to it see the removal.
 */
using Lanrovo.Mobile.Forms.Models;
using FFImageLoading.Svg.Forms;
using System;
using System.Collections.ObjectModel;
using System.Windows.Input;
using Xamarin.CommunityToolkit.Effects;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lanrovo.Mobile.Forms.CustomElements
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class TalvabexFilterChips : ContentView
	{
		#region Events/Delegates

		public delegate System.Threading.Tasks.Task ChipTapped_Handler();
		#endregion

		#region Bindable Properties

		/// <summary>
		/// Two-way binding lets a view model supply the collection; removals always act on
		/// whichever collection is current at the time.
		/// </summary>
		public static readonly BindableProperty ChipsProperty = BindableProperty.Create(nameof(Chips), typeof(ObservableCollection<Item>), typeof(TalvabexFilterChips), new ObservableCollection<Item>(), BindingMode.TwoWay);
		public ObservableCollection<Item> Chips
		{
			get => (ObservableCollection<Item>)GetValue(ChipsProperty);
			set => SetValue(ChipsProperty, value);
		}

		/// <summary>
		/// Null by default, so no close image is set unless one is bound.
		/// </summary>
		public static readonly BindableProperty CloseIconProperty = BindableProperty.Create(nameof(CloseIcon), typeof(ImageSource), typeof(TalvabexFilterChips), null, BindingMode.TwoWay);
		public ImageSource CloseIcon
		{
			get => (ImageSource)GetValue(CloseIconProperty);
			set => SetValue(CloseIconProperty, value);
		}

		#endregion

		public static readonly BindableProperty ChipTappedCommandProperty = BindableProperty.Create(nameof(ChipTappedCommand), typeof(ICommand), typeof(TalvabexFilterChips), null, BindingMode.TwoWay);
		public ICommand ChipTappedCommand
		{
			get => (ICommand)GetValue(ChipTappedCommandProperty);
			set => SetValue(ChipTappedCommandProperty, value);
		}

		public TalvabexFilterChips()
		{
			InitializeComponent();
		}

		#region Event Handlers

		/// <summary>
		/// Acts only when the sender is an SvgCachedImage whose BindingContext is an Item; any
		/// other sender or context is silently ignored.
		/// </summary>
		private void Remove_Event(object sender, EventArgs e)
		{
			if (sender as SvgCachedImage is SvgCachedImage close_icon
				&& close_icon.BindingContext as Item is Item item)
			{
				// If the item is absent nothing changes, and with duplicates only the first equal
				// entry is removed.
				Chips.Remove(item);
			}
			
		}
		#endregion
	}
}
