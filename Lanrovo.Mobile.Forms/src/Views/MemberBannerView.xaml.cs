/*
 * Shows a member banner with customer text, membership program, status, a tier flag and a QR code
 * image, and holds a command for when the QR code is selected. The text values, the flag and the
 * command are bindable properties that bindings fill, while the QR image is passed in directly
 * through SetQrCodeImage.
 */
using System;
using System.IO;
using System.Windows.Input;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using Lanrovo.Mobile.Forms.Converters;

using Autofac;

namespace Lanrovo.Mobile.Forms.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class MemberBannerView : TalvabexContentView
    {
        /// <summary>
        /// Each property is registered with a null default and OneWay mode, so values flow from the
        /// binding source into the view and are never written back.
        /// </summary>
        public static BindableProperty CustomerTextProperty = BindableProperty.Create(nameof(CustomerText), typeof(string), typeof(MemberBannerView), null, BindingMode.OneWay);
        public static BindableProperty MembershipProgramProperty = BindableProperty.Create(nameof(MembershipProgram), typeof(string), typeof(MemberBannerView), null, BindingMode.OneWay);
        public static BindableProperty MembershipStatusProperty = BindableProperty.Create(nameof(MembershipStatus), typeof(string), typeof(MemberBannerView), null, BindingMode.OneWay);
        public static BindableProperty QrCodeSelectedCommandProperty = BindableProperty.Create(nameof(QrCodeSelectedCommand), typeof(ICommand), typeof(MemberBannerView), null, BindingMode.OneWay);
        public static BindableProperty IsTieredMemberProperty = BindableProperty.Create(nameof(IsTieredMember), typeof(Boolean), typeof(MemberBannerView), null, BindingMode.OneWay);

        public MemberBannerView()
        {
            InitializeComponent();
        }

        public string CustomerText
        {
            get => (string)GetValue(CustomerTextProperty);
            set => SetValue(CustomerTextProperty, value);
        }

        public string MembershipProgram
        {
            get => (string)GetValue(MembershipProgramProperty);
            set => SetValue(MembershipProgramProperty, value);
        }

        public string MembershipStatus
        {
            get => (string)GetValue(MembershipStatusProperty);
            set => SetValue(MembershipStatusProperty, value);
        }

        public Boolean IsTieredMember
        {
            get => (Boolean)GetValue(IsTieredMemberProperty);
            set => SetValue(IsTieredMemberProperty, value);
        }

        /// <summary>
        /// Null data clears the image and disables it, and any other data enables it. The stream
        /// factory opens a new MemoryStream over the same array each time it is called, so the
        /// source can be read more than once.
        /// </summary>
        public void SetQrCodeImage(byte[] imageData)
        {
            if(imageData != null)
            {
                QrCodeImage.Source = ImageSource.FromStream(() => new System.IO.MemoryStream(imageData));
                QrCodeImage.IsEnabled = true;
            }
            else
            {
                QrCodeImage.Source = null;
                QrCodeImage.IsEnabled = false;
            }
        }

        /// <summary>
        /// This class only stores the command and never runs it.
        /// </summary>
        public ICommand QrCodeSelectedCommand
        {
            get => (ICommand)GetValue(QrCodeSelectedCommandProperty);
            set => SetValue(QrCodeSelectedCommandProperty, value);
        }
    }
}
