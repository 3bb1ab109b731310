/*
 * Turns purchase-confirmation API models (ticket, concession and subscription confirmations, plus
 * their lighter "mini" forms) into view models, grouped lists and short display strings for the
 * mobile app, passing the Autofac lifetime scope into each view model it creates. Refunds are
 * applied by copying the purchased concession lines, subtracting refunded quantities from lines
 * matched by variant name or else by product name, and then usually dropping lines with no
 * quantity left. Those adjusted lines feed both the view models' adjusted concession lists and the
 * "2 Popcorn, 1 Soda" style summaries. Batch converters keep items whose start time lies inside an
 * inclusive cutoff window and sort them oldest first, while ToShowtimes sorts newest first. The
 * Combine methods interleave each showtime entry with its matching concession entries in one
 * object list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Lanrovo.Mobile.Forms.ViewModels;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;

namespace Lanrovo.Mobile.Forms.Extensions
{
    /// <summary>
    /// Stateless extension methods. Nothing is cached between calls, and each call builds its view
    /// models from the models and scope it is given.
    /// </summary>
    public static class ConfirmationExtensions
    {
        /// <summary>
        /// Wraps one ticket with the VR flag of the showtime it belongs to. Its effect is the same
        /// as the overload below, which takes the same arguments with the scope first.
        /// </summary>
        public static ConfirmationTicketViewModel ToViewModel(this ConfirmationTicket ticket, bool isVr, Autofac.ILifetimeScope scope)
        {
            return new ConfirmationTicketViewModel(scope)
            {
                Ticket = ticket,
                IsVr = isVr
            };
        }

        /// <summary>
        /// Same result as the overload above. Only the position of the scope and the VR flag in the
        /// argument list differs.
        /// </summary>
        public static ConfirmationTicketViewModel ToViewModel(this ConfirmationTicket ticket, Autofac.ILifetimeScope scope, bool isVr)
        {
            return new ConfirmationTicketViewModel(scope)
            {
                Ticket = ticket,
                IsVr = isVr
            };
        }

        /// <summary>
        /// Builds the view model for one showtime of a confirmation. The confirmation is needed for
        /// its theater, transaction id, refund flag and refund list. Original concessions are the
        /// grouped purchase lines. Adjusted concessions are those lines minus any quantities
        /// refunded for this showtime id, or a fresh grouped copy when Refunds is empty, so Refunds
        /// must not be null. The pickup time is set only when at least one adjusted concession line
        /// still has quantity left.
        /// </summary>
        public static ConfirmationShowtimeViewModel ToViewModel(this ConfirmationShowtime showtime, TicketConfirmation ticketConfirmation, bool supressDiscount, Autofac.ILifetimeScope scope, BasicTheater theater = null)
        {
            var viewModel = new ConfirmationShowtimeViewModel(scope, supressDiscount)
            {
                Showtime = showtime,
                Discount = showtime.Discount,
                TotalDiscountAmount = showtime.TotalDiscountAmount,
                Theater = ticketConfirmation.Theater,
                PennyTransactionId = ticketConfirmation.PennyTransactionId,
                IsRefunded = ticketConfirmation.IsRefund,
                TicketConfirmation = ticketConfirmation
            };
            // Every ticket of the showtime gets the showtime's own VR flag rather than a
            // per-ticket value.
            viewModel.Tickets.AddRange(showtime.Tickets.Select(x => x.ToViewModel(showtime.IsVr, scope)));
            // Only the first four print attributes are turned into print-type view models. Any
            // beyond four are ignored.
            viewModel.PrintTypes.AddRange(showtime.PrintAttributes.Take(4).ToList().ToPrintTypeViewModels(scope));
            // ToViewModels merges lines that are identical in every grouped field, so two
            // identical single-quantity lines arrive here as one line with quantity 2.
            viewModel.OriginalConcessionItems.AddRange(showtime.ConcessionItems.ToViewModels(scope));

            //  - refund consessions will be adjusted from original amounts
            if (ticketConfirmation.Refunds.Count > 0)
                viewModel.AdjustedConcessionItems.AddRange(AdjustTicketConcessions(scope, viewModel.Showtime.ShowTimeId, ticketConfirmation.Refunds, viewModel.OriginalConcessionItems.ToList()));
            else
                //  - adjusted items would equal original because there were no refunds performed
                viewModel.AdjustedConcessionItems.AddRange(showtime.ConcessionItems.ToViewModels(scope));

            //  - set the estimated time from the TC for a fulfillment confirmation
            if (viewModel.AdjustedConcessionItems.Count > 0)
                viewModel.ConcessionsPickupTime = ticketConfirmation.PickupTime;

            // AdjustedConcessionItems was built from this same OriginalConcessionItems list, so
            // refunds are subtracted from the merged lines, not from the raw API lines.
            return viewModel;
        }

        /// <summary>
        /// Produces one showtime view model per showtime, in the confirmation's order, with no date
        /// filtering. Discount display can be suppressed with the last argument.
        /// </summary>
        public static List<ConfirmationShowtimeViewModel> ToShowtimeViewModels(this TicketConfirmation confirm, Autofac.ILifetimeScope scope, bool suppressDiscount = false)
        {
            var showtimes = new List<ConfirmationShowtimeViewModel>();
            foreach (var showtime in confirm.Showtimes)
            {
                // No theater is passed here. The showtime view model takes its theater from the
                // confirmation itself.
                var confShowtimeVM = showtime.ToViewModel(confirm, suppressDiscount, scope, null);
                showtimes.Add(confShowtimeVM);
            }

            return showtimes;
        }

        /// <summary>
        /// Flattens the showtimes of many purchases, always with discounts suppressed. It keeps
        /// only those starting inside the inclusive window and sorts them by start time. With a
        /// window of 10:00 to 12:00, a 12:00 showtime is kept and a 12:01 one is dropped.
        /// </summary>
        public static List<ConfirmationShowtimeViewModel> ToShowtimeViewModels(this List<TicketConfirmation> purchases, Autofac.ILifetimeScope scope, DateTime startCutOff, DateTime endCutOff)
        {
            var showtimes = new List<ConfirmationShowtimeViewModel>();
            foreach (var purchase in purchases)
            {
                var vm = purchase.ToShowtimeViewModels(scope, true);
                showtimes.AddRange(vm.Where(cs => cs.Showtime.StartTime >= startCutOff && cs.Showtime.StartTime <= endCutOff));
            }

            // List.Sort is not stable, so showtimes with the same start time can end up in any
            // relative order.
            showtimes.Sort(CompareShowtimes);
            return showtimes;
        }

        /// <summary>
        /// Ascending by showtime start time. A negative result places x first.
        /// </summary>
        private static int CompareShowtimes(ConfirmationShowtimeViewModel x, ConfirmationShowtimeViewModel y)
        {
            return x.Showtime.StartTime.CompareTo(y.Showtime.StartTime);
        }

        /// <summary>
        /// Wraps a single concession line as it is, with no grouping or copying.
        /// </summary>
        public static ConfirmationConcessionItemViewModel ToViewModel(this ConcessionItem concessionItem, Autofac.ILifetimeScope scope)
        {
            return new ConfirmationConcessionItemViewModel(scope)
            {
                ConcessionItem = concessionItem
            };
        }

        /// <summary>
        /// Merges duplicate concession lines for display. Lines group only when variant name,
        /// product name, quantity, subtotal, image URL and ingredient note all match, and each
        /// group's quantity and subtotal are summed. Two lines of Large Popcorn with quantity 1 and
        /// subtotal 8 become one line with quantity 2 and subtotal 16. A third Large Popcorn line
        /// with quantity 2 stays separate, because quantity is part of the key. ProductId is not
        /// set on the merged items.
        /// </summary>
        public static IEnumerable<ConfirmationConcessionItemViewModel> ToViewModels(this List<ConcessionItem> concessionItems, Autofac.ILifetimeScope scope)
        {
            var result = new List<ConfirmationConcessionItemViewModel>();

            // A null or empty list gives an empty result rather than an exception.
            if (concessionItems == null || concessionItems.Count <= 0) return result;

            // GroupBy keeps the order in which groups first appear, so sorting by variant name
            // first leaves the merged lines in variant-name order.
            var adjustedItems = concessionItems.OrderBy(t => t.ProductVariantName).GroupBy(t => new
            {
                t.ProductVariantName,
                t.ProductName,
                t.Quantity,
                t.ProductSubTotal,
                t.ConcessionItemImageUrl,
                t.IngredientNote
            }).Select(grp => new ConcessionItem
            {
                ProductVariantName = grp.Key.ProductVariantName,
                ProductName = grp.Key.ProductName,
                ProductSubTotal = grp.Sum(t => t.ProductSubTotal),
                Quantity = grp.Sum(t => t.Quantity),
                ConcessionItemImageUrl = grp.Key.ConcessionItemImageUrl,
                IngredientNote = grp.Key.IngredientNote,
            }).ToList();

            // Each merged line gets its own view model, created with the same scope.
            foreach (var item in adjustedItems)
                result.Add(item.ToViewModel(scope));

            return result;
        }

        /// <summary>
        /// Works out what is left of a ticket confirmation's concessions for one showtime after
        /// refunds. Each original line is wrapped in a new view model. Every refunded line on a
        /// refund showtime with the same id is then subtracted from every adjusted line it matches,
        /// and only lines with a positive quantity remain. For example, Popcorn 3 with a refund of
        /// 1 leaves 2, while a refund of 3 leaves 0 and the line is dropped.
        /// </summary>
        public static List<ConfirmationConcessionItemViewModel> AdjustTicketConcessions(Autofac.ILifetimeScope scope, int showtimeId, List<RefundConfirmation> refunds, List<ConfirmationConcessionItemViewModel> originalConcessions)
        {
            //  - making a copy of the original concession items
            var adjustedConcessions = originalConcessions.Select(i => new ConfirmationConcessionItemViewModel(scope, i.ConcessionItem)).ToList();

            //  - Decrement purchase concession item qty values by any refunded items
            foreach (var refund in refunds)
            {
                // A refund can cover several showtimes. Only the part for the requested showtime
                // id counts here.
                foreach (var showtime in refund.Showtimes)
                {
                    if (showtime.ShowTimeId == showtimeId)
                    {
                        // Refunds accumulate. Two refunds of 1 Popcorn each take 2 off the same
                        // purchased line.
                        foreach (var concessionItem in showtime.ConcessionItems)
                        {
                            // One refunded line is subtracted from every adjusted line it matches,
                            // not just the first, so two separate matching purchase lines are both
                            // reduced.
                            foreach (var purchItem in adjustedConcessions)
                            {
                                //  variant items
                                if (!string.IsNullOrEmpty(purchItem.ConcessionItem.ProductVariantName))
                                {
                                    // A purchased line with a variant name matches on variant name
                                    // alone. The product name is not compared in this branch.
                                    if (purchItem.ConcessionItem.ProductVariantName == concessionItem.ProductVariantName)
                                        purchItem.ConcessionItem.Quantity = purchItem.ConcessionItem.Quantity - concessionItem.Quantity;
                                }
                                //  non-variant items
                                else
                                {
                                    // A purchased line without a variant name matches on product
                                    // name. A null or empty refunded variant name does not matter
                                    // here.
                                    if (purchItem.ConcessionItem.ProductName == concessionItem.ProductName)
                                        purchItem.ConcessionItem.Quantity = purchItem.ConcessionItem.Quantity - concessionItem.Quantity;
                                }
                            }
                        }
                    }
                }
            }

            // Filtering out lines at or below zero also hides any line that was over-refunded into
            // a negative quantity.
            return adjustedConcessions.Where(x => x.ConcessionItem.Quantity > 0).ToList();
        }

        /// <summary>
        /// Same subtraction as AdjustTicketConcessions, but for standalone concession purchases.
        /// Every refunded concession line counts, since there is no showtime id to filter on, and
        /// lines left with no positive quantity are dropped.
        /// </summary>
        public static List<ConfirmationConcessionItemViewModel> AdjustSIATConcessions(Autofac.ILifetimeScope scope, List<RefundConfirmation> refunds, List<ConfirmationConcessionItemViewModel> originalConcessions)
        {
            //  - making a copy of the original concession items
            var adjustedConcessions = originalConcessions.Select(i => new ConfirmationConcessionItemViewModel(scope, i.ConcessionItem)).ToList();

            //  - Decrement purchase concession item qty values by any refunded items
            foreach (var refund in refunds)
            {
                // Refunds here list concession lines directly on the refund rather than under
                // showtimes.
                foreach (var concessionItem in refund.ConcessionItems)
                {
                    // As in the ticket version, one refunded line reduces every purchased line it
                    // matches.
                    foreach (var purchItem in adjustedConcessions)
                    {
                        //  variant items
                        if (!string.IsNullOrEmpty(purchItem.ConcessionItem.ProductVariantName))
                        {
                            // A variant line matches on variant name only.
                            if (purchItem.ConcessionItem.ProductVariantName == concessionItem.ProductVariantName)
                                purchItem.ConcessionItem.Quantity = purchItem.ConcessionItem.Quantity - concessionItem.Quantity;
                        }
                        //  non-variant items
                        else
                        {
                            // A line without a variant name falls back to matching on product
                            // name.
                            if (purchItem.ConcessionItem.ProductName == concessionItem.ProductName)
                                purchItem.ConcessionItem.Quantity = purchItem.ConcessionItem.Quantity - concessionItem.Quantity;
                        }
                    }
                }
            }

            // Only lines with quantity still above zero are returned.
            var remainingConcessions = adjustedConcessions.Where(x => x.ConcessionItem.Quantity > 0).ToList();
            return remainingConcessions;
        }

        /// <summary>
        /// Model-level version of the ticket refund adjustment. Items are deep-copied with
        /// CopyConcessionItem, so the caller's original list and items keep their quantities.
        /// Unlike the other adjusters, it returns every line, including those reduced to zero or
        /// below, so callers filter them themselves, as ConcessionsString does.
        /// </summary>
        public static List<ConcessionItem> CreateAdjustedShowtimeConcessions(int showtimeId, TicketConfirmation ticketConfirmation, List<ConcessionItem> originalConcessions)
        {
            //  - making a copy of the original concession items
            var adjustedConcessions = originalConcessions.Select(CopyConcessionItem).ToList();

            //  - Decrement confirmation concession item qty values by any refunded items
            foreach (var refund in ticketConfirmation.Refunds)
            {
                // Refunds come from the whole ticket confirmation. Only showtimes with the same id
                // affect the result.
                foreach (var showtime in refund.Showtimes)
                {
                    if (showtime.ShowTimeId == showtimeId)
                    {
                        foreach (var concessionItem in showtime.ConcessionItems)
                        {
                            // Each refunded line is subtracted from all matching copies,
                            // accumulating across refunds.
                            foreach (var purchItem in adjustedConcessions)
                            {
                                //  variant items
                                if (!string.IsNullOrEmpty(purchItem.ProductVariantName))
                                {
                                    // Variant lines match on variant name only.
                                    if (purchItem.ProductVariantName == concessionItem.ProductVariantName)
                                        purchItem.Quantity = purchItem.Quantity - concessionItem.Quantity;
                                }
                                //  non-variant items
                                else
                                {
                                    // Lines without a variant name match on product name.
                                    if (purchItem.ProductName == concessionItem.ProductName)
                                        purchItem.Quantity = purchItem.Quantity - concessionItem.Quantity;
                                }
                            }
                        }
                    }
                }
            }

            // Lines with zero or negative quantity are still in this list.
            return adjustedConcessions;
        }

        /// <summary>
        /// Applies all refunds of a concession confirmation to copies of its purchased lines, again
        /// matching by variant name or product name. Only lines with positive quantity are
        /// returned. The confirmation's own items are not changed because CopyConcessionItem
        /// creates new objects.
        /// </summary>
        public static List<ConcessionItem> AdjustSIATConcessions(this ConcessionConfirmation concessionConfirmation)
        {
            //  - making a copy of the original concession items
            var adjustedConcessions = concessionConfirmation.ConcessionItems.Select(CopyConcessionItem).ToList();

            //  - Decrement purchase concession item qty values by any refunded items
            foreach (var refund in concessionConfirmation.Refunds)
            {
                // Each refund's concession lines are applied in turn, so quantities from several
                // refunds add up.
                foreach (var concessionItem in refund.ConcessionItems)
                {
                    // Every matching copy is reduced, not just the first.
                    foreach (var purchItem in adjustedConcessions)
                    {
                        //  variant items
                        if (!string.IsNullOrEmpty(purchItem.ProductVariantName))
                        {
                            // Variant lines match on variant name alone.
                            if (purchItem.ProductVariantName == concessionItem.ProductVariantName)
                                purchItem.Quantity = purchItem.Quantity - concessionItem.Quantity;
                        }
                        //  non-variant items
                        else
                        {
                            // Lines without a variant name match on product name.
                            if (purchItem.ProductName == concessionItem.ProductName)
                                purchItem.Quantity = purchItem.Quantity - concessionItem.Quantity;
                        }
                    }
                }
            }

            // Drops lines whose remaining quantity is zero or below.
            var remainingConcessions = adjustedConcessions.Where(x => x.Quantity > 0).ToList();
            return remainingConcessions;
        }

        /// <summary>
        /// Builds the view model for one refund of a ticket confirmation. Each refunded showtime is
        /// converted with the parent confirmation, so its adjusted concessions reflect all of that
        /// confirmation's refunds, not only this one. Discount suppression is passed through
        /// unchanged.
        /// </summary>
        public static RefundConfirmationViewModel ToViewModel(this RefundConfirmation refund, Autofac.ILifetimeScope scope, TicketConfirmation ticketConfirmation, bool supressDiscount, BasicTheater theater = null)
        {
            var refundViewModel = new RefundConfirmationViewModel(scope, refund, RefundConfirmationViewModel.RefundType.TicketConfirmation)
            {
                TicketConfirmation = ticketConfirmation,
            };

            // The theater argument comes from the parent ticket confirmation.
            refundViewModel.Showtimes.AddRange(refund.Showtimes.Select(x => x.ToViewModel(ticketConfirmation, supressDiscount, scope, ticketConfirmation.Theater)));
            
            return refundViewModel;
        }

        /// <summary>
        /// Builds the view model for one refund of a concession purchase. The refunded lines are
        /// wrapped one by one and are not merged the way ToViewModels merges purchase lines.
        /// </summary>
        public static RefundConfirmationViewModel ToViewModel(this RefundConfirmation refund, Autofac.ILifetimeScope scope, ConcessionConfirmation concessionConfirmation, BasicTheater theater = null)
        {
            var refundViewModel = new RefundConfirmationViewModel(scope, refund, RefundConfirmationViewModel.RefundType.ConcessionConfirmation)
            {
                ConcessionConfirmation = concessionConfirmation,
            };

            // Each refunded line keeps its own quantity here. No subtraction or filtering is done
            // for the refund's own list.
            refundViewModel.ConcessionItems.AddRange(refund.ConcessionItems.Select(x => x.ToViewModel(scope)));
            return refundViewModel;
        }

        /// <summary>
        /// Creates one movie-ticket view model per showtime mini, in the same order. The list
        /// capacity is preset to the input count.
        /// </summary>
        public static List<MovieTicketViewModel> ToTicketViewModels(this List<ConfirmationShowtimeMiniViewModel> confirmationShowtimeMiniViewModels, Autofac.ILifetimeScope scope)
        {
            var movieTickets = new List<MovieTicketViewModel>(confirmationShowtimeMiniViewModels.Count);

            foreach (var showtimeMini in confirmationShowtimeMiniViewModels)
            {
                movieTickets.Add(showtimeMini.ToTicketViewModel(scope));
            }

            return movieTickets;
        }

        /// <summary>
        /// Creates the movie-ticket view model and prepares it right away. The confirmation number,
        /// the showtime id and the mini itself are passed in one parameter object.
        /// </summary>
        public static MovieTicketViewModel ToTicketViewModel(this ConfirmationShowtimeMiniViewModel confirmationShowtimeMiniViewModel, Autofac.ILifetimeScope scope)
        {
            var result = new MovieTicketViewModel(scope);
            var param = new MovieTicketViewModel.Parameter
            {
                ConfirmationNumber = confirmationShowtimeMiniViewModel.Confirmation,
                ConfirmationShowtimeMiniViewModel = confirmationShowtimeMiniViewModel,
                ShowtimeId = confirmationShowtimeMiniViewModel.ShowTimeId,
            };

            // Prepare is called before the view model is returned, so callers receive one that is
            // already set up.
            result.Prepare(param);

            return result;
        }

        /// <summary>
        /// Creates one concession-ticket view model per showtime mini, in input order.
        /// </summary>
        public static List<ConcessionTicketViewModel> ToConcessionViewModels(this List<ConfirmationShowtimeMiniViewModel> confirmationShowtimeMiniViewModels, List<TicketConfirmation> tickets, Autofac.ILifetimeScope scope)
        {
            var concessionsTickets = new List<ConcessionTicketViewModel>(confirmationShowtimeMiniViewModels.Count);

            foreach (var showtimeMini in confirmationShowtimeMiniViewModels)
            {
                concessionsTickets.Add(showtimeMini.ToConcessionTicketViewModel(scope));
            }

            return concessionsTickets;
        }

        /// <summary>
        /// Prepares a concession-ticket view model from a ticket-side showtime mini, passing its
        /// confirmation number and order number.
        /// </summary>
        public static ConcessionTicketViewModel ToConcessionTicketViewModel(this ConfirmationShowtimeMiniViewModel confirmationShowtimeMiniViewModel, Autofac.ILifetimeScope scope)
        {
            ConcessionTicketViewModel result = new ConcessionTicketViewModel(scope);
            var param = new ConcessionTicketViewModel.Parameter
            {
                ConfirmationNumber = confirmationShowtimeMiniViewModel.Confirmation,
                OrderNumber = confirmationShowtimeMiniViewModel.OrderNumber,
                ConfirmationShowtimeMiniViewModel = confirmationShowtimeMiniViewModel,
            };

            result.Prepare(param);

            return result;
        }

        /// <summary>
        /// Builds a prepared concession-ticket view model for every concession mini, in input
        /// order. Each item goes through the same steps as the single-item overload below.
        /// </summary>
        public static List<ConcessionTicketViewModel> ToConcessionViewModel(this List<ConcessionConfirmationMiniViewModel> concessionConfirmationMiniViewModels, Autofac.ILifetimeScope scope)
        {
            var concessionsTickets = new List<ConcessionTicketViewModel>();

            foreach (var concessionConf in concessionConfirmationMiniViewModels)
            {
                ConcessionTicketViewModel viewModel = null;
                viewModel = new ConcessionTicketViewModel(scope);
                var param = new ConcessionTicketViewModel.Parameter
                {
                    ConfirmationNumber = concessionConf.Confirmation,
                    OrderNumber = concessionConf.OrderNumber,
                    ConcessionsConfirmationMiniViewModel = concessionConf,
                };
                // Prepare runs before the view model is added, so every list entry is already
                // prepared.
                viewModel.Prepare(param);
                concessionsTickets.Add(viewModel);
            }

            return concessionsTickets;
        }

        /// <summary>
        /// Single-item form of the list method above. It prepares the view model from a concession
        /// mini rather than a showtime mini.
        /// </summary>
        public static ConcessionTicketViewModel ToConcessionViewModel(this ConcessionConfirmationMiniViewModel concessionConfirmationMiniViewModel, Autofac.ILifetimeScope scope)
        {
            var result = new ConcessionTicketViewModel(scope);
            var param = new ConcessionTicketViewModel.Parameter
            {
                ConfirmationNumber = concessionConfirmationMiniViewModel.Confirmation,
                OrderNumber = concessionConfirmationMiniViewModel.OrderNumber,
                ConcessionsConfirmationMiniViewModel = concessionConfirmationMiniViewModel,
            };

            result.Prepare(param);

            return result;
        }

        /// <summary>
        /// Pairs every showtime mini with its parent confirmation mini in a view model. No
        /// filtering or sorting is done.
        /// </summary>
        public static List<ConfirmationShowtimeMiniViewModel> ToShowtimeMiniViewModels(this TicketConfirmationMini ticketConfirmationMini, Autofac.ILifetimeScope scope)
        {
            var showtimes = new List<ConfirmationShowtimeMiniViewModel>();
            foreach (var showtime in ticketConfirmationMini.ShowtimeMinis)
            {
                showtimes.Add(new ConfirmationShowtimeMiniViewModel(scope, showtime, ticketConfirmationMini));
            }

            return showtimes;
        }

        /// <summary>
        /// Builds showtime mini view models directly from a full ticket confirmation. It first
        /// builds a shared confirmation header, which needs Theater to be non-null, then one mini
        /// per showtime carrying ticket count, refund-adjusted concession summary and seat text.
        /// Unlike ToConfirmationShowtimeMini, these minis get no Genre or ConcessionImageUrl, and
        /// the header has no FulFillmentTypeId.
        /// </summary>
        public static List<ConfirmationShowtimeMiniViewModel> ToShowtimeMiniViewModels(this TicketConfirmation ticketConfirmation, Autofac.ILifetimeScope scope)
        {
            var showtimes = new List<ConfirmationShowtimeMiniViewModel>();

            var tickConMini = new TicketConfirmationMini
            {
                Confirmation = ticketConfirmation.Confirmation,
                Email = ticketConfirmation.Email,
                IsRefund = ticketConfirmation.IsRefund,
                TheaterName = ticketConfirmation.Theater.Name,
                TheaterId = ticketConfirmation.Theater.Id,
                IsConcessionsEnabled = ticketConfirmation.Theater.IsConcessionsEnabled,
                OrderNumber = ticketConfirmation.OrderNumber,
                PickupTime = ticketConfirmation.PickupTime,
                PennyTransactionId = ticketConfirmation.PennyTransactionId
            };
            // The running ticket total is per showtime. It is reset after each showtime, so counts
            // never carry over.
            var totalTickets = 0;
            foreach (var showtime in ticketConfirmation.Showtimes)
            {
                // A showtime whose ticket list is null or empty keeps a total of 0. Tickets with
                // quantities 2 and 1 give 3.
                if (showtime?.Tickets != null && showtime.Tickets.Count > 0)
                {
                    totalTickets = showtime.Tickets.Sum(ticket => ticket.Quantity);
                }

                // ConcessionsString subtracts the confirmation's refunds for this showtime id
                // before summarising.
                var conMini = new ConfirmationShowtimeMini
                {
                    Title = showtime.Title,
                    StartTime = showtime.StartTime,
                    PrintType = showtime.PrintType,
                    IsVr = showtime.IsVr,
                    VrArrivalTimeShort = showtime.VrArrivalTimeShort,
                    MovieImageUrl = showtime.MovieImageUrl,
                    MovieId = showtime.MovieId,
                    AuditoriumName = showtime.AuditoriumName,
                    ConcessionFulfillmentMessage = showtime.ConcessionFulfillmentMessage,
                    ConcessionDeliveryMessage = showtime.ConcessionDeliveryMessage,
                    ShowTimeId = showtime.ShowTimeId,
                    LinkedShowTimeId = showtime.LinkedShowTimeId,
                    TotalTickets = totalTickets,
                    ConcessionsString = showtime.ConcessionsString(ticketConfirmation),
                    SeatsString = CreateSeatsString(showtime)
                };
                // Every showtime view model shares the same header object built above.
                showtimes.Add(new ConfirmationShowtimeMiniViewModel(scope, conMini, tickConMini));
                // Resets the count so that a following showtime with no tickets does not reuse
                // this showtime's total.
                totalTickets = 0;
            }

            return showtimes;
        }

        /// <summary>
        /// Flattens showtime minis from full confirmations, keeps those starting inside the
        /// inclusive window, and sorts them oldest first.
        /// </summary>
        public static List<ConfirmationShowtimeMiniViewModel> ToShowtimeMiniViewModels(this List<TicketConfirmation> ticketConfirmations, Autofac.ILifetimeScope scope, DateTime startCutOff, DateTime endCutOff)
        {
            var showtimes = new List<ConfirmationShowtimeMiniViewModel>();
            foreach (var ticketConf in ticketConfirmations)
            {
                var temp = ticketConf.ToShowtimeMiniViewModels(scope);
                showtimes.AddRange(temp.Where(cs => cs.StartTime >= startCutOff && cs.StartTime <= endCutOff));
            }

            // Sorting happens after all confirmations are merged, so showtimes from different
            // purchases are interleaved by start time.
            showtimes.Sort(CompareShowtimeMinis);
            return showtimes;
        }

        /// <summary>
        /// Same filtering and sorting as above, starting from confirmation minis that already hold
        /// their showtime minis.
        /// </summary>
        public static List<ConfirmationShowtimeMiniViewModel> ToShowtimeMiniViewModels(this List<TicketConfirmationMini> ticketConfirmationMinis, Autofac.ILifetimeScope scope, DateTime startCutOff, DateTime endCutOff)
        {
            var showtimes = new List<ConfirmationShowtimeMiniViewModel>();
            foreach (var ticketConf in ticketConfirmationMinis)
            {
                var temp = ticketConf.ToShowtimeMiniViewModels(scope);
                showtimes.AddRange(temp.Where(cs => cs.StartTime >= startCutOff && cs.StartTime <= endCutOff));
            }

            showtimes.Sort(CompareShowtimeMinis);
            return showtimes;
        }

        /// <summary>
        /// Builds the full ticket confirmation view model. When the confirmation is null, the
        /// showtime and refund lists stay empty, but the QR directions step still runs.
        /// </summary>
        public static TicketConfirmationViewModel ToViewModel(this TicketConfirmation confirmation, Autofac.ILifetimeScope scope, bool supressDiscount = false)
        {
            var viewModel = new TicketConfirmationViewModel(scope)
            {
                PurchaseConfirmation = confirmation
            };

            if (confirmation != null)
            {
                // The theater comes from the view model's TicketConfirmation property after
                // PurchaseConfirmation has been set. Each showtime's adjusted concessions include
                // every refund of the confirmation.
                viewModel.Showtimes.AddRange(confirmation.Showtimes.Select(x => x.ToViewModel(confirmation, supressDiscount, scope, viewModel.TicketConfirmation.Theater)));
                // Each refund becomes a partial-refund entry, with discount suppression passed
                // through unchanged.
                viewModel.PartialRefunds.AddRange(confirmation.Refunds.Select(x => x.ToViewModel(scope, confirmation, supressDiscount, viewModel.TicketConfirmation.Theater)));
            }

            // Called last, after the showtime and refund lists are filled.
            viewModel.SetQrCodeDirections();
            return viewModel;
        }

        /// <summary>
        /// Only sets the purchased subscription. No lists are built.
        /// </summary>
        public static SubscriptionConfirmationViewModel ToViewModel(this SubscriptionConfirmation confirmation, Autofac.ILifetimeScope scope)
        {
            return new SubscriptionConfirmationViewModel(scope)
            {
                PurchaseConfirmation = confirmation
            };
        }

        /// <summary>
        /// Builds the full view model for a standalone concession purchase. Original lines are
        /// merged duplicates. Adjusted lines are the merged lines minus all refunded quantities, or
        /// a fresh merged copy when there are no refunds. Each refund also becomes a partial-refund
        /// entry, and QR directions are set last.
        /// </summary>
        public static ConcessionConfirmationViewModel ToViewModel(this ConcessionConfirmation confirmation, Autofac.ILifetimeScope scope)
        {
            var viewModel = new ConcessionConfirmationViewModel(scope)
            {
                PurchaseConfirmation = confirmation,
            };

            // Uses the merging ToViewModels, so identical purchase lines appear once with summed
            // quantity and subtotal.
            viewModel.OriginalConcessionItems.AddRange(confirmation.ConcessionItems.ToViewModels(scope));

            // The refund list is read through the view model's Confirmation property. An empty
            // list takes the cheaper path without subtraction.
            if (viewModel.Confirmation.Refunds.Count > 0)
                viewModel.AdjustedConcessionItems.AddRange(AdjustSIATConcessions(scope, viewModel.Confirmation.Refunds, viewModel.OriginalConcessionItems.ToList()));
            else
                viewModel.AdjustedConcessionItems.AddRange(confirmation.ConcessionItems.ToViewModels(scope));

            // Each refund view model lists its refunded lines without merging.
            viewModel.PartialRefunds.AddRange(confirmation.Refunds.Select(x => x.ToViewModel(scope, confirmation, confirmation.Theater)));

            // Runs after all concession and refund lists are filled.
            viewModel.SetQrCodeDirections();
            return viewModel;
        }

        /// <summary>
        /// Keeps concession purchases starting inside the inclusive window, builds a full view
        /// model for each, and sorts them oldest first by the confirmation's start time.
        /// </summary>
        public static List<ConcessionConfirmationViewModel> ToConcessionViewModels(this List<ConcessionConfirmation> confirmations, Autofac.ILifetimeScope scope, DateTime startCutOff, DateTime endCutOff)
        {
            var confMinis = new List<ConcessionConfirmationViewModel>();
            foreach (var confMini in confirmations.Where(c => c.StartTime >= startCutOff && c.StartTime <= endCutOff))
            {
                var completeConf = confMini.ToViewModel(scope);
                confMinis.Add(completeConf);
            }
            // Sorts by Confirmation.StartTime through CompareStarttimes. The sort is not stable
            // for equal times.
            confMinis.Sort(CompareStarttimes);

            return confMinis;
        }

        /// <summary>
        /// Wraps every concession mini with no date filtering and sorts them oldest first.
        /// </summary>
        public static List<ConcessionConfirmationMiniViewModel> ToConcessionConfirmationMiniViewModels(this List<ConcessionConfirmationMini> concessionMiniApis, Autofac.ILifetimeScope scope)
        {
            var confMinis = new List<ConcessionConfirmationMiniViewModel>();
            foreach (var confMini in concessionMiniApis)
            {
                var completeConf = new ConcessionConfirmationMiniViewModel(scope, confMini);
                confMinis.Add(completeConf);
            }
            confMinis.Sort(CompareMiniStarttimes);

            return confMinis;
        }
        
        /// <summary>
        /// Same as the unfiltered overload, but keeps only minis starting inside the window.
        /// CompareTo with &gt;= 0 and &lt;= 0 makes both ends inclusive.
        /// </summary>
        public static List<ConcessionConfirmationMiniViewModel> ToConcessionConfirmationMiniViewModels(this List<ConcessionConfirmationMini> concessionMiniApis, Autofac.ILifetimeScope scope, DateTime startCutOff, DateTime endCutOff)
        {
            var confMinis = new List<ConcessionConfirmationMiniViewModel>();
            foreach (var confMini in concessionMiniApis)
            {
                var startTime = confMini.StartTime;
                if (startTime.CompareTo(startCutOff) >= 0 && startTime.CompareTo(endCutOff) <= 0)
                {
                    var completeConf = new ConcessionConfirmationMiniViewModel(scope, confMini);
                    confMinis.Add(completeConf);
                }
            }
            confMinis.Sort(CompareMiniStarttimes);

            return confMinis;
        }

        /// <summary>
        /// Reduces each full concession confirmation inside the inclusive window to a mini before
        /// wrapping it, then sorts oldest first.
        /// </summary>
        public static List<ConcessionConfirmationMiniViewModel> ToConcessionMiniViewModels(this List<ConcessionConfirmation> confirmations, Autofac.ILifetimeScope scope, DateTime startCutOff, DateTime endCutOff)
        {
            var confMinis = new List<ConcessionConfirmationMiniViewModel>();
            foreach (var confMini in confirmations)
            {
                var startTime = confMini.StartTime;
                if (startTime.CompareTo(startCutOff) >= 0 && startTime.CompareTo(endCutOff) <= 0)
                {
                    var completeConf = new ConcessionConfirmationMiniViewModel(scope, ToMiniConcessionConfirmation(confMini));
                    confMinis.Add(completeConf);
                }
            }
            confMinis.Sort(CompareMiniStarttimes);

            return confMinis;
        }

        /// <summary>
        /// Copies header and delivery fields from a full concession confirmation into a mini.
        /// Theater must be non-null. The concession summary is computed from refund-adjusted lines
        /// at this point, so later changes to the full confirmation are not reflected in it.
        /// </summary>
        public static ConcessionConfirmationMini ToMiniConcessionConfirmation(this ConcessionConfirmation fullConfirmation)
        {
            return new ConcessionConfirmationMini
            {
                Confirmation = fullConfirmation.Confirmation,
                Email = fullConfirmation.Email,
                OrderNumber = fullConfirmation.OrderNumber,
                TheaterName = fullConfirmation.Theater.Name,
                TheaterId = fullConfirmation.Theater.Id,
                Title = fullConfirmation.Title,
                IsRefund = fullConfirmation.IsRefund,
                MovieImageUrl = fullConfirmation.MovieImageUrl,
                StartTime = fullConfirmation.StartTime,
                ConcessionInstructionHeader = fullConfirmation.ConcessionInstructionHeader,
                ConcessionInstruction = fullConfirmation.ConcessionInstruction,
                ConcessionDeliveryMessage = fullConfirmation.ConcessionDeliveryMessage,
                ConcessionFulfillmentMessage = fullConfirmation.ConcessionFulfillmentMessage,
                ConcessionsDeliveryFee = fullConfirmation.ConcessionsDeliveryFee,
                FulFillmentTypeId = fullConfirmation.FulFillmentTypeId,
                ShowTimeId = fullConfirmation.ShowTimeId,
                PickupTime = fullConfirmation.PickupTime,
                ConcessionsString = fullConfirmation.ConcessionsString(),
            };
        }

        /// <summary>
        /// Removes refund confirmations from the given list itself and returns that same list.
        /// Iterating over a ToList snapshot lets Remove change the list without breaking the loop.
        /// </summary>
        public static List<ConcessionConfirmationMini> ExcludeRefunds(this List<ConcessionConfirmationMini> concessionConfirmationMinis)
        {
            foreach (var confirmation in concessionConfirmationMinis.ToList())
            {
                if (confirmation.IsRefund)
                {
                    concessionConfirmationMinis.Remove(confirmation);
                }
            }

            return concessionConfirmationMinis;
        }

        /// <summary>
        /// Gives the one-line concession summary for a showtime after that showtime's refunds.
        /// Remaining lines are merged by product name alone, so variants of one product combine.
        /// Large Popcorn 1 and Small Popcorn 2 plus Soda 1 give "3 Popcorn, 1 Soda".
        /// </summary>
        public static string ConcessionsString(this ConfirmationShowtime confirmationShowtime, TicketConfirmation ticketConfirmation)
        {
            // Only lines with a remaining quantity are listed; an empty string when nothing remains.
            var adjustedConcessionItems = CreateAdjustedShowtimeConcessions(confirmationShowtime.ShowTimeId, ticketConfirmation, confirmationShowtime.ConcessionItems).Where(ci => ci.Quantity > 0).ToList();
            // An empty string here means nothing is left after refunds.
            if (adjustedConcessionItems.Count <= 0) return "";

            // The builder's initial capacity is just a size hint. It does not limit the result.
            var result = new StringBuilder(adjustedConcessionItems.Count);

            // Groups keep first-appearance order, so products are listed in the order their first
            // line appears.
            var groupedConcessions = adjustedConcessionItems.GroupBy(ci => ci.ProductName).Select(
                ci => new ConcessionItem
                {
                    ProductName = ci.Key,
                    Quantity = ci.Sum(d => d.Quantity)
                }).ToList();

            // Index of the final entry. Every entry before it gets a trailing ", " separator.
            var last = groupedConcessions.Count() - 1;
            var counter = 0;

            foreach (var concession in groupedConcessions)
            {
                result.Append(counter < last ? $"{concession.Quantity} {concession.ProductName}, " : $"{concession.Quantity} {concession.ProductName}");
                counter++;
            }

            return result.ToString();
        }

        /// <summary>
        /// Builds the seat text for a showtime. No tickets gives an empty string. A VR showtime
        /// gives the print type plus " GA". Any ticket seated exactly "General Admission" gives
        /// that text. Otherwise non-blank seats are joined with ", ". For example, seats "A1,A2"
        /// and "B3" become "A1, A2, B3" and are passed to TicketSeatsOrdered under "Seats: ", while
        /// a lone "C5" gives "Seat: C5". If every seat is blank, the result is "Seat: " with
        /// nothing after it.
        /// </summary>
        public static string CreateSeatsString(this ConfirmationShowtime confirmationShowtime)
        {
            var result = string.Empty;
            if (confirmationShowtime.Tickets.Count <= 0) return result;

            if (confirmationShowtime.IsVr)
                result = confirmationShowtime.PrintType + " GA";
            else if (confirmationShowtime.Tickets.Where(x => x.Seat == "General Admission").Any())
                result = "General Admission";
            else
            {
                // Collects the seats of all tickets into one comma-separated text.
                var seats = string.Empty;

                foreach (var ticket in confirmationShowtime.Tickets)
                {
                    // Blank seats are skipped, so they add neither text nor a separator.
                    if (!string.IsNullOrWhiteSpace(ticket.Seat))
                    {
                        if (!string.IsNullOrWhiteSpace(seats))
                            seats += ", ";

                        // A single ticket may hold several comma-separated seats. They are spaced
                        // out to match the ", " separator used between tickets.
                        seats += ticket.Seat.Replace(",", ", ");
                    }
                }

                // A comma means more than one seat, which chooses the plural label and the
                // ordering pass.
                if (seats.Contains(","))
                {
                    result = "Seats: " + seats.TicketSeatsOrdered(',', true);
                }
                else
                {
                    result = "Seat: " + seats;
                }
            }

            return result;
        }

        /// <summary>
        /// Ascending by mini start time. Used for the Sort calls on showtime minis.
        /// </summary>
        private static int CompareShowtimeMinis(ConfirmationShowtimeMiniViewModel x, ConfirmationShowtimeMiniViewModel y)
        {
            return x.StartTime.CompareTo(y.StartTime);
        }

        /// <summary>
        /// Summary line for a standalone concession purchase after all refunds. Remaining lines are
        /// merged only when identical in all six grouped fields and are ordered by variant name.
        /// Each is shown as quantity and product name without the variant, so two variants of one
        /// product appear as two separate entries with the same name.
        /// </summary>
        public static string ConcessionsString(this ConcessionConfirmation fullConf)
        {
            var adjustedConcessionItems = AdjustSIATConcessions(fullConf);

            var concessions = string.Empty;
            // A purchase that is fully refunded, or has no lines, yields an empty string.
            if (adjustedConcessionItems.Count <= 0) return concessions;

            var fullItems = adjustedConcessionItems.OrderBy(t => t.ProductVariantName).GroupBy(t => new
            {
                t.ProductVariantName,
                t.ProductName,
                t.Quantity,
                t.ProductSubTotal,
                t.ConcessionItemImageUrl,
                t.IngredientNote
            }).Select(grp => new ConcessionItem
            {
                ProductVariantName = grp.Key.ProductVariantName,
                ProductName = grp.Key.ProductName,
                ProductSubTotal = grp.Sum(t => t.ProductSubTotal),
                Quantity = grp.Sum(t => t.Quantity),
                ConcessionItemImageUrl = grp.Key.ConcessionItemImageUrl,
                IngredientNote = grp.Key.IngredientNote,
            }).ToList();

            // Every entry except the last is followed by ", ".
            for (var i = 0; i < fullItems.Count; i++)
            {
                concessions += i < fullItems.Count - 1 ? fullItems[i].FormattedLineItemAlt() + ", " : fullItems[i].FormattedLineItemAlt();
            }

            return concessions;
        }

        /// <summary>
        /// Formats one line as quantity, a space and the product name. The variant name is left
        /// out.
        /// </summary>
        private static string FormattedLineItemAlt(this ConcessionItem concessionItem)
        {
            return $"{concessionItem.Quantity} {concessionItem.ProductName}";
        }

        /// <summary>
        /// Creates a new ConcessionItem with the same seven fields, including ProductId, so
        /// adjusting the copy's quantity leaves the source item unchanged.
        /// </summary>
        private static ConcessionItem CopyConcessionItem(ConcessionItem item)
        {
            return new ConcessionItem
            {
                ProductVariantName = item.ProductVariantName,
                ProductName = item.ProductName,
                ProductSubTotal = item.ProductSubTotal,
                ProductId = item.ProductId,
                Quantity = item.Quantity,
                ConcessionItemImageUrl = item.ConcessionItemImageUrl,
                IngredientNote = item.IngredientNote,
            };
        }

        /// <summary>
        /// Ascending by the start time of each view model's confirmation.
        /// </summary>
        private static int CompareStarttimes(ConcessionConfirmationViewModel x, ConcessionConfirmationViewModel y)
        {
            return x.Confirmation.StartTime.CompareTo(y.Confirmation.StartTime);
        }
        
        /// <summary>
        /// Ascending by concession mini start time.
        /// </summary>
        private static int CompareMiniStarttimes(ConcessionConfirmationMiniViewModel x, ConcessionConfirmationMiniViewModel y)
        {
            return x.StartTime.CompareTo(y.StartTime);
        }

        /// <summary>
        /// Interleaves showtime minis with concession minis that share their ShowTimeId, each
        /// showtime followed by its concessions. A concession is added only once per confirmation
        /// and showtime id pair, so if two showtime entries share an id, its concessions appear
        /// only after the first one. Concessions matching no showtime are left out. Showtimes A and
        /// B with concessions c1 for A give [A, c1, B].
        /// </summary>
        public static List<object> CombineConfirmationMiniViewModels(this List<ConfirmationShowtimeMiniViewModel> showtimeConfirmations, List<ConcessionConfirmationMiniViewModel> concessionConfirmations)
        {
            var combinedList = new List<object>();
            var combinedConcessionList = new List<ConcessionConfirmationMiniViewModel>();

            foreach (var showtimeConfMiniVm in showtimeConfirmations)
            {
                combinedList.Add(showtimeConfMiniVm);

                foreach (var concessionConfVM in concessionConfirmations.Where(x => x.ShowTimeId == showtimeConfMiniVm.ShowTimeId).ToList())
                {
                    // A concession that duplicates one already added, by confirmation number and
                    // showtime id, is skipped even when it is a different object.
                    if (!combinedConcessionList.Exists(dupe => concessionConfVM.Confirmation == dupe.Confirmation && concessionConfVM.ShowTimeId == dupe.ShowTimeId))
                    {
                        combinedList.Add(concessionConfVM);
                        combinedConcessionList.Add(concessionConfVM);
                    }
                }
            }

            return combinedList;
        }

        /// <summary>
        /// Picks the membership label from the plan type. Annual, Monthly and Lite produce the
        /// program name plus "Annual Membership", "Monthly Membership" or "Lite Membership", so
        /// "Club" with Annual gives "Club Annual Membership". Any other plan type returns the
        /// confirmation's MembershipType text instead, so the initial value is never returned.
        /// </summary>
        public static string MembershipLabel(this SubscriptionConfirmation subscriptionConfirmation, string ProgramName)
        {
            string membershipLabel = ProgramName + " Membership";

            switch (subscriptionConfirmation.PlanType)
            {
                case Framework.Enums.Subscriptions.PlanType.Annual:
                    membershipLabel = ProgramName + " Annual Membership";
                    break;
                case Framework.Enums.Subscriptions.PlanType.Monthly:
                    membershipLabel = ProgramName + " Monthly Membership";
                    break;
                case Framework.Enums.Subscriptions.PlanType.Lite:
                    membershipLabel = ProgramName + " Lite Membership";
                    break;
                default:
                    membershipLabel = subscriptionConfirmation.MembershipType;
                    break;
            }

            return membershipLabel;
        }

        /// <summary>
        /// Same labelling rules as the overload above, applied to the mini form of a subscription
        /// confirmation.
        /// </summary>
        public static string MembershipLabel(this SubscriptionConfirmationMini subscriptionConfirmationMini, string ProgramName)
        {
            string membershipLabel = ProgramName + " Membership";

            switch (subscriptionConfirmationMini.PlanType)
            {
                case Framework.Enums.Subscriptions.PlanType.Annual:
                    membershipLabel = ProgramName + " Annual Membership";
                    break;
                case Framework.Enums.Subscriptions.PlanType.Monthly:
                    membershipLabel = ProgramName + " Monthly Membership";
                    break;
                case Framework.Enums.Subscriptions.PlanType.Lite:
                    membershipLabel = ProgramName + " Lite Membership";
                    break;
                default:
                    membershipLabel = subscriptionConfirmationMini.MembershipType;
                    break;
            }

            return membershipLabel;
        }

        /// <summary>
        /// Summarises concession view models as "quantity name" entries joined by ", ". Lines are
        /// merged by product name with summed quantities, and a null or empty list gives an empty
        /// string. No refund adjustment is done here, so callers pass the list they want shown.
        /// </summary>
        public static string ToConcessionsStringList(this List<ConfirmationConcessionItemViewModel> consessionItems)
        {
            if (consessionItems == null || consessionItems.Count <= 0) return "";

            var result = new StringBuilder(consessionItems.Count);

            var adjustedConcessionItems = consessionItems.GroupBy(ci => ci.ConcessionItem.ProductName).Select(
                ci => new ConcessionItem
                {
                    ProductName = ci.Key,
                    Quantity = ci.Sum(d => d.ConcessionItem.Quantity)
                }).ToList();

            // Index of the last merged entry. Only that entry is written without a trailing
            // separator.
            var last = adjustedConcessionItems.Count() - 1;
            var counter = 0;

            foreach (var concession in adjustedConcessionItems)
            {
                result.Append(counter < last ? $"{concession.Quantity} {concession.ProductName}, " : $"{concession.Quantity} {concession.ProductName}");
                counter++;
            }

            return result.ToString();
        }

        /// <summary>
        /// Interleaves full showtime view models with concession view models whose confirmation has
        /// the same ShowTimeId. Unlike the mini version, it does no de-duplication, so a concession
        /// matching two showtime entries appears twice. Concessions that match no showtime are left
        /// out.
        /// </summary>
        public static List<object> CombineConfirmationViewModels(this List<ConfirmationShowtimeViewModel> showtimeConfirmations, List<ConcessionConfirmationViewModel> concessionConfirmations)
        {
            var combinedList = new List<object>();

            foreach (var showtimeConfVM in showtimeConfirmations)
            {
                combinedList.Add(showtimeConfVM);

                foreach (var concessionsConfVM in concessionConfirmations.Where(x => x.Confirmation.ShowTimeId == showtimeConfVM.Showtime.ShowTimeId).ToList())
                {
                    combinedList.Add(concessionsConfVM);
                }
            }

            return combinedList;
        }

        /// <summary>
        /// Flattens the showtimes of all confirmations into one list and sorts it newest first, the
        /// reverse of the other batch methods.
        /// </summary>
        public static List<ConfirmationShowtime> ToShowtimes(this List<TicketConfirmation> confirmations)
        {
            var result = new List<ConfirmationShowtime>();

            foreach (var confirmation in confirmations)
            {
                result.AddRange(confirmation.Showtimes);
            }

            // Multiplying the comparison by -1 reverses it, so later start times come first.
            result.Sort((x, y) => -1 * x.StartTime.CompareTo(y.StartTime));

            return result;
        }

        /// <summary>
        /// Given a confirmation showtime, will cycle through confirmations until it finds a showtime id match
        /// </summary>
        public static TicketConfirmation SelectTicketConfirmation(this ConfirmationShowtime showtime, List<TicketConfirmation> confirmations)
        {
            // Returns the first confirmation, in list order, that contains a showtime with the
            // same id. Returns null if none matches or the list is empty.
            TicketConfirmation result = null;
            foreach (var confirm in confirmations)
            {
                foreach (var showt in confirm.Showtimes)
                {
                    if (showt.ShowTimeId == showtime.ShowTimeId)
                    {
                        result = confirm; 
                        // This break only leaves the inner showtime loop. The check below stops
                        // the outer loop.
                        break;
                    }
                }
                if (result != null) break;
            }

            return result;
        }

        /// <summary>
        /// Builds a confirmation mini from a full ticket confirmation, including FulFillmentTypeId,
        /// which needs Theater to be non-null. Each showtime is added to ShowtimeMinis through
        /// ToConfirmationShowtimeMini, so each carries a refund-adjusted concession summary and
        /// seat text.
        /// </summary>
        public static TicketConfirmationMini ToTicketConfirmationMini(this TicketConfirmation fullTicketConfirmation)
        {
            var mini = new TicketConfirmationMini
            {
                Confirmation = fullTicketConfirmation.Confirmation,
                Email = fullTicketConfirmation.Email,
                IsRefund = fullTicketConfirmation.IsRefund,
                TheaterName = fullTicketConfirmation.Theater.Name,
                TheaterId = fullTicketConfirmation.Theater.Id,
                IsConcessionsEnabled = fullTicketConfirmation.Theater.IsConcessionsEnabled,
                OrderNumber = fullTicketConfirmation.OrderNumber,
                PickupTime = fullTicketConfirmation.PickupTime,
                PennyTransactionId = fullTicketConfirmation.PennyTransactionId,
                FulFillmentTypeId = fullTicketConfirmation.FulFillmentTypeId
            };

            foreach (var showtime in fullTicketConfirmation.Showtimes)
            {
                var st = showtime.ToConfirmationShowtimeMini(fullTicketConfirmation);
                mini.ShowtimeMinis.Add(st);
            }

            return mini;
        }

        /// <summary>
        /// Same in-place removal of refund confirmations as the concession overload. The list
        /// passed in is changed and then returned.
        /// </summary>
        public static List<TicketConfirmationMini> ExcludeRefunds(this List<TicketConfirmationMini> ticketConfirmationMinis)
        {
            foreach (var confirmation in ticketConfirmationMinis.ToList())
            {
                if (confirmation.IsRefund)
                {
                    ticketConfirmationMinis.Remove(confirmation);
                }
            }

            return ticketConfirmationMinis;
        }

        /// <summary>
        /// Reduces one showtime to its mini form. ConcessionImageUrl is taken from the first
        /// concession line and is null when there are no lines. TotalTickets sums ticket
        /// quantities, so tickets with quantities 2 and 1 give 3. The concession summary reflects
        /// the confirmation's refunds for this showtime.
        /// </summary>
        public static ConfirmationShowtimeMini ToConfirmationShowtimeMini(this ConfirmationShowtime confirmationShowtime, TicketConfirmation ticketConfirmation)
        {
            return new ConfirmationShowtimeMini
            {
                Title = confirmationShowtime.Title,
                StartTime = confirmationShowtime.StartTime,
                PrintType = confirmationShowtime.PrintType,
                IsVr = confirmationShowtime.IsVr,
                VrArrivalTimeShort = confirmationShowtime.VrArrivalTimeShort,
                MovieImageUrl = confirmationShowtime.MovieImageUrl,
                ConcessionsString = confirmationShowtime.ConcessionsString(ticketConfirmation),
                ConcessionImageUrl = confirmationShowtime.ConcessionItems.FirstOrDefault()?.ConcessionItemImageUrl,
                SeatsString = confirmationShowtime.CreateSeatsString(),
                MovieId = confirmationShowtime.MovieId,
                Genre = confirmationShowtime.Genre,
                AuditoriumName = confirmationShowtime.AuditoriumName,
                ConcessionFulfillmentMessage = confirmationShowtime.ConcessionFulfillmentMessage,
                ConcessionDeliveryMessage = confirmationShowtime.ConcessionDeliveryMessage,
                ShowTimeId = confirmationShowtime.ShowTimeId,
                LinkedShowTimeId = confirmationShowtime.LinkedShowTimeId,
                TotalTickets = confirmationShowtime.Tickets.Sum(x => x.Quantity),
            };
        }
    }
};
