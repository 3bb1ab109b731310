/*
 * Sign-in input: user name, password and a UseTouchID flag.
 */
namespace Lanrovo.Web.Umbraco.Mobile.ApiModels
{
    public class Credentials
    {
        public string UserName { get; set; }

        public string Password { get; set; }

        public bool UseTouchID { get; set; }
    }
}
