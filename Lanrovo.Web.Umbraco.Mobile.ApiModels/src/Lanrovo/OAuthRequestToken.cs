/*
 * Lower-case fields named after the OAuth 2.0 token request parameters.
 */
namespace Lanrovo
{
    public class OAuthRequestToken
    {
        public string client_id { get; set; }
        public string client_secret { get; set; }
        public string grant_type { get; set; }
    }
}
