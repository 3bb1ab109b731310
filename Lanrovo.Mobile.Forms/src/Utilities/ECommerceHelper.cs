/*
 * Converts a completed ticket or concession purchase confirmation into an ECommerceTransaction
 * that carries header totals and one line item per ticket entry or concession item. Both public
 * overloads return null for a null confirmation. Otherwise they copy the header fields, ask
 * GetTransactionCategory for a category based on the confirmation's runtime type and contents, and
 * then build the items. Each item's price comes from CalculatePerItemPrice, which divides a
 * subtotal by its quantity. The class keeps no state between calls; only the category constants
 * are shared.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Lanrovo.Mobile.Forms.Services;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;

namespace Lanrovo.Mobile.Forms.Utilities
{
    public static class ECommerceHelper
    {
        /// <summary>
        /// Item-level categories: every ticket line gets "movie" and every concession line gets
        /// "concessions", whichever overload builds it.
        /// </summary>
        private const string TicketItemCategory = "movie";
        private const string ConcessionItemCategory = "concessions";

        /// <summary>
        /// Transaction-level categories returned by GetTransactionCategory; "Undefined" is the
        /// fallback when no other case applies.
        /// </summary>
        private const string MovieTransactionCategory = "Movie";
        private const string MovieWithSIATTransactionCategory = "Movie|SIAT";
        private const string SIATOnlyTransactionCategory = "SIAT";
        private const string UndefinedTransactionCategory = "Undefined";

        public static ECommerceTransaction CreateECommerceTransaction(TicketConfirmation confirmation)
        {
            if (confirmation == null)
            {
                return null;
            }

            // Multiple coupons are joined with a pipe, so ["A","B"] becomes "A|B", and an empty
            // list gives an empty string; Coupons itself is read without a null check.
            string coupon =  confirmation.Coupons.Count > 0 ? string.Join("|", confirmation.Coupons) : string.Empty;
            ECommerceTransaction transaction = new ECommerceTransaction
            {
                Items = new List<ECommerceItem>()
            };

            // A TransactionId of 0 means there is no id, so the confirmation number is used as the
            // transaction id instead.
            transaction.Id = confirmation.TransactionId == 0 ? confirmation.Confirmation.ToString() : confirmation.TransactionId.ToString();
            transaction.Affiliation = confirmation.Theater.Name;
            transaction.Revenue = confirmation.Amount;
            // Shipping adds both fees, so an online fee subtotal of 2.50 and a delivery fee of
            // 1.00 give 3.50.
            transaction.Shipping = confirmation.OnlineFeeSubTotal + confirmation.ConcessionsDeliveryFee;
            transaction.Tax = confirmation.Tax;
            transaction.Coupon = coupon;
            transaction.Category = GetTransactionCategory(confirmation);
            // Read from the shared Account instance, so the value reflects whichever account is
            // current when this method runs.
            transaction.MemberStatus = Account.Instance.CustomerAnalyticsType;

            foreach (ConfirmationShowtime showtime in confirmation.Showtimes)
            {
                // Print attributes are joined once per showtime and reused as Category2 on every
                // ticket line of that showtime.
                string category2 = showtime.PrintAttributes.Count > 0 ? string.Join("|", showtime.PrintAttributes) : string.Empty;
                foreach (ConfirmationTicket ticket in showtime.Tickets)
                {
                    // A null TicketPrice counts as 0, and the price is divided by Quantity, so
                    // 30.00 for 2 tickets gives 15.00 per item.
                    transaction.Items.Add(new ECommerceItem
                    {
                        Id = showtime.MovieId.ToString(),
                        Name = showtime.Title,
                        Category = TicketItemCategory,
                        Affiliation = confirmation.Theater.Id.ToString(),
                        Price = CalculatePerItemPrice(ticket.TicketPrice.GetValueOrDefault(), ticket.Quantity),
                        Quantity = ticket.Quantity,
                        Category2 = category2,
                        Category3 = ticket.TicketType,
                        Variant = ticket.TicketType,
                        ShowDateString = showtime.StartTime.ToString("dd-MM-yyyy"),
                        ShowTimeString = showtime.StartTime.ToString("HH:mm")
                    });
                }

                // Concessions ordered with a showtime take that showtime's date and time, just as
                // its ticket lines do.
                foreach (ConcessionItem concessionItem in showtime.ConcessionItems)
                {
                    transaction.Items.Add(new ECommerceItem
                    {
                        Id = concessionItem.ProductId.ToString(),
                        Name = concessionItem.ProductName,
                        Category = ConcessionItemCategory,
                        Variant = concessionItem.ProductVariantName,
                        Price = CalculatePerItemPrice(concessionItem.ProductSubTotal, concessionItem.Quantity),
                        Quantity = concessionItem.Quantity,
                        ShowDateString = showtime.StartTime.ToString("dd-MM-yyyy"),
                        ShowTimeString = showtime.StartTime.ToString("HH:mm")
                    });
                }
            }

            return transaction;
        }

        /// <summary>
        /// The concession-only overload sets Shipping to the delivery fee alone and never sets
        /// Coupon or MemberStatus.
        /// </summary>
        public static ECommerceTransaction CreateECommerceTransaction(ConcessionConfirmation confirmation)
        {
            if (confirmation == null)
            {
                return null;
            }

            ECommerceTransaction transaction = new ECommerceTransaction
            {
                Items = new List<ECommerceItem>()
            };

            transaction.Id = confirmation.TransactionId == 0 ? confirmation.Confirmation.ToString() : confirmation.TransactionId.ToString();
            transaction.Affiliation = confirmation.Theater.Name;
            transaction.Revenue = confirmation.Amount;
            transaction.Shipping = confirmation.ConcessionsDeliveryFee;
            transaction.Tax = confirmation.Tax;
            transaction.Category = GetTransactionCategory(confirmation);

            // No showtimes are involved here, so every item takes its date and time from the
            // confirmation's own StartTime.
            foreach (ConcessionItem concessionItem in confirmation.ConcessionItems)
            {
                transaction.Items.Add(new ECommerceItem
                {
                    Id = concessionItem.ProductId.ToString(),
                    Name = concessionItem.ProductName,
                    Category = ConcessionItemCategory,
                    Variant = concessionItem.ProductVariantName,
                    Price = CalculatePerItemPrice(concessionItem.ProductSubTotal, concessionItem.Quantity),
                    Quantity = concessionItem.Quantity,
                    ShowDateString = confirmation.StartTime.ToString("dd-MM-yyyy"),
                    ShowTimeString = confirmation.StartTime.ToString("HH:mm")
                });
            }

            return transaction;
        }

        /// <summary>
        /// Example: a ticket confirmation whose showtimes hold 0 and 3 concession items sums to 3
        /// and yields "Movie|SIAT". Showtimes with a null ConcessionItems list give null, which Sum
        /// skips. A ticket confirmation with no showtimes, or a concession confirmation with no
        /// items, stays "Undefined".
        /// </summary>
        private static string GetTransactionCategory(PurchaseConfirmation confirmation)
        {
            string category = UndefinedTransactionCategory;
            if (confirmation == null)
            {
                return category;
            }

            if (confirmation is TicketConfirmation ticketConfirmation)
            {
                if (ticketConfirmation.Showtimes?.Count > 0)
                {
                    int? totalConcessionItems = ticketConfirmation.Showtimes?.Sum(showtime => showtime.ConcessionItems?.Count);
                    if (totalConcessionItems > 0)
                    {
                        category  = MovieWithSIATTransactionCategory;
                    }
                    else
                    {
                        category = MovieTransactionCategory;
                    }
                }
            }
            else if (confirmation is ConcessionConfirmation concessionConfirmation)
            {
                if (concessionConfirmation.ConcessionItems?.Count > 0)
                {
                    category = SIATOnlyTransactionCategory;
                }
            }
            
            return category;
        }

        /// <summary>
        /// A quantity of 0 returns zero so the division below never divides by zero; otherwise the
        /// decimal division gives values such as 10.00 / 4 = 2.50.
        /// </summary>
        private static decimal CalculatePerItemPrice(decimal subTotal, int quantity)
        {
            if (quantity == 0)
            {
                return 0 / 1;
            }

            return subTotal /  quantity;
        }
    }
}
