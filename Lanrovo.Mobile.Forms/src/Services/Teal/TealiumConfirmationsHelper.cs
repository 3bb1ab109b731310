/*
 * Builds flat dictionaries of analytics page-event attributes for three kinds of purchase
 * confirmation: tickets, concessions and subscriptions. Order amounts become two-decimal strings.
 * The private helpers gather per-product details into parallel string lists, one entry per ticket
 * or concession item. Every value goes through SafeAdd, so null values, blank strings and lists
 * left empty once blank entries are removed do not appear as keys. A missing confirmation gives an
 * empty dictionary.
 */
namespace Lanrovo.Mobile.Forms.Services.Teal;

using Lanrovo.Framework.Enums.Subscriptions;
using Lanrovo.Mobile.Forms.ViewModels;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;

using System;
using System.Collections.Generic;
using System.Linq;

public static class TealiumConfirmationsHelper
{
    /// <summary>
    /// Appends one entry per concession item to each of the five lists, so position i in every list
    /// describes the same item, and increments concessionItemCount once per item. A null or empty
    /// item list leaves the lists and the counter untouched, and a null list argument is skipped
    /// for that attribute only. Prices use the item's subtotal in "0.00" form, so 4.5 becomes
    /// "4.50", and every type entry is "concessions".
    /// </summary>
    private static void GetConcessionAttributes(
        List<ConcessionItem> concessionItems,
        ref List<string>? prices,
        ref List<string>? productIds,
        ref List<string>? productNames,
        ref List<string>? productVarientNames,
        ref List<string>? productTypes,
        ref int concessionItemCount)
    {
        if ((concessionItems != null) && (concessionItems.Count > 0))
        {
            foreach (var concessionItem in concessionItems)
            {
                prices?.Add(concessionItem.ProductSubTotal.ToString("0.00"));
                productIds?.Add(concessionItem.ProductId.ToString());
                productNames?.Add(concessionItem.ProductName);
                productVarientNames?.Add(concessionItem.ProductVariantName);
                productTypes?.Add("concessions");

                concessionItemCount++;
            }
        }
    }

    /// <summary>
    /// Adds one entry per ticket in the showtime to the same five parallel lists. The id and name
    /// repeat the showtime's movie for every ticket, the variant is the ticket type and the type is
    /// "movie". Three tickets to one film therefore give three identical ids and names, each with
    /// its own price and variant.
    /// </summary>
    private static void GetMovieTicketAttributes(ConfirmationShowtime? confirmationShowtime,
        ref List<string>? prices,
        ref List<string>? productIds,
        ref List<string>? productNames,
        ref List<string>? productVarientNames,
        ref List<string>? productTypes)
    {
        foreach (var tickets in confirmationShowtime?.Tickets)
        {
            prices?.Add(tickets.TicketPrice!.Value.ToString("0.00"));
            productIds?.Add(confirmationShowtime.MovieId.ToString());
            productNames?.Add(confirmationShowtime.Title);
            productVarientNames?.Add(tickets.TicketType);
            productTypes?.Add("movie");
        }
    }

    /// <summary>
    /// Collects the payment type of each payment in order and skips null or blank ones. Duplicates
    /// are kept. A null payment list gives an empty list, which SafeAdd then leaves out of the
    /// event data.
    /// </summary>
    private static List<string?> GetPaymentTypes(List<Payment>? payments)
    {
        List<string?> paymentTypes = new();

        if (payments != null)
        {
            foreach (var item in payments)
            {
                if (!string.IsNullOrWhiteSpace(item.PaymentType))
                {
                    paymentTypes.Add(item.PaymentType);
                }
            }
        }

        return paymentTypes;
    }

