using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace Lanrovo.Web.Umbraco.Mobile.ApiModels.Validators
{
    /// <summary>
    /// Form checks run on the device before a request is sent.
    /// </summary>
    public static class Validation
    {
        #region Literals

        private const int MinimumPasswordLength = 8;
        private const int MaximumNameLength = 50;
        private const int MaximumAddressLength = 100;

        private static readonly Regex EmailRegex = new Regex(@"^[^@\s]+@[^@\s]+\.[^@\s]+$");
        private static readonly Regex ZipRegex = new Regex(@"^\d{5}(-\d{4})?$");
        private static readonly Regex PhoneSeparatorsRegex = new Regex(@"[\s().\-]");
        private static readonly Regex TenDigitsRegex = new Regex(@"^\d{10}$");

        // Letters (any alphabet), spaces, apostrophes, hyphens and periods, as in "Mary-Jo O'Neil Jr.".
        private static readonly Regex NameRegex = new Regex(@"^[\p{L}][\p{L} '.\-]*$");
        private static readonly Regex AddressRegex = new Regex(@"^[\p{L}\d][\p{L}\d #'.,/\-]*$");
        private static readonly Regex LettersNumbersAndSpaceRegex = new Regex(@"^[A-Za-z0-9 ]+$");

        #endregion

        public static ValidationResponse Validate(ValidationRequest request)
        {
            var value = request?.Object?.Trim() ?? string.Empty;
            var messages = new List<string>();

            switch (request?.Type)
            {
                case ValidationType.Email:
                case ValidationType.LoyaltyEmail:
                    if (value.Length == 0)
                        messages.Add("Must enter Email Address.");
                    else if (!EmailRegex.IsMatch(value))
                        messages.Add("Please enter a valid email address.");
                    break;

                case ValidationType.Password:
                    // The password is checked as typed, without trimming.
                    if (string.IsNullOrEmpty(request.Object))
                        messages.Add("Must enter Password.");
                    else if (request.Object.Length < MinimumPasswordLength)
                        messages.Add($"Password must be at least {MinimumPasswordLength} characters.");
                    break;

                case ValidationType.Phone:
                case ValidationType.PhoneNumber:
                case ValidationType.LoyaltyPhoneNumber:
                    if (value.Length == 0)
                        messages.Add("Must enter Phone Number.");
                    else if (!IsTenDigitPhone(value))
                        messages.Add("Please enter a valid 10-digit phone number.");
                    break;

                case ValidationType.PostalCode:
                case ValidationType.Zip:
                    if (value.Length == 0)
                        messages.Add("Must enter ZIP Code.");
                    else if (!ZipRegex.IsMatch(value))
                        messages.Add("Please enter a valid 5-digit ZIP code.");
                    break;

                case ValidationType.UserFirstName:
                case ValidationType.LoyaltyFirstName:
                    CheckName(value, "First Name", true, messages);
                    break;

                case ValidationType.UserLastName:
                case ValidationType.LoyaltyLastName:
                    CheckName(value, "Last Name", true, messages);
                    break;

                case ValidationType.ValidCharactersFirstName:
                    CheckName(value, "First Name", false, messages);
                    break;

                case ValidationType.ValidCharactersLastName:
                    CheckName(value, "Last Name", false, messages);
                    break;

                case ValidationType.FullName:
                    CheckName(value, "Full Name", true, messages);
                    break;

                case ValidationType.City:
                    CheckName(value, "City", true, messages);
                    break;

                case ValidationType.Address1:
                    if (value.Length == 0)
                        messages.Add("Must enter Address.");
                    else if (value.Length > MaximumAddressLength)
                        messages.Add($"Address must be {MaximumAddressLength} characters or fewer.");
                    else if (!AddressRegex.IsMatch(value))
                        messages.Add("Address contains characters that are not allowed.");
                    break;

                case ValidationType.OnlyLettersNumbersAndSpace:
                    if (value.Length == 0)
                        messages.Add("Must enter a name.");
                    else if (value.Length > MaximumNameLength)
                        messages.Add($"Must be {MaximumNameLength} characters or fewer.");
                    else if (!LettersNumbersAndSpaceRegex.IsMatch(value))
                        messages.Add("Only letters, numbers and spaces are allowed.");
                    break;

                default:
                    messages.Add("Unknown validation type.");
                    break;
            }

            return new ValidationResponse
            {
                IsValid = messages.Count == 0,
                Messages = messages
            };
        }

        /// <summary>
        /// Ten digits once spaces, dots, dashes and brackets are removed; a leading +1 or 1 country
        /// code is allowed, so "(214) 555-0100" and "+1 214.555.0100" both pass.
        /// </summary>
        private static bool IsTenDigitPhone(string value)
        {
            var digits = PhoneSeparatorsRegex.Replace(value, string.Empty);

            if (digits.StartsWith("+1"))
                digits = digits.Substring(2);
            else if (digits.Length == 11 && digits.StartsWith("1"))
                digits = digits.Substring(1);

            return TenDigitsRegex.IsMatch(digits);
        }

        /// <summary>
        /// A name or city: letters, spaces, apostrophes, hyphens and periods, up to 50 characters.
        /// When required is false an empty value passes.
        /// </summary>
        private static void CheckName(string value, string fieldName, bool required, List<string> messages)
        {
            if (value.Length == 0)
            {
                if (required)
                    messages.Add($"Must enter {fieldName}.");
            }
            else if (value.Length > MaximumNameLength)
            {
                messages.Add($"{fieldName} must be {MaximumNameLength} characters or fewer.");
            }
            else if (!NameRegex.IsMatch(value))
            {
                messages.Add($"{fieldName} may contain only letters, spaces, apostrophes, hyphens and periods.");
            }
        }
    }
}
