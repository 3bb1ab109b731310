/*
 * Runs a carousel of flash cards. Each position change marks only the shown card as playing,
 * toggles the Continue and Skip buttons, and records view times for the card entered and the card
 * left. The first card starts playing once the view model is set, and Stop detaches the position
 * handler.
 */
using System;
using Lanrovo.Mobile.Forms.ViewModels;
using Xamarin.Forms;

namespace Lanrovo.Mobile.Forms.Views
{
  public partial class FlashCardsPage : TalvabexContentPage<FlashCardsPageViewModel>
  {
    /// <summary>
    /// Index of the last shown card; -1 means none yet, so the first position change records no end
    /// time.
    /// </summary>
    private int _currentCardIndexPosition = -1;

    public FlashCardsPage()
    {
      InitializeComponent();

      AnimationCarouselView.PositionChanged += OnAnimationCarouselViewPositionSelected;

      if (Device.RuntimePlatform == "iOS")
      {
        AnimationCarouselView.PeekAreaInsets = new Thickness(-2, -2, 0, 0);
      }
    }

    protected override void OnViewModelSet()
    {
      base.OnViewModelSet();
      // Runs after base.OnViewModelSet so that ViewModel is available here.
      StartPlayingFirstFlashCard();
    }
    
    public override void Stop()
    {
      base.Stop();

      // Detaching stops later carousel moves from updating the view model.
      AnimationCarouselView.PositionChanged -= OnAnimationCarouselViewPositionSelected;
    }

    private void OnAnimationCarouselViewPositionSelected(object sender, PositionChangedEventArgs e)
    {
      for (int i = 0; i < ViewModel.FlashCards.Count; i ++)
      {
        ViewModel.FlashCards[i].IsPlaying = i == e.CurrentPosition;
      }
      
      var cardIndexPosition = e.CurrentPosition;
      // With 5 cards, only position 4 shows and enables Continue and hides Skip.
      if (cardIndexPosition == ViewModel.FlashCards.Count - 1)
      {
        ViewModel.ContinueButtonVisible = true;
        ViewModel.ContinueButtonEnabled = true;
        ViewModel.SkipButtonVisible = false;
      }
      else
      {
        ViewModel.ContinueButtonVisible = false;
        ViewModel.ContinueButtonEnabled = false;
        ViewModel.SkipButtonVisible = true;
      }

      var currentFlashCard = ViewModel.FlashCards[cardIndexPosition];
      // The previous index is passed before it is overwritten below, so the card being left gets
      // its end time.
      CaptureCardAnalytics(currentFlashCard, _currentCardIndexPosition);
      _currentCardIndexPosition = cardIndexPosition;
    }

    private void CaptureCardAnalytics(FlashCardViewModel currentFlashCard, int previousCardIndexPosition)
    {
      try
      {
        currentFlashCard.CardViewed = true;
        currentFlashCard.ViewedStartTime = DateTime.Now;
        // Bounds check that skips the initial -1.
        if (previousCardIndexPosition >= 0 && previousCardIndexPosition <= ViewModel.FlashCards.Count - 1)
        {
          ViewModel.FlashCards[previousCardIndexPosition].ViewedEndTime = DateTime.Now;
        }
      }
      catch (Exception ex)
      {
        var errMessage = $"Error capturing Card Analytics: {Environment.NewLine}{ex}";

        MobileApp.Instance.TraceWarn(nameof(FlashCardsPage), errMessage);
        MobileApp.Instance.MobileAnalytics.ReportException(ex, null);
      }
    }

    private void StartPlayingFirstFlashCard()
    {
      if (ViewModel.FlashCards[0] != null)
      {
        ViewModel.FlashCards[0].IsPlaying = true;
      }
    }
  }
}
