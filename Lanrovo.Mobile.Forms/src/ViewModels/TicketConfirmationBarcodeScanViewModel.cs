/*
 * Shows a confirmation number as a QR code. Prepare stores the number from the navigation
 * parameter. Initialize, after base initialization, asks the injected IQrCodeService for a 220 by
 * 220 image of the number's decimal text and stores the bytes in QrCodeImageBytes, which raises a
 * change notification for bound views. Prepare has to run before Initialize, or the encoded number
 * is 0.
 */
using System;
using System.Threading.Tasks;
using Autofac;
using Lanrovo.Mobile.Forms.Services;

namespace Lanrovo.Mobile.Forms.ViewModels
{
    public class TicketConfirmationBarcodeScanViewModel : TalvabexViewModel<TicketConfirmationBarcodeScanViewModel.Parameter>
    {
        private long _confirmationNumber;
        private IQrCodeService _qrCodeService;
        private byte[] _qrCodeImageBytes;

        public string BarCodeNumber { get { return _confirmationNumber.ToString(); } }
        public byte[] QrCodeImageBytes
        {
            get { return _qrCodeImageBytes; }
            set
            {
                _qrCodeImageBytes = value;
                RaisePropertyChanged("QrCodeImageBytes");
            }
        }

        public TicketConfirmationBarcodeScanViewModel(ILifetimeScope scope, IQrCodeService qrCodeService) : base(scope)
        {
            _qrCodeService = qrCodeService;
        }

        public class Parameter
        {
            public long ConfirmationNumber { get; set; }
        }

        public override void Prepare(Parameter parameter)
        {
            // A null parameter leaves the number at 0, which BarCodeNumber renders as "0".
            if (parameter != null)
            {
                _confirmationNumber = parameter.ConfirmationNumber;
            }
        }

        public override async Task Initialize()
        {
            await base.Initialize();
            QrCodeImageBytes = await _qrCodeService.GetQrCodeBytesAsync(BarCodeNumber, 220, 220);
        }
    }
}
