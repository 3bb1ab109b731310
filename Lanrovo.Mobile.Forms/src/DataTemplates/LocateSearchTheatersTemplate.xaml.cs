/*
 * A list cell that hands its view's binding context to SearchView as its ViewModel every time that
 * context changes.
 */
using System;
using Lanrovo.Mobile.Forms.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lanrovo.Mobile.Forms.DataTemplates
{
    public partial class LocateSearchTheatersTemplate : ViewCell
    {
        public LocateSearchTheatersTemplate()
        {
            InitializeComponent();

            View.BindingContextChanged += View_BindingContextChanged;
        }

        private void View_BindingContextChanged(object sender, EventArgs e)
        {
            // A null context passes through as null; a context of any other type throws
            // InvalidCastException.
            SearchView.ViewModel = (LocateSearchTheatersViewModel)View.BindingContext;
        }
    }
}
