namespace Lanrovo.Web.Umbraco.Mobile.ApiModels.Validators
{
    /// <summary>
    /// The value to check (Object) and the rule to check it with (Type).
    /// </summary>
    public class ValidationRequest
    {
        public ValidationType Type { get; set; }

        public string Object { get; set; }
    }
}
