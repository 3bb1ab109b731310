// Stand-in for the FFImageLoading.Transformations package (not served here): the corner kinds the app names.
namespace FFImageLoading.Transformations
{
    public enum CornerTransformType
    {
        AllRounded,
        TopRounded,
        AllCut
    }
}
