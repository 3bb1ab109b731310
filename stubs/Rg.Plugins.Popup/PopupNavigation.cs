// Stand-in for the Rg.Plugins.Popup package (not served here): PopupNavigation.Instance, an in-memory stack of the open popups.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;

namespace Rg.Plugins.Popup.Services
{
    /// <summary>
    /// Keeps the open popups in order, the first pushed first and the top one last. A pushed
    /// page without a parent gets the application's main page as its parent, so its
    /// DynamicResources resolve, and then its Appearing; a removed page gets its Disappearing
    /// and loses its parent.
    /// </summary>
    public sealed class PopupNavigation
    {
        private readonly List<PopupPage> _stack = new List<PopupPage>();

        private PopupNavigation()
        {
        }

        public static PopupNavigation Instance { get; } = new PopupNavigation();

        /// <summary>The open popups, bottom first; the last one is on top.</summary>
        public IReadOnlyList<PopupPage> PopupStack => _stack.AsReadOnly();

        public Task PushAsync(PopupPage page, bool animate = true)
        {
            if (page == null)
                throw new ArgumentNullException(nameof(page));
            if (_stack.Contains(page))
                throw new InvalidOperationException("The page is already in the popup stack.");

            _stack.Add(page);
            if (page.Parent == null)
                page.Parent = Application.Current?.MainPage;
            page.SendAppearing();
            return Task.CompletedTask;
        }

        public Task PopAsync(bool animate = true)
        {
            if (_stack.Count == 0)
                throw new InvalidOperationException("There is no page in the popup stack.");

            Remove(_stack[_stack.Count - 1]);
            return Task.CompletedTask;
        }

        public Task PopAllAsync(bool animate = true)
        {
            if (_stack.Count == 0)
                throw new InvalidOperationException("There is no page in the popup stack.");

            while (_stack.Count > 0)
                Remove(_stack[_stack.Count - 1]);
            return Task.CompletedTask;
        }

        public Task RemovePageAsync(PopupPage page, bool animate = true)
        {
            if (page == null)
                throw new ArgumentNullException(nameof(page));
            if (!_stack.Contains(page))
                throw new InvalidOperationException("The page is not in the popup stack.");

            Remove(page);
            return Task.CompletedTask;
        }

        private void Remove(PopupPage page)
        {
            _stack.Remove(page);
            page.SendDisappearing();
            page.Parent = null;
        }
    }
}