    /// <summary>
    /// Produces the attributes for a ticket purchase or refund. For a full or partial refund the
    /// totals come from the PartialRefunds entries; otherwise they come from the confirmation
    /// itself. Both paths walk every showtime to sum discounts and fill the product lists before
    /// everything is written as strings and lists.
    /// </summary>
    public static Dictionary<string, object>? GetTicketConfirmationPageEvents(TicketConfirmationViewModel ticketConfirmationViewModel, TheaterViewModel theaterViewModel)
    {
        // Without a confirmation or its showtime list there is nothing to report, so an empty
        // dictionary is returned instead of a partial one.
        if (ticketConfirmationViewModel?.TicketConfirmation == null || ticketConfirmationViewModel?.TicketConfirmation?.Showtimes == null)
        {
            return new Dictionary<string, object>();
        }

        int theaterId = theaterViewModel?.Theater == null ? 0 : theaterViewModel.Theater.Id;
        // Only the first showtime's tickets are counted, and the count comes from the purchase
        // confirmation in both the purchase and the refund branch.
        int ticketCount = ticketConfirmationViewModel?.TicketConfirmation?.Showtimes?.FirstOrDefault()?.Tickets?.Count ?? 0;
        int concessionItemCount = 0;
        decimal totalDiscount = 0;
        decimal orderTotal = 0;
        decimal taxTotal = 0;
        decimal subtotal = 0;
        List<string>? productPricesList = new();
        List<string>? productIdsList = new();
        List<string>? productNamesList = new();
        List<string>? productVarientNamesList = new();
        List<string>? productTypesList = new();
        List<string>? productPromoCode = new();
        DateTime? dateTime = null;
        decimal shippingTotal = 0;
        // Any refund, full or partial, reports the refunded amounts rather than the purchase
        // amounts.
        if (ticketConfirmationViewModel!.HasPartialRefund || ticketConfirmationViewModel.IsRefund)
        {
            foreach (var partialRefund in ticketConfirmationViewModel?.PartialRefunds)
            {
                orderTotal += partialRefund.RefundConfirmation.RefundTotal;
                taxTotal += partialRefund.RefundConfirmation.RefundTax;
                subtotal += partialRefund.CalculateSubtotal();
                // The showtime date and the shipping are assigned, not summed, so with several
                // refund entries the last entry's values are reported. The totals, tax and
                // subtotal accumulate across all entries.
                dateTime = partialRefund.TicketConfirmation.Showtimes.FirstOrDefault()?.StartTime;
                shippingTotal = partialRefund.TicketConfirmation.OnlineFeeSubTotal + partialRefund.TicketConfirmation.ConcessionsDeliveryFee;

                // Promo codes from every refund entry are collected without removing repeats, so
                // the same code can appear more than once.
                foreach (var coupon in partialRefund?.TicketConfirmation?.Coupons)
                {
                    if (!string.IsNullOrEmpty(coupon?.PromoCode))
                    {
                        productPromoCode.Add(coupon.PromoCode);
                    }
                }

                foreach (var showTime in partialRefund.TicketConfirmation?.Showtimes)
                {
                    totalDiscount += showTime.TotalDiscountAmount;
                    // Ticket lines are listed only for a full refund; a partial refund adds
                    // concession lines only. The discount of every showtime is still summed in
                    // both cases.
                    if (ticketConfirmationViewModel.IsRefund)
                    {
                        GetMovieTicketAttributes(showTime, ref productPricesList, ref productIdsList, ref productNamesList, ref productVarientNamesList, ref productTypesList);
                    }

                    GetConcessionAttributes(showTime.ConcessionItems, ref productPricesList, ref productIdsList, ref productNamesList, ref productVarientNamesList, ref productTypesList, ref concessionItemCount);
                }
            }
        }
        else
        {
            orderTotal = ticketConfirmationViewModel.TicketConfirmation.Amount;
            taxTotal = ticketConfirmationViewModel.TicketConfirmation.Tax;
            subtotal = ticketConfirmationViewModel.CalculateSubtotal();
            // Shipping combines the online fee and the concessions delivery fee, so 3.00 + 1.50
            // gives "4.50".
            shippingTotal = ticketConfirmationViewModel.TicketConfirmation!.OnlineFeeSubTotal + ticketConfirmationViewModel.TicketConfirmation.ConcessionsDeliveryFee;
            dateTime = ticketConfirmationViewModel?.Showtimes?.FirstOrDefault()?.Showtime?.StartTime;

            foreach (var coupon in ticketConfirmationViewModel!.TicketConfirmation!.Coupons)
            {
                if (!string.IsNullOrEmpty(coupon?.PromoCode))
                {
                    productPromoCode.Add(coupon.PromoCode);
                }
            }

            foreach (var showTime in ticketConfirmationViewModel.TicketConfirmation.Showtimes)
            {
                totalDiscount += showTime.TotalDiscountAmount;
                GetMovieTicketAttributes(showTime, ref productPricesList, ref productIdsList, ref productNamesList, ref productVarientNamesList, ref productTypesList);
                GetConcessionAttributes(showTime.ConcessionItems, ref productPricesList, ref productIdsList, ref productNamesList, ref productVarientNamesList, ref productTypesList, ref concessionItemCount);
            }
        }

        // Two tickets on the first showtime and three concession items give a quantity of 5.
        int quantity = ticketCount + concessionItemCount;
        // Payment types come from the purchase confirmation in both branches, refunds included.
        var paymentTypes = GetPaymentTypes(ticketConfirmationViewModel?.TicketConfirmation?.Payments);

        // Create the data for page views
        Dictionary<string, object>? pageEvents = new();
        pageEvents.SafeAdd("order_discount", totalDiscount.ToString("0.00"));
        if (productPromoCode.Count > 0)
        {
            pageEvents.SafeAdd("order_promo_code", productPromoCode);
        }

        if (dateTime.HasValue)
        {
            // Uses a twelve-hour clock with an AM/PM designator. The '/' and ':' separators follow
            // the current culture's date and time separators.
            pageEvents.SafeAdd("movie_showtime", dateTime.Value.ToString("MM/dd/yyyy hh:mm:ss tt"));
        }

        pageEvents.SafeAdd("order_total", orderTotal.ToString("0.00"));
        pageEvents.SafeAdd("order_tax", taxTotal.ToString("0.00"));
        pageEvents.SafeAdd("order_subtotal", subtotal.ToString("0.00"));
        pageEvents.SafeAdd("order_shipping", shippingTotal.ToString("0.00"));
        pageEvents.SafeAdd("product_type", productTypesList);
        pageEvents.SafeAdd("product_variant", productVarientNamesList);
        pageEvents.SafeAdd("order_platform", "mobile");
        pageEvents.SafeAdd("order_currency_code", "USD");
        pageEvents.SafeAdd("order_id", ticketConfirmationViewModel?.TicketConfirmation?.Confirmation.ToString());
        pageEvents.SafeAdd("product_name", productNamesList);
        pageEvents.SafeAdd("product_id", productIdsList);
        pageEvents.SafeAdd("product_price", productPricesList);
        pageEvents.SafeAdd("product_department", "movies");
        pageEvents.SafeAdd("product_quantity", quantity.ToString());
        // A missing theater still reports theatre_id "0", because that string is not blank, while
        // a null theater name is dropped by SafeAdd.
        pageEvents.SafeAdd("theatre_id", theaterId.ToString());
        pageEvents.SafeAdd("theatre_name", theaterViewModel?.Theater?.Name);
        pageEvents.SafeAdd("order_payment_type", paymentTypes);

        return pageEvents;
    }

