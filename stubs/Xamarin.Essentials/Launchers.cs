// Stand-in for Xamarin.Essentials' Browser, Launcher, Email, PhoneDialer, Share, Map and AppInfo: print one line saying what would open
// (e-mail only where the phone has a mail account, with the body's text on a line under it).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public enum BrowserLaunchMode
    {
        SystemPreferred,
        External
    }

    public static class Browser
    {
        public static Task OpenAsync(string uri, BrowserLaunchMode launchMode) => Opened.Say("Browser", uri);

        public static Task OpenAsync(Uri uri, BrowserLaunchMode launchMode) => Opened.Say("Browser", uri?.ToString());
    }

    public static class Launcher
    {
        public static Task<bool> CanOpenAsync(string uri) => Task.FromResult(true);

        public static Task OpenAsync(Uri uri) => Opened.Say("Launcher", uri?.ToString());
    }

    public enum EmailBodyFormat
    {
        PlainText,
        Html
    }

    public class EmailMessage
    {
        public string Subject { get; set; }

        public string Body { get; set; }

        public EmailBodyFormat BodyFormat { get; set; }

        public List<string> To { get; set; } = new List<string>();

        public List<EmailAttachment> Attachments { get; set; } = new List<EmailAttachment>();
    }

    public class EmailAttachment
    {
        public EmailAttachment(string fullPath) => FullPath = fullPath;

        public string FullPath { get; }
    }

    public static class Email
    {
        // A phone with no mail account: the file "no-email-account" in the phone's data folder.
        static bool HasAccount => !File.Exists(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "no-email-account"));

        // Throws before composing, as Xamarin.Essentials does where no mail client can send.
        public static Task ComposeAsync(EmailMessage message)
        {
            if (!HasAccount)
                throw new FeatureNotSupportedException();
            string to = string.Join(", ", message?.To ?? new List<string>());
            string line = $"to {to}: {message?.Subject}";
            if (message?.Attachments?.Count > 0)
                line += " [attached: " + string.Join(", ", message.Attachments.Select(a => Path.GetFileName(a.FullPath))) + "]";
            Opened.Say("Email", line);
            // The body's text, under the line, as the mail app would show it.
            string body = message?.BodyFormat == EmailBodyFormat.Html ? WebUtility.HtmlDecode(Regex.Replace(message.Body ?? "", "<[^>]+>", " ")) : message?.Body;
            if (!string.IsNullOrWhiteSpace(body))
                Console.WriteLine(Regex.Replace(body, @"\s+", " ").Trim());
            return Task.CompletedTask;
        }
    }

    public static class PhoneDialer
    {
        public static void Open(string number) => Opened.Say("PhoneDialer", number);
    }

    public class ShareTextRequest
    {
        public string Subject { get; set; }

        public string Title { get; set; }

        public string Text { get; set; }
    }

    public static class Share
    {
        public static Task RequestAsync(ShareTextRequest request) =>
            Opened.Say("Share", $"{request?.Title}: {request?.Text}");
    }

    public enum NavigationMode
    {
        None,
        Driving
    }

    public class MapLaunchOptions
    {
        public string Name { get; set; }

        public NavigationMode NavigationMode { get; set; }
    }

    public static class Map
    {
        public static Task OpenAsync(Location location, MapLaunchOptions options) =>
            Opened.Say("Map", $"{options?.Name} at {location?.Latitude}, {location?.Longitude} ({options?.NavigationMode})");
    }

    public static class AppInfo
    {
        public static void ShowSettingsUI() => Opened.Say("AppInfo", "the app's settings");
    }

    static class Opened
    {
        // One line on standard output, e.g. "[Browser] https://...".
        public static Task Say(string what, string text)
        {
            text = (text ?? string.Empty).Replace("\r", string.Empty).Replace("\n", " | ").TrimEnd(' ', '|');
            Console.WriteLine($"[{what}] {text}");
            return Task.CompletedTask;
        }
    }
}
