/*
 * A FAQ item template that, when its binding context becomes a FAQ view model not yet initialized,
 * starts that view model's initialization.
 */
namespace Lanrovo.Mobile.Forms.Views
{
    using System;

    using Lanrovo.Mobile.Forms.ViewModels;
    using CommunityToolkit.Mvvm.Input;

    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;

    /// <summary>
    /// The Movie Reward Item template.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MovieRewardsFAQItemTemplate : StackLayout
    {
        /// <summary>
        /// A null binding context yields null, while a context of any other type throws when read.
        /// </summary>
        private MovieRewardsFAQViewModel vm => (MovieRewardsFAQViewModel)this.BindingContext;

        /// <summary>
        /// The movie reward item template.
        /// </summary>
        public MovieRewardsFAQItemTemplate()
        {
            this.InitializeComponent();
        }

        protected override async void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();

            // The null check covers a cleared context, and the flag check skips view models
            // already marked initialized.
            if (this.vm != null && this.vm.IsInitialized == false)
            {
                await this.vm.Initialize();
            }
        }
    }
}
