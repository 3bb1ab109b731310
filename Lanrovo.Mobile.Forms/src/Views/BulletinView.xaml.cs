using Lanrovo.Mobile.Forms.CustomElements;
using Lanrovo.Mobile.Forms.ViewModels;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lanrovo.Mobile.Forms.Views
{
    /// <summary>
    /// Displays a bulletin.
    /// </summary>
    public partial class BulletinView : TalvabexContentView<BulletinViewModel>
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="BulletinView" /> class.
        /// </summary>
        public BulletinView()
        {
            InitializeComponent();
        }

        #endregion Constructor

        #region Methods

        /// <summary>
        /// Called whenever the <see cref="P:Xamarin.Forms.VisualElement.BindingContext" /> changes.
        /// </summary>
        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();

            // handle changes to our binding context.
            if (BindingContext is BulletinViewModel vm)
            {
                ViewModel = vm;
                if (ViewModel != null)
                {
                    // The bulletin may already be set when the context is bound, so it is styled
                    // now; otherwise styling waits for the TalvabexBulletin change notification.
                    if (ViewModel.TalvabexBulletin != null)
                        StyleBulletin();

                    // This subscription is what lets later bulletin assignments restyle the card.
                    ViewModel.PropertyChanged += VM_PropertyChanged;
                }
            }
        }

        /// <summary>
        /// A method to handle stopping the UI, and prevent memory leaks.
        /// </summary>
        public override void Stop()
        {
            base.Stop();

            // Stop can run before any BulletinViewModel was bound, so ViewModel may still be null
            // here.
            if (ViewModel != null)
            {
                // unsubscribe from event handlers.
                ViewModel.PropertyChanged -= VM_PropertyChanged;
            }
        }

        /// <summary>
        /// Raised when a property on the view model has changed.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">A <see cref="System.ComponentModel.PropertyChangedEventArgs" /> that contains the event data.</param>
        private void VM_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // if the source of the event was our TalvabexBulletin property.
            if (e.PropertyName == nameof(ViewModel.TalvabexBulletin) && ViewModel.TalvabexBulletin != null)
                StyleBulletin();
        }

        /// <summary>
        /// Styles our bulletin with icon, background color etc.
        /// </summary>
        private void StyleBulletin()
        {
            // A type not listed here leaves the icon as it was.
            switch (ViewModel.TalvabexBulletin.Type)
            {
                case BulletinType.Warning:
                    // A dynamic resource lets the icon follow theme changes without restyling.
                    BulletinIcon.SetDynamicResource(Image.SourceProperty, "warningOverlayIcon");
                    break;

                case BulletinType.Informational:
                    // Informational bulletins show no icon, so the title or description starts at
                    // the left edge.
                    BulletinIcon.IsVisible = false;
                    break;

                case BulletinType.Brochure:
                    BulletinIcon.SetDynamicResource(Image.SourceProperty, "calendarIcon");
                    break;
            }

            // These changes are applied only when OnlyContent is true, so the card shows just its
            // content.
            if (ViewModel.OnlyContent)
            {
                MainFrame.Margin = new Thickness(0, 0, 0, 0); // remove any margins from the content view.
                MainFrame.Padding = new Thickness(0, 0, 0, 0); // remove any padding from the content view.
                ContentStack.Margin = new Thickness(0, 0, 0, 0); // remove any margin from the internal stack layout.
                MainFrame.HasShadow = false; // remove our shadow effect.
                MainFrame.BorderColor = Color.Transparent; // make our border Transparent.
            }
        }

        #endregion Methods
    }
}
