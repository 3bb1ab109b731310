/*
 * Wraps a Java object that implements com.jalbevia.android.Screen so managed code can use it
 * through IScreen, and lets Java calls reach a managed implementation. Calls from managed code to
 * Java follow one pattern. Each property or method looks up its JNI method ID the first time it
 * runs, using class_ref. It then puts its arguments in a stack array of JValue and calls through
 * JNIEnv. Calls from Java to managed code go the other way: each static n_ method turns borrowed
 * handles into the managed peer and its arguments, then calls the matching member, and its
 * delegate is built once and kept by a Get...Handler method. The constructor checks the handle
 * before the peer exists, and Dispose frees class_ref before the base peer is disposed.
 */
using System;
using System.Collections.Generic;
using System.Text;

using Android.Runtime;

namespace Com.Jalbevia.Android
{
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.jalbevia.android']/interface[@name='Screen']"
	[global::Android.Runtime.Register("com/jalbevia/android/Screen", DoNotGenerateAcw = true)]
	internal class IScreenInvoker : global::Java.Lang.Object, global::Com.Jalbevia.Android.IScreen
	{
		/// <summary>
		/// Wraps a Java object implementing com.jalbevia.android.Screen when no managed class
		/// stands for it. Each member either forwards a managed call to the Java method over JNI
		/// or, through an n_ method, forwards a Java call to the managed peer. The member table is
		/// static, shared by all instances and keyed on the Java interface name.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers ("com/jalbevia/android/Screen", typeof (IScreenInvoker));

		/// <summary>
		/// Resolves to the Screen interface class held by the shared member table, not to the
		/// wrapped object's own class; Validate is the only user here, so the instance check
		/// accepts any implementer.
		/// </summary>
		static IntPtr java_class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// Hands the base class the single static table, so every IScreenInvoker instance shares
		/// one set of member lookups keyed on "com/jalbevia/android/Screen".
		/// </summary>
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Returns the per-instance runtime class captured in the constructor, which can be a
		/// concrete class implementing Screen rather than the interface itself; it reads as zero
		/// once Dispose has run.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		/// <summary>
		/// Comes from the member table, which was built with typeof (IScreenInvoker), so the
		/// threshold type is this invoker class.
		/// </summary>
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// A JNI global reference owned by this instance; all GetMethodID lookups below run against
		/// it, so it must be set before any member is used and freed exactly once in Dispose.
		/// </summary>
		IntPtr class_ref;

		/// <summary>
		/// Resolves a raw handle to a managed IScreen through Java.Lang.Object.GetObject; transfer
		/// says whether the caller's reference on the handle is handed over or only borrowed.
		/// </summary>
		public static global::Com.Jalbevia.Android.IScreen? GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			// Typed as the interface, so the result can be an existing managed peer or a new
			// wrapper.
			return global::Java.Lang.Object.GetObject<global::Com.Jalbevia.Android.IScreen> (handle, transfer);
		}

		/// <summary>
		/// The check is against the interface, so any Java class implementing Screen passes. For a
		/// plain string the message reads: Unable to convert instance of type 'java.lang.String' to
		/// type 'com.jalbevia.android.Screen'.
		/// </summary>
		static IntPtr Validate (IntPtr handle)
		{
			// JNIEnv.IsInstanceOf is a JNI instance check, so subclasses and implementers of
			// Screen pass while unrelated objects reach the throw.
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
							JNIEnv.GetClassNameFromInstance (handle), "com.jalbevia.android.Screen"));
			// The handle comes back unchanged so the call fits inside the base constructor
			// argument list.
			return handle;
		}

		/// <summary>
		/// Frees the class reference before the base peer is torn down, because only this class
		/// knows it holds that global reference.
		/// </summary>
		protected override void Dispose (bool disposing)
		{
			// The zero check makes a second Dispose harmless: after the first one class_ref is
			// already zero and no global reference is deleted twice.
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			// Resetting to zero also makes ThresholdClass report zero for a disposed instance.
			this.class_ref = IntPtr.Zero;
			// Runs last so the base peer releases the object handle after this class has released
			// its own reference.
			base.Dispose (disposing);
		}

		/// <summary>
		/// The handle is checked inside the constructor initializer, so a Java object that does not
		/// implement com.jalbevia.android.Screen is rejected with InvalidCastException before the
		/// base peer is built around it.
		/// </summary>
		public IScreenInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			// Handle is usable here because the base constructor has already run with the
			// validated handle; GetObjectClass gives a local reference to the object's runtime
			// class.
			IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
			// A local reference dies when the current native frame returns, so it is promoted to a
			// global reference that lives until Dispose.
			this.class_ref = JNIEnv.NewGlobalRef (local_ref);
			// The local reference is no longer needed once the global copy exists; dropping it at
			// once keeps the JNI local reference table from filling.
			JNIEnv.DeleteLocalRef (local_ref);
		}

		/// <summary>
		/// Static and shared by all instances; null until GetIsRunningHandler first runs, after
		/// which the same delegate is handed out on every call.
		/// </summary>
		static global::System.Delegate? cb_isRunning;
#pragma warning disable 0169, 0414
		/// <summary>
		/// The ??= builds the wrapper delegate only once; the Func shape (env, this) returning bool
		/// matches the "()Z" method. No code in this class calls these getters, hence the
		/// unused-member warnings are switched off around them.
		/// </summary>
		static global::System.Delegate GetIsRunningHandler() => cb_isRunning ??= JNINativeWrapper.CreateDelegate (new global::System.Func<global::System.IntPtr, global::System.IntPtr, bool>(n_IsRunning));
#pragma warning restore 0169, 0414

		/// <summary>
		/// Entry point for Java calling isRunning on a managed implementation: jnienv and
		/// native__this are the raw JNI environment and receiver.
		/// </summary>
		static bool n_IsRunning(nint jnienv, nint native__this)
		{
			// DoNotTransfer leaves the receiver reference with the Java caller; the managed side
			// only borrows it for this call.
			global::Com.Jalbevia.Android.IScreen __this = global::Java.Lang.Object.GetObject<global::Com.Jalbevia.Android.IScreen> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Reads the property through IScreen directly, while the other callbacks here go
			// through the IContext view of the peer.
			return __this.IsRunning;
		}

		/// <summary>
		/// Zero means the method ID has not been looked up yet; it is per instance because IDs are
		/// resolved against this instance's class_ref.
		/// </summary>
		nint id_isRunning;
		public bool IsRunning {
			get {
				// On the first read the ID is looked up under "isRunning" with descriptor "()Z"
				// (no arguments, boolean result); later reads skip the lookup and reuse the stored
				// ID.
				if (id_isRunning == IntPtr.Zero)
					id_isRunning = JNIEnv.GetMethodID (class_ref, "isRunning", "()Z");
				// CallBooleanMethod needs no argument array because the descriptor takes no
				// parameters.
				return JNIEnv.CallBooleanMethod (Handle, id_isRunning);
			}
		}

		/// <summary>
		/// Same lazy, shared delegate cache as for isRunning, here for isActive.
		/// </summary>
		static global::System.Delegate? cb_isActive;
#pragma warning disable 0169, 0414
		static global::System.Delegate GetIsActiveHandler() => cb_isActive ??= JNINativeWrapper.CreateDelegate (new global::System.Func<global::System.IntPtr, global::System.IntPtr, bool>(n_IsActive));
