/*
 * Describes a calendar month by numeric code, full name and abbreviation, with identity set by the
 * code alone.
 */
namespace Lanrovo.Mobile.Forms.ViewModels.Common
{
    public class CalendarMonthModel
    {
        public int Code { get; private set; }

        public string Name { get; private set; }

        public string Abbreviation { get; private set; }

        /// <summary>
        /// Chooses which text ToString returns; it is fixed at construction.
        /// </summary>
        private MonthDisplayType _monthDisplayType;

        public CalendarMonthModel(int code, string name, string abbreviation, MonthDisplayType monthDisplayType)
        {
            Code = code;
            Name = name;
            Abbreviation = abbreviation;
            _monthDisplayType = monthDisplayType;
        }

        public override string ToString()
        {
            // Only Abbreviated gives the abbreviation; every other display type falls back to the
            // full name.
            switch (_monthDisplayType)
            {
                case MonthDisplayType.Abbreviated:
                    return Abbreviation;
                default:
                    return Name;
            }
        }

        public override bool Equals(object obj)
        {
            CalendarMonthModel sObj = obj as CalendarMonthModel;

            if (sObj == null)
            {
                return false;
            }

            // Models with the same code are equal even if names or display types differ.
            return sObj.Code == this.Code;
        }

        public override int GetHashCode()
        {
            return this.Code.GetHashCode();
        }
    }
}
