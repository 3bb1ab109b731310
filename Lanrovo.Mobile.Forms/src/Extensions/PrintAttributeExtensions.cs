/*
 * Turns a list of print attributes into display view models ordered by DisplayOrder, and decides
 * for each one whether it shows an image (its resource name comes from ToImageName) or plain text.
 * The lounger attribute is left out of the view model list, so callers learn of it through
 * HasLuxuryLoungers instead.
 */
using Autofac;
using Lanrovo.Mobile.Forms.Extensions;
using Lanrovo.Mobile.Forms.ViewModels;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;

namespace Lanrovo.Mobile.Forms.Extensions
{
    public static class PrintAttributeExtensions
    {
        public static List<PrintTypeViewModel> ToPrintTypeViewModels(this List<PrintAttribute> printAttributes, ILifetimeScope scope)
        {
            var printTypes = new List<PrintTypeViewModel>();
            // Output order follows DisplayOrder, not the input order; OrderBy is stable, so ties
            // keep their input order.
            foreach (var printAtt in printAttributes.OrderBy(x => x.DisplayOrder))
            {
                // Every view model built here gets the same lifetime scope passed in by the
                // caller.
                var printType = new PrintTypeViewModel(scope);
                switch (printAtt.DisplayName)
                {
                    // For names in this group, PrintTypeValue holds an image resource name from
                    // ToImageName instead of the display text.
                    case "Lanrovo XD":
                    case "RealD 3D":
                    case "Auro Sound":
                    case "D-BOX":
                    case "IMAX 2D":
                    case "IMAX 3D":
                    case "Ultra 3D":
                    case "Dolby Atmos":
                    case "Camp Lanrovo":
                    case "ScreenX":
                        printType.ShowImage = true;
                        printType.PrintTypeValue = printAtt.DisplayName.ToImageName();
                        break;
                    case "Digital Cinema":
                    case "35mm Film":
                        printType.ShowImage = false;
                        printType.PrintTypeValue = printAtt.DisplayName;
                        break;
                    case "Luxury Lounger":
                        // continue skips the Add below, so this attribute never yields a view
                        // model.
                        continue;
                    // Unknown names fall through to text display, the same as the two named text
                    // cases above.
                    default:
                        printType.ShowImage = false;
                        printType.PrintTypeValue = printAtt.DisplayName;
                        break;
                }
                printTypes.Add(printType);
            }
            return printTypes;
        }

        public static bool HasLuxuryLoungers(this List<PrintAttribute> printAttributes)
        {
            // The match is exact and case-sensitive, so a differently cased name returns false.
            return printAttributes.Where(x => x.DisplayName == "Luxury Lounger").Any();
        }
    }
}