#pragma warning restore 0169, 0414

		/// <summary>
		/// Java-to-managed bridge for isActive, built like n_IsRunning.
		/// </summary>
		static bool n_IsActive(nint jnienv, nint native__this)
		{
			global::Com.Jalbevia.Android.IScreen __this = global::Java.Lang.Object.GetObject<global::Com.Jalbevia.Android.IScreen> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// The peer is read through IContext rather than IScreen for this member, so the
			// managed implementation must also be an IContext.
			return ((global::Com.Jalbevia.Android.IContext) __this).IsActive;
		}

		/// <summary>
		/// Stays zero until the first IsActive read on this instance.
		/// </summary>
		nint id_isActive;
		public bool IsActive {
			get {
				// Same first-use lookup as IsRunning, under "isActive" with "()Z".
				if (id_isActive == IntPtr.Zero)
					id_isActive = JNIEnv.GetMethodID (class_ref, "isActive", "()Z");
				return JNIEnv.CallBooleanMethod (Handle, id_isActive);
			}
		}

		/// <summary>
		/// Holds the native delegate for addToCart; the long name carries the Java parameter type
		/// so overloads never share a slot.
		/// </summary>
		static global::System.Delegate? cb_addToCart_Lcom_jalbevia_android_promote_LineItem_;
#pragma warning disable 0169, 0414
		/// <summary>
		/// Action with three IntPtr parameters: environment, receiver and the LineItem handle; void
		/// matches the "V" at the end of the descriptor.
		/// </summary>
		static global::System.Delegate GetAddToCart_Lcom_jalbevia_android_promote_LineItem_Handler() => cb_addToCart_Lcom_jalbevia_android_promote_LineItem_ ??= JNINativeWrapper.CreateDelegate (new global::System.Action<global::System.IntPtr, global::System.IntPtr, global::System.IntPtr>(n_AddToCart_Lcom_jalbevia_android_promote_LineItem_));
#pragma warning restore 0169, 0414

		/// <summary>
		/// native_p0 is a borrowed handle to the Java LineItem, or zero when Java passed null.
		/// </summary>
		static void n_AddToCart_Lcom_jalbevia_android_promote_LineItem_(nint jnienv, nint native__this, nint native_p0)
		{
			global::Com.Jalbevia.Android.IScreen __this = global::Java.Lang.Object.GetObject<global::Com.Jalbevia.Android.IScreen> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// The argument is wrapped as a managed LineItem without taking ownership of the
			// caller's reference; a zero handle leaves p0 null.
			global::Com.Jalbevia.Android.Promote.LineItem? p0 = global::Java.Lang.Object.GetObject<global::Com.Jalbevia.Android.Promote.LineItem> (native_p0, JniHandleOwnership.DoNotTransfer);
			((global::Com.Jalbevia.Android.IContext) __this).AddToCart (p0);
		}

		/// <summary>
		/// Per-instance cache for the addToCart method ID.
		/// </summary>
		nint id_addToCart_Lcom_jalbevia_android_promote_LineItem_;
		public unsafe void AddToCart (global::Com.Jalbevia.Android.Promote.LineItem? p0)
		{
			// First call looks up "addToCart" with "(Lcom/jalbevia/android/promote/LineItem;)V",
			// one LineItem argument and no result.
			if (id_addToCart_Lcom_jalbevia_android_promote_LineItem_ == IntPtr.Zero)
				id_addToCart_Lcom_jalbevia_android_promote_LineItem_ = JNIEnv.GetMethodID (class_ref, "addToCart", "(Lcom/jalbevia/android/promote/LineItem;)V");
			// One slot per Java parameter; the array lives on the stack only for this call, which
			// is all JNI needs.
			JValue* __args = stackalloc JValue [1];
			// The JValue is built from the managed peer, so the Java side receives the wrapped
			// object's handle.
			__args [0] = new JValue (p0);
			// No local reference is freed afterwards, because object arguments pass an existing
			// peer's handle rather than a newly created reference.
			JNIEnv.CallVoidMethod (Handle, id_addToCart_Lcom_jalbevia_android_promote_LineItem_, __args);
		}

		/// <summary>
		/// Delegate cache for comment, keyed by its single Item parameter.
		/// </summary>
		static global::System.Delegate? cb_comment_Lcom_jalbevia_android_promote_Item_;
#pragma warning disable 0169, 0414
		static global::System.Delegate GetComment_Lcom_jalbevia_android_promote_Item_Handler() => cb_comment_Lcom_jalbevia_android_promote_Item_ ??= JNINativeWrapper.CreateDelegate (new global::System.Action<global::System.IntPtr, global::System.IntPtr, global::System.IntPtr>(n_Comment_Lcom_jalbevia_android_promote_Item_));
#pragma warning restore 0169, 0414

		/// <summary>
		/// Java calling comment on a managed implementation lands here.
		/// </summary>
		static void n_Comment_Lcom_jalbevia_android_promote_Item_(nint jnienv, nint native__this, nint native_p0)
		{
			global::Com.Jalbevia.Android.IScreen __this = global::Java.Lang.Object.GetObject<global::Com.Jalbevia.Android.IScreen> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Item handle wrapped with DoNotTransfer; ownership stays with the Java caller.
			global::Com.Jalbevia.Android.Promote.Item? p0 = global::Java.Lang.Object.GetObject<global::Com.Jalbevia.Android.Promote.Item> (native_p0, JniHandleOwnership.DoNotTransfer);
			((global::Com.Jalbevia.Android.IContext) __this).Comment (p0);
		}

		/// <summary>
		/// Per-instance ID cache for comment.
		/// </summary>
		nint id_comment_Lcom_jalbevia_android_promote_Item_;
		public unsafe void Comment (global::Com.Jalbevia.Android.Promote.Item? p0)
		{
			// Looked up once per instance under "comment" with
			// "(Lcom/jalbevia/android/promote/Item;)V".
			if (id_comment_Lcom_jalbevia_android_promote_Item_ == IntPtr.Zero)
				id_comment_Lcom_jalbevia_android_promote_Item_ = JNIEnv.GetMethodID (class_ref, "comment", "(Lcom/jalbevia/android/promote/Item;)V");
			// Single-slot argument array, same layout as AddToCart.
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			JNIEnv.CallVoidMethod (Handle, id_comment_Lcom_jalbevia_android_promote_Item_, __args);
		}

		/// <summary>
		/// Delegate cache for favorite, same shape as comment.
		/// </summary>
		static global::System.Delegate? cb_favorite_Lcom_jalbevia_android_promote_Item_;
#pragma warning disable 0169, 0414
		static global::System.Delegate GetFavorite_Lcom_jalbevia_android_promote_Item_Handler() => cb_favorite_Lcom_jalbevia_android_promote_Item_ ??= JNINativeWrapper.CreateDelegate (new global::System.Action<global::System.IntPtr, global::System.IntPtr, global::System.IntPtr>(n_Favorite_Lcom_jalbevia_android_promote_Item_));
#pragma warning restore 0169, 0414

		/// <summary>
		/// Java-to-managed path for favorite: peer, then Item, then the IContext call.
		/// </summary>
		static void n_Favorite_Lcom_jalbevia_android_promote_Item_(nint jnienv, nint native__this, nint native_p0)
		{
			global::Com.Jalbevia.Android.IScreen __this = global::Java.Lang.Object.GetObject<global::Com.Jalbevia.Android.IScreen> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Com.Jalbevia.Android.Promote.Item? p0 = global::Java.Lang.Object.GetObject<global::Com.Jalbevia.Android.Promote.Item> (native_p0, JniHandleOwnership.DoNotTransfer);
			((global::Com.Jalbevia.Android.IContext) __this).Favorite (p0);
		}

		/// <summary>
		/// Per-instance ID cache for favorite.
		/// </summary>
		nint id_favorite_Lcom_jalbevia_android_promote_Item_;
		public unsafe void Favorite (global::Com.Jalbevia.Android.Promote.Item? p0)
		{
			// Resolved on first use with "(Lcom/jalbevia/android/promote/Item;)V".
			if (id_favorite_Lcom_jalbevia_android_promote_Item_ == IntPtr.Zero)
				id_favorite_Lcom_jalbevia_android_promote_Item_ = JNIEnv.GetMethodID (class_ref, "favorite", "(Lcom/jalbevia/android/promote/Item;)V");
			// One JValue for the Item argument.
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			JNIEnv.CallVoidMethod (Handle, id_favorite_Lcom_jalbevia_android_promote_Item_, __args);
		}

		/// <summary>
		/// Delegate cache for purchase, whose parameter is an Order rather than an Item.
		/// </summary>
		static global::System.Delegate? cb_purchase_Lcom_jalbevia_android_promote_Order_;
