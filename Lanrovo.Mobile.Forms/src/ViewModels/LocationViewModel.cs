/*
 * Wraps one CityStateLocation for display. Selecting it sends a CityStateLocationMessage through
 * the default weak-reference messenger, so any registered recipient receives the chosen location.
 */
using System.Windows.Input;
using Autofac;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;
using Lanrovo.Mobile.Forms.Messages;
using CommunityToolkit.Mvvm.Messaging;

namespace Lanrovo.Mobile.Forms.ViewModels;

public class LocationViewModel : TalvabexViewModel
{
    public CityStateLocation Location { get; set; }

    /// <summary>
    /// Location must be non-null when this is read. For example, City "Austin" and State "TX" give
    /// "Austin, TX".
    /// </summary>
    public string CityStateText => Location.City + ", " + Location.State;

    public LocationViewModel(ILifetimeScope scope, CityStateLocation location) : base(scope)
    {
        Location = location;
        LocationSelectedCommand = SetupCommand(LocationSelectedHandler, false, CommandCoordinatorScope.ViewModel);
    }

    public ICommand LocationSelectedCommand { get; protected set; }

    private void LocationSelectedHandler()
    {
        WeakReferenceMessenger.Default.Send(new CityStateLocationMessage(Location));
    }

    public static string MsgLocationSelected = "MsgLocationSelected";
}
