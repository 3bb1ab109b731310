/*
 * Builds a blank BoxView spacer, 100 wide and 50 high with zero margin. When a resource loader or
 * XAML file provider can supply the markup, that markup is loaded instead of the fixed values.
 */
using global::System;
using System.Runtime.CompilerServices;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;
using System.Reflection.Emit;

[assembly: global::Xamarin.Forms.Xaml.XamlResourceIdAttribute("Lanrovo.Mobile.Forms.DataTemplates.ShowtimeItemSpacerTemplate.xaml", "Views/DataTemplates/ShowtimeItemSpacerTemplate.xaml", typeof(global::Lanrovo.Mobile.Forms.DataTemplates.ShowtimeItemSpacerTemplate))]

namespace Lanrovo.Mobile.Forms.DataTemplates {
    [global::Xamarin.Forms.Xaml.XamlFilePathAttribute("Views/DataTemplates/ShowtimeItemSpacerTemplate.xaml")]
    public class ShowtimeItemSpacerTemplate: global::Xamarin.Forms.BoxView {
        public ShowtimeItemSpacerTemplate()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Each runtime check returns early, so the hard-coded property values below apply only
        /// when no external XAML is available.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        private void InitializeComponent() {
            if (global::Xamarin.Forms.Internals.ResourceLoader.IsEnabled) {
                if (global::Xamarin.Forms.Internals.ResourceLoader.CanProvideContentFor(new global::Xamarin.Forms.Internals.ResourceLoader.ResourceLoadingQuery { AssemblyName = typeof(ShowtimeItemSpacerTemplate).GetTypeInfo().Assembly.GetName(), ResourcePath = "Views/DataTemplates/ShowtimeItemSpacerTemplate.xaml", Instance = this})) {
                    __InitComponentRuntime();
                    return;
                }
            }
            if (global::Xamarin.Forms.Xaml.Internals.XamlLoader.XamlFileProvider != null && global::Xamarin.Forms.Xaml.Internals.XamlLoader.XamlFileProvider(base.GetType()) != null) {
                __InitComponentRuntime();
                return;
            }
            Xamarin.Forms.Xaml.Diagnostics.VisualDiagnostics.RegisterSourceInfo(this, new System.Uri("Views/DataTemplates/ShowtimeItemSpacerTemplate.xaml"+";assembly="+"Lanrovo.Mobile.Forms", System.UriKind.RelativeOrAbsolute), 2, 2);
            global::Xamarin.Forms.Internals.INameScope __namescope = global::Xamarin.Forms.Internals.NameScope.GetNameScope(this) ?? new global::Xamarin.Forms.Internals.NameScope();
            global::Xamarin.Forms.Internals.NameScope.SetNameScope(this, __namescope);
            this.SetValue(global::Xamarin.Forms.View.MarginProperty, new global::Xamarin.Forms.Thickness(0.0, 0.0, 0.0, 0.0));
            this.SetValue(global::Xamarin.Forms.VisualElement.HeightRequestProperty, 50.0);
            this.SetValue(global::Xamarin.Forms.VisualElement.WidthRequestProperty, 100.0);
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        private void __InitComponentRuntime() {
            // Applies the XAML tied to this type to this instance.
            global::Xamarin.Forms.Xaml.Extensions.LoadFromXaml(this, typeof(ShowtimeItemSpacerTemplate));
        }
    }
}