#pragma warning disable 0169, 0414
		static global::System.Delegate GetPurchase_Lcom_jalbevia_android_promote_Order_Handler() => cb_purchase_Lcom_jalbevia_android_promote_Order_ ??= JNINativeWrapper.CreateDelegate (new global::System.Action<global::System.IntPtr, global::System.IntPtr, global::System.IntPtr>(n_Purchase_Lcom_jalbevia_android_promote_Order_));
#pragma warning restore 0169, 0414

		/// <summary>
		/// Java-to-managed path for purchase.
		/// </summary>
		static void n_Purchase_Lcom_jalbevia_android_promote_Order_(nint jnienv, nint native__this, nint native_p0)
		{
			global::Com.Jalbevia.Android.IScreen __this = global::Java.Lang.Object.GetObject<global::Com.Jalbevia.Android.IScreen> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Order handle wrapped without taking ownership; zero gives null.
			global::Com.Jalbevia.Android.Promote.Order? p0 = global::Java.Lang.Object.GetObject<global::Com.Jalbevia.Android.Promote.Order> (native_p0, JniHandleOwnership.DoNotTransfer);
			((global::Com.Jalbevia.Android.IContext) __this).Purchase (p0);
		}

		/// <summary>
		/// Per-instance ID cache for purchase.
		/// </summary>
		nint id_purchase_Lcom_jalbevia_android_promote_Order_;
		public unsafe void Purchase (global::Com.Jalbevia.Android.Promote.Order? p0)
		{
			// Descriptor "(Lcom/jalbevia/android/promote/Order;)V" selects the Order-taking
			// purchase method.
			if (id_purchase_Lcom_jalbevia_android_promote_Order_ == IntPtr.Zero)
				id_purchase_Lcom_jalbevia_android_promote_Order_ = JNIEnv.GetMethodID (class_ref, "purchase", "(Lcom/jalbevia/android/promote/Order;)V");
			// One slot for the Order argument.
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			JNIEnv.CallVoidMethod (Handle, id_purchase_Lcom_jalbevia_android_promote_Order_, __args);
		}

		/// <summary>
		/// Delegate cache for the one-argument review; the two-argument overload has its own field
		/// below.
		/// </summary>
		static global::System.Delegate? cb_review_Lcom_jalbevia_android_promote_Item_;
#pragma warning disable 0169, 0414
		static global::System.Delegate GetReview_Lcom_jalbevia_android_promote_Item_Handler() => cb_review_Lcom_jalbevia_android_promote_Item_ ??= JNINativeWrapper.CreateDelegate (new global::System.Action<global::System.IntPtr, global::System.IntPtr, global::System.IntPtr>(n_Review_Lcom_jalbevia_android_promote_Item_));
#pragma warning restore 0169, 0414

		/// <summary>
		/// Java-to-managed path for review(Item).
		/// </summary>
		static void n_Review_Lcom_jalbevia_android_promote_Item_(nint jnienv, nint native__this, nint native_p0)
		{
			global::Com.Jalbevia.Android.IScreen __this = global::Java.Lang.Object.GetObject<global::Com.Jalbevia.Android.IScreen> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Com.Jalbevia.Android.Promote.Item? p0 = global::Java.Lang.Object.GetObject<global::Com.Jalbevia.Android.Promote.Item> (native_p0, JniHandleOwnership.DoNotTransfer);
			((global::Com.Jalbevia.Android.IContext) __this).Review (p0);
		}

		/// <summary>
		/// Separate ID field from the two-argument review, since JNI method IDs belong to one exact
		/// signature.
		/// </summary>
		nint id_review_Lcom_jalbevia_android_promote_Item_;
		public unsafe void Review (global::Com.Jalbevia.Android.Promote.Item? p0)
		{
			// Both review overloads share the name "review", so only the descriptor
			// "(Lcom/jalbevia/android/promote/Item;)V" picks this one.
			if (id_review_Lcom_jalbevia_android_promote_Item_ == IntPtr.Zero)
				id_review_Lcom_jalbevia_android_promote_Item_ = JNIEnv.GetMethodID (class_ref, "review", "(Lcom/jalbevia/android/promote/Item;)V");
			// One slot; the Review-taking overload uses two.
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			JNIEnv.CallVoidMethod (Handle, id_review_Lcom_jalbevia_android_promote_Item_, __args);
		}

		/// <summary>
		/// Delegate cache for review(Item, Review).
		/// </summary>
		static global::System.Delegate? cb_review_Lcom_jalbevia_android_promote_Item_Lcom_jalbevia_android_promote_Review_;
#pragma warning disable 0169, 0414
		/// <summary>
		/// Four IntPtr parameters: environment, receiver, then the Item and Review handles in that
		/// order.
		/// </summary>
		static global::System.Delegate GetReview_Lcom_jalbevia_android_promote_Item_Lcom_jalbevia_android_promote_Review_Handler() => cb_review_Lcom_jalbevia_android_promote_Item_Lcom_jalbevia_android_promote_Review_ ??= JNINativeWrapper.CreateDelegate (new global::System.Action<global::System.IntPtr, global::System.IntPtr, global::System.IntPtr, global::System.IntPtr>(n_Review_Lcom_jalbevia_android_promote_Item_Lcom_jalbevia_android_promote_Review_));
#pragma warning restore 0169, 0414

		/// <summary>
		/// Java-to-managed path for the two-argument review.
		/// </summary>
		static void n_Review_Lcom_jalbevia_android_promote_Item_Lcom_jalbevia_android_promote_Review_(nint jnienv, nint native__this, nint native_p0, nint native_p1)
		{
			global::Com.Jalbevia.Android.IScreen __this = global::Java.Lang.Object.GetObject<global::Com.Jalbevia.Android.IScreen> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// First argument wrapped as Item.
			global::Com.Jalbevia.Android.Promote.Item? p0 = global::Java.Lang.Object.GetObject<global::Com.Jalbevia.Android.Promote.Item> (native_p0, JniHandleOwnership.DoNotTransfer);
			// Second argument wrapped as Review; either can be null when Java passed null.
			global::Com.Jalbevia.Android.Promote.Review? p1 = global::Java.Lang.Object.GetObject<global::Com.Jalbevia.Android.Promote.Review> (native_p1, JniHandleOwnership.DoNotTransfer);
			((global::Com.Jalbevia.Android.IContext) __this).Review (p0, p1);
		}

		/// <summary>
		/// Per-instance ID cache for review(Item, Review).
		/// </summary>
		nint id_review_Lcom_jalbevia_android_promote_Item_Lcom_jalbevia_android_promote_Review_;
		public unsafe void Review (global::Com.Jalbevia.Android.Promote.Item? p0, global::Com.Jalbevia.Android.Promote.Review? p1)
		{
			// Example:
			// "(Lcom/jalbevia/android/promote/Item;Lcom/jalbevia/android/promote/Review;)V" reads
			// as two object parameters, Item then Review, returning void; searching by "review"
			// alone could not tell this apart from the one-argument form.
			if (id_review_Lcom_jalbevia_android_promote_Item_Lcom_jalbevia_android_promote_Review_ == IntPtr.Zero)
				id_review_Lcom_jalbevia_android_promote_Item_Lcom_jalbevia_android_promote_Review_ = JNIEnv.GetMethodID (class_ref, "review", "(Lcom/jalbevia/android/promote/Item;Lcom/jalbevia/android/promote/Review;)V");
			// Two slots, filled in the descriptor's parameter order.
			JValue* __args = stackalloc JValue [2];
			// Slot 0 must be the Item and slot 1 the Review; swapping them would pass objects of
			// the wrong type to Java.
			__args [0] = new JValue (p0);
			__args [1] = new JValue (p1);
			JNIEnv.CallVoidMethod (Handle, id_review_Lcom_jalbevia_android_promote_Item_Lcom_jalbevia_android_promote_Review_, __args);
		}

		/// <summary>
		/// Delegate cache for setCampaignHandler, taking a CampaignHandler and a String.
		/// </summary>
		static global::System.Delegate? cb_setCampaignHandler_Lcom_jalbevia_android_CampaignHandler_Ljava_lang_String_;
