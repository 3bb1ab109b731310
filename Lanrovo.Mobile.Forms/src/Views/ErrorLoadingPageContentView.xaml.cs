/*
 * A reusable StackLayout whose compiled XAML content is loaded on construction. It exposes a
 * header, a message and a retry command as bindable properties, so a page can bind them like any
 * built-in control property.
 */
using Lanrovo.Mobile.Forms.CustomElements;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lanrovo.Mobile.Forms.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ErrorLoadingPageContentView : StackLayout
    {
        public ErrorLoadingPageContentView()
        {
            // Loads the compiled XAML into this layout; it must run before the constructed view is
            // used.
            InitializeComponent();
        }
        
        /// <summary>
        /// Defaults to null and binds TwoWay unless a binding says otherwise, so values set on the
        /// view flow back to the bound source; no validation delegate is given.
        /// </summary>
        public static BindableProperty HeaderProperty =
            BindableProperty.Create(nameof(Header), 
                                    typeof(string), 
                                    typeof(ErrorLoadingPageContentView), 
                                    null,
                                    BindingMode.TwoWay,
                                    null);
        
        public static BindableProperty MessageProperty =
            BindableProperty.Create(nameof(Message), 
                                    typeof(string), 
                                    typeof(ErrorLoadingPageContentView), 
                                    null,
                                    BindingMode.TwoWay,
                                    null);  
        
        /// <summary>
        /// Holds any ICommand, null by default, registered like Header and Message.
        /// </summary>
        public static BindableProperty RetryActionCommandProperty =
            BindableProperty.Create(nameof(RetryActionCommand), 
                                    typeof(System.Windows.Input.ICommand), 
                                    typeof(ErrorLoadingPageContentView), 
                                    null,
                                    BindingMode.TwoWay,
                                    null);  

        public string Header
        {
            // Returns null until a value is set or bound.
            get { return (string)GetValue(HeaderProperty); }
            set { SetValue(HeaderProperty, value); }
        }

        public string Message
        {
            get { return (string)GetValue(MessageProperty); }
            set { SetValue(MessageProperty, value); }
        }
        
        public System.Windows.Input.ICommand RetryActionCommand
        {
            get { return (System.Windows.Input.ICommand)GetValue(RetryActionCommandProperty); }
            set { SetValue(RetryActionCommandProperty, value); }
        }
    }
}
