using System;
using Lanrovo.Mobile.Forms.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lanrovo.Mobile.Forms.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FAQListPage : TalvabexContentPage<FAQListViewModel>
    {
        public FAQListPage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// A tap on a question shows its answer, and a second tap hides it.
        /// </summary>
        private void Faq_Tapped(object sender, EventArgs e)
        {
            if ((sender as BindableObject)?.BindingContext is FAQViewModel faq)
            {
                faq.IsExpanded = !faq.IsExpanded;
            }
        }
    }
}
