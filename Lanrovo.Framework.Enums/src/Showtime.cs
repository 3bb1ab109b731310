namespace Lanrovo.Framework.Enums.Showtime
{
    public enum StatusType
    {
        Onsale,
        Presale,
        SoldOut,
        Sold = SoldOut,
        Active = Onsale,
        ON_SALE = Onsale
    }
}