    /// <summary>
    /// Produces the same order and product keys for a concessions-only purchase. The product lists
    /// come from the confirmation's items, but product_quantity counts the adjusted items.
    /// order_discount is the sum of the subscription savings amounts, not of showtime discounts.
    /// </summary>
    public static Dictionary<string, object>? GetConcessionConfirmationPageEvents(ConcessionConfirmationViewModel concessionConfirmationViewModel, TheaterViewModel theaterViewModel)
    {
        if (concessionConfirmationViewModel == null || concessionConfirmationViewModel?.Confirmation == null)
        {
            return new Dictionary<string, object>();
        }

        int theaterId = theaterViewModel?.Theater == null ? 0 : theaterViewModel.Theater.Id;
        List<ConfirmationConcessionItemViewModel> concessions = concessionConfirmationViewModel?.AdjustedConcessionItems?.ToList();
        int quantity = concessions == null ? 0 : concessions.Count;
        // Savings of 1.25 and 0.75 give a discount of "2.00", and an empty savings list gives
        // "0.00".
        decimal totalDiscount = concessionConfirmationViewModel?.Confirmation == null ? decimal.Zero : concessionConfirmationViewModel.Confirmation.SubscriptionsSavings.Sum(x => x.Amount);
        List<string>? productPricesList = new();
        List<string>? productIdsList = new();
        List<string>? productNamesList = new();
        List<string>? productVarientNamesList = new();
        List<string>? productTypesList = new();
        List<string>? productPromoCode = new();
        DateTime? dateTime = concessionConfirmationViewModel.Confirmation?.StartTime;

        // The confirmation items are counted separately, so quantity stays the adjusted count.
        int confirmationItemCount = 0;
        GetConcessionAttributes(concessionConfirmationViewModel.Confirmation.ConcessionItems, ref productPricesList, ref productIdsList, ref productNamesList, ref productVarientNamesList, ref productTypesList, ref confirmationItemCount);
        var paymentTypes = GetPaymentTypes(concessionConfirmationViewModel?.Confirmation?.Payments);
        foreach (var coupon in concessionConfirmationViewModel?.Confirmation?.Coupons)
        {
            if (!string.IsNullOrEmpty(coupon?.PromoCode))
            {
                productPromoCode.Add(coupon.PromoCode);
            }
        }

        decimal subtotal = concessionConfirmationViewModel.CalculateSubtotal();
        Dictionary<string, object>? pageEvents = new();
        pageEvents.SafeAdd("order_platform", "mobile");
        pageEvents.SafeAdd("order_currency_code", "USD");
        pageEvents.SafeAdd("order_id", concessionConfirmationViewModel?.Confirmation?.Confirmation.ToString());
        if (productPromoCode.Count > 0)
        {
            pageEvents.SafeAdd("order_promo_code", productPromoCode);
        }

        if (dateTime.HasValue)
        {
            pageEvents.SafeAdd("movie_showtime", dateTime.Value.ToString("MM/dd/yyyy hh:mm:ss tt"));
        }

        pageEvents.SafeAdd("order_total", concessionConfirmationViewModel?.Confirmation?.Amount.ToString("0.00"));
        pageEvents.SafeAdd("order_tax", concessionConfirmationViewModel?.Confirmation?.Tax.ToString("0.00"));
        pageEvents.SafeAdd("order_subtotal", subtotal.ToString("0.00"));
        // Unlike the ticket event, shipping here is only the concessions delivery fee, with no
        // online fee added.
        pageEvents.SafeAdd("order_shipping", concessionConfirmationViewModel?.Confirmation?.ConcessionsDeliveryFee.ToString("0.00"));
        pageEvents.SafeAdd("product_type", productTypesList);
        pageEvents.SafeAdd("product_variant", productVarientNamesList);
        pageEvents.SafeAdd("product_name", productNamesList);
        pageEvents.SafeAdd("product_id", productIdsList);
        pageEvents.SafeAdd("product_price", productPricesList);
        pageEvents.SafeAdd("order_discount", totalDiscount.ToString("0.00"));
        pageEvents.SafeAdd("product_department", "movies");
        pageEvents.SafeAdd("product_quantity", quantity.ToString());
        pageEvents.SafeAdd("theatre_id", theaterId.ToString());
        pageEvents.SafeAdd("theatre_name", theaterViewModel?.Theater?.Name);
        pageEvents.SafeAdd("order_payment_type", paymentTypes);

        return pageEvents;
    }

