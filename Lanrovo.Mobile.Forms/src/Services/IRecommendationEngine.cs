using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;

namespace Lanrovo.Mobile.Forms.Services
{
    /// <summary>
    /// When tracking for analytics is not allowed by the user, IRecommendationEngine resorts to
    /// local caching of viewed movies. For this reason, to avoid relying on network connectivity
    /// to determine recommendations, the service calls from IRecommendationEngine will return an
    /// empty list of recommendations but can trigger (via callback) a background offline load
    /// </summary>
    /// <param name="movies"></param>
    public delegate void RecommendedMoviesCallback(List<RecommendedMovieItem> movies);
    /// <summary>
    /// Same shape as RecommendedMoviesCallback but a distinct delegate type, so an instance of one
    /// cannot be passed where the other is expected.
    /// </summary>
    public delegate void TrendingMoviesCallback(List<RecommendedMovieItem> movies);
    public interface IRecommendationEngine
    {
        /// <summary>
        /// Set a handler before calling CallRecommendedMoviesHandler, because results arrive
        /// through it rather than as a return value.
        /// </summary>
        void SetRecommendedMoviesHandler(RecommendedMoviesCallback handler);
        void CallRecommendedMoviesHandler();

        void SetTrendingMoviesHandler(TrendingMoviesCallback handler);
        void CallTrendingMoviesHandler();

        void SendRecommendedMovieClickThru();
        void SendTrendingMovieClickThru();
    }
}
