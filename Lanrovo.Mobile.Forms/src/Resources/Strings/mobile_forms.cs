namespace Lanrovo.Mobile.Forms.Resources.Strings
{
    /// <summary>
    /// Display strings for the transaction and membership screens, shaped like a resx designer
    /// class (no .resx exists). The formats go to DateTime/decimal.ToString; each prefix is put
    /// in front of the formatted date.
    /// </summary>
    public static class mobile_forms
    {
        public static string transaction_and_membership__purchase_date_format => "MMMM d, yyyy";

        public static string transaction_and_membership__purchase_date_format_dayleading => "dddd, MMMM d, yyyy";

        public static string transaction_and_membership__purchase_date_prefix => "Purchased ";

        public static string transaction_and_membership__refund_date_format => "MMMM d, yyyy";

        public static string transaction_and_membership__refund_date_format_dayleading => "dddd, MMMM d, yyyy";

        public static string transaction_and_membership__refund_date_prefix => "Refunded ";

        public static string transaction_and_membership__purchase_amount_format => "C2";
    }
}
