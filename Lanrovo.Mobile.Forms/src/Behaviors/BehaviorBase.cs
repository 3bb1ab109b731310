/*
 * Gives Xamarin.Forms behaviors a typed AssociatedObject and keeps the behavior's own
 * BindingContext in step with the control it is attached to, so bindings declared on the behavior
 * resolve against the control's context.
 */
using System;
using Xamarin.Forms;

namespace Lanrovo.Mobile.Forms.Behaviors
{
    public class BehaviorBase<T>: Behavior<T> where T: BindableObject
    {
        public T AssociatedObject { get; private set; }

        protected override void OnAttachedTo(T bindable)
        {
            base.OnAttachedTo(bindable);
            AssociatedObject = bindable;

            if (bindable.BindingContext != null)
            {
                BindingContext = bindable.BindingContext;
            }

            // Unsubscribed again in OnDetachingFrom; left attached, the control would keep calling
            // into a behavior whose AssociatedObject is already null.
            bindable.BindingContextChanged += OnBindingContextChanged;
        }

        protected override void OnDetachingFrom(T bindable)
        {
            base.OnDetachingFrom(bindable);
            bindable.BindingContextChanged -= OnBindingContextChanged;
            AssociatedObject = null;
        }

		private void OnBindingContextChanged(object sender, EventArgs e)
        {
            OnBindingContextChanged();
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            BindingContext = AssociatedObject.BindingContext;
        }
    }
}
