/*
 * Makes string-producing forward-only converters return an empty string, not null, on type
 * mismatch.
 */
namespace Lanrovo.Mobile.Forms.Converters
{
    public abstract class EmptyStringForwardOnlyConverterBase<TSource> : ForwardOnlyConverterBase<TSource, string>
    {
        protected override string TypeMismatchResult => string.Empty;
    }
}
