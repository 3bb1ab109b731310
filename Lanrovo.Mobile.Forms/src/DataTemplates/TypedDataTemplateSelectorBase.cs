/*
 * Chooses a DataTemplate by looking up the item's exact runtime type in a map that subclasses fill
 * through AddMapping, normally in their constructors before any items are shown.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;

namespace Lanrovo.Mobile.Forms.DataTemplates {
    public abstract class TypedDataTemplateSelectorBase : DataTemplateSelector
    {
        private Dictionary<Type, DataTemplate> _templateMap;
        private DataTemplate _defaultTemplate;
        
        public TypedDataTemplateSelectorBase()
        {
            _templateMap = new Dictionary<Type, DataTemplate>();
            // Returned for any unmapped item type, so the selector never returns null.
            _defaultTemplate = new DataTemplate();
        }

        protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
        {
            // Only the exact type matches, so a subclass of a mapped type gets the default
            // template; a null item throws here.
            if (!_templateMap.TryGetValue(item.GetType(), out var template))
            {
                template = _defaultTemplate;
            }

            return template;
        }

        protected void AddMapping(Type viewModelType, Type visualElementType)
        {
            // Dictionary.Add throws ArgumentException if the same item type is mapped twice.
            _templateMap.Add(viewModelType, new DataTemplate(visualElementType));
        }
    }
}
