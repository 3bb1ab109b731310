// Stand-in for Xamarin.Essentials' Clipboard, HapticFeedback and exceptions: the clipboard keeps its text, haptics do nothing.
using System;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public static class Clipboard
    {
        static string text;

        public static Task SetTextAsync(string value)
        {
            text = value;
            return Task.CompletedTask;
        }
    }

    public enum HapticFeedbackType
    {
        LongPress
    }

    public static class HapticFeedback
    {
        public static void Perform(HapticFeedbackType type)
        {
        }
    }

    public class FeatureNotSupportedException : NotSupportedException
    {
    }

    public class FeatureNotEnabledException : InvalidOperationException
    {
    }

    public class PermissionException : UnauthorizedAccessException
    {
    }
}
