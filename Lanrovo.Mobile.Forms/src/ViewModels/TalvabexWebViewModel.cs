/*
 * Backs a page that shows web content. For a logged-in account it builds signed request headers:
 * GenerateSecurityHeaders strips the global service address from the URL so the signature covers
 * the relative resource, then adds request-token and auth-token headers. The constructor wires
 * OnWebViewErrorCommand to OnWebViewErrorHandler. That handler logs each error and, except for
 * code 102, sets PageLoadErrored along with the try-again texts. Static helpers recognise result
 * pages by their URL text and split query strings into dictionaries, and a generic subclass adds a
 * typed Prepare step.
 */
using Autofac;
using Lanrovo.Mobile.Forms.CustomElements;
using Lanrovo.Web.Umbraco.Mobile.ApiClients;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;

namespace Lanrovo.Mobile.Forms.ViewModels;

public class TalvabexWebViewModel : TalvabexViewModel
{

    /// <summary>
    /// Backing field for PageLoadErrored.
    /// </summary>
    bool _pageLoadErrored;

    public virtual string WebViewUrl { get; set; } = "";

    public TalvabexWebViewModel(ILifetimeScope scope) : base(scope)
    {
        OnWebViewErrorCommand = SetupCommand<TalvabexWebViewErrorEventArgs>(OnWebViewErrorHandler);

        SetTrackingPermission();
    }

    public bool PageLoadErrored
    {
        get
        {
            return _pageLoadErrored;
        }
        set
        {
            _pageLoadErrored = value;
            // Raises the notification on every assignment, even when the value is unchanged.
            RaisePropertyChanged(nameof(PageLoadErrored));
        }
    }

    public virtual IDictionary<string, string> WebViewHttpHeaders
    {
        get
        {
            // Anonymous users get an empty dictionary, so the page loads without signature or
            // token headers. The headers are rebuilt on every read, from the current WebViewUrl.
            if (!Account.Instance.IsLoggedIn)
            {
                return new Dictionary<string, string>();
            }
            
            return GenerateSecurityHeaders(ServiceMethod.GET, WebViewUrl);
        }
    }

    /// <summary>
    /// The signature and token headers a signed-in customer's page request carries, as the
    /// service calls do.
    /// </summary>
    protected IDictionary<string, string> GenerateSecurityHeaders(ServiceMethod method, string url)
    {
        var headers = new Dictionary<string, string>();
        // Case-insensitive prefix match. If the global address is A and the URL is A +
        // "/account/x", the resource becomes "account/x". A null or empty address matches any URL,
        // strips nothing and only trims leading slashes.
        var resource = url ?? "";
        var address = HttpServiceClient.GlobalServiceAddress ?? "";
        if (resource.StartsWith(address, StringComparison.OrdinalIgnoreCase))
            resource = resource.Substring(address.Length).TrimStart('/');
        // The enum's name is passed as text, so ServiceMethod.GET becomes "GET".
        HttpServiceClient.AddRequestTokenHeaders(headers, method.ToString(), "Json", resource, "");
        // Auth-token headers go into the same dictionary after the request-token ones.
        AuthenticatedServiceClient.AddAuthTokenHeaders(headers);
        return headers;
    }

    public ICommand OnWebViewErrorCommand { get; protected set; }

    public virtual void OnWebViewErrorHandler(TalvabexWebViewErrorEventArgs e)
    {
        TalvabexWebViewException ex;
        // Prefers the caught exception's message and keeps it as the inner exception; otherwise
        // uses the event's own error message.
        if (e.CaughtException != null)
        {
            ex = new TalvabexWebViewException(e.CaughtException.Message, e.ErrorCode, e.Url, e.Platform, e.CaughtException);
        }
        else
        {
            ex = new TalvabexWebViewException(e.ErrorMessage, e.ErrorCode, e.Url, e.Platform);
        }


        MobileApp.Instance.LogException(ex);
        
        // Code 102 is still logged but does not switch to the try-again screen.
        if (e.ErrorCode == 102)
        {
            return;

        }

        //And we show the 'try again' screen
        TryAgainHeaderText = "Error loading page.";
        TryAgainHelpText = string.Empty;

        // Set after the texts, so they are already in place when this property's change
        // notification is raised.
        PageLoadErrored = true;
    }

    public ICommand EditPaymentCommand { get; protected set; }

