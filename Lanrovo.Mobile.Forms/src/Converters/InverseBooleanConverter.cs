/*
 * Negates a boolean in both binding directions, so true binds as false and false as true. A value
 * that is not a bool throws on the cast.
 */
using System;
using Lanrovo.Web.Umbraco.Mobile.ApiModels;
using Xamarin.Forms;
using Xamarin.Forms.Maps;
using Xamarin.Forms.Xaml;

namespace Lanrovo.Mobile.Forms.Converters
{
	public class InverseBooleanConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			return !(bool)value;
		}

		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			return !(bool)value;
		}
	}
}
