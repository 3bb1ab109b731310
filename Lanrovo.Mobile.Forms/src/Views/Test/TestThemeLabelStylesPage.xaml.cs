/*
 * Steps one test label through every ThemeLabelStyle value and writes the font family, size,
 * attributes and text color it takes on to a tracer as CSV rows, under a heading and a header row.
 */
using System;
using System.Threading.Tasks;
using Lanrovo.Mobile.Common;
using Lanrovo.Mobile.Forms.CustomElements;
using Lanrovo.Mobile.Forms.Extensions;
using Lanrovo.Mobile.Forms.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lanrovo.Mobile.Forms.Views.Test
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TestThemeLabelStylesPage : TalvabexContentPage<TestThemeLabelStylesViewModel>
    {
        private const string TRACE_TAG = "ThemeLabelStyles";
        public TestThemeLabelStylesPage()
        {
            InitializeComponent();
        }

        private async Task EnumerateThemeLabelStyles(ITalvabexTracer tracer, string heading)
        {
            tracer.TraceDebug(TRACE_TAG, heading);
            // Header row, and every row the loop writes afterwards follows this column order.
            tracer.TraceDebug(TRACE_TAG,"LabelStyle,FontFamily,FontSize,FontAttributes,TextColor");
            var styles = Enum.GetValues(typeof(ThemeLabelStyle));
            foreach (ThemeLabelStyle labelStyle in styles)
            {
                // Each pass restyles the same shared label, so the passes must stay sequential and
                // awaited.
                TestLabel.LabelStyle = labelStyle;
                await Task.Delay(100); // We need to give the renderer a chance to update
                // Text color is written as hex without its alpha channel.
                tracer.TraceDebug(TRACE_TAG,$"{labelStyle},{TestLabel.FontFamily},{TestLabel.FontSize},{TestLabel.FontAttributes},{TestLabel.TextColor.GetHexValueNoAlpha()}");
            }
        }
    }
}
