namespace Lanrovo.Mobile.Forms.ViewModels.Common
{
    /// <summary>
    /// How CalendarMonthModel shows a month. Full is the zero value and shows the month name;
    /// Abbreviated shows the abbreviation.
    /// </summary>
    public enum MonthDisplayType
    {
        Full,
        Abbreviated
    }
}