    protected async Task EditPaymentHandler()
    {
        await Navigate<SubscriptionsEditPaymentViewModel>();
    }

    public ICommand ShowBillingHistoryCommand { get; protected set; }

    protected async Task ShowBillingHistoryHandler()
    {
        // Billing history opens the transactions list filtered to recurring items.
        var parameters = new TransactionsViewModel.Parameters
        {
            DisplayFilter = TransactionsViewModel.DisplayFilter.Recurring,
        };

        await Navigate<TransactionsViewModel, TransactionsViewModel.Parameters>(parameters);
    }

    public bool IsSignInUrl(string url)
    {
        // The test is "> 0", so the fragment must appear after the first character; a URL
        // beginning with it returns false.
        return url.IndexOf("membership/signin?returnurl=/subscriptions", StringComparison.CurrentCultureIgnoreCase) > 0;
    }


    public bool IsSignUpCompleteUrl(string url)
    {
        return url.IndexOf("mobileappconfirmation.aspx", StringComparison.CurrentCultureIgnoreCase) > 0;
    }

    public bool IsEditPaymentCompleteUrl(string url)
    {
        // Checks the same ending as IsCancelSubscriptionCompleteUrl, so the two return the same
        // result for any URL.
        return url.EndsWith("/subscriptions/mobile/actioncomplete", StringComparison.CurrentCultureIgnoreCase);
    }
    /// <summary>
    /// Checks the same ending as IsCancelSubscriptionStoppedUrl.
    /// </summary>
    public bool IsEditPaymentStoppedUrl(string url)
    {
        return url.EndsWith("/subscriptions/mobile/actionstopped", StringComparison.CurrentCultureIgnoreCase);
    }
    public bool IsCancelSubscriptionCompleteUrl(string url)
    {
        return url.EndsWith("/subscriptions/mobile/actioncomplete", StringComparison.CurrentCultureIgnoreCase);
    }
    public bool IsCancelSubscriptionStoppedUrl(string url)
    {
        return url.EndsWith("/subscriptions/mobile/actionstopped", StringComparison.CurrentCultureIgnoreCase);
    }
    public bool IsChangeSubscriptionCompleteUrl(string url)
    {
        // These checks match only at the very end, so a trailing slash or query string makes them
        // false.
        return url.EndsWith("/subscriptions/mobile/changeplanactioncomplete", StringComparison.CurrentCultureIgnoreCase);
    }

    public bool IsPauseSubscriptionCompleteUrl(string url)
    {
        return url.EndsWith("/subscriptions/mobile/pauseplanactioncomplete", StringComparison.CurrentCultureIgnoreCase);
    }

    public static Dictionary<string, string> GetUrlQueryParams(string url)
    {
        var queryParams = new Dictionary<string, string>();
        // Keys and values are unescaped after splitting, so an encoded '&' or '=' stays inside its
        // value. Uri throws on a relative or malformed URL.
        Uri uri = new Uri(url);
        // Uri.Query starts with '?'. Replace removes every '?', including any inside the query. An
        // empty query leaves "", whose single empty part is skipped below.
        var afterQuestionMark = uri.Query.Replace("?", "");

        foreach (var param in afterQuestionMark.Split('&'))
        {
            // "a=b=c" gives key "a" and value "b=c". Parts without '=' are
            // skipped.
            var keyVal = param.Split(new[] { '=' }, 2);
            if (keyVal.Length < 2)
            {
                continue;
            }
            // Add throws on a repeated key, as in "?a=1&a=2".
            queryParams.Add(Uri.UnescapeDataString(keyVal[0]), Uri.UnescapeDataString(keyVal[1]));
        }

        return queryParams;
    }

    public static string GlobalWebAddress { get; set; }

    public static string GetAddress()
    {
        // A null or empty GlobalWebAddress falls back to the service address from a new
        // CustomerClient on each call.
        if (string.IsNullOrEmpty(GlobalWebAddress))
        {
            return new CustomerClient().GetServiceAddressForCall();
        }

        return GlobalWebAddress;
    }
}

/// <summary>
/// Web view model variant that also takes a typed parameter through Prepare.
/// </summary>
public abstract class TalvabexWebViewModel<TParameter> : TalvabexWebViewModel, ITalvabexViewModel<TParameter>
{
    protected TalvabexWebViewModel(ILifetimeScope scope) : base(scope) { }
    public abstract void Prepare(TParameter parameter);


}
