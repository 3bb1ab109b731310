/*
 * Constructs the partial page class typed to BuyConcessionsConfirmationViewModel and loads its
 * XAML layout on creation.
 */
using Lanrovo.Mobile.Forms.Constants;
using Lanrovo.Mobile.Forms.Enums;
using Lanrovo.Mobile.Forms.UiModels;
using Lanrovo.Mobile.Forms.Utils;
using Lanrovo.Mobile.Forms.ViewModels;

namespace Lanrovo.Mobile.Forms.Views;

public partial class ConcessionsConfirmationSummaryPage: TalvabexContentPage<BuyConcessionsConfirmationViewModel>
{
    public ConcessionsConfirmationSummaryPage() {
        // Controls named in the XAML stay null until this call builds them.
        InitializeComponent();
    }
}
