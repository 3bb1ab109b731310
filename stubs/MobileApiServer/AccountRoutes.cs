// Part of the backend stand-in: the customer's account (Base/Customer/): registering, resetting the
// password, the profile, two-step verification and verified devices, shipping address, e-mail
// subscription, saved card, store credit and deleting the account. What the service would mail or
// text is printed as a line "[Mail] ..." or "[Text] ...".
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Lanrovo.Framework.Enums;
using Lanrovo.Framework.Enums.Customer;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;
using Newtonsoft.Json;

namespace Lanrovo.MobileApiServer
{
    public sealed partial class BackendServer
    {
        private const int CodeTries = 3;
        private static readonly TimeSpan CodeLifetime = TimeSpan.FromMinutes(10);

        /// <summary>
        /// The key that opens the cards the app encrypts with the public half (setting RsaPublicKey).
        /// </summary>
        private readonly RSA _paymentKey = RSA.Create(2048);

        private void AddAccountRoutes()
        {
            if (!Data.Settings.ContainsKey("RsaPublicKey"))
                Data.Settings["RsaPublicKey"] = PublicKeyXml(_paymentKey);

            Post("Base/Customer/Createv2", call =>
            {
                var create = call.BodyAs<CustomerCreate>();
                if (string.IsNullOrWhiteSpace(create?.Email) || string.IsNullOrEmpty(create.Password))
                    return Reply.Error("An e-mail address and password are required.");
                if (Data.CustomerByEmail(create.Email) != null)
                    return Reply.Error("An account already exists for this e-mail address.");
                var now = DateTime.UtcNow;
                var customer = new SeedCustomer
                {
                    Password = create.Password,
                    Customer = new Customer
                    {
                        Id = Data.NextCustomerId(),
                        FirstName = create.FirstName,
                        LastName = create.LastName,
                        Email = create.Email.Trim(),
                        Phone = create.PhoneNumber,
                        PostalCode = create.PostalCode,
                        ProfileUpdateDate = now,
                        TermsDateUpdated = now,
                        PolicyDateUpdated = now,
                        HasAcceptedTerms = true,
                        HasAcceptedPolicy = true,
                        EnableLoyaltyProgram = true,
                        OptedIntoLoyaltyProgram = true
                    }
                };
                Data.Customers.Add(customer);
                Console.WriteLine($"[Mail] To {customer.Customer.Email}: Welcome to Lanrovo Movie Rewards, {customer.Customer.FirstName}!");
                return Reply.Ok(IssueToken(customer));
            });

            Post("Base/Customer/ResetPassword/{email}", call =>
            {
                var customer = Data.CustomerByEmail(Uri.UnescapeDataString(call["email"]));
                if (customer == null)
                    return Reply.Error("The e-mail address was not valid.", data: false);
                Console.WriteLine($"[Mail] To {customer.Customer.Email}: Reset your Lanrovo password at {Data.BaseUrl}/account/reset-password");
                return Reply.Ok(true);
            });

            Get("Base/Customer/Details/{id}", call => call.ForCustomer("id", customer => Reply.Ok(customer.Customer)));

            Post("Base/Customer/Update", call =>
            {
                var update = call.BodyAs<ProfileUpdate>();
                call.Values["id"] = update.Id.ToString();
                return call.ForCustomer("id", customer =>
                {
                    var profile = customer.Customer;
                    var newEmail = update.Email?.Trim() ?? profile.Email;
                    var emailChanges = !string.Equals(newEmail, profile.Email, StringComparison.OrdinalIgnoreCase);
                    // A new password needs the current one; a password sent with any change must be right.
                    if ((update.OldPassword != null || !string.IsNullOrEmpty(update.NewPassword)) && update.OldPassword != customer.Password)
                        return Reply.Forbidden();
                    if (emailChanges && Data.CustomerByEmail(newEmail) != null)
                        return Reply.Error("An account already exists for this e-mail address.");
                    profile.Email = newEmail;
                    profile.FirstName = update.FirstName ?? profile.FirstName;
                    profile.LastName = update.LastName ?? profile.LastName;
                    profile.Phone = update.Phone ?? profile.Phone;
                    profile.PostalCode = update.PostalCode ?? profile.PostalCode;
                    profile.Gender = update.Gender ?? profile.Gender;
                    profile.BirthDate = update.BirthDate ?? profile.BirthDate;
                    if (!string.IsNullOrEmpty(update.NewPassword))
                        customer.Password = update.NewPassword;
                    profile.ProfileUpdateDate = DateTime.UtcNow;
                    return Reply.Ok(TokenFor(customer, call));
                });
            });

            Put("Base/Customer/EnrollMFA/{id}", call => call.ForCustomer("id", customer => Reply.Ok(customer.Customer.MFAEnrolled = true)));

            Put("Base/Customer/UnEnrollMFA/{id}", call => call.ForCustomer("id", customer =>
            {
                customer.Customer.MFAEnrolled = false;
                customer.UnverifiedSessions.Clear();
                return Reply.Ok(true);
            }));

            Get("Base/Customer/SendCodeV2/{id}/{provider}", call => ForSession(call, customer =>
            {
                var bySms = call.Int("provider") == (int)MfaCodeProvider.Sms;
                if (bySms && string.IsNullOrWhiteSpace(customer.Customer.Phone))
                    return Reply.Ok(false);
                customer.Code = RandomNumberGenerator.GetInt32(0, 1000000).ToString("D6");
                customer.CodeSent = DateTime.UtcNow;
                customer.WrongCodes = 0;
                Console.WriteLine(bySms
                    ? $"[Text] To {customer.Customer.Phone}: Your Lanrovo verification code is {customer.Code}"
                    : $"[Mail] To {customer.Customer.Email}: Your Lanrovo verification code is {customer.Code}");
                return Reply.Ok(true);
            }));

            Post("Base/Customer/VerifyCode", call =>
            {
                var request = call.BodyAs<DeviceVerificationRequest>();
                call.Values["id"] = request.CustomerId.ToString();
                return ForSession(call, customer => Reply.Ok(VerifyCode(customer, request, call)));
            });

            Get("Base/Customer/GetVerifiedDevices/{id}", call => call.ForCustomer("id", customer => Reply.Ok(customer.VerifiedDevices)));

            Delete("Base/Customer/RemoveVerifiedDevice/{id}/{deviceId}", call => call.ForCustomer("id", customer =>
                Reply.Ok(customer.VerifiedDevices.RemoveAll(d => d.DeviceId == Uri.UnescapeDataString(call["deviceId"])) > 0)));

            Get("Base/Customer/Address/{id}/{type}", call => call.ForCustomer("id", customer => Reply.Ok(customer.ShippingAddress)));

            Post("Base/Customer/UpdateAddress", call =>
            {
                var address = call.BodyAs<Address>();
                var customer = call.TokenCustomer;
                call.Values["id"] = customer?.Customer.Id.ToString();
                return call.ForCustomer("id", c =>
                {
                    address.AddressType = AddressType.Shipping;
                    c.ShippingAddress = address;
                    return Reply.Ok(true);
                });
            });

            Get("Base/Customer/IsEmailSubscriber/{id}", call => call.ForCustomer("id", customer => Reply.Ok((bool?)customer.EmailSubscriber)));

            Put("Base/Customer/UpdateEmailSubscription/{id}/{subscribe}", call => call.ForCustomer("id", customer =>
                Reply.Ok((bool?)(customer.EmailSubscriber = call.Bool("subscribe")))));

            Get("Base/Customer/GetPaymentMethod/{id}", call => call.ForCustomer("id", customer => Reply.Ok(customer.PaymentMethod == null ? null : new PaymentMethod
            {
                CustomerId = customer.Customer.Id,
                CardType = customer.PaymentMethod.CardType,
                CardNumberMasked = customer.PaymentMethod.CardNumberMasked,
                ExpirationMonth = customer.PaymentMethod.ExpirationMonth,
                ExpirationYear = customer.PaymentMethod.ExpirationYear,
                BillingZipCode = customer.PaymentMethod.BillingZipCode
            })));

            Post("Base/Customer/UpdatePaymentMethod", call =>
            {
                var card = OpenPayload(call.BodyAs<TalvabexEncryptedPayload>());
                if (card == null)
                    return Reply.Ok(false);
                call.Values["id"] = card.CustomerId.ToString();
                return call.ForCustomer("id", customer =>
                {
                    var expires = new DateTime(card.ExpirationYear, Math.Clamp(card.ExpirationMonth, 1, 12), 1).AddMonths(1);
                    if ((card.CardNumber?.Length ?? 0) < 13 || expires <= DateTime.Today)
                        return Reply.Ok(false);
                    card.CardNumber = null;
                    card.CardSecurityCode = null;
                    customer.PaymentMethod = card;
                    return Reply.Ok(true);
                });
            });

            Delete("Base/Customer/DeletePaymentMethod/{id}", call => call.ForCustomer("id", customer =>
            {
                var had = customer.PaymentMethod != null;
                customer.PaymentMethod = null;
                return Reply.Ok(had);
            }));

            Get("Base/Customer/GetCustomerStoreCredit/{id}", call => call.ForCustomer("id", customer =>
                Reply.Ok(new StoreCreditSummary { TotalBalance = customer.StoreCredits.Sum(c => c.Amount) })));

            Post("Base/Customer/RefundStoreCreditToOriginalPayment", call =>
            {
                var request = call.BodyAs<RefundStoreCreditRequest>();
                call.Values["id"] = request.CustomerId.ToString();
                return call.ForCustomer("id", customer =>
                {
                    var credit = customer.StoreCredits.FirstOrDefault(c => c.OriginalTransactionConfirmationNumber == request.OriginalTransactionConfirmationNumber);
                    if (credit == null)
                        return Reply.Ok(new RefundStoreCreditPostConfirmation { IsRefundSuccessfull = false });
                    customer.StoreCredits.Remove(credit);
                    return Reply.Ok(new RefundStoreCreditPostConfirmation
                    {
                        IsRefundSuccessfull = true,
                        RefundConfirmationMessage = $"{credit.Amount:C} is on its way back to your card ending in {credit.CardNumber?.Substring(Math.Max(0, credit.CardNumber.Length - 4))}.",
                        RefundDate = DateTime.Today,
                        ConfirmationNumber = "R" + credit.OriginalTransactionConfirmationNumber,
                        RefundTotal = credit.Amount,
                        PaymentProcessingInfo = credit.RefundProcessingInfo,
                        Payment = new Payment { PaymentType = "Credit Card", Amount = credit.Amount, CardNumber = credit.CardNumber }
                    });
                });
            });

            Get("Base/Customer/InitiateAccountDeletion/{id}", call => call.ForCustomer("id", customer =>
            {
                customer.DeletionRequested = true;
                Console.WriteLine($"[Mail] To {customer.Customer.Email}: Confirm that you want to delete your Lanrovo account at {Data.BaseUrl}/account/delete?id={customer.Customer.Id}");
                return Reply.Ok(true);
            }));
        }

