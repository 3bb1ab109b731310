using Xamarin.Forms;

namespace Lanrovo.Mobile.Forms.CustomElements
{
    /// <summary>
    /// Talvabex Image control, derived from the <see cref="Xamarin.Forms.Image"/> to allow extendibility
    /// </summary>
    public class TalvabexImage : Xamarin.Forms.Image
    {
        /// <summary>
        /// Source reference by dynamic resource
        /// </summary>
        /// <remarks>
        /// See issue ref: https://github.com/xamarin/Xamarin.Forms/issues/11294
        /// </remarks>
        public static readonly Xamarin.Forms.BindableProperty DynamicResourceSourceProperty =
            Xamarin.Forms.BindableProperty.Create(
                nameof(DynamicResourceSource),
                typeof(string),
                typeof(Lanrovo.Mobile.Forms.CustomElements.TalvabexImage),
                string.Empty);
        /// <summary>
        /// Holds the key of an app resource, not an image path or URI.
        /// </summary>
        public string DynamicResourceSource
        {
            get { return (string)this.GetValue(DynamicResourceSourceProperty); }
            set { this.SetValue(DynamicResourceSourceProperty, value); }
        }

        /// <summary>
        /// Handle dynamic resource change, unable to rely on base bindable properties
        /// to make the magic. Hence this poier. 
        /// </summary>
        /// <remarks>
        /// See issue ref: https://github.com/xamarin/Xamarin.Forms/issues/11294
        /// </remarks>
        protected override void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = null)
        {
            // Base runs first so normal change notification is kept for every property.
            base.OnPropertyChanged(propertyName);
            // Only a key change rebinds the source; every other property takes the base path
            // alone.
            if (propertyName == nameof(DynamicResourceSource))
            {
                // Links Source to the named resource, so the picture follows later changes to that
                // resource; setting a new key replaces the previous link.
                this.SetDynamicResource(Xamarin.Forms.Image.SourceProperty, this.DynamicResourceSource);
            }
        }
    }
}
