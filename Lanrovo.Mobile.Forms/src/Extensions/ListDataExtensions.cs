using System.Linq;
using Lanrovo.Mobile.Forms.ViewModels;

namespace Lanrovo.Mobile.Forms.Extensions
{
    public static class ListDataExtensions
    {
        public static void SetUpPrintTypeImages(this ListViewModel _listData)
        {
            if (_listData == null)
                return;

            //process the PrintTypeValues before template selection and sending them to render. 
            //This is to support having "IMAX" formatted a particular way. Separating out the filenames from the text value is easier this way.
            foreach (var listItem in _listData.ListItems.Where(x => x.GetType() == typeof(ShowtimesByPrintTypeViewModel)))
            {
                foreach (var showtimeByPrintType in ((ShowtimesByPrintTypeViewModel)listItem).PrintTypes.Where(x => x.ShowImage))
                {
                    // Rewrites the value in place; running this twice converts an already
                    // converted name.
                    showtimeByPrintType.PrintTypeValue = showtimeByPrintType.PrintTypeValue.ToImageName();
                }
            }
        }
    }
}