#pragma warning disable 0169, 0414
		static global::System.Delegate GetSetCampaignHandler_Lcom_jalbevia_android_CampaignHandler_Ljava_lang_String_Handler() => cb_setCampaignHandler_Lcom_jalbevia_android_CampaignHandler_Ljava_lang_String_ ??= JNINativeWrapper.CreateDelegate (new global::System.Action<global::System.IntPtr, global::System.IntPtr, global::System.IntPtr, global::System.IntPtr>(n_SetCampaignHandler_Lcom_jalbevia_android_CampaignHandler_Ljava_lang_String_));
#pragma warning restore 0169, 0414

		/// <summary>
		/// Java-to-managed path for setCampaignHandler.
		/// </summary>
		static void n_SetCampaignHandler_Lcom_jalbevia_android_CampaignHandler_Ljava_lang_String_(nint jnienv, nint native__this, nint native_p0, nint native_p1)
		{
			global::Com.Jalbevia.Android.IScreen __this = global::Java.Lang.Object.GetObject<global::Com.Jalbevia.Android.IScreen> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// The handler handle is wrapped as ICampaignHandler without taking ownership.
			global::Com.Jalbevia.Android.ICampaignHandler? p0 = global::Java.Lang.Object.GetObject<global::Com.Jalbevia.Android.ICampaignHandler> (native_p0, JniHandleOwnership.DoNotTransfer);
			// The Java string is turned into a .NET string; DoNotTransfer leaves the caller's
			// reference untouched.
			string? p1 = global::Android.Runtime.JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer)!;
			((global::Com.Jalbevia.Android.IContext) __this).SetCampaignHandler (p0, p1);
		}

		/// <summary>
		/// Per-instance ID cache for setCampaignHandler.
		/// </summary>
		nint id_setCampaignHandler_Lcom_jalbevia_android_CampaignHandler_Ljava_lang_String_;
		/// <summary>
		/// The handler comes first and the string second, matching
		/// "(Lcom/jalbevia/android/CampaignHandler;Ljava/lang/String;)V".
		/// </summary>
		public unsafe void SetCampaignHandler (global::Com.Jalbevia.Android.ICampaignHandler? p0, string? p1)
		{
			// First-use lookup with the handler-then-String descriptor.
			if (id_setCampaignHandler_Lcom_jalbevia_android_CampaignHandler_Ljava_lang_String_ == IntPtr.Zero)
				id_setCampaignHandler_Lcom_jalbevia_android_CampaignHandler_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "setCampaignHandler", "(Lcom/jalbevia/android/CampaignHandler;Ljava/lang/String;)V");
			// Creates a Java string from p1 as a new local reference that this method owns, unlike
			// the handler, which is passed as an existing peer.
			IntPtr native_p1 = JNIEnv.NewString (p1);
			// Two slots: the handler in slot 0 and the string in slot 1.
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (p0);
			__args [1] = new JValue (native_p1);
			// The string reference has to stay alive until this call returns, so it is freed only
			// afterwards.
			JNIEnv.CallVoidMethod (Handle, id_setCampaignHandler_Lcom_jalbevia_android_CampaignHandler_Ljava_lang_String_, __args);
			// Frees the string created above; without this every call would leave one more local
			// reference until the native frame ends.
			JNIEnv.DeleteLocalRef (native_p1);
		}

		/// <summary>
		/// Delegate cache for share.
		/// </summary>
		static global::System.Delegate? cb_share_Lcom_jalbevia_android_promote_Item_;
#pragma warning disable 0169, 0414
		static global::System.Delegate GetShare_Lcom_jalbevia_android_promote_Item_Handler() => cb_share_Lcom_jalbevia_android_promote_Item_ ??= JNINativeWrapper.CreateDelegate (new global::System.Action<global::System.IntPtr, global::System.IntPtr, global::System.IntPtr>(n_Share_Lcom_jalbevia_android_promote_Item_));
#pragma warning restore 0169, 0414

		/// <summary>
		/// Java-to-managed path for share(Item).
		/// </summary>
		static void n_Share_Lcom_jalbevia_android_promote_Item_(nint jnienv, nint native__this, nint native_p0)
		{
			global::Com.Jalbevia.Android.IScreen __this = global::Java.Lang.Object.GetObject<global::Com.Jalbevia.Android.IScreen> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Com.Jalbevia.Android.Promote.Item? p0 = global::Java.Lang.Object.GetObject<global::Com.Jalbevia.Android.Promote.Item> (native_p0, JniHandleOwnership.DoNotTransfer);
			((global::Com.Jalbevia.Android.IContext) __this).Share (p0);
		}

		/// <summary>
		/// Per-instance ID cache for share.
		/// </summary>
		nint id_share_Lcom_jalbevia_android_promote_Item_;
		public unsafe void Share (global::Com.Jalbevia.Android.Promote.Item? p0)
		{
			// Resolved on first use with "(Lcom/jalbevia/android/promote/Item;)V".
			if (id_share_Lcom_jalbevia_android_promote_Item_ == IntPtr.Zero)
				id_share_Lcom_jalbevia_android_promote_Item_ = JNIEnv.GetMethodID (class_ref, "share", "(Lcom/jalbevia/android/promote/Item;)V");
			// One slot for the Item.
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			JNIEnv.CallVoidMethod (Handle, id_share_Lcom_jalbevia_android_promote_Item_, __args);
		}

		/// <summary>
		/// Delegate cache for trackAction, whose only parameter is a String.
		/// </summary>
		static global::System.Delegate? cb_trackAction_Ljava_lang_String_;
#pragma warning disable 0169, 0414
		static global::System.Delegate GetTrackAction_Ljava_lang_String_Handler() => cb_trackAction_Ljava_lang_String_ ??= JNINativeWrapper.CreateDelegate (new global::System.Action<global::System.IntPtr, global::System.IntPtr, global::System.IntPtr>(n_TrackAction_Ljava_lang_String_));
#pragma warning restore 0169, 0414

		/// <summary>
		/// Java-to-managed path for trackAction.
		/// </summary>
		static void n_TrackAction_Ljava_lang_String_(nint jnienv, nint native__this, nint native_p0)
		{
			global::Com.Jalbevia.Android.IScreen __this = global::Java.Lang.Object.GetObject<global::Com.Jalbevia.Android.IScreen> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// The incoming Java string is read into a .NET string before the managed call.
			string? p0 = global::Android.Runtime.JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer)!;
			((global::Com.Jalbevia.Android.IContext) __this).TrackAction (p0);
		}

		/// <summary>
		/// Per-instance ID cache for trackAction.
		/// </summary>
		nint id_trackAction_Ljava_lang_String_;
		public unsafe void TrackAction (string? p0)
		{
			// Descriptor "(Ljava/lang/String;)V" has one String parameter and no result.
			if (id_trackAction_Ljava_lang_String_ == IntPtr.Zero)
				id_trackAction_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "trackAction", "(Ljava/lang/String;)V");
			// Creates a Java string local reference from p0; this method owns it.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			JValue* __args = stackalloc JValue [1];
			// The raw string reference goes into the slot directly, not a managed peer.
			__args [0] = new JValue (native_p0);
			JNIEnv.CallVoidMethod (Handle, id_trackAction_Ljava_lang_String_, __args);
			// Frees the string after the call, in the same create, call, delete order as
			// SetCampaignHandler.
			JNIEnv.DeleteLocalRef (native_p0);
		}

		/// <summary>
		/// Delegate cache for the Intent overload of trackClickthrough; two other overloads have
		/// their own fields.
		/// </summary>
		static global::System.Delegate? cb_trackClickthrough_Landroid_content_Intent_;
