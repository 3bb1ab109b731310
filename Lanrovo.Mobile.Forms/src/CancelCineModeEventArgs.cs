/*
 * Event data holding one settable CancelCineModeReason value for handlers.
 */
using System;

namespace Lanrovo.Mobile.Forms
{
    public class CancelCineModeEventArgs : EventArgs
    {
        public CancelCineModeReason ReasonCineModeCancelled { get; set; }
    }
}
