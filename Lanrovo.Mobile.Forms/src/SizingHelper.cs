using Xamarin.Forms;

namespace Lanrovo.Mobile.Forms
{
    /// <summary>
    /// use to calculate padding needed for dynamically sized clickable area under scan QR code area
    /// </summary>
    public static class SizingHelper
    {
        public static double QRCodeScanPadding(double layoutHeight)
        {
            var verticalAreaTaken = 0.0;
            var paddingAdjust = 0.0;

            // Null status or instance leaves paddingAdjust at 0, so no banner offset is applied.
            if (Account.Instance?.CustomerAcctStatus != null)
            {
                if (Account.Instance.CustomerAcctStatus.IsPaused || Account.Instance.CustomerAcctStatus.IsOnHold)
                {
                    // A pause or hold banner shifts layoutHeight up and the button down, so 90 is
                    // added back here.
                    paddingAdjust = 90;
                }
            }
            if (layoutHeight > 0)
            {
                // crazy thing to find height between button and bottom.  uses a magic layoutHeight, and screenheight.  will be off if there's a pause banner.  just subtract out 90 if there's a pause banner.  it equally moves layoutHEight up and button down, so there's a 180 delta for height
                if (App.Current.ScreenHeight <= 896)
                {
                    // Example: layoutHeight 600 with a banner gives 850 + 90 - 600 = 340.
                    verticalAreaTaken = 850 + paddingAdjust - layoutHeight;
                }
                else if (App.Current.ScreenHeight <= 900)
                {
                    // Heights from 897 to 900 use a smaller base on Android than elsewhere; above
                    // 900 the result stays 0.
                    if (Xamarin.Forms.Device.RuntimePlatform == "Android")
                    {
                        verticalAreaTaken = 700 + paddingAdjust - layoutHeight;
                    }
                    else
                    {
                        verticalAreaTaken = 740 + paddingAdjust - layoutHeight;
                    }
                }
            }
            else
            {
                // we don't really have a valid info to work off of.  need some sigfinicant fudge factoring numbers here.
                if (App.Current.ScreenHeight <= 803)
                {
                    verticalAreaTaken = 900;
                }
                else
                {
                    verticalAreaTaken = 850;
                }
            }

            // A layoutHeight larger than the base would go negative, so the result is floored at
            // 0.
            if (verticalAreaTaken < 0)
            {
                verticalAreaTaken = 0;
            }

            return verticalAreaTaken;
        }
    }
}
