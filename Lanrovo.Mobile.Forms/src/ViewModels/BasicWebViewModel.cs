/*
 * Web view model whose URL comes straight from its navigation parameter; the URL is stored in
 * WebUrl, and WebViewUrl reads and writes through it.
 */
using Autofac;
using System.Diagnostics.CodeAnalysis;

namespace Lanrovo.Mobile.Forms.ViewModels;

public class BasicWebViewModel : TalvabexWebViewModel<BasicWebViewModel.Parameters>
{
    public string WebUrl { get; protected set; }
    public override string WebViewUrl
    {
        get => WebUrl;
        set
        {
            WebUrl = value;
            // The headers are announced as changed too, so bindings on them refresh whenever the
            // URL is replaced.
            RaisePropertyChanged(nameof(WebViewUrl));
            RaisePropertyChanged(nameof(WebViewHttpHeaders));
        }
    }

    public BasicWebViewModel(ILifetimeScope scope) : base(scope)
    {
    }

    public override void Prepare(Parameters parameter)
    {
        WebUrl = parameter.WebUrl;
    }

    public class Parameters
    {
        [AllowNull()]
        public string WebUrl { get; set; } = null;
    }
}
