/*
 * Shows the list of FAQs for one category. Prepare picks the category, Initialize reports the
 * screen name, and LoadFaqs then fetches that category's questions from MobileClient. Each
 * returned Faq is wrapped in a FAQViewModel for display, and a view event is tracked for three
 * subscription-related categories. The generated Category, Faqs and FaqVMs properties hold the
 * shared state, while IsBusy and ServiceCallException report progress and failure. Prepare must
 * run before Initialize, because both the screen name and the request depend on Category.
 */
using Autofac;
using Lanrovo.Mobile.Common;
using Lanrovo.Mobile.Forms.Extensions;
using Lanrovo.Mobile.Forms.Services.Teal;
using Lanrovo.Web.Umbraco.Mobile.ApiClients;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;
using CommunityToolkit.Mvvm.ComponentModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    public partial class FAQListViewModel : LoyaltyBaseViewModel, ITalvabexViewModel<FAQListViewModel.Parameters>
    {
        /// <summary>
        /// The toolkit generates a public Category property from this field.
        /// NotifyPropertyChangedFor also raises a change for HeadingCaption, because that caption
        /// is computed from Category and has no field of its own.
        /// </summary>
        [ObservableProperty, NotifyPropertyChangedFor(nameof(HeadingCaption))]
        protected FaqCategory category;

        /// <summary>
        /// Holds the raw FAQ records as the server returned them; LoadFaqs builds FaqVMs from this
        /// list.
        /// </summary>
        [ObservableProperty]
        protected List<Faq> faqs;

        /// <summary>
        /// Holds one FAQViewModel per entry of Faqs, in the same order; the view binds its rows to
        /// this list.
        /// </summary>
        [ObservableProperty]
        private List<FAQViewModel> faqVMs;

        /// <summary>
        /// Serves as both the screen heading and the analytics screen name. A category without its
        /// own case falls back to the enum name plus " FAQ", so General gives "General FAQ" and
        /// Connections gives "Connections FAQ". The LanrovoCash case returns its text without that
        /// suffix.
        /// </summary>
        public string HeadingCaption
        {
            get
            {
                switch (Category)
                {
                    case FaqCategory.Subscriptions:
                        // ProgramName comes from the base class, so this caption follows whatever
                        // program name the base class supplies.
                        return $"{ProgramName} FAQ";
                    case FaqCategory.MovieRewards:
                        return "Movie Rewards FAQ";
                    case FaqCategory.MovieClubLite:
                        return "Movie Club Lite FAQ";
                    case FaqCategory.MovieClubPause:
                        return "Movie Club Pause FAQ";
                    case FaqCategory.LanrovoCash:
                        return "Lanrovo Cash";
                    case FaqCategory.MFA:
                        return "Multi Factor Authentication FAQ";
                    default:
                        return $"{Category.ToString()} FAQ";
                }
            }
        }

        /// <summary>
        /// Member names matter, because LoadFaqs sends Category.ToString() as the request key, so
        /// renaming a member changes what is requested. Values run from General = 0 to MFA = 7, and
        /// General is also the value Category holds when nothing sets it.
        /// </summary>
        public enum FaqCategory
        {
            General = 0,
            Connections,
            Subscriptions,
            MovieRewards,
            MovieClubLite,
            MovieClubPause,
            LanrovoCash,
            MFA
        }

        /// <summary>
        /// This is the navigation argument that Prepare receives.
        /// </summary>
        public class Parameters
        {
            public FaqCategory Category { get; set; }
        }

        public FAQListViewModel(ILifetimeScope scope) : base(scope)
        {
            Title = "Frequently Asked Questions";
        }

        /// <summary>
        /// Runs with the navigation arguments before Initialize. A null argument leaves Category
        /// unchanged, which on a fresh instance means General.
        /// </summary>
        public void Prepare(FAQListViewModel.Parameters parameters)
        {
            if (parameters != null)
                Category = parameters.Category;
        }

        /// <summary>
        /// The order matters. Base initialization runs first, then the screen is measured with
        /// HeadingCaption, which already reflects the category set by Prepare, and only then are
        /// the FAQs loaded.
        /// </summary>
        public override async Task Initialize()
        {
            await base.Initialize();
            Analytics.MeasureScreen(HeadingCaption);
            await LoadFaqs();
        }

        private async Task LoadFaqs()
        {
            try
            {
                IsBusy = true;

                // Cleared before each attempt so that an error from an earlier load does not stay
                // visible after this load succeeds.
                ServiceCallException = null;

                var client = new MobileClient();
                // The category is sent by its enum name, so MovieClubLite, for example, is sent as
                // "MovieClubLite".
                var result = await client.GetFaqsv2(Category.ToString());
                Faqs = result.Data;
                // If the response holds no data list, Select throws ArgumentNullException, and the
                // catch below handles it like any other service failure.
                FaqVMs = Faqs.Select(x => x.ToFAQViewModel(Scope)).ToList();
                // Page-view tracking happens only after a successful load and only for these three
                // categories. Every other category, MovieRewards included, records nothing here.
                switch (Category)
                {
                    case FaqCategory.Subscriptions:
                        TealiumService.TrackViewEventByPageName("movie club faq");
                        break;
                    case FaqCategory.MovieClubLite:
                        TealiumService.TrackViewEventByPageName("movie club lite faq");
                        break;
                    case FaqCategory.MovieClubPause:
                        TealiumService.TrackViewEventByPageName("movie club pause faq");
                        break;
                }
            }
            catch (Exception ex)
            {
                // The exception is kept on the view model so the view can reflect the failure, in
                // addition to the alert that HandleException shows.
                ServiceCallException = ex;
                HandleException(ex, "Loading FAQs", true, HandleExceptionType.ShowAlert);
            }
            finally
            {
                // Runs on success and on failure alike, so the busy indicator is cleared either
                // way.
                IsBusy = false;
            }
        }

        protected List<Faq> GenTestData()
        {
            return new List<Faq>()
            {
                new Faq()
                {
                    Question = "How do I use Connections?",
                    Answer = "Scan your connection code when you purchase."
                },
                new Faq()
                {
                    Question = "Where Do I get the app?",
                    Answer = "Go to the Apple store for iPhone apps and search for the Lanrovo app. Go to the Google play store for Android devices.",
                },
                new Faq()
                {
                    Question = "How much does Connections Cost?",
                    Answer = "Connections is a free loyalty program for all Lanrovo users."
                },
                new Faq()
                {
                    Question = "How big can these answers be?",
                    Answer = "Lorem Ipsum has been the industry's standard dummy text ever since the 1500s, when an unknown printer took a galley of type and scrambled it to make a type specimen book. It has survived not only five centuries, but also the leap into electronic typesetting, remaining essentially unchanged. It was popularised in the 1960s with the release of Letraset sheets containing Lorem Ipsum passages, and more recently with desktop publishing software like Aldus PageMaker including versions of Lorem Ipsum.",
                },
                new Faq()
                {
                    Question = "How do I use Connections1?",
                    Answer = "Scan your connection code when you purchase.",
                },
                new Faq()
                {
                    Question = "How do I use Connections2?",
                    Answer = "Scan your connection code when you purchase.",
                },
                new Faq()
                {
                    Question = "How do I use Connections3?",
                    Answer = "Scan your connection code when you purchase.",
                },
                new Faq()
                {
                    Question = "How do I use Connections4?",
                    Answer = "Many desktop publishing packages and web page editors now use Lorem Ipsum as their default model text, and a search for 'lorem ipsum' will uncover many web sites still in their infancy",
                },
                new Faq()
                {
                    Question = "How do I use Connections5?",
                    Answer = "Scan your connection code when you purchase.",
                },
                new Faq()
                {
                    Question = "How do I use Connections6?",
                    Answer = "Scan your connection code when you purchase.",
                },
                new Faq()
                {
                    Question = "How do I use Connections7?",
                    Answer = "Scan your connection code when you purchase.",
                },
                new Faq()
                {
                    Question = "How do I use Connections8?",
                    Answer = "Scan your connection code when you purchase.",
                },
                new Faq()
                {
                    Question = "How do I use Connections9?",
                    Answer = "Scan your connection code when you purchase.",
                },
                new Faq()
                {
                    Question = "How do I use Connections10?",
                    Answer = "Scan your connection code when you purchase.",
                },
                new Faq()
                {
                    Question = "How do I use Connections11?",
                    Answer = "Scan your connection code when you purchase.",
                },
                new Faq()
                {
                    Question = "How do I use Connections12?",
                    Answer = "Scan your connection code when you purchase.",
                },
                new Faq()
                {
                    Question = "How do I use Connections13?",
                    Answer = "Scan your connection code when you purchase.",
                },
                new Faq()
                {
                    Question = "How do I use Connections14?",
                    Answer = "Scan your connection code when you purchase.",
                },
                new Faq()
                {
                    Question = "How do I use Connections15?",
                    Answer = "Scan your connection code when you purchase.",
                },
                new Faq()
                {
                    Question = "How do I use Connections16?",
                    Answer = "Scan your connection code when you purchase.",
                },
                new Faq()
                {
                    Question = "How do I use Connections17?",
                    Answer = "Scan your connection code when you purchase.",
                }
            };
        }
    }
}