#pragma warning disable 0169, 0414
		static global::System.Delegate GetTrackClickthrough_Landroid_content_Intent_Handler() => cb_trackClickthrough_Landroid_content_Intent_ ??= JNINativeWrapper.CreateDelegate (new global::System.Action<global::System.IntPtr, global::System.IntPtr, global::System.IntPtr>(n_TrackClickthrough_Landroid_content_Intent_));
#pragma warning restore 0169, 0414

		/// <summary>
		/// Java-to-managed path for trackClickthrough(Intent).
		/// </summary>
		static void n_TrackClickthrough_Landroid_content_Intent_(nint jnienv, nint native__this, nint native_p0)
		{
			global::Com.Jalbevia.Android.IScreen __this = global::Java.Lang.Object.GetObject<global::Com.Jalbevia.Android.IScreen> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// The handle is wrapped as an Android.Content.Intent with DoNotTransfer.
			global::Android.Content.Intent? p0 = global::Java.Lang.Object.GetObject<global::Android.Content.Intent> (native_p0, JniHandleOwnership.DoNotTransfer);
			((global::Com.Jalbevia.Android.IContext) __this).TrackClickthrough (p0);
		}

		/// <summary>
		/// Per-instance ID cache for the Intent overload.
		/// </summary>
		nint id_trackClickthrough_Landroid_content_Intent_;
		public unsafe void TrackClickthrough (global::Android.Content.Intent? p0)
		{
			// "(Landroid/content/Intent;)V" picks the Intent overload among the three
			// trackClickthrough methods.
			if (id_trackClickthrough_Landroid_content_Intent_ == IntPtr.Zero)
				id_trackClickthrough_Landroid_content_Intent_ = JNIEnv.GetMethodID (class_ref, "trackClickthrough", "(Landroid/content/Intent;)V");
			// One slot for the Intent.
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			JNIEnv.CallVoidMethod (Handle, id_trackClickthrough_Landroid_content_Intent_, __args);
		}

		/// <summary>
		/// Delegate cache for the Campaign overload of trackClickthrough.
		/// </summary>
		static global::System.Delegate? cb_trackClickthrough_Lcom_jalbevia_android_Campaign_;
#pragma warning disable 0169, 0414
		static global::System.Delegate GetTrackClickthrough_Lcom_jalbevia_android_Campaign_Handler() => cb_trackClickthrough_Lcom_jalbevia_android_Campaign_ ??= JNINativeWrapper.CreateDelegate (new global::System.Action<global::System.IntPtr, global::System.IntPtr, global::System.IntPtr>(n_TrackClickthrough_Lcom_jalbevia_android_Campaign_));
#pragma warning restore 0169, 0414

		/// <summary>
		/// Java-to-managed path for trackClickthrough(Campaign).
		/// </summary>
		static void n_TrackClickthrough_Lcom_jalbevia_android_Campaign_(nint jnienv, nint native__this, nint native_p0)
		{
			global::Com.Jalbevia.Android.IScreen __this = global::Java.Lang.Object.GetObject<global::Com.Jalbevia.Android.IScreen> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// The handle is wrapped as ICampaign, which is a different managed overload from the
			// Intent and Map ones.
			global::Com.Jalbevia.Android.ICampaign? p0 = global::Java.Lang.Object.GetObject<global::Com.Jalbevia.Android.ICampaign> (native_p0, JniHandleOwnership.DoNotTransfer);
			((global::Com.Jalbevia.Android.IContext) __this).TrackClickthrough (p0);
		}

		/// <summary>
		/// Per-instance ID cache for the Campaign overload.
		/// </summary>
		nint id_trackClickthrough_Lcom_jalbevia_android_Campaign_;
		/// <summary>
		/// This trackClickthrough overload takes a Campaign object and is chosen by the
		/// "(Lcom/jalbevia/android/Campaign;)V" descriptor.
		/// </summary>
		public unsafe void TrackClickthrough (global::Com.Jalbevia.Android.ICampaign? p0)
		{
			// First-use lookup for the Campaign overload.
			if (id_trackClickthrough_Lcom_jalbevia_android_Campaign_ == IntPtr.Zero)
				id_trackClickthrough_Lcom_jalbevia_android_Campaign_ = JNIEnv.GetMethodID (class_ref, "trackClickthrough", "(Lcom/jalbevia/android/Campaign;)V");
			// One slot for the Campaign.
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			JNIEnv.CallVoidMethod (Handle, id_trackClickthrough_Lcom_jalbevia_android_Campaign_, __args);
		}

		/// <summary>
		/// Delegate cache for the java.util.Map overload of trackClickthrough.
		/// </summary>
		static global::System.Delegate? cb_trackClickthrough_Ljava_util_Map_;
#pragma warning disable 0169, 0414
		static global::System.Delegate GetTrackClickthrough_Ljava_util_Map_Handler() => cb_trackClickthrough_Ljava_util_Map_ ??= JNINativeWrapper.CreateDelegate (new global::System.Action<global::System.IntPtr, global::System.IntPtr, global::System.IntPtr>(n_TrackClickthrough_Ljava_util_Map_));
#pragma warning restore 0169, 0414

		/// <summary>
		/// Java-to-managed path for trackClickthrough(Map).
		/// </summary>
		static void n_TrackClickthrough_Ljava_util_Map_(nint jnienv, nint native__this, nint native_p0)
		{
			global::Com.Jalbevia.Android.IScreen __this = global::Java.Lang.Object.GetObject<global::Com.Jalbevia.Android.IScreen> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// FromJniHandle presents the incoming java.util.Map as an IDictionary<string, string>
			// without taking the caller's reference.
			global::System.Collections.Generic.IDictionary<string, string>? p0 = global::Android.Runtime.JavaDictionary<string, string>.FromJniHandle(native_p0, JniHandleOwnership.DoNotTransfer);
			((global::Com.Jalbevia.Android.IContext) __this).TrackClickthrough (p0);
		}

		/// <summary>
		/// Per-instance ID cache for the Map overload.
		/// </summary>
		nint id_trackClickthrough_Ljava_util_Map_;
		public unsafe void TrackClickthrough (global::System.Collections.Generic.IDictionary<string, string>? p0)
		{
			// "(Ljava/util/Map;)V" selects the Map overload.
			if (id_trackClickthrough_Ljava_util_Map_ == IntPtr.Zero)
				id_trackClickthrough_Ljava_util_Map_ = JNIEnv.GetMethodID (class_ref, "trackClickthrough", "(Ljava/util/Map;)V");
			// ToLocalJniHandle turns the managed dictionary into a java.util.Map local reference
			// that this method must free.
			IntPtr native_p0 = global::Android.Runtime.JavaDictionary<string, string>.ToLocalJniHandle (p0);
			JValue* __args = stackalloc JValue [1];
			// The map reference goes straight into the slot.
			__args [0] = new JValue (native_p0);
			JNIEnv.CallVoidMethod (Handle, id_trackClickthrough_Ljava_util_Map_, __args);
			// Frees the map reference only after Java has used it.
			JNIEnv.DeleteLocalRef (native_p0);
		}

		/// <summary>
		/// Delegate cache for trackDismissal.
		/// </summary>
		static global::System.Delegate? cb_trackDismissal_Lcom_jalbevia_android_Campaign_;
#pragma warning disable 0169, 0414
		static global::System.Delegate GetTrackDismissal_Lcom_jalbevia_android_Campaign_Handler() => cb_trackDismissal_Lcom_jalbevia_android_Campaign_ ??= JNINativeWrapper.CreateDelegate (new global::System.Action<global::System.IntPtr, global::System.IntPtr, global::System.IntPtr>(n_TrackDismissal_Lcom_jalbevia_android_Campaign_));
