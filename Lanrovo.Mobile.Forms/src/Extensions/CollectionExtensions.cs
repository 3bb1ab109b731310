/*
 * Copies the items of a list or any sequence into an ObservableCollection, keeping enumeration
 * order.
 */
using System.Collections.Generic;

using System.Collections.ObjectModel;



namespace Lanrovo.Mobile.Forms.Extensions
{
    public static class CollectionExtensions
    {
        public static ObservableCollection<T> ToObservableCollection<T>(this List<T> list)
        {
            var observableCollection = new ObservableCollection<T>();
            foreach (var item in list)
            {
                observableCollection.Add(item);
            }

            return observableCollection;
        }



        /// <summary>
        /// Adds items one at a time, so the collection raises a separate change notification for
        /// each item; an empty sequence leaves it unchanged.
        /// </summary>
        public static void AddRange<T>(this ObservableCollection<T> observableList, IEnumerable<T> list)
        {
            foreach (var item in list)
            {
                observableList.Add(item);
            }
        }
    }
}
