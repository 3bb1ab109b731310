// Stand-in for the phone's display and touch: prints the page on top as text and carries out the
// commands tap, hold, type, back, answer and show on it, as a finger would.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using Lanrovo.Mobile.Forms.Services;
using Lanrovo.Mobile.Forms.Views;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Lanrovo.Host
{
    internal sealed class Screen : IProgressIndicator
    {
        private readonly List<object> _dialogs = new List<object>();
        private readonly List<string> _notices = new List<string>();
        private readonly Dictionary<WebView, List<(string Text, string Url)>> _links = new Dictionary<WebView, List<(string, string)>>();
        private List<Target> _targets = new List<Target>();
        private string _progress;

        private sealed class Target
        {
            public string Text;
            public int Depth;
            public Action Tap;
            public Action<string> Type;
            public bool Qualify;
            public Action Hold;
        }

        public Screen()
        {
            MessagingCenter.Subscribe<Page, AlertArguments>(this, Page.AlertSignalName, (page, args) => _dialogs.Add(args));
            MessagingCenter.Subscribe<Page, ActionSheetArguments>(this, Page.ActionSheetSignalName, (page, args) => _dialogs.Add(args));
        }

        #region IProgressIndicator
        public void Show() => _progress = "Loading";
        public void Show(string message) => _progress = message;
        public void ShowToast(string message) => _notices.Add($"[Toast] {message}");
        public void Dismiss() => _progress = null;
        #endregion

        #region Printing
        /// <summary>
        /// The page the user sees: the top popup, else the top modal, else the main page, down to
        /// the current page of navigation and tabbed pages.
        /// </summary>
        private static Page TopPage(out TabbedPage tabs)
        {
            tabs = null;
            if (PopupNavigation.Instance.PopupStack.Count > 0)
                return PopupNavigation.Instance.PopupStack.Last();

            var page = Application.Current?.MainPage;
            var modal = page?.Navigation.ModalStack.LastOrDefault();
            if (modal != null)
                page = modal;
            while (true)
            {
                if (page is NavigationPage navigationPage && navigationPage.CurrentPage != null)
                    page = navigationPage.CurrentPage;
                else if (page is TabbedPage tabbedPage && tabbedPage.CurrentPage != null)
                {
                    tabs = tabbedPage;
                    page = tabbedPage.CurrentPage;
                }
                else
                    return page;
            }
        }

        private static readonly PropertyInfo PlatformEnabled = typeof(VisualElement).GetProperty("IsPlatformEnabled", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);

        /// <summary>
        /// Pages on the display are attached to the phone's platform, as their renderers would be;
        /// an alert a page asked for before that shows then.
        /// </summary>
        private static void Attach(Page page)
        {
            if (page == null)
                return;
            PlatformEnabled?.SetValue(page, true);
            foreach (var child in ((IElementController)page).LogicalChildren.OfType<Page>().ToList())
                Attach(child);
        }

        public string Render()
        {
            var output = new StringBuilder();
            _targets = new List<Target>();
            var mainPage = Application.Current?.MainPage;
            Attach(mainPage);
            foreach (var modal in mainPage?.Navigation.ModalStack.ToList() ?? new List<Page>())
                Attach(modal);
            foreach (var popup in PopupNavigation.Instance.PopupStack.ToList())
                Attach(popup);

            var page = TopPage(out var tabs);
            if (page == null)
                return "(no page)\n";

            var title = tabs?.Title ?? page.Title;
            output.AppendLine($"== {(string.IsNullOrEmpty(title) ? page.GetType().Name : title)} ==");
            if (page.Navigation.NavigationStack.Count > 1 || page.Parent is NavigationPage { Navigation.NavigationStack.Count: > 1 })
                Add("Back", 0, GoBack);

            foreach (var item in (tabs?.ToolbarItems ?? new List<ToolbarItem>()).Concat(page.ToolbarItems))
            {
                var text = string.IsNullOrEmpty(item.Text) ? item.AutomationId ?? item.IconImageSource?.ToString() : item.Text;
                output.AppendLine($"[Toolbar: {text}]");
                Add(text, 0, () => ((IMenuItemController)item).Activate());
            }

            if (tabs != null)
            {
                output.AppendLine("Tabs: " + string.Join(" | ", tabs.Children.Select(child => child == tabs.CurrentPage ? $"*{child.Title}*" : child.Title)));
                foreach (var child in tabs.Children)
                {
                    var tab = child;
                    Add(tab.Title, 0, () =>
                    {
                        if (tabs.CurrentPage == tab)
                            tabs.GetType().GetMethod("SendPageReselected")?.Invoke(tabs, null);
                        else
                        {
                            // As the phone's tab bar does, the page left disappears and the page shown appears.
                            var left = tabs.CurrentPage;
                            tabs.CurrentPage = tab;
                            left?.SendDisappearing();
                            tab.SendAppearing();
                        }
                    });
                }
            }

            Walk(page is ContentPage contentPage ? contentPage.Content : page, output, 1, "");

            if (_progress != null)
                output.AppendLine($"[Progress: {_progress}]");
            foreach (var notice in _notices)
                output.AppendLine(notice);
            _notices.Clear();

            var dialog = _dialogs.FirstOrDefault();
            if (dialog is AlertArguments alert)
            {
                output.AppendLine($"[Alert] {alert.Title}: {alert.Message}");
                output.AppendLine($"  [{alert.Accept}]" + (alert.Cancel != null ? $" [{alert.Cancel}]" : ""));
            }
            else if (dialog is ActionSheetArguments sheet)
            {
                output.AppendLine($"[Choose] {sheet.Title}");
                foreach (var button in new[] { sheet.Destruction }.Concat(sheet.Buttons).Append(sheet.Cancel).Where(b => b != null))
                    output.AppendLine($"  [{button}]");
            }
            return Plain(output.ToString());
        }

        /// <summary>
        /// The no-break spaces of formatted times and prices become plain ones, so that what a
        /// person reads is what they type.
        /// </summary>
        private static string Plain(string text) => text?.Replace('\u202F', ' ').Replace('\u00A0', ' ');

        /// <summary>
        /// The text of the label printed last.
        /// </summary>
        private string _caption;

        private void Add(string text, int depth, Action tap, Action<string> type = null)
        {
            if (!string.IsNullOrWhiteSpace(text))
                _targets.Add(new Target { Text = Plain(text).Trim(), Depth = depth, Tap = tap, Type = type });
        }

        private static bool Shown(Element element) => element is not VisualElement visual || visual.IsVisible;

        /// <summary>
        /// Prints the element and what it holds; returns the text it shows, for the targets of the
        /// taps around it.
        /// </summary>
        private string Walk(Element element, StringBuilder output, int depth, string indent)
        {
            if (element == null || !Shown(element))
                return "";

            var shown = new StringBuilder();
            void Line(string text)
            {
                output.AppendLine(indent + text);
                shown.Append(Plain(text)).Append(' ');
            }

            switch (element)
            {
                case Label label when label.TextColor == Color.Transparent:
                    // Text drawn in no colour only takes up room.
                    break;
                case Label label:
                    var text = label.FormattedText != null ? string.Concat(label.FormattedText.Spans.Select(s => s.Text)) : label.Text;
                    // A phone renders an HTML label's markup.
                    if (label.TextType == TextType.Html && text != null)
                        text = System.Net.WebUtility.HtmlDecode(Regex.Replace(Regex.Replace(text, "<[^>]+>", " "), @"\s+", " "));
                    if (!string.IsNullOrWhiteSpace(text))
                    {
                        Line(text.Trim());
                        _caption = text.Trim();
                    }
                    if (label.FormattedText != null)
                        foreach (var span in label.FormattedText.Spans.Where(s => s.GestureRecognizers.Count > 0))
                            Add(span.Text, depth + 1, () => TapRecognizers(span.GestureRecognizers, label));
                    break;
                case Button button:
                    Line($"[Button {button.Text}]");
                    Add(button.Text, depth, () => { if (button.IsEnabled) ((IButtonController)button).SendClicked(); });
                    break;
                case Entry entry:
                    Line($"[Entry {entry.Placeholder}: {(entry.IsPassword ? new string('*', entry.Text?.Length ?? 0) : entry.Text)}]");
                    Add(entry.Placeholder, depth, null, value => { entry.Text = value; entry.SendCompleted(); });
                    Add(entry.AutomationId ?? entry.StyleId, depth, null, value => { entry.Text = value; entry.SendCompleted(); });
                    // An entry without a placeholder is named by its entry view's label, or else by
                    // the caption above it.
                    if (string.IsNullOrEmpty(entry.Placeholder))
                        Add((entry.Parent?.Parent?.Parent?.Parent as Lanrovo.Mobile.Forms.CustomElements.TalvabexEntryView)?.LabelText ?? _caption, depth, null, value => { entry.Text = value; entry.SendCompleted(); });
                    break;
                case Editor editor:
                    Line($"[Editor {editor.Placeholder}: {editor.Text}]");
                    Add(editor.Placeholder, depth, null, value => editor.Text = value);
                    break;
                case SearchBar search:
                    Line($"[Search {search.Placeholder}: {search.Text}]");
                    Add(search.Placeholder, depth, null, value => { search.Text = value; ((ISearchBarController)search).OnSearchButtonPressed(); });
                    break;
                case Switch toggle:
                    Line($"[Switch {(toggle.IsToggled ? "on" : "off")}]");
                    Add("switch", depth, () => toggle.IsToggled = !toggle.IsToggled);
                    break;
                case ImageButton imageButton:
                    var imageName = imageButton.AutomationId ?? imageButton.StyleId;
                    var imageFile = (imageButton.Source as FileImageSource)?.File ?? ImageName(imageButton.Source);
                    Line($"[ImageButton {string.Join(": ", new[] { imageName, imageFile }.Where(n => !string.IsNullOrEmpty(n)))}]");
                    Action click = () => { if (imageButton.IsEnabled) ((IButtonController)imageButton).SendClicked(); };
                    Add(imageName, depth, click);
                    Add(imageFile, depth, click);
                    Add(RowLabel(imageButton), depth + 1, click);
                    break;
                case CheckBox checkBox:
                    Line(checkBox.IsChecked ? "[x]" : "[ ]");
                    Add("checkbox", depth, () => checkBox.IsChecked = !checkBox.IsChecked);
                    Add(RowLabel(checkBox), depth + 1, () => checkBox.IsChecked = !checkBox.IsChecked);
                    break;
                case Picker picker:
                    Line($"[Picker {picker.Title}: {picker.SelectedItem}]");
                    Add(picker.Title, depth, null, value =>
                    {
                        var index = picker.Items.ToList().FindIndex(i => i.IndexOf(value, StringComparison.OrdinalIgnoreCase) >= 0);
                        if (index >= 0)
                            picker.SelectedIndex = index;
                    });
                    break;
                case DatePicker datePicker:
                    Line($"[Date {datePicker.Date:d}]");
                    break;
                case Image image when !string.IsNullOrEmpty(AutomationProperties.GetHelpText(image)):
                    Line($"[Image {AutomationProperties.GetHelpText(image)}]");
                    break;
                case ActivityIndicator indicator:
                    if (indicator.IsRunning)
                        Line("(loading)");
                    break;
                case WebView webView:
                    WalkWebView(webView, Line, depth);
                    break;
                case Image image when image.AutomationId != null || image.GestureRecognizers.Any(g => g is TapGestureRecognizer)
                    || (image.Parent is Layout<View> only && only.Children.Count == 1 && only.GestureRecognizers.Any(g => g is TapGestureRecognizer)):
                    // An image shows its file; a tappable one (or the only content of a tappable
                    // layout) is named by its file and the text around it (see the layout case),
                    // below the targets of that text.
                    var file = (image.Source as FileImageSource)?.File ?? (image.Source as UriImageSource)?.Uri?.ToString() ?? image.AutomationId ?? "image";
                    Line($"[Image {file}]");
                    if (image.GestureRecognizers.Any(g => g is TapGestureRecognizer))
                        _targets.Add(new Target { Text = file, Depth = 0, Tap = () => TapRecognizers(image.GestureRecognizers, image), Qualify = true });
                    return shown.ToString();
                case ListView listView:
                    if (listView.Header is View header)
                        shown.Append(Walk(header, output, depth + 1, indent));
                    WalkItems(listView, listView.ItemsSource, listView.ItemTemplate, output, depth, indent, (item, index) =>
                        listView.GetType().GetMethod("NotifyRowTapped", new[] { typeof(int), typeof(Cell) })?.Invoke(listView, new object[] { index, null }));
                    if (listView.Footer is View footer)
                        shown.Append(Walk(footer, output, depth + 1, indent));
                    break;
                case CarouselView carousel:
                    WalkCard(carousel, carousel.ItemsSource, carousel.ItemTemplate, carousel.Position, position => carousel.Position = position, output, depth, indent);
                    break;
                case PanCardView.CarouselView cards:
                    WalkCard(cards, cards.ItemsSource, cards.ItemTemplate, cards.SelectedIndex, position => cards.SelectedIndex = position, output, depth, indent);
                    break;
                case ItemsView itemsView:
                    var structured = itemsView as StructuredItemsView;
                    shown.Append(WalkPart(itemsView, structured?.Header, output, depth, indent));
                    // A grouped list shows each group's header, then the group's items.
                    var groups = itemsView is GroupableItemsView groupable && groupable.IsGrouped
                        ? itemsView.ItemsSource?.Cast<object>().ToList() ?? new List<object>()
                        : new List<object> { null };
                    foreach (var group in groups)
                    {
                        if (group != null && ((GroupableItemsView)itemsView).GroupHeaderTemplate?.CreateContent() is View groupHeader)
                        {
                            groupHeader.BindingContext = group;
                            groupHeader.Parent = itemsView;
                            shown.Append(Walk(groupHeader, output, depth + 1, indent));
                        }
                        WalkItems(itemsView, group as IEnumerable ?? itemsView.ItemsSource, itemsView.ItemTemplate, output, depth, indent, (item, index) =>
                        {
                            if (itemsView is SelectableItemsView selectable)
                            {
                                selectable.SelectedItem = null;
                                selectable.SelectedItem = item;
                            }
                        });
                    }
                    // An empty list shows its empty view between its header and its footer.
                    if (itemsView.ItemsSource?.Cast<object>().Any() != true)
                        shown.Append(WalkPart(itemsView, itemsView.EmptyView, output, depth, indent));
                    shown.Append(WalkPart(itemsView, structured?.Footer, output, depth, indent));
                    break;
                case SwipeView swipe:
                    var swiped = Walk(swipe.Content, output, depth + 1, indent).Trim();
                    shown.Append(swiped).Append(' ');
                    foreach (var swipeItem in swipe.LeftItems.Concat(swipe.RightItems).OfType<SwipeItem>())
                    {
                        var action = !string.IsNullOrWhiteSpace(swipeItem.Text) ? swipeItem.Text : ImageName(swipeItem.IconImageSource);
                        Line($"[Swipe {action}]");
                        Add($"{action} {swiped}", depth + 1, swipeItem.OnInvoked);
                    }
                    break;
                default:
                    var firstTarget = _targets.Count;
                    foreach (var child in ((IElementController)element).LogicalChildren.ToList())
                        shown.Append(Walk(child, output, depth + 1, indent));
                    foreach (var target in _targets.Skip(firstTarget).Where(t => t.Qualify).ToList())
                    {
                        target.Text = Regex.Replace($"{target.Text} {shown.ToString().Replace($"[Image {target.Text}]", "")}", @"\s+", " ").Trim();
                        target.Qualify = false;
                    }
                    break;
            }

            if (element is View view && element is not Button)
            {
                var tapText = shown.ToString().Trim();
                if (view.GestureRecognizers.Any(g => g is TapGestureRecognizer))
                    Add(tapText, depth, () => TapRecognizers(view.GestureRecognizers, view));
                else if (view.Effects.Count > 0 || TouchCommand(view) != null)
                {
                    var command = TouchCommand(view);
                    if (command != null)
                        Add(tapText, depth, () => command.Execute(view.GetValue(Xamarin.CommunityToolkit.Effects.TouchEffect.CommandParameterProperty)));
                    if (view.GetValue(Xamarin.CommunityToolkit.Effects.TouchEffect.LongPressCommandProperty) is System.Windows.Input.ICommand longPress && !string.IsNullOrWhiteSpace(tapText))
                        _targets.Add(new Target { Text = tapText, Depth = depth, Hold = () => longPress.Execute(view.GetValue(Xamarin.CommunityToolkit.Effects.TouchEffect.LongPressCommandParameterProperty)) });
                }
            }
            return shown.ToString();
        }

        /// <summary>
        /// A list's header, footer or empty view, drawn with the list's binding context unless it
        /// has its own.
        /// </summary>
        private string WalkPart(ItemsView list, object part, StringBuilder output, int depth, string indent)
        {
            if (part is not View view)
                return "";
            if (view.BindingContext == null)
                BindableObject.SetInheritedBindingContext(view, list.BindingContext);
            return Walk(view, output, depth + 1, indent);
        }

        /// <summary>
        /// An icon is named by its file: "resource://...Images.ic_filter_1.svg?assembly=..." is ic_filter_1.
        /// </summary>
        private static string ImageName(ImageSource source)
        {
            var name = (source as FileImageSource)?.File ?? (source as UriImageSource)?.Uri?.OriginalString ?? "";
            name = name.Split('?')[0];
            name = name.Substring(name.LastIndexOf('/') + 1);
            name = System.IO.Path.GetFileNameWithoutExtension(name);
            return name.Substring(name.LastIndexOf('.') + 1);
        }

        /// <summary>
        /// The label beside a check box or an icon button (in the same row of its grid) names it.
        /// </summary>
        private static string RowLabel(View view) => (view.Parent as Layout<View>)?.Children
            .OfType<Label>().FirstOrDefault(l => Grid.GetRow(l) == Grid.GetRow(view) && l.IsVisible)?.Text;

        private static System.Windows.Input.ICommand TouchCommand(View view) =>
            view.GetValue(Xamarin.CommunityToolkit.Effects.TouchEffect.CommandProperty) as System.Windows.Input.ICommand;

        /// <summary>
        /// Each item of a list is drawn from its template (or the template its selector picks)
        /// with the item as binding context.
        /// </summary>
        private void WalkItems(Element list, IEnumerable items, DataTemplate template, StringBuilder output, int depth, string indent, Action<object, int> select)
        {
            if (items == null)
                return;
            int index = 0;
            foreach (var item in items.Cast<object>().ToList())
            {
                var itemTemplate = template is DataTemplateSelector selector ? selector.SelectTemplate(item, list) : template;
                var content = itemTemplate?.CreateContent();
                var view = content is ViewCell cell ? cell.View : content as View;
                var position = index;
                var before = output.Length;
                string text;
                if (view != null)
                {
                    view.BindingContext = item;
                    view.Parent = list;
                    text = Walk(view, output, depth + 1, indent + "  ");
                }
                else if (content is TextCell textCell)
                {
                    textCell.BindingContext = item;
                    text = $"{textCell.Text} {textCell.Detail}".Trim();
                    output.AppendLine(indent + "  " + text);
                }
                else
                {
                    text = item.ToString();
                    output.AppendLine(indent + "  " + text);
                }
                if (output.Length > before)
                    output.Insert(before, indent + "- item\n");
                Add(text.Trim(), depth, () => select(item, position));
                index++;
            }
        }

        /// <summary>
        /// A carousel shows one card; "next" and "previous" swipe to the neighbouring cards.
        /// </summary>
        private void WalkCard(Element carousel, IEnumerable items, DataTemplate template, int position, Action<int> swipe, StringBuilder output, int depth, string indent)
        {
            var list = items?.Cast<object>().ToList() ?? new List<object>();
            if (list.Count == 0)
                return;
            position = Math.Max(0, Math.Min(position, list.Count - 1));
            output.AppendLine($"{indent}(card {position + 1} of {list.Count})");
            var item = list[position];
            var itemTemplate = template is DataTemplateSelector selector ? selector.SelectTemplate(item, carousel) : template;
            if (itemTemplate?.CreateContent() is View view)
            {
                view.BindingContext = item;
                view.Parent = carousel;
                Walk(view, output, depth + 1, indent + "  ");
            }
            Add("next", depth, () => swipe((position + 1) % list.Count));
            Add("previous", depth, () => swipe((position + list.Count - 1) % list.Count));
        }

        private static void TapRecognizers(IEnumerable<IGestureRecognizer> recognizers, View view)
        {
            foreach (var tap in recognizers.OfType<TapGestureRecognizer>())
            {
                typeof(TapGestureRecognizer).GetMethod("SendTapped", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public)?.Invoke(tap, new object[] { view });
            }
        }

        private void WalkWebView(WebView webView, Action<string> line, int depth)
        {
            var url = (webView.Source as UrlWebViewSource)?.Url;
            var html = (webView.Source as HtmlWebViewSource)?.Html;
            if (html != null && Regex.Match(html, "<iframe[^>]*src=\"([^\"]*)\"") is { Success: true } embedded)
            {
                // A player page made in the app: what it embeds is what would play.
                line($"[Web page {embedded.Groups[1].Value}]");
                return;
            }
            line($"[Web {url ?? (html != null ? Regex.Replace(Regex.Replace(html, "<style.*?</style>|<[^>]+>", " ", RegexOptions.Singleline), @"\s+", " ").Trim() : null)}]");
            if (url == null && html == null)
                return;
            if (!_links.TryGetValue(webView, out var links) || links == null)
            {
                links = url != null ? LoadLinks(url) : HtmlLinks(html);
                _links[webView] = links;
            }
            foreach (var (text, href) in links)
            {
                if (href == null)
                {
                    line(text);
                    continue;
                }
                line($"[Link {text}]");
                Add(text, depth + 1, () => Navigate(webView, href));
            }
        }

        private static List<(string, string)> LoadLinks(string url)
        {
            try
            {
                using var client = new HttpClient();
                var html = client.GetStringAsync(url).GetAwaiter().GetResult();
                // Links, and the text of the page's headings and paragraphs that hold no link.
                return Regex.Matches(html, "<a[^>]*href=\"([^\"]*)\"[^>]*>(.*?)</a>|<(h1|p)>((?:(?!<a[ >]).)*?)</\\3>", RegexOptions.Singleline | RegexOptions.IgnoreCase)
                    .Select(m => m.Groups[1].Success
                        ? (Regex.Replace(m.Groups[2].Value, "<[^>]+>", "").Trim(), new Uri(new Uri(url), System.Net.WebUtility.HtmlDecode(m.Groups[1].Value)).ToString())
                        : (System.Net.WebUtility.HtmlDecode(Regex.Replace(m.Groups[4].Value, "<[^>]+>", "")).Trim(), null))
                    .Where(item => item.Item1.Length > 0)
                    .ToList();
            }
            catch (Exception)
            {
                return new List<(string, string)>();
            }
        }

        /// <summary>
        /// The links of a page the app gives as HTML; their addresses are absolute.
        /// </summary>
        private static List<(string, string)> HtmlLinks(string html) =>
            Regex.Matches(html, "<a[^>]*href=\"([^\"]*)\"[^>]*>(.*?)</a>", RegexOptions.Singleline | RegexOptions.IgnoreCase)
                .Select(m => (Regex.Replace(m.Groups[2].Value, "<[^>]+>", "").Trim(), System.Net.WebUtility.HtmlDecode(m.Groups[1].Value)))
                .ToList();

        /// <summary>
        /// Following a link as a phone's web view does: Navigating (which the app may cancel),
        /// then the new page and Navigated.
        /// </summary>
        private void Navigate(WebView webView, string url)
        {
            var source = new UrlWebViewSource { Url = url };
            var navigating = new WebNavigatingEventArgs(WebNavigationEvent.NewPage, source, url);
            ((IWebViewController)webView).SendNavigating(navigating);
            if (navigating.Cancel)
                return;
            webView.Source = source;
            _links.Remove(webView);
            ((IWebViewController)webView).SendNavigated(new WebNavigatedEventArgs(WebNavigationEvent.NewPage, source, url, WebNavigationResult.Success));
        }
        #endregion

        #region Commands
        /// <summary>
        /// Carries out one command line; returns an error to print, or null.
        /// </summary>
        public string Execute(string line)
        {
            var parts = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length == 0)
                return null;
            var argument = parts.Length > 1 ? parts[1].Trim() : "";
            Render();
            switch (parts[0].ToLowerInvariant())
            {
                case "show":
                    return null;
                case "tap":
                    return Tap(argument);
                case "type":
                    return TypeText(argument);
                case "hold":
                    var held = Find(argument, t => t.Hold != null);
                    if (held == null)
                        return $"Nothing to hold: {argument}";
                    held.Hold();
                    return null;
                case "back":
                    GoBack();
                    return null;
                case "answer":
                    return Answer(argument);
                default:
                    return $"Unknown command: {parts[0]} (tap, hold, type, back, answer, show, open, sleep, resume, push, notification, jobs, enter, exit, quit)";
            }
        }

        private Target Find(string text, Func<Target, bool> usable)
        {
            var candidates = _targets.Where(usable).ToList();
            return candidates.Where(t => string.Equals(t.Text, text, StringComparison.OrdinalIgnoreCase)).OrderByDescending(t => t.Depth).FirstOrDefault()
                ?? candidates.Where(t => t.Text.StartsWith(text, StringComparison.OrdinalIgnoreCase)).OrderByDescending(t => t.Depth).FirstOrDefault()
                ?? candidates.Where(t => t.Text.IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0).OrderByDescending(t => t.Depth).FirstOrDefault();
        }

        private string Tap(string text)
        {
            if (_dialogs.Count > 0)
                return Answer(text);
            var target = Find(text, t => t.Tap != null);
            if (target == null)
                return $"Nothing to tap: {text}";
            target.Tap();
            return null;
        }

        /// <summary>
        /// "type Email ann@example.com": the field's name may have several words, so the longest
        /// leading words that name a field are the field.
        /// </summary>
        private string TypeText(string argument)
        {
            var words = argument.Split(' ');
            for (int count = words.Length - 1; count >= 1; count--)
            {
                var field = string.Join(' ', words.Take(count));
                var target = Find(field, t => t.Type != null);
                if (target != null)
                {
                    target.Type(string.Join(' ', words.Skip(count)));
                    return null;
                }
            }
            return $"No field to type in: {argument}";
        }

        private string Answer(string text)
        {
            var dialog = _dialogs.FirstOrDefault();
            if (dialog is AlertArguments alert)
            {
                _dialogs.RemoveAt(0);
                alert.SetResult(alert.Cancel == null || !string.Equals(text, alert.Cancel, StringComparison.OrdinalIgnoreCase));
                return null;
            }
            if (dialog is ActionSheetArguments sheet)
            {
                _dialogs.RemoveAt(0);
                var choice = new[] { sheet.Destruction, sheet.Cancel }.Concat(sheet.Buttons)
                    .FirstOrDefault(b => b != null && b.IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0);
                sheet.SetResult(choice ?? sheet.Cancel);
                return null;
            }
            return "No alert to answer.";
        }

        /// <summary>
        /// The phone's back button: closes the top popup, else lets the page handle it, else pops
        /// the page or the modal.
        /// </summary>
        private void GoBack()
        {
            if (PopupNavigation.Instance.PopupStack.Count > 0)
            {
                PopupNavigation.Instance.PopAsync();
                return;
            }
            var mainPage = Application.Current.MainPage;
            var modal = mainPage.Navigation.ModalStack.LastOrDefault();
            if (modal != null)
            {
                if (!modal.SendBackButtonPressed())
                    mainPage.Navigation.PopModalAsync();
                return;
            }
            if (!mainPage.SendBackButtonPressed())
                _notices.Add("(the app would close)");
        }
        #endregion
    }
}
