// Stand-in for the HtmlLabel.Forms.Plugin package (not served here): HtmlLabel as a plain Label with the link colour and Navigating event the app uses.
using System;
using Xamarin.Forms;

namespace LabelHtml.Forms.Plugin.Abstractions
{
    /// <summary>A Label whose Text is HTML. The text is shown as it is; links are not drawn.</summary>
    public class HtmlLabel : Label
    {
        public static readonly BindableProperty LinkColorProperty =
            BindableProperty.Create(nameof(LinkColor), typeof(Color), typeof(HtmlLabel), Color.Default);

        public Color LinkColor
        {
            get => (Color)GetValue(LinkColorProperty);
            set => SetValue(LinkColorProperty, value);
        }

#pragma warning disable CS0067 // A tap on a link raises it on a phone; links are not tappable here.
        /// <summary>Raised before a tapped link opens; setting Cancel keeps it from opening.</summary>
        public event EventHandler<WebNavigatingEventArgs> Navigating;
#pragma warning restore CS0067
    }
}
