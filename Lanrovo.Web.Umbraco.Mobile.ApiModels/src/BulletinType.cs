namespace Lanrovo.Web.Umbraco.Mobile.ApiModels
{
    // Numbering assumed; the client and the backend stand-in share it.
    public enum BulletinType
    {
        KillSwitch,
        Warning,
        Informational,
        Brochure
    }
}