        /// <summary>
        /// Marks a session signed in on a device two-step verification has not verified, so the
        /// customer's requests are refused until a code verifies it.
        /// </summary>
        private static void CheckDevice(SeedCustomer customer, CustomerTokenModel session, Call call)
        {
            var deviceId = call.Context.Request.Headers["DEVICE_ID"].ToString();
            var device = customer.VerifiedDevices.FirstOrDefault(d => d.DeviceId == deviceId);
            customer.Customer.MFADeviceVerificationRequired = customer.Customer.MFAEnrolled && device == null;
            if (customer.Customer.MFADeviceVerificationRequired)
                customer.UnverifiedSessions.Add(session.Token);
            else if (device != null)
                device.LastLogin = DateTime.UtcNow;
        }

        private static DeviceVerificationResponse VerifyCode(SeedCustomer customer, DeviceVerificationRequest request, Call call)
        {
            if (customer.Code == null || DateTime.UtcNow - customer.CodeSent > CodeLifetime)
                return new DeviceVerificationResponse { MFACodeVerificationResponse = MFACodeVerificationReponse.ChallengeExpired };
            if (request.Code?.Trim() != customer.Code)
            {
                if (++customer.WrongCodes < CodeTries)
                    return new DeviceVerificationResponse { MFACodeVerificationResponse = MFACodeVerificationReponse.InvalidCode, InvalideCodeAttemptsLeft = CodeTries - customer.WrongCodes };
                customer.Code = null;
                customer.LockedUntil = DateTime.UtcNow.AddMinutes(30);
                customer.UnverifiedSessions.Clear();
                return new DeviceVerificationResponse { MFACodeVerificationResponse = MFACodeVerificationReponse.ExceededMaxRetries, AccountLockoutDuration = 30 };
            }
            customer.Code = null;
            customer.UnverifiedSessions.Remove(call.Context.Request.Headers["CMSTAG"].ToString());
            customer.Customer.MFADeviceVerificationRequired = false;
            if (request.RememberDevice && !string.IsNullOrEmpty(request.DeviceId))
            {
                customer.VerifiedDevices.RemoveAll(d => d.DeviceId == request.DeviceId);
                customer.VerifiedDevices.Add(new VerifiedDevice { DeviceId = request.DeviceId, DeviceName = request.DeviceName, LastLogin = DateTime.UtcNow });
            }
            return new DeviceVerificationResponse { MFACodeVerificationResponse = MFACodeVerificationReponse.Success };
        }

