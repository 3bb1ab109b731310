/*
 * Turns a boolean into a grid row height. The converter parameter gives the height when the value
 * is true. The height is zero when the value is false or when the parameter cannot be converted to
 * a number.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace Lanrovo.Mobile.Forms.Converters
{
	public class BooleanToGridRowHeightConverter : ForwardOnlyConverterBase<bool, GridLength>
	{
		protected override GridLength Convert(bool value, object parameter, CultureInfo culture)
		{
			float rowHeight;

			try
			{
				rowHeight = System.Convert.ToSingle(parameter);
			}
			catch(Exception)
			{
				return new GridLength(0);
			}

			if(value == false)
			{
				rowHeight = 0;
			}

			return new GridLength(rowHeight);
		}
	}
}
