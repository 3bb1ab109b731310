/*
 * Filters movie lists using the items selected under the filter categories named "type", "rating"
 * and "genre", with category names matched case-insensitively. Each public filter returns the
 * input list itself when its category is absent or has no items. Otherwise it builds a new list in
 * input order, so the filters can be chained one after another. Format types compare the movie's
 * flags against fixed display names, while ratings and genres compare the movie's possibly
 * comma-separated values against each item's Value.
 */
using Lanrovo.Mobile.Forms.Models;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms.Internals;

namespace Lanrovo.Mobile.Forms.Extensions
{
    public static class MovieMetaDataExtensions
    {
        public static List<MovieMetaData> FilterByMovieFormatTypes(this List<MovieMetaData> movies, List<FilterCategory> categories)
        {
            // The selected items are a copy of the category's collection, and null means the
            // category was not found.
            var selectedMovieFormatItemTypes = GetFilterItemsByCategory(categories, "type");
            if (selectedMovieFormatItemTypes == null || selectedMovieFormatItemTypes.Count == 0)
                return movies;

            var filteredMovies = new List<MovieMetaData>();
            // When movies is null, the null-conditional skips the loop and an empty list is
            // returned.
            movies?.ForEach(movie =>
            {
                if (MapMovieFormatTypesByFilterItems(movie, selectedMovieFormatItemTypes))
                {
                    filteredMovies.Add(movie);
                }
            });

            return filteredMovies;
        }

        private static bool MapMovieFormatTypesByFilterItems(MovieMetaData movieMetaData, List<Item> filterItems)
        {
            // Flags are checked in a fixed order, and checking stops at the first set flag whose
            // format name is selected. For example, with ThreeDFlag and ImaxFlag set and only
            // "IMAX" selected, the 3D check fails and the IMAX check keeps the movie. A movie with
            // no flags set is always dropped.
            var mapped = false;

            if (movieMetaData.FlagVirtualReality)
            {
                mapped = MovieExistsByFormatType(movieMetaData, filterItems, "Virtual Reality");
            }
            if (movieMetaData.XdFlag && !mapped)
            {
                mapped = MovieExistsByFormatType(movieMetaData, filterItems, "Lanrovo XD");
            }
            if (movieMetaData.ThreeDFlag && !mapped)
            {
                mapped = MovieExistsByFormatType(movieMetaData, filterItems, "RealD 3D");
            }
            if (movieMetaData.ImaxFlag && !mapped)
            {
                mapped = MovieExistsByFormatType(movieMetaData, filterItems, "IMAX");
            }
            if (movieMetaData.GlobalFilmFlag && !mapped)
            {
                mapped = MovieExistsByFormatType(movieMetaData, filterItems, "Global Film");
            }
            if (movieMetaData.OpenCaptionFlag && !mapped)
            {
                mapped = MovieExistsByFormatType(movieMetaData, filterItems, "Open Caption");
            }
            if (movieMetaData.ClosedCaptionFlag && !mapped)
            {
                mapped = MovieExistsByFormatType(movieMetaData, filterItems, "Closed Caption");
            }
            if (movieMetaData.DBoxFlag && !mapped)
            {
                mapped = MovieExistsByFormatType(movieMetaData, filterItems, "D-BOX");
            }
            return mapped;
        }

        private static bool MovieExistsByFormatType(MovieMetaData movieMetaData, List<Item> filterItemTypes, string displayName)
        {
            // DisplayName must equal the format name exactly, with an ordinal, case-sensitive
            // comparison.
            return filterItemTypes.Find(x => string.Equals(x.DisplayName, displayName)) != null;
        }

        public static List<MovieMetaData> FilterByMovieRatings(this List<MovieMetaData> movies, List<FilterCategory> categories)
        {
            var selectedRatings = GetFilterItemsByCategory(categories, "rating");
            if (selectedRatings == null || selectedRatings.Count == 0)
                return movies;

            var filteredMovies = new List<MovieMetaData>();
            movies?.ForEach(movie =>
            {
                // The Contains check keeps a movie from being added twice when more than one of
                // its ratings matches. Ratings must be non-null.
                movie.Ratings.ForEach(r =>
                {
                    if (!filteredMovies.Contains(movie) && FilterExists(selectedRatings, r))
                    {
                        filteredMovies.Add(movie);
                    }
                });
            });

            return filteredMovies;
        }

        public static List<MovieMetaData> FilterByMovieGenres(this List<MovieMetaData> movies, List<FilterCategory> categories)
        {
            var selectedGenres = GetFilterItemsByCategory(categories, "genre");
            if (selectedGenres == null || selectedGenres.Count == 0)
                return movies;

            var filteredMovies = new List<MovieMetaData>();
            movies?.ForEach(movie =>
            {
                // As with ratings, a movie is added once even if several of its genres match, and
                // Genres must be non-null.
                movie.Genres.ForEach(g =>
                {
                    if (!filteredMovies.Contains(movie) && FilterExists(selectedGenres, g))
                    {
                        filteredMovies.Add(movie);
                    }
                });
            });

            return filteredMovies;
        }

        private static bool FilterExists(List<Item> filterItemTypes, string value)
        {
            // A blank value or an empty selection never matches.
            if (string.IsNullOrWhiteSpace(value) || filterItemTypes == null || filterItemTypes.Count == 0)
                return false;

            var items = new List<string>();
            // For example, "Action, Comedy" becomes "Action" and "Comedy"; blank pieces are
            // dropped and each piece is trimmed, while a value without a comma is used untrimmed.
            if (value.Contains(","))
            {
                value.Split(",").ForEach(x =>
                {
                    if (!string.IsNullOrWhiteSpace(x))
                        items.Add(x.Trim());
                });
            }
            else
            {
                items.Add(value);
            }

            // Matching ignores case, so a movie value "pg-13" matches an item whose Value is
            // "PG-13".
            return filterItemTypes.Any(x => items.Any(i => string.Equals(x.Value, i, StringComparison.OrdinalIgnoreCase)));
        }

        private static List<Item> GetFilterItemsByCategory(List<FilterCategory> categories, string categoryName)
        {
            // The first category whose name matches case-insensitively is used, and null
            // categories or a missing category give null.
            var items = categories
                ?.FirstOrDefault(c => string.Equals(c.Category, categoryName, StringComparison.OrdinalIgnoreCase))
                ?.Items;

            // Copying the items into a new list means the filter never changes the category's own
            // collection.
            return items == null ? null : new List<Item>(items);
        }
    }
}