        /// <summary>
        /// The two-step routes serve a session whose device is still to be verified.
        /// </summary>
        private static Reply ForSession(Call call, Func<SeedCustomer, Reply> handler)
        {
            var customer = call.TokenCustomer;
            if (customer == null || customer.Customer.Id != call.Int("id"))
                return Reply.Forbidden();
            return handler(customer);
        }

        /// <summary>
        /// The card the app sent: AES key and IV under the RSA key, the card under AES; null when
        /// it does not open.
        /// </summary>
        private PaymentMethod OpenPayload(TalvabexEncryptedPayload payload)
        {
            try
            {
                string Rsa(string text) => Encoding.Unicode.GetString(_paymentKey.Decrypt(Convert.FromBase64String(text), RSAEncryptionPadding.OaepSHA1));
                using var aes = Aes.Create();
                aes.Key = Convert.FromBase64String(Rsa(payload.Key1));
                aes.IV = Convert.FromBase64String(Rsa(payload.Key2));
                var json = Encoding.UTF8.GetString(aes.DecryptCbc(Convert.FromBase64String(payload.Payload), aes.IV));
                return JsonConvert.DeserializeObject<PaymentMethod>(json);
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// The public key as the app reads it: the XML of RSAParameters, UTF-16, in base 64.
        /// </summary>
        private static string PublicKeyXml(RSA key)
        {
            var parameters = key.ExportParameters(false);
            var serializer = new System.Xml.Serialization.XmlSerializer(typeof(RSAParameters));
            using var writer = new System.IO.StringWriter();
            serializer.Serialize(writer, parameters);
            return Convert.ToBase64String(Encoding.Unicode.GetBytes(writer.ToString()));
        }
    }
}