    /// <summary>
    /// Produces the attributes for a subscription purchase. Several product fields are wrapped in
    /// one-element lists, and both the department and the type are "movie club". A null
    /// confirmation gives an empty dictionary.
    /// </summary>
    public static Dictionary<string, object> GetSubscriptionsConfirmationPageEvents(SubscriptionConfirmation subscriptionConfirmation)
    {
        Dictionary<string, object>? pageEvents = new();

        if (subscriptionConfirmation == null)
        {
            return pageEvents;
        }

        var paymentTypes = GetPaymentTypes(subscriptionConfirmation?.Payments);

        // The subtotal is derived as amount minus tax, so 10.65 - 0.65 gives "10.00".
        decimal orderSubtotal = subscriptionConfirmation.Amount - subscriptionConfirmation.Tax;

        // Create the data for page views
        pageEvents.SafeAdd("order_platform", "mobile");
        pageEvents.SafeAdd("order_currency_code", "USD");
        pageEvents.SafeAdd("order_id", subscriptionConfirmation?.Confirmation.ToString());
        pageEvents.SafeAdd("order_merchandise_total", subscriptionConfirmation?.MembershipPrice.ToString("0.00"));
        pageEvents.SafeAdd("order_total", subscriptionConfirmation?.Amount.ToString("0.00"));
        pageEvents.SafeAdd("order_tax", subscriptionConfirmation?.Tax.ToString("0.00"));
        pageEvents.SafeAdd("order_subtotal", orderSubtotal.ToString("0.00"));
        pageEvents.SafeAdd("order_payment_type", paymentTypes);
        // A null promo code leaves a one-element list holding only null, which SafeAdd empties and
        // therefore omits. The discount list always holds a formatted number, so order_discount is
        // present.
        pageEvents.SafeAdd("order_promo_code", new List<string>() { subscriptionConfirmation?.PromoCode });
        pageEvents.SafeAdd("order_discount", new List<string>() { subscriptionConfirmation?.PromoDiscountAmount.ToString("0.00") });
        pageEvents.SafeAdd("product_name", subscriptionConfirmation?.ProductName);
        pageEvents.SafeAdd("product_price", subscriptionConfirmation?.MembershipPrice.ToString("0.00"));
        pageEvents.SafeAdd("product_department", "movie club");
        pageEvents.SafeAdd("product_id", new List<string>() { subscriptionConfirmation?.ProductId.ToString() });
        pageEvents.SafeAdd("product_quantity", new List<string>() { "1" });
        pageEvents.SafeAdd("product_type", new List<string>() { "movie club" });
        pageEvents.SafeAdd("page_name", "purchase confirmation");
        pageEvents.SafeAdd("page_type", "order");

        // One-month and two-month plans are both reported as "monthly" and one-year plans as
        // "annual". Any other plan type leaves product_variant out.
        switch (subscriptionConfirmation.PlanType)
        {
            case PlanType.One_Month:
            case PlanType.Two_Months:
                pageEvents.SafeAdd("product_variant", new List<string>() { "monthly" });
                break;

            case PlanType.One_Year:
                pageEvents.SafeAdd("product_variant", new List<string>() { "annual" });
                break;
        }
        return pageEvents;
    }
}
