/*
 * Renders one tab header as a title label above a bar, restyling both from theme resources
 * whenever IsSelected is set. TabSelectionChangedArgs carries the index of a newly chosen tab as
 * event data.
 */
using System;
using System.ComponentModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lanrovo.Mobile.Forms.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TalvabexTabView : ContentView
    {
        /// <summary>
        /// Starts false, so every new tab is drawn unselected by the constructor.
        /// </summary>
        bool _isSelected = false;

        public string Title 
        { 
            get { return TitleLabel.Text; }
            set { TitleLabel.Text = value; }
        }

        public bool IsSelected 
        { 
            get { return _isSelected; }
            set 
            { 
                // The field is set before restyling because SetTabStyle chooses the look from it.
                _isSelected = value;
                SetTabStyle(_isSelected);
            }
        }

        public TalvabexTabView(bool fixedLayout = true)
        {
            InitializeComponent();

            // Fixed tabs fill the width they are given, while other tabs take their content width,
            // aligned to the start.
            if (fixedLayout)
            {
                Container.HorizontalOptions = LayoutOptions.Fill;
            }
            else
            {
                Container.HorizontalOptions = LayoutOptions.StartAndExpand;
            }

            SetTabStyle(_isSelected);
        }

        protected void SetTabStyle(bool isSelected)
        {
            if (_isSelected)
            {
                // Dynamic resource links make the label and bar follow later changes to these
                // resource keys, such as a theme switch.
                TitleLabel.SetDynamicResource(StyleProperty, "selectedTabTextStyle");
                TitleLabel.SetDynamicResource(Label.TextColorProperty, "selectedTabTextColor");
                SelectedBar.SetDynamicResource(BackgroundColorProperty, "selectedTabBarColor");
            }
            else
            {
                TitleLabel.SetDynamicResource(StyleProperty, "unselectedTabTextStyle");
                TitleLabel.SetDynamicResource(Label.TextColorProperty, "unselectedTabTextColor");
                SelectedBar.SetDynamicResource(BackgroundColorProperty, "separatorColor");
            }
        }
    }

    public class TabSelectionChangedArgs : EventArgs
    {
        public int NewTabIndex { get; set; }
    }
}
