/*
 * Clips MainContent to its own bounds minus a curved notch centered on the top edge and a mirrored
 * notch rising from the bottom edge. The clip path is rebuilt from MainContent's actual size each
 * time its layout changes.
 */
using System;

using Lanrovo.Mobile.Forms.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Shapes;

namespace Lanrovo.Mobile.Forms.Views
{
    public partial class TestNotchedViewPage : TalvabexContentPage<TestNotchedViewModel>
    {
        public TestNotchedViewPage()
        {
            InitializeComponent();

            // The path depends on MainContent's real width and height, which are only known after
            // layout, so the clip is redrawn on every layout pass.
            MainContent.LayoutChanged += MainContent_LayoutChanged;


            var imageHeight = App.Current.ScreenWidth / 1.78;
            this.MyImage.HeightRequest = imageHeight;
        }

        private void MainContent_LayoutChanged(object sender, EventArgs e)
        {
            DrawPath(this.MainContent.Width,this.MainContent.Height);
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
        }

        void DrawPath(double widthConstraint, double heightConstraint)
        {
            var width = widthConstraint;
            var height = heightConstraint;
            // Notch width and depth scale with width: at width 400 the notch spans x 167.24 to
            // 232.76, with a curve control depth of 39.71.
            double colorBarClipHeight = width * 0.16381201;
            double colorBarCurveHeight = colorBarClipHeight / 1.65;
            double pointOfCurveStart = width / 2;
            double colorBarStartXPoint_Left = colorBarClipHeight / 2;
            double colorBarStartPoint_Left = pointOfCurveStart - colorBarStartXPoint_Left;
            double colorBarEndPoint_Left = colorBarStartPoint_Left + colorBarClipHeight;
            double bottom = 0;

            // Invariant formatting keeps the decimal points that the path parser expects under
            // cultures that use commas.
            var path = FormattableString.Invariant($"M 0,0 L {colorBarStartPoint_Left},0 S {pointOfCurveStart},{colorBarCurveHeight} {colorBarEndPoint_Left},0 L {width},0 V {height - bottom} L {colorBarEndPoint_Left}, {height - bottom} S {pointOfCurveStart},{height - colorBarCurveHeight - bottom} {colorBarStartPoint_Left},{height - bottom} L 0,{height - bottom} V 0");
            var pathGeo = (Geometry)new PathGeometryConverter().ConvertFromInvariantString(path);
            MainContent.Clip = pathGeo;
        }
    }
}
