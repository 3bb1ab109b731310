/*
 * Masks a string with asterisks and keeps only its last characters visible. The converter
 * parameter sets how many characters stay visible and defaults to four.
 */
using System;
using System.Globalization;

namespace Lanrovo.Mobile.Forms.Converters
{

	public class InputMaskConverter : ForwardOnlyConverterBase<string, string>
	{
		protected override string Convert(string value, object parameter, CultureInfo culture)
		{
			int numCharsToLeaveUnmasked = 4;
			if (parameter != null)
			{
				numCharsToLeaveUnmasked = int.Parse(parameter.ToString());
			}

			string unmaskedPortion;
			if(value.Length >= numCharsToLeaveUnmasked)
			{
				// Example: "123456789" with 4 kept gives "*****6789", the same length as the
				// input; a two-character value becomes "**".
				unmaskedPortion = value.Substring(value.Length - numCharsToLeaveUnmasked).PadLeft(value.Length, '*');
			}
			else
			{
				unmaskedPortion = new String('*', value.Length);
			}

			return unmaskedPortion;
		}
	}
}