#pragma warning restore 0169, 0414

		/// <summary>
		/// Java-to-managed path for trackDismissal(Campaign).
		/// </summary>
		static void n_TrackDismissal_Lcom_jalbevia_android_Campaign_(nint jnienv, nint native__this, nint native_p0)
		{
			global::Com.Jalbevia.Android.IScreen __this = global::Java.Lang.Object.GetObject<global::Com.Jalbevia.Android.IScreen> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Com.Jalbevia.Android.ICampaign? p0 = global::Java.Lang.Object.GetObject<global::Com.Jalbevia.Android.ICampaign> (native_p0, JniHandleOwnership.DoNotTransfer);
			((global::Com.Jalbevia.Android.IContext) __this).TrackDismissal (p0);
		}

		/// <summary>
		/// Per-instance ID cache for trackDismissal.
		/// </summary>
		nint id_trackDismissal_Lcom_jalbevia_android_Campaign_;
		public unsafe void TrackDismissal (global::Com.Jalbevia.Android.ICampaign? p0)
		{
			// Resolved on first use with "(Lcom/jalbevia/android/Campaign;)V".
			if (id_trackDismissal_Lcom_jalbevia_android_Campaign_ == IntPtr.Zero)
				id_trackDismissal_Lcom_jalbevia_android_Campaign_ = JNIEnv.GetMethodID (class_ref, "trackDismissal", "(Lcom/jalbevia/android/Campaign;)V");
			// One slot for the Campaign.
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			JNIEnv.CallVoidMethod (Handle, id_trackDismissal_Lcom_jalbevia_android_Campaign_, __args);
		}

		/// <summary>
		/// Delegate cache for trackImpression.
		/// </summary>
		static global::System.Delegate? cb_trackImpression_Lcom_jalbevia_android_Campaign_;
#pragma warning disable 0169, 0414
		static global::System.Delegate GetTrackImpression_Lcom_jalbevia_android_Campaign_Handler() => cb_trackImpression_Lcom_jalbevia_android_Campaign_ ??= JNINativeWrapper.CreateDelegate (new global::System.Action<global::System.IntPtr, global::System.IntPtr, global::System.IntPtr>(n_TrackImpression_Lcom_jalbevia_android_Campaign_));
#pragma warning restore 0169, 0414

		/// <summary>
		/// Java-to-managed path for trackImpression(Campaign).
		/// </summary>
		static void n_TrackImpression_Lcom_jalbevia_android_Campaign_(nint jnienv, nint native__this, nint native_p0)
		{
			global::Com.Jalbevia.Android.IScreen __this = global::Java.Lang.Object.GetObject<global::Com.Jalbevia.Android.IScreen> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Com.Jalbevia.Android.ICampaign? p0 = global::Java.Lang.Object.GetObject<global::Com.Jalbevia.Android.ICampaign> (native_p0, JniHandleOwnership.DoNotTransfer);
			((global::Com.Jalbevia.Android.IContext) __this).TrackImpression (p0);
		}

		/// <summary>
		/// Per-instance ID cache for trackImpression.
		/// </summary>
		nint id_trackImpression_Lcom_jalbevia_android_Campaign_;
		public unsafe void TrackImpression (global::Com.Jalbevia.Android.ICampaign? p0)
		{
			// Same descriptor as trackDismissal but under the name "trackImpression".
			if (id_trackImpression_Lcom_jalbevia_android_Campaign_ == IntPtr.Zero)
				id_trackImpression_Lcom_jalbevia_android_Campaign_ = JNIEnv.GetMethodID (class_ref, "trackImpression", "(Lcom/jalbevia/android/Campaign;)V");
			// One slot for the Campaign.
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			JNIEnv.CallVoidMethod (Handle, id_trackImpression_Lcom_jalbevia_android_Campaign_, __args);
		}

		/// <summary>
		/// Delegate cache for viewCategory(Category).
		/// </summary>
		static global::System.Delegate? cb_viewCategory_Lcom_jalbevia_android_promote_Category_;
#pragma warning disable 0169, 0414
		static global::System.Delegate GetViewCategory_Lcom_jalbevia_android_promote_Category_Handler() => cb_viewCategory_Lcom_jalbevia_android_promote_Category_ ??= JNINativeWrapper.CreateDelegate (new global::System.Action<global::System.IntPtr, global::System.IntPtr, global::System.IntPtr>(n_ViewCategory_Lcom_jalbevia_android_promote_Category_));
#pragma warning restore 0169, 0414

		/// <summary>
		/// Java-to-managed path for the one-argument viewCategory.
		/// </summary>
		static void n_ViewCategory_Lcom_jalbevia_android_promote_Category_(nint jnienv, nint native__this, nint native_p0)
		{
			global::Com.Jalbevia.Android.IScreen __this = global::Java.Lang.Object.GetObject<global::Com.Jalbevia.Android.IScreen> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Com.Jalbevia.Android.Promote.Category? p0 = global::Java.Lang.Object.GetObject<global::Com.Jalbevia.Android.Promote.Category> (native_p0, JniHandleOwnership.DoNotTransfer);
			((global::Com.Jalbevia.Android.IContext) __this).ViewCategory (p0);
		}

		/// <summary>
		/// Per-instance ID cache for viewCategory(Category).
		/// </summary>
		nint id_viewCategory_Lcom_jalbevia_android_promote_Category_;
		public unsafe void ViewCategory (global::Com.Jalbevia.Android.Promote.Category? p0)
		{
			// The one-argument descriptor keeps this apart from the Category-plus-String overload.
			if (id_viewCategory_Lcom_jalbevia_android_promote_Category_ == IntPtr.Zero)
				id_viewCategory_Lcom_jalbevia_android_promote_Category_ = JNIEnv.GetMethodID (class_ref, "viewCategory", "(Lcom/jalbevia/android/promote/Category;)V");
			// One slot for the Category.
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			JNIEnv.CallVoidMethod (Handle, id_viewCategory_Lcom_jalbevia_android_promote_Category_, __args);
		}

		/// <summary>
		/// Delegate cache for viewCategory(Category, String).
		/// </summary>
		static global::System.Delegate? cb_viewCategory_Lcom_jalbevia_android_promote_Category_Ljava_lang_String_;
#pragma warning disable 0169, 0414
		static global::System.Delegate GetViewCategory_Lcom_jalbevia_android_promote_Category_Ljava_lang_String_Handler() => cb_viewCategory_Lcom_jalbevia_android_promote_Category_Ljava_lang_String_ ??= JNINativeWrapper.CreateDelegate (new global::System.Action<global::System.IntPtr, global::System.IntPtr, global::System.IntPtr, global::System.IntPtr>(n_ViewCategory_Lcom_jalbevia_android_promote_Category_Ljava_lang_String_));
#pragma warning restore 0169, 0414

		/// <summary>
		/// Java-to-managed path for the two-argument viewCategory.
		/// </summary>
		static void n_ViewCategory_Lcom_jalbevia_android_promote_Category_Ljava_lang_String_(nint jnienv, nint native__this, nint native_p0, nint native_p1)
		{
			global::Com.Jalbevia.Android.IScreen __this = global::Java.Lang.Object.GetObject<global::Com.Jalbevia.Android.IScreen> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Com.Jalbevia.Android.Promote.Category? p0 = global::Java.Lang.Object.GetObject<global::Com.Jalbevia.Android.Promote.Category> (native_p0, JniHandleOwnership.DoNotTransfer);
			// The second argument arrives as a Java string and is read into a .NET string.
			string? p1 = global::Android.Runtime.JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer)!;
			((global::Com.Jalbevia.Android.IContext) __this).ViewCategory (p0, p1);
		}

		/// <summary>
		/// Per-instance ID cache for viewCategory(Category, String).
		/// </summary>
		nint id_viewCategory_Lcom_jalbevia_android_promote_Category_Ljava_lang_String_;
		public unsafe void ViewCategory (global::Com.Jalbevia.Android.Promote.Category? p0, string? p1)
		{
			// First-use lookup with the Category-then-String descriptor.
			if (id_viewCategory_Lcom_jalbevia_android_promote_Category_Ljava_lang_String_ == IntPtr.Zero)
				id_viewCategory_Lcom_jalbevia_android_promote_Category_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "viewCategory", "(Lcom/jalbevia/android/promote/Category;Ljava/lang/String;)V");
			// Only the string needs a new local reference; the Category goes in as its existing
			// peer.
			IntPtr native_p1 = JNIEnv.NewString (p1);
			// Slot 0 is the Category and slot 1 the string.
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (p0);
			__args [1] = new JValue (native_p1);
			// The string reference is still alive here and is released right after the call.
			JNIEnv.CallVoidMethod (Handle, id_viewCategory_Lcom_jalbevia_android_promote_Category_Ljava_lang_String_, __args);
			// Frees the string created for this call.
			JNIEnv.DeleteLocalRef (native_p1);
		}

		/// <summary>
		/// Delegate cache for viewItem(Item).
		/// </summary>
		static global::System.Delegate? cb_viewItem_Lcom_jalbevia_android_promote_Item_;
