using Lanrovo.Mobile.Forms.ViewModels;

namespace Lanrovo.Mobile.Forms.Views
{
    public interface ITalvabexView
    {
        ITalvabexViewModel ViewModel { get; }
        void ApplyTheme(AppTheme theme);
        void Stop();
    }

    public interface ITalvabexView<TViewModel> : ITalvabexView where TViewModel : class, ITalvabexViewModel
    {
        new TViewModel ViewModel { get; set; }
    }

    public interface ITalvabexScrollableView
    {
        void ScrollToTop();
    }

    /// <summary>
    /// The main page's tabs; the values are the tabs' child indexes.
    /// </summary>
    public enum MainPageTab
    {
        Home = 0,
        Movies = 1,
        Theaters = 2,
        Rewards = 3,
        More = 4
    }
}
