/*
 * Writes a debug trace of a Xamarin.Forms view tree through the container's ITalvabexTracer. Each
 * line has the view's type, visibility, position and size, plus extra details for layouts, labels
 * and text inputs. The walk recurses depth-first, indenting by depth. Grid children are prefixed
 * with their cell and span, and a ListView contributes only its header and footer. Other views are
 * walked through their logical children, and any non-view child gets a warning line.
 */
using Autofac;
using Lanrovo.Mobile.Common;
using Lanrovo.Mobile.Forms.CustomElements;
using Lanrovo.Mobile.Forms.Extensions;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Lanrovo.Mobile.Forms.Utilities
{
    public static class ViewInspector
    {
        /// <summary>
        /// Resolves the tracer from the app container on every call and starts at depth 0 with no
        /// prefix.
        /// </summary>
        public static void TraceViewHierarchy(View view)
        {
            var tracer = App.Current.Container.Resolve<ITalvabexTracer>();

            TraceViewHierarchy(view, tracer, 0, string.Empty);
        }

        private static void TraceViewHierarchy(View view, ITalvabexTracer tracer, int level, string prefixText)
        {
            // Four spaces per level, so a grandchild at level 2 is indented by 8 spaces.
            var indentText = new string(' ', level * 4);
            
            tracer.TraceDebug(nameof(ViewInspector), $"{indentText}{prefixText}{view.GetType().Name}, visible={view.IsVisible}" +
                $", ({Format(view.X)}, {Format(view.Y)}), ({Format(view.Width)} x {Format(view.Height)})" + GetExtraText(view));

            switch (view)
            {
                case Grid grid:
                    foreach (var child in grid.Children)
                    {
                        // A child in column 1, row 0 spanning two columns gets the prefix "[1, 0]
                        // (2 x 1) "; the span part is left out when both spans are 1.
                        var gridInfo = $"[{Grid.GetColumn(child)}, {Grid.GetRow(child)}] ";
                        var columnSpan = Grid.GetColumnSpan(child);
                        var rowSpan = Grid.GetRowSpan(child);

                        if (columnSpan != 1 || rowSpan != 1)
                            gridInfo += $"({columnSpan} x {rowSpan}) ";

                        TraceViewHierarchy(child, tracer, level + 1, gridInfo);
                    }
                    break;
                // The list's rows are not visited. A header or footer is traced only when it is
                // itself a View, so a header given as a plain data object is skipped.
                case ListView listView:
                    if (listView.Header is View header)
                    {
                        TraceViewHierarchy(header, tracer, level + 1, "Header: ");
                    }

                    if (listView.Footer is View footer)
                    {
                        TraceViewHierarchy(footer, tracer, level + 1, "Footer: ");
                    }
                    break;
                default:
                    foreach (var element in ((IElementController)view).LogicalChildren)
                    {
                        if (element is View childView)
                        {
                            TraceViewHierarchy(childView, tracer, level + 1, string.Empty);                                                    
                        }
                        else
                        {
                            // Uses the parent's indent, so the warning lines up with the parent
                            // rather than at child depth.
                            tracer.TraceDebug(nameof(ViewInspector), $"{indentText}*** Found child element {element.GetType().Name} that is not a view! ***");                            
                        }
                    }
                    break;
            }
        }

        private static string GetExtraText(View view)
        {
            var extra = string.Empty;

            switch (view)
            {
                case StackLayout stackLayout:
                    extra = $"Margin={DescribeThickness(stackLayout.Margin)}, Padding={DescribeThickness(stackLayout.Padding)}, Spacing={Format(stackLayout.Spacing)}";
                    break;
                case Grid grid:
                    extra = $"Margin={DescribeThickness(grid.Margin)}, Padding={DescribeThickness(grid.Padding)}, RowSpacing={Format(grid.RowSpacing)}, ColumnSpacing={Format(grid.ColumnSpacing)}" +
                        $", rows={grid.RowDefinitions.Count}, columns={grid.ColumnDefinitions.Count}";
                    break;
                // A ThemeLabel is passed on as a Label, so this case has to stay ahead of the
                // Label case or that case would match first and drop LabelStyle.
                case ThemeLabel themeLabel:
                    extra = $"LabelStyle={themeLabel.LabelStyle}, " + DescribeLabel(themeLabel);
                    break;
                case Label label:
                    extra = DescribeLabel(label);
                    break;
                case Entry entry:
                    extra = DescribeTextualProperties(entry.FontSize, entry.FontAttributes, entry.TextColor);
                    break;
                case Editor editor:
                    extra = DescribeTextualProperties(editor.FontSize, editor.FontAttributes, editor.TextColor);
                    break;
            }

            // The ", " separator is added only when there is detail text, so views with no extra
            // info end right after their size.
            if (!string.IsNullOrEmpty(extra))
            {
                extra = ", " + extra;
            }

            return extra;
        }

        private static string DescribeLabel(Label label)
        {
            string textInfo = DescribeTextualProperties(label.FontSize, label.FontAttributes, label.TextColor);

            // FormattedText takes precedence over Text; a null Text prints as Text="".
            if (label.FormattedText != null)
            {
                textInfo += $", FormattedText=\"{label.FormattedText}\"";
            }
            else
            {
                textInfo += ", Text=\"" + label.Text + "\"";
            }

            return textInfo;
        }

        private static string DescribeThickness(Thickness thickness)
        {
            return $"({Format(thickness.Left)}, {Format(thickness.Top)}, {Format(thickness.Right)}, {Format(thickness.Bottom)})";
        }

        private static string DescribeTextualProperties(double fontSize, FontAttributes fontAttributes, Color textColor)
        {
            return $"FontSize={Format(fontSize)}, FontAttributes={fontAttributes}, TextColor={textColor.GetHexValueNoAlpha()}";
        }

        private static string Format(double value)
        {
            // Up to two decimals with no trailing zeros, using the current culture: 3.14159 gives
            // "3.14", 12.50 gives "12.5" and 4.0 gives "4".
            return $"{value:0.##}";
        }
    }
}
