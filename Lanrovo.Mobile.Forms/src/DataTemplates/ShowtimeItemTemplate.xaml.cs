/*
 * Builds a tappable showtime tile and restyles it by the status of its StartTimeViewModel context.
 * The constructor builds the visual tree either from XAML loaded at runtime or element by element
 * in code, and both paths fill the three fields the handlers use. Each context change rebinds the
 * time text and picks color resource keys by status. A tap runs the buy command for Onsale and may
 * swap the time text for a seat-status message, which lasts until the next context change rebinds
 * it.
 */
using global::System;
using System.Runtime.CompilerServices;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;
using Xamarin.Forms;

[assembly: global::Xamarin.Forms.Xaml.XamlResourceIdAttribute("Lanrovo.Mobile.Forms.DataTemplates.ShowtimeItemTemplate.xaml", "Views/DataTemplates/ShowtimeItemTemplate.xaml", typeof(global::Lanrovo.Mobile.Forms.DataTemplates.ShowtimeItemTemplate))]

namespace Lanrovo.Mobile.Forms.DataTemplates {
    /// <summary>
    /// One tappable showtime tile. A transparent sample-time label shares the single Auto cell with
    /// the frame, so every tile is at least as wide as that text.
    /// </summary>
    [global::Xamarin.Forms.Xaml.XamlFilePathAttribute("Views/DataTemplates/ShowtimeItemTemplate.xaml")]
    [global::Xamarin.Forms.Xaml.XamlCompilation(global::Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
    public class ShowtimeItemTemplate: global::Xamarin.Forms.Grid {
        /// <summary>
        /// Transparent text and background keep this label invisible, yet its text and its 15-unit
        /// padding on each side still set the size of the shared cell.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        private global::Xamarin.Forms.Label ShowtimeSpacerLabel;
        
        /// <summary>
        /// Rounded frame drawn above the spacer in the same cell, because it is added to the grid
        /// after the spacer. Its background and border keys change by status, and its AutomationId
        /// is bound to FormattedAutoID.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        private global::Xamarin.Forms.Frame ShowtimeFrame;
        
        /// <summary>
        /// Sole content of the frame. It shows the formatted start time until a tap assigns Text
        /// directly.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        private global::Xamarin.Forms.Label ShowtimeLabel;

		/// <summary>
		/// Runs on every context change, including a tile that is reused for another item.
		/// </summary>
		protected override void OnBindingContextChanged()
		{
			base.OnBindingContextChanged();

			// A recycled tile shows its own start time again, even after a tap replaced the text.
			ShowtimeLabel.SetBinding(Label.TextProperty, new Binding("EventStartTime", stringFormat: "{0:h:mm tt}"));

			// Only a StartTimeViewModel restyles the tile. Any other context, including null,
			// keeps the previous styling.
			if (BindingContext is ViewModels.StartTimeViewModel viewModel)
			{
				// Only the default branch sets strikethrough, and both sale branches clear it, so
				// a tile that goes from SoldOut to Onsale or Presale loses the line.
				switch (viewModel.Showtime.Status)
				{
					case Framework.Enums.Showtime.StatusType.Onsale:
                        // Decoration is reset because the same tile can receive a new context
                        // after it was struck through.
                        ShowtimeLabel.TextDecorations = TextDecorations.None;
                        // Dynamic resources are looked up by key, so a theme change recolors the
                        // tile without rebinding.
                        ShowtimeLabel.SetDynamicResource(Label.TextColorProperty, "saleableColor");
                        ShowtimeFrame.SetDynamicResource(BackgroundColorProperty, "showtimeBackgroundColor");
                        ShowtimeFrame.SetDynamicResource(Frame.BorderColorProperty, "borderColor");
                        break;
                    case Framework.Enums.Showtime.StatusType.Presale:
                        ShowtimeLabel.TextDecorations = TextDecorations.None;
                        ShowtimeLabel.SetDynamicResource(Label.TextColorProperty, "presaleableColor");
                        ShowtimeFrame.SetDynamicResource(BackgroundColorProperty, "backgroundColor");
                        ShowtimeFrame.SetDynamicResource(Frame.BorderColorProperty, "presaleBorderColor");
                        break;
					default:
                        // Every status other than Onsale and Presale lands here. Only SoldOut is
                        // struck through.
                        if (viewModel.Showtime.Status == Framework.Enums.Showtime.StatusType.SoldOut)
                        {
                            ShowtimeLabel.TextDecorations = TextDecorations.Strikethrough;
                        }
                        // All statuses other than Onsale and Presale share these three keys,
                        // whether or not they are sold out.
                        ShowtimeLabel.SetDynamicResource(Label.TextColorProperty, "nonsaleableColor");
                        ShowtimeFrame.SetDynamicResource(BackgroundColorProperty, "soldOutBackgroundColor");
                        ShowtimeFrame.SetDynamicResource(Frame.BorderColorProperty, "inactiveBorderColor");
                        break;
				}
			}
		}

		public ShowtimeItemTemplate()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Runs on each tap of the tile. A frame context that is not a StartTimeViewModel,
        /// including null, makes the tap do nothing.
        /// </summary>
        private void ShowTimeClicked_Clicked(object sender, EventArgs e)
        {
            var viewModel = ShowtimeFrame.BindingContext as ViewModels.StartTimeViewModel;
            if (viewModel != null)
            {
                // Only Onsale starts a purchase. Other statuses never run the command.
                if (viewModel.Showtime.Status != Framework.Enums.Showtime.StatusType.Onsale)
                {
                    // SeatStatus must equal the exact text "Sold Out". Then the time is replaced
                    // by that message, without strikethrough so it reads plainly.
                    if (viewModel.SeatStatus == "Sold Out")
                    {
						ShowtimeLabel.TextDecorations = TextDecorations.None;
                        ShowtimeLabel.Text = viewModel.SeatStatus;
                    }
                    return;
                }
                // Reached only for Onsale, and the command is given no parameter.
                viewModel.ShowBuyTicketsCommand.Execute(null);
            }
        }

        /// <summary>
        /// Takes one of three paths: runtime resource loading when the loader can supply this page,
        /// runtime XAML when a file provider returns content for this type, or otherwise the build
        /// in code below. The build in code makes one Auto row and one Auto column, centers the
        /// grid with a 10-unit margin and attaches the tap recognizer to the whole grid. It assigns
        /// the three fields before anything is styled.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        private void InitializeComponent() {
            if (global::Xamarin.Forms.Internals.ResourceLoader.IsEnabled) {
                if (global::Xamarin.Forms.Internals.ResourceLoader.CanProvideContentFor(new global::Xamarin.Forms.Internals.ResourceLoader.ResourceLoadingQuery { AssemblyName = typeof(ShowtimeItemTemplate).GetTypeInfo().Assembly.GetName(), ResourcePath = "Views/DataTemplates/ShowtimeItemTemplate.xaml", Instance = this})) {
                    __InitComponentRuntime();
                    return;
                }
            }
            if (global::Xamarin.Forms.Xaml.Internals.XamlLoader.XamlFileProvider != null && global::Xamarin.Forms.Xaml.Internals.XamlLoader.XamlFileProvider(base.GetType()) != null) {
                __InitComponentRuntime();
                return;
            }
            global::Xamarin.Forms.Xaml.DynamicResourceExtension __dynRes1;
            Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(__dynRes1 = new global::Xamarin.Forms.Xaml.DynamicResourceExtension(), new System.Uri("Views/DataTemplates/ShowtimeItemTemplate.xaml"+";assembly="+"Lanrovo.Mobile.Forms", System.UriKind.RelativeOrAbsolute), 9, 5);
            global::Xamarin.Forms.RowDefinition __obj11;
            Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(__obj11 = new global::Xamarin.Forms.RowDefinition(), new System.Uri("Views/DataTemplates/ShowtimeItemTemplate.xaml"+";assembly="+"Lanrovo.Mobile.Forms", System.UriKind.RelativeOrAbsolute), 15, 10);
            global::Xamarin.Forms.ColumnDefinition __obj12;
            Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(__obj12 = new global::Xamarin.Forms.ColumnDefinition(), new System.Uri("Views/DataTemplates/ShowtimeItemTemplate.xaml"+";assembly="+"Lanrovo.Mobile.Forms", System.UriKind.RelativeOrAbsolute), 18, 10);
            global::Xamarin.Forms.TapGestureRecognizer __obj13;
            Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(__obj13 = new global::Xamarin.Forms.TapGestureRecognizer(), new System.Uri("Views/DataTemplates/ShowtimeItemTemplate.xaml"+";assembly="+"Lanrovo.Mobile.Forms", System.UriKind.RelativeOrAbsolute), 22, 10);
            global::Xamarin.Forms.Label __obj14;
            Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(__obj14 = new global::Xamarin.Forms.Label(), new System.Uri("Views/DataTemplates/ShowtimeItemTemplate.xaml"+";assembly="+"Lanrovo.Mobile.Forms", System.UriKind.RelativeOrAbsolute), 26, 6);
            global::Xamarin.Forms.Xaml.BindingExtension __binding15;
            Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(__binding15 = new global::Xamarin.Forms.Xaml.BindingExtension(), new System.Uri("Views/DataTemplates/ShowtimeItemTemplate.xaml"+";assembly="+"Lanrovo.Mobile.Forms", System.UriKind.RelativeOrAbsolute), 37, 9);
            global::Xamarin.Forms.Xaml.DynamicResourceExtension __dynRes16;
            Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(__dynRes16 = new global::Xamarin.Forms.Xaml.DynamicResourceExtension(), new System.Uri("Views/DataTemplates/ShowtimeItemTemplate.xaml"+";assembly="+"Lanrovo.Mobile.Forms", System.UriKind.RelativeOrAbsolute), 43, 9);
            global::Xamarin.Forms.Xaml.BindingExtension __binding17;
            Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(__binding17 = new global::Xamarin.Forms.Xaml.BindingExtension(), new System.Uri("Views/DataTemplates/ShowtimeItemTemplate.xaml"+";assembly="+"Lanrovo.Mobile.Forms", System.UriKind.RelativeOrAbsolute), 44, 9);
            global::Xamarin.Forms.Label __obj18;
            Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(__obj18 = new global::Xamarin.Forms.Label(), new System.Uri("Views/DataTemplates/ShowtimeItemTemplate.xaml"+";assembly="+"Lanrovo.Mobile.Forms", System.UriKind.RelativeOrAbsolute), 39, 6);
            global::Xamarin.Forms.Frame __obj19;
            Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(__obj19 = new global::Xamarin.Forms.Frame(), new System.Uri("Views/DataTemplates/ShowtimeItemTemplate.xaml"+";assembly="+"Lanrovo.Mobile.Forms", System.UriKind.RelativeOrAbsolute), 33, 6);
            Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(this, new System.Uri("Views/DataTemplates/ShowtimeItemTemplate.xaml"+";assembly="+"Lanrovo.Mobile.Forms", System.UriKind.RelativeOrAbsolute), 2, 2);
            global::Xamarin.Forms.Internals.INameScope __namescope = global::Xamarin.Forms.Internals.NameScope.GetNameScope(this) ?? new global::Xamarin.Forms.Internals.NameScope();
            global::Xamarin.Forms.Internals.NameScope.SetNameScope(this, __namescope);
            __namescope.RegisterName("ShowtimeSpacerLabel", __obj14);
            if (__obj14.StyleId == null) {
                __obj14.StyleId = "ShowtimeSpacerLabel";
            }
            __namescope.RegisterName("ShowtimeFrame", __obj19);
            if (__obj19.StyleId == null) {
                __obj19.StyleId = "ShowtimeFrame";
            }
            __namescope.RegisterName("ShowtimeLabel", __obj18);
            if (__obj18.StyleId == null) {
                __obj18.StyleId = "ShowtimeLabel";
            }
            this.ShowtimeSpacerLabel = __obj14;
            this.ShowtimeFrame = __obj19;
            this.ShowtimeLabel = __obj18;
            (__dynRes1).Key = "backgroundColor";
            var __serviceProvider1 = new global::Xamarin.Forms.Xaml.Internals.XamlServiceProvider();
            var __valueTarget1 = new global::Xamarin.Forms.Xaml.Internals.SimpleValueTargetProvider(new object[] {this}, Xamarin.Forms.VisualElement.BackgroundColorProperty, __namescope);
            __serviceProvider1.Add(typeof(global::Xamarin.Forms.Xaml.IProvideValueTarget), __valueTarget1);
            __serviceProvider1.Add(typeof(global::Xamarin.Forms.Xaml.IReferenceProvider), __valueTarget1);
            __serviceProvider1.Add(typeof(global::Xamarin.Forms.Xaml.IXamlTypeResolver), new Xamarin.Forms.Xaml.Internals.XamlTypeResolver(CreateNamespaceResolver(), typeof(global::Lanrovo.Mobile.Forms.DataTemplates.ShowtimeItemTemplate).GetTypeInfo().Assembly));
            __serviceProvider1.Add(typeof(global::Xamarin.Forms.Xaml.IXmlLineInfoProvider), new Xamarin.Forms.Xaml.Internals.XmlLineInfoProvider(new Xamarin.Forms.Xaml.XmlLineInfo(9, 5)));
            var __dynResValue1 = ((global::Xamarin.Forms.Xaml.IMarkupExtension<global::Xamarin.Forms.Internals.DynamicResource>)__dynRes1).ProvideValue(__serviceProvider1);
            this.SetDynamicResource(Xamarin.Forms.VisualElement.BackgroundColorProperty, __dynResValue1.Key);
            this.SetValue(Xamarin.Forms.View.HorizontalOptionsProperty, Xamarin.Forms.LayoutOptions.CenterAndExpand);
            this.SetValue(Xamarin.Forms.View.VerticalOptionsProperty, Xamarin.Forms.LayoutOptions.CenterAndExpand);
            this.SetValue(Xamarin.Forms.View.MarginProperty, new global::Xamarin.Forms.Thickness(10.0));
            __obj11.SetValue(Xamarin.Forms.RowDefinition.HeightProperty, new GridLengthTypeConverter().ConvertFromInvariantString("Auto"));
            ((global::Xamarin.Forms.DefinitionCollection<global::Xamarin.Forms.RowDefinition>)this.GetValue(Xamarin.Forms.Grid.RowDefinitionsProperty)).Add(__obj11);
            __obj12.SetValue(Xamarin.Forms.ColumnDefinition.WidthProperty, new GridLengthTypeConverter().ConvertFromInvariantString("Auto"));
            ((global::Xamarin.Forms.DefinitionCollection<global::Xamarin.Forms.ColumnDefinition>)this.GetValue(Xamarin.Forms.Grid.ColumnDefinitionsProperty)).Add(__obj12);
            __obj13.Tapped += new System.EventHandler(this.ShowTimeClicked_Clicked);
            this.GestureRecognizers.Add(__obj13);
            __obj14.SetValue(Xamarin.Forms.Label.PaddingProperty, new global::Xamarin.Forms.Thickness(15.0, 15.0, 15.0, 15.0));
            __obj14.SetValue(Xamarin.Forms.Label.TextColorProperty, global::Xamarin.Forms.Color.Transparent);
            __obj14.SetValue(Xamarin.Forms.VisualElement.BackgroundColorProperty, global::Xamarin.Forms.Color.Transparent);
            __obj14.SetValue(Xamarin.Forms.Label.TextProperty, "12:59 AM");
            this.Children.Add(__obj14);
            __obj19.SetValue(Xamarin.Forms.Frame.CornerRadiusProperty, 8.0f);
            __obj19.SetValue(Xamarin.Forms.Layout.PaddingProperty, new global::Xamarin.Forms.Thickness(0.0));
            (__binding15).Path = "FormattedAutoID";
            (__binding15).TypedBinding = new Xamarin.Forms.Internals.TypedBinding<global::Lanrovo.Mobile.Forms.ViewModels.StartTimeViewModel, string>((global::Lanrovo.Mobile.Forms.ViewModels.StartTimeViewModel arg) => arg != null ? (arg.FormattedAutoID, true) : default((string, bool)), null
            , new [] { new System.Tuple<Func<global::Lanrovo.Mobile.Forms.ViewModels.StartTimeViewModel, object>, string>((global::Lanrovo.Mobile.Forms.ViewModels.StartTimeViewModel arg) => arg, "FormattedAutoID") }
            );
            var __bindobj15 = ((Xamarin.Forms.Xaml.IMarkupExtension<Xamarin.Forms.BindingBase>)__binding15).ProvideValue(null);
            __obj19.SetBinding(Xamarin.Forms.Element.AutomationIdProperty, __bindobj15);
            __obj19.SetValue(Xamarin.Forms.Frame.HasShadowProperty, false);
            __obj18.SetValue(Xamarin.Forms.View.HorizontalOptionsProperty, Xamarin.Forms.LayoutOptions.Center);
            __obj18.SetValue(Xamarin.Forms.View.VerticalOptionsProperty, Xamarin.Forms.LayoutOptions.Center);
            (__dynRes16).Key = "smallTextStyle";
            var __serviceProvider16 = new global::Xamarin.Forms.Xaml.Internals.XamlServiceProvider();
            var __valueTarget16 = new global::Xamarin.Forms.Xaml.Internals.SimpleValueTargetProvider(new object[] {__obj18, __obj19, this}, Xamarin.Forms.VisualElement.StyleProperty, __namescope);
            __serviceProvider16.Add(typeof(global::Xamarin.Forms.Xaml.IProvideValueTarget), __valueTarget16);
            __serviceProvider16.Add(typeof(global::Xamarin.Forms.Xaml.IReferenceProvider), __valueTarget16);
            __serviceProvider16.Add(typeof(global::Xamarin.Forms.Xaml.IXamlTypeResolver), new Xamarin.Forms.Xaml.Internals.XamlTypeResolver(CreateNamespaceResolver(), typeof(global::Lanrovo.Mobile.Forms.DataTemplates.ShowtimeItemTemplate).GetTypeInfo().Assembly));
            __serviceProvider16.Add(typeof(global::Xamarin.Forms.Xaml.IXmlLineInfoProvider), new Xamarin.Forms.Xaml.Internals.XmlLineInfoProvider(new Xamarin.Forms.Xaml.XmlLineInfo(43, 9)));
            var __dynResValue16 = ((global::Xamarin.Forms.Xaml.IMarkupExtension<global::Xamarin.Forms.Internals.DynamicResource>)__dynRes16).ProvideValue(__serviceProvider16);
            __obj18.SetDynamicResource(Xamarin.Forms.VisualElement.StyleProperty, __dynResValue16.Key);
            (__binding17).StringFormat = "{0:h:mm tt}";
            (__binding17).Path = "EventStartTime";
            (__binding17).TypedBinding = new Xamarin.Forms.Internals.TypedBinding<global::Lanrovo.Mobile.Forms.ViewModels.StartTimeViewModel, string>((global::Lanrovo.Mobile.Forms.ViewModels.StartTimeViewModel arg) => arg != null ? (arg.EventStartTime, true) : default((string, bool)), null
            , new [] { new System.Tuple<Func<global::Lanrovo.Mobile.Forms.ViewModels.StartTimeViewModel, object>, string>((global::Lanrovo.Mobile.Forms.ViewModels.StartTimeViewModel arg) => arg, "EventStartTime") }
            );
            var __bindobj17 = ((Xamarin.Forms.Xaml.IMarkupExtension<Xamarin.Forms.BindingBase>)__binding17).ProvideValue(null);
            __obj18.SetBinding(Xamarin.Forms.Label.TextProperty, __bindobj17);
            __obj19.SetValue(Xamarin.Forms.ContentView.ContentProperty, __obj18);
            this.Children.Add(__obj19);
        }
        
        /// <summary>
        /// The runtime load replaces the tree but does not set the fields, so each one is looked up
        /// again afterward.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        private void __InitComponentRuntime() {
            global::Xamarin.Forms.Xaml.Extensions.LoadFromXaml(this, typeof(ShowtimeItemTemplate));
            // After runtime loading, fields are found by name, so these strings must match the
            // x:Name values in the XAML.
            ShowtimeSpacerLabel = this.FindByName<Label>("ShowtimeSpacerLabel");
            ShowtimeFrame = this.FindByName<Frame>("ShowtimeFrame");
            ShowtimeLabel = this.FindByName<Label>("ShowtimeLabel");
        }
    
        /// <summary>
        /// Maps the XAML prefixes to namespaces so that type names in markup extensions resolve.
        /// The build in code creates a new resolver for each dynamic-resource lookup.
        /// </summary>
        private static Xamarin.Forms.Xaml.Internals.XmlNamespaceResolver CreateNamespaceResolver() {
            var resolver = new Xamarin.Forms.Xaml.Internals.XmlNamespaceResolver();
            resolver.Add("", "http://xamarin.com/schemas/2014/forms");
            resolver.Add("x", "http://schemas.microsoft.com/winfx/2009/xaml");
            resolver.Add("views", "clr-namespace:Lanrovo.Mobile.Forms.Views");
            resolver.Add("viewModels", "clr-namespace:Lanrovo.Mobile.Forms.ViewModels");
            return resolver;
        }
    }
}