#pragma warning disable 0169, 0414
		static global::System.Delegate GetViewItem_Lcom_jalbevia_android_promote_Item_Handler() => cb_viewItem_Lcom_jalbevia_android_promote_Item_ ??= JNINativeWrapper.CreateDelegate (new global::System.Action<global::System.IntPtr, global::System.IntPtr, global::System.IntPtr>(n_ViewItem_Lcom_jalbevia_android_promote_Item_));
#pragma warning restore 0169, 0414

		/// <summary>
		/// Java-to-managed path for the one-argument viewItem.
		/// </summary>
		static void n_ViewItem_Lcom_jalbevia_android_promote_Item_(nint jnienv, nint native__this, nint native_p0)
		{
			global::Com.Jalbevia.Android.IScreen __this = global::Java.Lang.Object.GetObject<global::Com.Jalbevia.Android.IScreen> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Com.Jalbevia.Android.Promote.Item? p0 = global::Java.Lang.Object.GetObject<global::Com.Jalbevia.Android.Promote.Item> (native_p0, JniHandleOwnership.DoNotTransfer);
			((global::Com.Jalbevia.Android.IContext) __this).ViewItem (p0);
		}

		/// <summary>
		/// Per-instance ID cache for viewItem(Item).
		/// </summary>
		nint id_viewItem_Lcom_jalbevia_android_promote_Item_;
		public unsafe void ViewItem (global::Com.Jalbevia.Android.Promote.Item? p0)
		{
			// Resolved on first use with "(Lcom/jalbevia/android/promote/Item;)V".
			if (id_viewItem_Lcom_jalbevia_android_promote_Item_ == IntPtr.Zero)
				id_viewItem_Lcom_jalbevia_android_promote_Item_ = JNIEnv.GetMethodID (class_ref, "viewItem", "(Lcom/jalbevia/android/promote/Item;)V");
			// One slot for the Item.
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			JNIEnv.CallVoidMethod (Handle, id_viewItem_Lcom_jalbevia_android_promote_Item_, __args);
		}

		/// <summary>
		/// Delegate cache for viewItem(Item, String).
		/// </summary>
		static global::System.Delegate? cb_viewItem_Lcom_jalbevia_android_promote_Item_Ljava_lang_String_;
#pragma warning disable 0169, 0414
		static global::System.Delegate GetViewItem_Lcom_jalbevia_android_promote_Item_Ljava_lang_String_Handler() => cb_viewItem_Lcom_jalbevia_android_promote_Item_Ljava_lang_String_ ??= JNINativeWrapper.CreateDelegate (new global::System.Action<global::System.IntPtr, global::System.IntPtr, global::System.IntPtr, global::System.IntPtr>(n_ViewItem_Lcom_jalbevia_android_promote_Item_Ljava_lang_String_));
#pragma warning restore 0169, 0414

		/// <summary>
		/// Java-to-managed path for the two-argument viewItem.
		/// </summary>
		static void n_ViewItem_Lcom_jalbevia_android_promote_Item_Ljava_lang_String_(nint jnienv, nint native__this, nint native_p0, nint native_p1)
		{
			global::Com.Jalbevia.Android.IScreen __this = global::Java.Lang.Object.GetObject<global::Com.Jalbevia.Android.IScreen> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Com.Jalbevia.Android.Promote.Item? p0 = global::Java.Lang.Object.GetObject<global::Com.Jalbevia.Android.Promote.Item> (native_p0, JniHandleOwnership.DoNotTransfer);
			string? p1 = global::Android.Runtime.JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer)!;
			((global::Com.Jalbevia.Android.IContext) __this).ViewItem (p0, p1);
		}

		/// <summary>
		/// Per-instance ID cache for viewItem(Item, String).
		/// </summary>
		nint id_viewItem_Lcom_jalbevia_android_promote_Item_Ljava_lang_String_;
		public unsafe void ViewItem (global::Com.Jalbevia.Android.Promote.Item? p0, string? p1)
		{
			// Item-then-String descriptor picks this overload.
			if (id_viewItem_Lcom_jalbevia_android_promote_Item_Ljava_lang_String_ == IntPtr.Zero)
				id_viewItem_Lcom_jalbevia_android_promote_Item_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "viewItem", "(Lcom/jalbevia/android/promote/Item;Ljava/lang/String;)V");
			// New local string reference owned by this method.
			IntPtr native_p1 = JNIEnv.NewString (p1);
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (p0);
			__args [1] = new JValue (native_p1);
			// Call made while the string reference is still valid.
			JNIEnv.CallVoidMethod (Handle, id_viewItem_Lcom_jalbevia_android_promote_Item_Ljava_lang_String_, __args);
			// Frees the string after the call.
			JNIEnv.DeleteLocalRef (native_p1);
		}

		/// <summary>
		/// Delegate cache for viewItemDetail(Item).
		/// </summary>
		static global::System.Delegate? cb_viewItemDetail_Lcom_jalbevia_android_promote_Item_;
#pragma warning disable 0169, 0414
		static global::System.Delegate GetViewItemDetail_Lcom_jalbevia_android_promote_Item_Handler() => cb_viewItemDetail_Lcom_jalbevia_android_promote_Item_ ??= JNINativeWrapper.CreateDelegate (new global::System.Action<global::System.IntPtr, global::System.IntPtr, global::System.IntPtr>(n_ViewItemDetail_Lcom_jalbevia_android_promote_Item_));
#pragma warning restore 0169, 0414

		/// <summary>
		/// Java-to-managed path for the one-argument viewItemDetail.
		/// </summary>
		static void n_ViewItemDetail_Lcom_jalbevia_android_promote_Item_(nint jnienv, nint native__this, nint native_p0)
		{
			global::Com.Jalbevia.Android.IScreen __this = global::Java.Lang.Object.GetObject<global::Com.Jalbevia.Android.IScreen> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Com.Jalbevia.Android.Promote.Item? p0 = global::Java.Lang.Object.GetObject<global::Com.Jalbevia.Android.Promote.Item> (native_p0, JniHandleOwnership.DoNotTransfer);
			((global::Com.Jalbevia.Android.IContext) __this).ViewItemDetail (p0);
		}

		/// <summary>
		/// Per-instance ID cache for viewItemDetail(Item).
		/// </summary>
		nint id_viewItemDetail_Lcom_jalbevia_android_promote_Item_;
		public unsafe void ViewItemDetail (global::Com.Jalbevia.Android.Promote.Item? p0)
		{
			// Resolved on first use under "viewItemDetail".
			if (id_viewItemDetail_Lcom_jalbevia_android_promote_Item_ == IntPtr.Zero)
				id_viewItemDetail_Lcom_jalbevia_android_promote_Item_ = JNIEnv.GetMethodID (class_ref, "viewItemDetail", "(Lcom/jalbevia/android/promote/Item;)V");
			// One slot for the Item.
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			JNIEnv.CallVoidMethod (Handle, id_viewItemDetail_Lcom_jalbevia_android_promote_Item_, __args);
		}

		/// <summary>
		/// Delegate cache for viewItemDetail(Item, String).
		/// </summary>
		static global::System.Delegate? cb_viewItemDetail_Lcom_jalbevia_android_promote_Item_Ljava_lang_String_;
