/*
 * Builds the partial refund details view, shortening the order's payment card numbers to their
 * last four characters.
 */
using System.Linq;
using Xamarin.Forms.Xaml;

namespace Lanrovo.Mobile.Forms.Views 
{
    [XamlFilePath("Views/Concessions/SIATPartialRefundDetailsView.xaml")]
    public partial class SIATPartialRefundDetailsView : TalvabexContentView
    {

        public SIATPartialRefundDetailsView(LocalFullorderDetail orderDetail)
        {
            InitializeComponent();
            CardQuestionL.InitAnimation();
            // Skipped when there are no payments or the first number has four or fewer characters;
            // for example "12345678" becomes "5678".
            if (orderDetail.Payments.FirstOrDefault()?.CardNumber is { Length: > 4 } cardNumer)
            {
                orderDetail.Payments.ForEach(c => c.CardNumber = cardNumer[^4..]);
            }
        }
    }
}
