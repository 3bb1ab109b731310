// Part of the backend stand-in: search (Base/Mobile/OmniSearchResults), FAQs (Base/Mobile/Faqsv2),
// the site's content pages the app opens (/info/{page}, the contact form), and the caller's
// address that About App shows (/ip).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;

namespace Lanrovo.MobileApiServer
{
    public sealed partial class BackendServer
    {
        private void AddInfoRoutes()
        {
            Get("Base/Mobile/OmniSearchResults/{terms}", call =>
            {
                var terms = Uri.UnescapeDataString(call["terms"]).Trim();
                bool Found(params string[] texts) => texts.Any(t => t?.IndexOf(terms, StringComparison.OrdinalIgnoreCase) >= 0);

                var theaters = Data.Theaters.Where(t => Found(t.Name, t.City, t.ZipCode)).ToList();
                return Reply.Ok(new OmniSearchResultsModel
                {
                    Movies = Data.Movies.Where(m => Found(m.Title) || Found(m.Cast.ToArray())).Select(m => m.ToMovie()).ToList(),
                    Theaters = theaters,
                    Cities = Data.Theaters.Where(t => Found(t.City)).GroupBy(t => (t.City, t.StateAbbreviation))
                        .Select(g => new CityStateLocation { City = g.Key.City, State = g.Key.StateAbbreviation }).ToList(),
                    Rewards = Data.RewardsOnOffer.Where(r => Found(r.Name, r.Description))
                        .Select(r => new LoyaltyReward { Id = r.Id, Name = r.Name, Description = r.Description, ImageUrl = Data.WithBase(r.ImageUrl) }).ToList(),
                    ContentPages = Data.ContentPages.Where(p => Found(p.Value.Title, p.Value.Keywords))
                        .Select(p => new ContentPage { Url = $"{Data.BaseUrl}/info/{p.Key}" }).ToList()
                });
            });

            Post("Base/Mobile/Faqsv2/{category}", call =>
                Reply.Ok(Data.Faqs.TryGetValue(call["category"], out var faqs) ? faqs : new List<Faq>()));

            Get("info/{page}", call => Data.ContentPages.TryGetValue(call["page"], out var page)
                ? Reply.Html(InfoPage(page.Title, page.Body))
                : Reply.NotFound());

            Get("ip", call => Reply.Html(call.Context.Connection.RemoteIpAddress?.MapToIPv4().ToString()));

            Get("contact-us", call => Reply.Html(InfoPage("Contact Us",
                $"<p>Write to guest.services@example.com or call 1-800-555-0100 and mention app {InfoEncode(call.Query("appVersion"))} " +
                $"on {InfoEncode(call.Query("platform"))} {InfoEncode(call.Query("osVersion"))}.</p>")));
        }

        private static string InfoEncode(string text) => WebUtility.HtmlEncode(text ?? "");

        private static string InfoPage(string title, string body) =>
            $"<!DOCTYPE html><html><head><title>{InfoEncode(title)}</title></head><body><h1>{InfoEncode(title)}</h1>{body}</body></html>";
    }
}
