/*
 * Chooses the row template for showtime lists. Share items, showtimes and print-type headers each
 * map to one of two templates, depending on a flag on the view model. OnSelectTemplate tests these
 * types in order and returns on the first match.
 */
using Lanrovo.Mobile.Forms.ViewModels;
using Xamarin.Forms;

namespace Lanrovo.Mobile.Forms.DataTemplates
{
    public class ShowtimesVRTemplateSelector : DataTemplateSelector
    {
        readonly DataTemplate PrintTypeImageTemplate;
        readonly DataTemplate PrintTypeTextTemplate;
        readonly DataTemplate ShowtimeItemTemplate;
        readonly DataTemplate ShowtimeVrItemTemplate;
        readonly DataTemplate ShareShowtimeItemTemplate;
        readonly DataTemplate ShowtimeItemSpacerTemplate;

        public ShowtimesVRTemplateSelector()
        {
            // Each DataTemplate is created once here and returned for every matching item, rather
            // than built on each call.
            ShowtimeItemTemplate = new DataTemplate(typeof(ShowtimeItemTemplate));
            ShowtimeVrItemTemplate = new DataTemplate(typeof(ShowtimeVrItemTemplate));
            PrintTypeImageTemplate = new DataTemplate(typeof(PrintTypeItemImageTemplate));
            PrintTypeTextTemplate = new DataTemplate(typeof(PrintTypeItemTextTemplate));
            ShareShowtimeItemTemplate = new DataTemplate(typeof(ShareShowtimeItemTemplate));
            ShowtimeItemSpacerTemplate = new DataTemplate(typeof(ShowtimeItemSpacerTemplate));
        }

        protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
        {
            if (item is ShareShowtimeItemViewModel shareShowtimeVm)
            {
                return shareShowtimeVm.IsSpacer ? ShowtimeItemSpacerTemplate : ShareShowtimeItemTemplate;
            }

            if (item is StartTimeViewModel showtimeVm)
            {
                // A StartTimeViewModel whose Showtime.IsVR is true gets the VR button template;
                // otherwise it gets the standard showtime template.
                return showtimeVm.Showtime.IsVR ? ShowtimeVrItemTemplate : ShowtimeItemTemplate;
            }

            if (item is PrintTypeViewModel printTypeVm)
            {
                return printTypeVm.ShowImage ? PrintTypeImageTemplate : PrintTypeTextTemplate;
            }

            // Any other item, including null, falls back to the image print-type template.
            return PrintTypeImageTemplate;
        }
    }
}
