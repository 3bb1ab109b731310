namespace Lanrovo.Mobile.Forms {
    /// <summary>
    /// The step a paused membership has reached on its way back (SubscriptionsMainViewModel.UnPausePhase).
    /// </summary>
    public enum Phase {
        Phase1 = 1
    }
}
