/*
 * Builds the confirmation summary page and a shared template that shows a loyalty result as a
 * message label above a caption label.
 */
using Lanrovo.Mobile.Forms.ViewModels;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;
using Xamarin.Forms;

namespace Lanrovo.Mobile.Forms.Views
{
    public partial class ConcessionsConfirmationSummaryPage : TalvabexContentPage<BuyConcessionsConfirmationViewModel>
    {
        /// <summary>
        /// Built once on first use of the class and shared by all page instances.
        /// </summary>
        internal static readonly DataTemplate LoyaltyMessageTemplate = CreateLoyaltyMessageTemplate();

        public ConcessionsConfirmationSummaryPage()
        {
            InitializeComponent();
        }

        private static DataTemplate CreateLoyaltyMessageTemplate()
        {
            // The factory runs on each instantiation, so each item gets its own labels.
            return new DataTemplate(() =>
            {
                var loyaltyMessageLabel = new Label
                {
                    StyleId = "LoyaltyMessageLabel",
                    LineBreakMode = LineBreakMode.WordWrap
                };
                // Looked up by key dynamically, so a later replaced style still reaches these
                // labels.
                loyaltyMessageLabel.SetDynamicResource(VisualElement.StyleProperty, "smallTextStyle");
                // Resolved against each item's binding context by property name.
                loyaltyMessageLabel.SetBinding(Label.TextProperty, nameof(LoyaltyResultMessage.Message));

                var loyaltyCaptionLabel = new Label
                {
                    StyleId = "LoyaltyCaptionLabel",
                    LineBreakMode = LineBreakMode.WordWrap
                };
                loyaltyCaptionLabel.SetDynamicResource(VisualElement.StyleProperty, "smallTextStyle");
                loyaltyCaptionLabel.SetBinding(Label.TextProperty, nameof(LoyaltyResultMessage.Caption));

                return new StackLayout
                {
                    Children = { loyaltyMessageLabel, loyaltyCaptionLabel }
                };
            });
        }
    }
}
