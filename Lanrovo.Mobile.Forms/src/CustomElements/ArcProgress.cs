using System;
using Xamarin.Forms;
using Xamarin.Forms.Shapes;

namespace Lanrovo.Mobile.Forms.CustomElements
{
    /// <summary>
    /// Circular progress ring: a background track, an "estimated" arc (pending progress) and the
    /// current-progress arc on top, each running clockwise from twelve o'clock. Progress values
    /// are fractions from 0 to 1.
    /// </summary>
    public class ArcProgress : ContentView
    {
        public static readonly BindableProperty CurrentProgressProperty =
            BindableProperty.Create(nameof(CurrentProgress), typeof(double), typeof(ArcProgress), 0d,
                propertyChanged: OnArcChanged);

        private static readonly BindablePropertyKey EstimatedProgressPropertyKey =
            BindableProperty.CreateReadOnly(nameof(EstimatedProgress), typeof(double), typeof(ArcProgress), 0d,
                propertyChanged: OnArcChanged);

        public static readonly BindableProperty EstimatedProgressProperty = EstimatedProgressPropertyKey.BindableProperty;

        public static readonly BindableProperty ProgressColorProperty =
            BindableProperty.Create(nameof(ProgressColor), typeof(Color), typeof(ArcProgress), Color.Red,
                propertyChanged: OnArcChanged);

        public static readonly BindableProperty EstimatedProgressColorProperty =
            BindableProperty.Create(nameof(EstimatedProgressColor), typeof(Color), typeof(ArcProgress), Color.LightPink,
                propertyChanged: OnArcChanged);

        public static readonly BindableProperty ProgressBackgroundColorProperty =
            BindableProperty.Create(nameof(ProgressBackgroundColor), typeof(Color), typeof(ArcProgress), Color.LightGray,
                propertyChanged: OnArcChanged);

        public static readonly BindableProperty ProgressThicknessProperty =
            BindableProperty.Create(nameof(ProgressThickness), typeof(double), typeof(ArcProgress), 10d,
                propertyChanged: OnArcChanged);

        /// <summary>
        /// False draws round arc ends; true draws square (flat) ends.
        /// </summary>
        public static readonly BindableProperty JaggedProperty =
            BindableProperty.Create(nameof(Jagged), typeof(bool), typeof(ArcProgress), false,
                propertyChanged: OnArcChanged);

        private const string AnimationName = "ArcProgressAnimation";

        private readonly Path _backgroundArc = new Path();
        private readonly Path _estimatedArc = new Path();
        private readonly Path _progressArc = new Path();

        public ArcProgress()
        {
            Content = new Grid
            {
                Children = { _backgroundArc, _estimatedArc, _progressArc }
            };
            SizeChanged += (sender, e) => UpdateArcs();
        }

        public double CurrentProgress
        {
            get => (double)GetValue(CurrentProgressProperty);
            set => SetValue(CurrentProgressProperty, value);
        }

        public double EstimatedProgress
        {
            get => (double)GetValue(EstimatedProgressProperty);
            private set => SetValue(EstimatedProgressPropertyKey, value);
        }

        public Color ProgressColor
        {
            get => (Color)GetValue(ProgressColorProperty);
            set => SetValue(ProgressColorProperty, value);
        }

        public Color EstimatedProgressColor
        {
            get => (Color)GetValue(EstimatedProgressColorProperty);
            set => SetValue(EstimatedProgressColorProperty, value);
        }

        public Color ProgressBackgroundColor
        {
            get => (Color)GetValue(ProgressBackgroundColorProperty);
            set => SetValue(ProgressBackgroundColorProperty, value);
        }

        public double ProgressThickness
        {
            get => (double)GetValue(ProgressThicknessProperty);
            set => SetValue(ProgressThicknessProperty, value);
        }

        public bool Jagged
        {
            get => (bool)GetValue(JaggedProperty);
            set => SetValue(JaggedProperty, value);
        }

        /// <summary>
        /// Animates both arcs from where they are now to the given fractions over
        /// <paramref name="length"/> milliseconds. A new call replaces a running animation.
        /// </summary>
        public void ProgressAllTo(double estimatedProgress, double currentProgress, uint length, Easing easing)
        {
            this.AbortAnimation(AnimationName);

            var estimatedTarget = Clamp(estimatedProgress);
            var currentTarget = Clamp(currentProgress);
            var estimatedStart = EstimatedProgress;
            var currentStart = CurrentProgress;

            var animation = new Animation(step =>
            {
                EstimatedProgress = estimatedStart + (estimatedTarget - estimatedStart) * step;
                CurrentProgress = currentStart + (currentTarget - currentStart) * step;
            });

            animation.Commit(this, AnimationName, length: length, easing: easing,
                finished: (value, cancelled) =>
                {
                    if (!cancelled)
                    {
                        EstimatedProgress = estimatedTarget;
                        CurrentProgress = currentTarget;
                    }
                });
        }

        private static void OnArcChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((ArcProgress)bindable).UpdateArcs();
        }

        private void UpdateArcs()
        {
            var size = Math.Min(Width, Height);
            if (size <= 0)
            {
                // Not laid out yet; SizeChanged draws it.
                return;
            }

            var cap = Jagged ? PenLineCap.Flat : PenLineCap.Round;
            DrawArc(_backgroundArc, 1d, ProgressBackgroundColor, size, cap);
            DrawArc(_estimatedArc, EstimatedProgress, EstimatedProgressColor, size, cap);
            DrawArc(_progressArc, CurrentProgress, ProgressColor, size, cap);
        }

        private void DrawArc(Path path, double fraction, Color color, double size, PenLineCap cap)
        {
            path.Stroke = new SolidColorBrush(color);
            path.StrokeThickness = ProgressThickness;
            path.StrokeLineCap = cap;

            fraction = Clamp(fraction);
            if (fraction <= 0)
            {
                path.Data = null;
                return;
            }

            var radius = Math.Max(0d, (size - ProgressThickness) / 2d);
            var center = new Point(Width / 2d, Height / 2d);

            // A full circle cannot be one arc segment (start equals end), so stop just short.
            var sweep = Math.Min(fraction, 0.9999) * 2 * Math.PI;
            var start = new Point(center.X, center.Y - radius);
            var end = new Point(center.X + radius * Math.Sin(sweep), center.Y - radius * Math.Cos(sweep));

            var figure = new PathFigure { StartPoint = start, IsClosed = false };
            figure.Segments.Add(new ArcSegment
            {
                Point = end,
                Size = new Size(radius, radius),
                SweepDirection = SweepDirection.Clockwise,
                IsLargeArc = sweep > Math.PI
            });

            var geometry = new PathGeometry();
            geometry.Figures.Add(figure);
            path.Data = geometry;
        }

        private static double Clamp(double value)
        {
            return Math.Max(0d, Math.Min(1d, value));
        }
    }
}