#pragma warning disable 0169, 0414
		static global::System.Delegate GetViewItemDetail_Lcom_jalbevia_android_promote_Item_Ljava_lang_String_Handler() => cb_viewItemDetail_Lcom_jalbevia_android_promote_Item_Ljava_lang_String_ ??= JNINativeWrapper.CreateDelegate (new global::System.Action<global::System.IntPtr, global::System.IntPtr, global::System.IntPtr, global::System.IntPtr>(n_ViewItemDetail_Lcom_jalbevia_android_promote_Item_Ljava_lang_String_));
#pragma warning restore 0169, 0414

		/// <summary>
		/// Java-to-managed path for the two-argument viewItemDetail.
		/// </summary>
		static void n_ViewItemDetail_Lcom_jalbevia_android_promote_Item_Ljava_lang_String_(nint jnienv, nint native__this, nint native_p0, nint native_p1)
		{
			global::Com.Jalbevia.Android.IScreen __this = global::Java.Lang.Object.GetObject<global::Com.Jalbevia.Android.IScreen> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Com.Jalbevia.Android.Promote.Item? p0 = global::Java.Lang.Object.GetObject<global::Com.Jalbevia.Android.Promote.Item> (native_p0, JniHandleOwnership.DoNotTransfer);
			string? p1 = global::Android.Runtime.JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer)!;
			((global::Com.Jalbevia.Android.IContext) __this).ViewItemDetail (p0, p1);
		}

		/// <summary>
		/// Per-instance ID cache for viewItemDetail(Item, String).
		/// </summary>
		nint id_viewItemDetail_Lcom_jalbevia_android_promote_Item_Ljava_lang_String_;
		public unsafe void ViewItemDetail (global::Com.Jalbevia.Android.Promote.Item? p0, string? p1)
		{
			// Item-then-String descriptor.
			if (id_viewItemDetail_Lcom_jalbevia_android_promote_Item_Ljava_lang_String_ == IntPtr.Zero)
				id_viewItemDetail_Lcom_jalbevia_android_promote_Item_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "viewItemDetail", "(Lcom/jalbevia/android/promote/Item;Ljava/lang/String;)V");
			// New local string reference owned by this method.
			IntPtr native_p1 = JNIEnv.NewString (p1);
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (p0);
			__args [1] = new JValue (native_p1);
			// Call made before the string is freed.
			JNIEnv.CallVoidMethod (Handle, id_viewItemDetail_Lcom_jalbevia_android_promote_Item_Ljava_lang_String_, __args);
			// Frees the string after the call.
			JNIEnv.DeleteLocalRef (native_p1);
		}

		/// <summary>
		/// Delegate cache for viewTag(Tag).
		/// </summary>
		static global::System.Delegate? cb_viewTag_Lcom_jalbevia_android_promote_Tag_;
#pragma warning disable 0169, 0414
		static global::System.Delegate GetViewTag_Lcom_jalbevia_android_promote_Tag_Handler() => cb_viewTag_Lcom_jalbevia_android_promote_Tag_ ??= JNINativeWrapper.CreateDelegate (new global::System.Action<global::System.IntPtr, global::System.IntPtr, global::System.IntPtr>(n_ViewTag_Lcom_jalbevia_android_promote_Tag_));
#pragma warning restore 0169, 0414

		/// <summary>
		/// Java-to-managed path for the one-argument viewTag.
		/// </summary>
		static void n_ViewTag_Lcom_jalbevia_android_promote_Tag_(nint jnienv, nint native__this, nint native_p0)
		{
			global::Com.Jalbevia.Android.IScreen __this = global::Java.Lang.Object.GetObject<global::Com.Jalbevia.Android.IScreen> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Com.Jalbevia.Android.Promote.Tag? p0 = global::Java.Lang.Object.GetObject<global::Com.Jalbevia.Android.Promote.Tag> (native_p0, JniHandleOwnership.DoNotTransfer);
			((global::Com.Jalbevia.Android.IContext) __this).ViewTag (p0);
		}

		/// <summary>
		/// Per-instance ID cache for viewTag(Tag).
		/// </summary>
		nint id_viewTag_Lcom_jalbevia_android_promote_Tag_;
		public unsafe void ViewTag (global::Com.Jalbevia.Android.Promote.Tag? p0)
		{
			// Resolved on first use with "(Lcom/jalbevia/android/promote/Tag;)V".
			if (id_viewTag_Lcom_jalbevia_android_promote_Tag_ == IntPtr.Zero)
				id_viewTag_Lcom_jalbevia_android_promote_Tag_ = JNIEnv.GetMethodID (class_ref, "viewTag", "(Lcom/jalbevia/android/promote/Tag;)V");
			// One slot for the Tag.
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			JNIEnv.CallVoidMethod (Handle, id_viewTag_Lcom_jalbevia_android_promote_Tag_, __args);
		}

		/// <summary>
		/// Delegate cache for viewTag(Tag, String).
		/// </summary>
		static global::System.Delegate? cb_viewTag_Lcom_jalbevia_android_promote_Tag_Ljava_lang_String_;
#pragma warning disable 0169, 0414
		static global::System.Delegate GetViewTag_Lcom_jalbevia_android_promote_Tag_Ljava_lang_String_Handler() => cb_viewTag_Lcom_jalbevia_android_promote_Tag_Ljava_lang_String_ ??= JNINativeWrapper.CreateDelegate (new global::System.Action<global::System.IntPtr, global::System.IntPtr, global::System.IntPtr, global::System.IntPtr>(n_ViewTag_Lcom_jalbevia_android_promote_Tag_Ljava_lang_String_));
#pragma warning restore 0169, 0414

		/// <summary>
		/// Java-to-managed path for the two-argument viewTag.
		/// </summary>
		static void n_ViewTag_Lcom_jalbevia_android_promote_Tag_Ljava_lang_String_(nint jnienv, nint native__this, nint native_p0, nint native_p1)
		{
			global::Com.Jalbevia.Android.IScreen __this = global::Java.Lang.Object.GetObject<global::Com.Jalbevia.Android.IScreen> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Com.Jalbevia.Android.Promote.Tag? p0 = global::Java.Lang.Object.GetObject<global::Com.Jalbevia.Android.Promote.Tag> (native_p0, JniHandleOwnership.DoNotTransfer);
			string? p1 = global::Android.Runtime.JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer)!;
			((global::Com.Jalbevia.Android.IContext) __this).ViewTag (p0, p1);
		}

		/// <summary>
		/// Per-instance ID cache for viewTag(Tag, String).
		/// </summary>
		nint id_viewTag_Lcom_jalbevia_android_promote_Tag_Ljava_lang_String_;
		public unsafe void ViewTag (global::Com.Jalbevia.Android.Promote.Tag? p0, string? p1)
		{
			// Tag-then-String descriptor picks this overload.
			if (id_viewTag_Lcom_jalbevia_android_promote_Tag_Ljava_lang_String_ == IntPtr.Zero)
				id_viewTag_Lcom_jalbevia_android_promote_Tag_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "viewTag", "(Lcom/jalbevia/android/promote/Tag;Ljava/lang/String;)V");
			// New local string reference owned by this method.
			IntPtr native_p1 = JNIEnv.NewString (p1);
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (p0);
			__args [1] = new JValue (native_p1);
			// Last call in the class; it follows the same create, call, delete order.
			JNIEnv.CallVoidMethod (Handle, id_viewTag_Lcom_jalbevia_android_promote_Tag_Ljava_lang_String_, __args);
			// Frees the string after the call.
			JNIEnv.DeleteLocalRef (native_p1);
		}
	}
}
