using System.Threading.Tasks;
using Autofac;
using Lanrovo.Mobile.Forms.Services;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    /// <summary>
    /// A registered gift card as the box office scans it: its name, balance, masked number and a
    /// QR code of the full card number.
    /// </summary>
    public class GiftCardDetailViewModel : TalvabexViewModel<GiftCardDetailViewModel.Parameters>
    {
        private const int QrCodeSize = 204;
        private const int VisibleDigits = 4;

        private readonly IQrCodeService _qrCodeService;
        private GiftCard _giftCard;
        private byte[] _qrCodeImageBytes;

        public GiftCardDetailViewModel(ILifetimeScope scope, IQrCodeService qrCodeService) : base(scope)
        {
            _qrCodeService = qrCodeService;
            Title = "Gift Card";
        }

        public GiftCard GiftCard
        {
            get => _giftCard;
            protected set
            {
                if (SetProperty(ref _giftCard, value))
                {
                    RaisePropertyChanged(nameof(GiftCardNumber));
                    RaisePropertyChanged(nameof(GiftCardMaskedNumber));
                }
            }
        }

        /// <summary>
        /// The full number; it is what the QR code encodes and the key the carousel finds the card
        /// by.
        /// </summary>
        public string GiftCardNumber => GiftCard?.Number ?? string.Empty;

        /// <summary>
        /// Every character but the last four is shown as X, for example "XXXXXXXXXXXX1234".
        /// Numbers of four characters or fewer are shown as they are.
        /// </summary>
        public string GiftCardMaskedNumber
        {
            get
            {
                var number = GiftCardNumber.Trim();
                if (number.Length <= VisibleDigits)
                {
                    return number;
                }
                return new string('X', number.Length - VisibleDigits) + number.Substring(number.Length - VisibleDigits);
            }
        }

        public byte[] QrCodeImageBytes
        {
            get => _qrCodeImageBytes;
            set => SetProperty(ref _qrCodeImageBytes, value);
        }

        public string LottieImage => "Banners/RedLanrovoBanner.json";

        public override void Prepare(Parameters parameter)
        {
            GiftCard = parameter?.GiftCard;
        }

        /// <summary>
        /// Builds the QR code; a card without a number gets none, so the template leaves the code
        /// area empty.
        /// </summary>
        public override async Task Initialize()
        {
            await base.Initialize();

            if (!string.IsNullOrWhiteSpace(GiftCardNumber))
            {
                QrCodeImageBytes = await _qrCodeService.GetQrCodeBytesAsync(GiftCardNumber, QrCodeSize, QrCodeSize);
            }
        }

        public class Parameters
        {
            public GiftCard GiftCard { get; set; }
        }
    }
}
