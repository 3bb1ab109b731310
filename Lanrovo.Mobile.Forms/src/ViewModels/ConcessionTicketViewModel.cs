/*
 * Ticket screen for a food and drink order that shows the order's items, its timing text and a QR
 * code of the confirmation number. Prepare fills the view from one or both mini view models
 * carried in the parameter, then raises change notifications for all properties. Initialize must
 * run after Prepare, because the QR code is generated from the confirmation number that Prepare
 * stores.
 */
using Autofac;
using Lanrovo.Mobile.Forms.Extensions;
using Lanrovo.Mobile.Forms.Services;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using Lanrovo.Framework.Enums.Mobile;

namespace Lanrovo.Mobile.Forms.ViewModels;

	public class ConcessionTicketViewModel : TicketViewModel, ITalvabexViewModel<ConcessionTicketViewModel.Parameter>
	{

    private long _confirmationNumber;
    private ConcessionConfirmationMiniViewModel _concessionsConfirmationMiniViewModel;
    private DateTime _startTime;
    private DateTime _pickupTime;
    private IQrCodeService _qrCodeService;
    private string _concessionStringList;
    private int _fulFillmentTypeId;

    public string ConfirmationIdCaption => _confirmationNumber.ToString();

    public string LottieImage => "Banners/RedLanrovoBanner.json";
    public string ConcessionsStringList
    {
      get => _concessionStringList;
      set => SetProperty(ref _concessionStringList, value);
    }

    public string ConcessionFulfillmentMessage { get; protected set; }
    public string ConcessionDeliveryMessage { get; protected set; }

    public int  FulFillmentTypeId
    {
      get => _fulFillmentTypeId;
      set => SetProperty(ref _fulFillmentTypeId,value);
    }
    /// <summary>
    /// Chooses the text in this order: delivery to seat gives the start date followed by the
    /// delivery message; otherwise an order number selects the pickup time, and without an order
    /// number the start time is used.
    /// </summary>
    public string TimeMessage
    {
      get
      {
        if (IsDeliveryToSeat)
        {
          return $"{_startTime.DateFormatted()} at {ConcessionDeliveryMessage}";
        }
        else if (HasOrderNumber)
        {
          return $"{_pickupTime.FormatShowDateLong()}";
        }
        else
        {
          return $"{_startTime.FormatShowDateLong()}";
        }
      }
    }

    public bool HasOrderNumber => !string.IsNullOrEmpty(OrderNumber);
    public bool IsDeliveryToSeat
    {
      get
      {
        // Compares the raw integer id with the DeliveryToSeat enum value, so any other id counts
        // as not delivered to the seat.
        if (FulFillmentTypeId == (int)Framework.Enums.Mobile.FulFillmentType.DeliveryToSeat)
        {
          return true;
        }
        else
        {
          return false;
        }
      }
    }

    public string QRCodeInstructons { get; set; }
    public ICommand CloseModalCommand { get; set; }

    public ConcessionTicketViewModel(ILifetimeScope scope) : base(scope)
    {
      MainTitle = "Food & Drink Order";
      _qrCodeService = Scope.Resolve<IQrCodeService>();
    }

       

    public void Prepare(Parameter parameter)
    {
      if (parameter != null)
      {
        _confirmationNumber = parameter.ConfirmationNumber;

        // OrderNumber is taken from the parameter first, and the concessions view model below may
        // overwrite it.
        OrderNumber = parameter.OrderNumber;

        if (parameter.ConfirmationShowtimeMiniViewModel != null)
        {
          ConfirmationShowtimeMiniViewModel = parameter.ConfirmationShowtimeMiniViewModel;
          ConcessionsStringList = parameter.ConfirmationShowtimeMiniViewModel.ConcessionsString;
          _startTime = parameter.ConfirmationShowtimeMiniViewModel.StartTime;
          _pickupTime = parameter.ConfirmationShowtimeMiniViewModel.ConcessionsPickupTime;
          ConcessionFulfillmentMessage = parameter.ConfirmationShowtimeMiniViewModel.ConcessionFulfillmentMessage;
          ConcessionDeliveryMessage = parameter.ConfirmationShowtimeMiniViewModel.ConcessionDeliveryMessage;
          TheaterName = parameter.ConfirmationShowtimeMiniViewModel.TheaterName;
          ShowtimeId = parameter.ConfirmationShowtimeMiniViewModel.ShowTimeId;
          FulFillmentTypeId = parameter.ConfirmationShowtimeMiniViewModel.FulFillmentTypeId;

        }

        // Runs after the showtime block, so when both view models are present the concession
        // values win for every field the two blocks share.
        if (parameter.ConcessionsConfirmationMiniViewModel != null)
        {
          _concessionsConfirmationMiniViewModel = parameter.ConcessionsConfirmationMiniViewModel;
          ConcessionsStringList = _concessionsConfirmationMiniViewModel.ConcessionListString;
          _startTime = _concessionsConfirmationMiniViewModel.StartTime;
          _pickupTime = _concessionsConfirmationMiniViewModel.PickupTime;
          ConcessionFulfillmentMessage = _concessionsConfirmationMiniViewModel.ConcessionFulfillmentMessage;
          ConcessionDeliveryMessage = _concessionsConfirmationMiniViewModel.ConcessionDeliveryMessage;
          TheaterName = _concessionsConfirmationMiniViewModel.TheaterName;
          // Sets only the inherited ConfirmationNumber; _confirmationNumber, which drives the
          // caption and the QR code, stays as taken from the parameter.
          ConfirmationNumber = _concessionsConfirmationMiniViewModel.Confirmation;
          OrderNumber = _concessionsConfirmationMiniViewModel.OrderNumber;
          FulFillmentTypeId = _concessionsConfirmationMiniViewModel.FulFillmentTypeId;

        }
      }
      // Raised even for a null parameter, so bindings refresh to the default values.
      RaiseAllPropertiesChanged();
    }

    public override async Task Initialize()
    {
      await base.Initialize();

      // Encodes the confirmation caption as a 204 by 204 QR image; with no parameter the caption
      // is "0".
      QrCodeImageBytes = await _qrCodeService.GetQrCodeBytesAsync(ConfirmationIdCaption,204,204);
    }

    public async Task GetQRCodeBytes()
    {
       // Builds the same 204 by 204 image from the caption, here through QRCodeService.
       QrCodeImageBytes = await QRCodeService.GetQrCodeBytesAsync(ConfirmationIdCaption,204,204);
    }

    public class Parameter
    {
      public long ConfirmationNumber { get; set; }
      public string OrderNumber { get; set; }
      public ConfirmationShowtimeMiniViewModel ConfirmationShowtimeMiniViewModel { get; set; }
      public ConcessionConfirmationMiniViewModel ConcessionsConfirmationMiniViewModel { get; set; }
      public List<ConfirmationShowtimeViewModel> TodayShowtimes { get; set; }
   
    }
}
