/*
 * Lets managed code call a Java object that implements the bound Java interface, and lets Java
 * calls into that interface reach a managed implementation. Outgoing calls all follow one pattern.
 * A public member resolves a JNI method ID once per instance against class_ref, packs the
 * arguments into a stack JValue buffer and invokes the Java method on Handle. Incoming calls go
 * through a static handler that builds and caches a delegate around an n_ method. That method
 * turns raw JNI handles into managed peers with DoNotTransfer and calls the matching IContext
 * member. The constructor must run Validate and take class_ref before any method lookup, and
 * Dispose releases class_ref.
 */
using System;
using Android.Runtime;
using Com.Jalbevia.Android;
using Com.Jalbevia.Android.Promote;
using Java.Lang;
using Android.Content;
using System.Collections.Generic;

namespace Com.Jalbevia.Android
{
#pragma warning disable
    // Metadata.xml XPath interface reference: path="/api/package[@name='com.jalbevia.android']/interface[@name='Context']"
    [global::Android.Runtime.Register("com/jalbevia/android/Context", DoNotGenerateAcw=true)]
    internal class IContextInvoker : global::Java.Lang.Object, global::Com.Jalbevia.Android.IContext {
        /// <summary>
        /// Global reference to the runtime class of the wrapped object, set once in the
        /// constructor. Every id_ field is resolved against it, so method lookups depend on it
        /// staying valid until Dispose releases it.
        /// </summary>
        IntPtr class_ref;

        /// <summary>
        /// Handle of the interface class itself, taken from the shared _members metadata rather
        /// than from any instance. Validate uses it for the instance check. Unlike class_ref it is
        /// static and is never deleted here.
        /// </summary>
        static IntPtr java_class_ref {
            get {
                return _members.JniPeerType.PeerReference.Handle;
            }
        }

        /// <summary>
        /// Exposes the static _members, so the runtime resolves this peer's Java type through the
        /// same metadata that java_class_ref and ThresholdType read.
        /// </summary>
        public override global::Java.Interop.JniPeerMembers JniPeerMembers {
            get { return _members; }
        }

        /// <summary>
        /// Returns the wrapped object's own class reference rather than the interface class, so the
        /// base class sees the concrete Java class of this instance.
        /// </summary>
        protected override IntPtr ThresholdClass {
            get { return class_ref; }
        }

        /// <summary>
        /// Reports the managed peer type registered in _members, which is IContextInvoker itself,
        /// as passed to the XAPeerMembers constructor.
        /// </summary>
        protected override global::System.Type ThresholdType {
            get { return _members.ManagedPeerType; }
        }

        /// <summary>
        /// Converts a raw JNI handle to an IContext through the runtime's peer lookup. transfer
        /// says whether ownership of the handle passes to the runtime along with the returned
        /// object.
        /// </summary>
        public static IContext GetObject (IntPtr handle, JniHandleOwnership transfer)
        {
            return global::Java.Lang.Object.GetObject<IContext> (handle, transfer);
        }

        /// <summary>
        /// This rejects handles whose Java object is not an instance of the interface. The
        /// exception message names the object's actual Java class next to
        /// com.jalbevia.android.Context. JNI treats a null reference as an instance of every class,
        /// so a zero handle passes this check.
        /// </summary>
        static IntPtr Validate (IntPtr handle)
        {
            // IsInstanceOf follows inheritance, so a Java class that gets the interface through a
            // superclass or a subinterface also passes.
            if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
                throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
                        JNIEnv.GetClassNameFromInstance (handle), "com.jalbevia.android.Context"));
            return handle;
        }

        /// <summary>
        /// Releases the global class reference this instance created, then hands control to the
        /// base implementation. disposing is only passed through, so the class reference is deleted
        /// whatever its value.
        /// </summary>
        protected override void Dispose (bool disposing)
        {
            // The zero check lets Dispose run more than once. After the first pass class_ref is
            // zero and no second DeleteGlobalRef is issued.
            if (class_ref != IntPtr.Zero)
                JNIEnv.DeleteGlobalRef (class_ref);
            class_ref = IntPtr.Zero;
            // Base disposal runs last, after this class has let go of the reference it owns.
            base.Dispose (disposing);
        }

        /// <summary>
        /// Validate runs inside the base-constructor argument, so a handle whose Java object does
        /// not implement com.jalbevia.android.Context throws InvalidCastException before any peer
        /// is set up or any class reference is taken.
        /// </summary>
        public IContextInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
        {
            // GetObjectClass returns a local reference to the concrete class of the wrapped
            // object, and a local reference is only usable within a limited native scope.
            IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
            // Promoting it to a global reference keeps it usable across later calls and threads.
            // Every lazy GetMethodID below runs long after the constructor has returned.
            class_ref = JNIEnv.NewGlobalRef (local_ref);
            // The local copy is no longer needed once the global exists. Deleting it keeps local
            // references from piling up when many invokers are created.
            JNIEnv.DeleteLocalRef (local_ref);
        }

        /// <summary>
        /// Cached delegate for Java's isActive callback. It is shared by all instances because it
        /// wraps a static method, and it stays null until the handler is first requested.
        /// </summary>
        static Delegate cb_isActive;
#pragma warning disable 0169
        /// <summary>
        /// Creates the delegate on first request and returns the same one afterward. Holding it in
        /// a static field keeps it reachable, so the garbage collector cannot reclaim a delegate
        /// that native code may still call.
        /// </summary>
        static Delegate GetIsActiveHandler ()
        {
            if (cb_isActive == null)
                cb_isActive = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_IsActive);
            return cb_isActive;
        }

        /// <summary>
        /// Entry point for a call arriving from Java. native__this is the Java object, turned into
        /// its managed IContext peer, and the managed IsActive value becomes the Java boolean
        /// result.
        /// </summary>
        static bool n_IsActive (IntPtr jnienv, IntPtr native__this)
        {
            // DoNotTransfer leaves the JNI reference owned by the caller, so the managed peer does
            // not delete a reference the JVM manages for this call.
            global::Com.Jalbevia.Android.IContext __this = global::Java.Lang.Object.GetObject<global::Com.Jalbevia.Android.IContext> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return __this.IsActive;
        }
#pragma warning restore 0169

        /// <summary>
        /// Method ID for isActive, zero until IsActive is first read on this instance. Each invoker
        /// resolves its own ID because class_ref can differ between instances.
        /// </summary>
        IntPtr id_isActive;
        /// <summary>
        /// Reads the Java isActive value on every get. Only the method ID is cached, so each read
        /// crosses into Java.
        /// </summary>
        public bool IsActive {
            get {
                if (id_isActive == IntPtr.Zero)
                    id_isActive = JNIEnv.GetMethodID (class_ref, "isActive", "()Z");
                // The signature "()Z" means no arguments and a boolean result. The call therefore
                // needs no argument buffer and uses CallBooleanMethod rather than CallVoidMethod.
                return JNIEnv.CallBooleanMethod (Handle, id_isActive);
            }
        }

        /// <summary>
        /// Delegate cache for the addToCart callback. Like every cb_ field below, it is static,
        /// filled lazily and then reused.
        /// </summary>
        static Delegate cb_addToCart_Lcom_jalbevia_android_promote_LineItem_;
#pragma warning disable 0169
        /// <summary>
        /// Same lazy build as the isActive handler, but the delegate is an Action over three IntPtr
        /// values: the JNI environment, the Java object and the single LineItem reference.
        /// </summary>
        static Delegate GetAddToCart_Lcom_jalbevia_android_promote_LineItem_Handler ()
        {
            if (cb_addToCart_Lcom_jalbevia_android_promote_LineItem_ == null)
                cb_addToCart_Lcom_jalbevia_android_promote_LineItem_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_AddToCart_Lcom_jalbevia_android_promote_LineItem_);
            return cb_addToCart_Lcom_jalbevia_android_promote_LineItem_;
        }

        /// <summary>
        /// Receives the LineItem as a raw handle and hands the converted peer to IContext.AddToCart
        /// on the peer of native__this.
        /// </summary>
        static void n_AddToCart_Lcom_jalbevia_android_promote_LineItem_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            global::Com.Jalbevia.Android.IContext __this = global::Java.Lang.Object.GetObject<global::Com.Jalbevia.Android.IContext> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // The argument uses the GetObject overload without jnienv, while __this above passes
            // jnienv. Both leave ownership with the caller through DoNotTransfer.
            global::Com.Jalbevia.Android.Promote.LineItem p0 = global::Java.Lang.Object.GetObject<global::Com.Jalbevia.Android.Promote.LineItem> (native_p0, JniHandleOwnership.DoNotTransfer);
            __this.AddToCart (p0);
        }
#pragma warning restore 0169

        /// <summary>
        /// Cached ID of addToCart as resolved on this object's class. The name and signature
        /// strings must match the Java declaration exactly, or the lookup fails.
        /// </summary>
        IntPtr id_addToCart_Lcom_jalbevia_android_promote_LineItem_;
        /// <summary>
        /// This forwards to addToCart with one LineItem and no return value, matching the signature
        /// "(Lcom/jalbevia/android/promote/LineItem;)V".
        /// </summary>
        public unsafe void AddToCart (global::Com.Jalbevia.Android.Promote.LineItem p0)
        {
            // The lookup runs only on the first call per instance. Later calls reuse the ID while
            // class_ref keeps the class loaded.
            if (id_addToCart_Lcom_jalbevia_android_promote_LineItem_ == IntPtr.Zero)
                id_addToCart_Lcom_jalbevia_android_promote_LineItem_ = JNIEnv.GetMethodID (class_ref, "addToCart", "(Lcom/jalbevia/android/promote/LineItem;)V");
            // One JValue per Java parameter. The buffer lives on the stack and goes away when the
            // method returns, so nothing needs freeing.
            JValue* __args = stackalloc JValue [1];
            // A null LineItem becomes a zero handle, which Java receives as null. Any other value
            // passes its existing handle, so no new reference is created or deleted here.
            __args [0] = new JValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
            // Invokes the method on the wrapped object with the packed argument. There is no
            // result to convert.
            JNIEnv.CallVoidMethod (Handle, id_addToCart_Lcom_jalbevia_android_promote_LineItem_, __args);
        }

        /// <summary>
        /// Delegate cache for the comment callback, which takes a single Item.
        /// </summary>
        static Delegate cb_comment_Lcom_jalbevia_android_promote_Item_;
#pragma warning disable 0169
        static Delegate GetComment_Lcom_jalbevia_android_promote_Item_Handler ()
        {
            if (cb_comment_Lcom_jalbevia_android_promote_Item_ == null)
                cb_comment_Lcom_jalbevia_android_promote_Item_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_Comment_Lcom_jalbevia_android_promote_Item_);
            return cb_comment_Lcom_jalbevia_android_promote_Item_;
        }

        /// <summary>
        /// Mirrors the addToCart callback with an Item argument. Both handles are wrapped without
        /// taking ownership, and then IContext.Comment runs on the managed peer.
        /// </summary>
        static void n_Comment_Lcom_jalbevia_android_promote_Item_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            global::Com.Jalbevia.Android.IContext __this = global::Java.Lang.Object.GetObject<global::Com.Jalbevia.Android.IContext> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            global::Com.Jalbevia.Android.Promote.Item p0 = global::Java.Lang.Object.GetObject<global::Com.Jalbevia.Android.Promote.Item> (native_p0, JniHandleOwnership.DoNotTransfer);
            __this.Comment (p0);
        }
#pragma warning restore 0169

        /// <summary>
        /// ID for comment with its one-Item, void signature, filled on the first call on this
        /// instance.
        /// </summary>
        IntPtr id_comment_Lcom_jalbevia_android_promote_Item_;
        /// <summary>
        /// Passes the Item's handle, or a zero handle for null, as the single JValue to Java
        /// comment.
        /// </summary>
        public unsafe void Comment (global::Com.Jalbevia.Android.Promote.Item p0)
        {
            if (id_comment_Lcom_jalbevia_android_promote_Item_ == IntPtr.Zero)
                id_comment_Lcom_jalbevia_android_promote_Item_ = JNIEnv.GetMethodID (class_ref, "comment", "(Lcom/jalbevia/android/promote/Item;)V");
            JValue* __args = stackalloc JValue [1];
            __args [0] = new JValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
            JNIEnv.CallVoidMethod (Handle, id_comment_Lcom_jalbevia_android_promote_Item_, __args);
        }

        /// <summary>
        /// Cache for the favorite callback delegate. Its handler builds it once and returns the
        /// same delegate on every later request.
        /// </summary>
        static Delegate cb_favorite_Lcom_jalbevia_android_promote_Item_;
#pragma warning disable 0169
        static Delegate GetFavorite_Lcom_jalbevia_android_promote_Item_Handler ()
        {
            if (cb_favorite_Lcom_jalbevia_android_promote_Item_ == null)
                cb_favorite_Lcom_jalbevia_android_promote_Item_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_Favorite_Lcom_jalbevia_android_promote_Item_);
            return cb_favorite_Lcom_jalbevia_android_promote_Item_;
        }

        /// <summary>
        /// Java calls arrive here with the Item handle, which is wrapped and handed to
        /// IContext.Favorite.
        /// </summary>
        static void n_Favorite_Lcom_jalbevia_android_promote_Item_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            global::Com.Jalbevia.Android.IContext __this = global::Java.Lang.Object.GetObject<global::Com.Jalbevia.Android.IContext> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            global::Com.Jalbevia.Android.Promote.Item p0 = global::Java.Lang.Object.GetObject<global::Com.Jalbevia.Android.Promote.Item> (native_p0, JniHandleOwnership.DoNotTransfer);
            __this.Favorite (p0);
        }
#pragma warning restore 0169

        IntPtr id_favorite_Lcom_jalbevia_android_promote_Item_;
        /// <summary>
        /// Calls Java favorite with one Item. A null Item is sent as Java null rather than
        /// rejected.
        /// </summary>
        public unsafe void Favorite (global::Com.Jalbevia.Android.Promote.Item p0)
        {
            if (id_favorite_Lcom_jalbevia_android_promote_Item_ == IntPtr.Zero)
                id_favorite_Lcom_jalbevia_android_promote_Item_ = JNIEnv.GetMethodID (class_ref, "favorite", "(Lcom/jalbevia/android/promote/Item;)V");
            JValue* __args = stackalloc JValue [1];
            __args [0] = new JValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
            JNIEnv.CallVoidMethod (Handle, id_favorite_Lcom_jalbevia_android_promote_Item_, __args);
        }

        /// <summary>
        /// Cache for the purchase callback, the only callback in this class whose argument is an
        /// Order.
        /// </summary>
        static Delegate cb_purchase_Lcom_jalbevia_android_promote_Order_;
#pragma warning disable 0169
        static Delegate GetPurchase_Lcom_jalbevia_android_promote_Order_Handler ()
        {
            if (cb_purchase_Lcom_jalbevia_android_promote_Order_ == null)
                cb_purchase_Lcom_jalbevia_android_promote_Order_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_Purchase_Lcom_jalbevia_android_promote_Order_);
            return cb_purchase_Lcom_jalbevia_android_promote_Order_;
        }

        /// <summary>
        /// Wraps the Order handle with DoNotTransfer so the Java caller keeps ownership, then calls
        /// IContext.Purchase.
        /// </summary>
        static void n_Purchase_Lcom_jalbevia_android_promote_Order_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            global::Com.Jalbevia.Android.IContext __this = global::Java.Lang.Object.GetObject<global::Com.Jalbevia.Android.IContext> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            global::Com.Jalbevia.Android.Promote.Order p0 = global::Java.Lang.Object.GetObject<global::Com.Jalbevia.Android.Promote.Order> (native_p0, JniHandleOwnership.DoNotTransfer);
            __this.Purchase (p0);
        }
#pragma warning restore 0169

        IntPtr id_purchase_Lcom_jalbevia_android_promote_Order_;
        /// <summary>
        /// Sends one Order to Java purchase. The ID is looked up by name together with the
        /// Order-taking signature, so a Java method with the same name but other parameters would
        /// not match.
        /// </summary>
        public unsafe void Purchase (global::Com.Jalbevia.Android.Promote.Order p0)
        {
            if (id_purchase_Lcom_jalbevia_android_promote_Order_ == IntPtr.Zero)
                id_purchase_Lcom_jalbevia_android_promote_Order_ = JNIEnv.GetMethodID (class_ref, "purchase", "(Lcom/jalbevia/android/promote/Order;)V");
            JValue* __args = stackalloc JValue [1];
            __args [0] = new JValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
            JNIEnv.CallVoidMethod (Handle, id_purchase_Lcom_jalbevia_android_promote_Order_, __args);
        }

        /// <summary>
        /// Cache for the one-argument review callback. The two-argument overload has its own cb_
        /// field because each JNI signature needs a separate delegate.
        /// </summary>
        static Delegate cb_review_Lcom_jalbevia_android_promote_Item_;
#pragma warning disable 0169
        static Delegate GetReview_Lcom_jalbevia_android_promote_Item_Handler ()
        {
            if (cb_review_Lcom_jalbevia_android_promote_Item_ == null)
                cb_review_Lcom_jalbevia_android_promote_Item_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_Review_Lcom_jalbevia_android_promote_Item_);
            return cb_review_Lcom_jalbevia_android_promote_Item_;
        }

        /// <summary>
        /// Handles Java review calls that carry only an Item and forwards them to the one-parameter
        /// Review overload.
        /// </summary>
        static void n_Review_Lcom_jalbevia_android_promote_Item_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            global::Com.Jalbevia.Android.IContext __this = global::Java.Lang.Object.GetObject<global::Com.Jalbevia.Android.IContext> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            global::Com.Jalbevia.Android.Promote.Item p0 = global::Java.Lang.Object.GetObject<global::Com.Jalbevia.Android.Promote.Item> (native_p0, JniHandleOwnership.DoNotTransfer);
            __this.Review (p0);
        }
#pragma warning restore 0169

        /// <summary>
        /// ID for review(Item) only. GetMethodID resolves by name plus signature, so it never
        /// matches review(Item, Review), which is cached in its own field.
        /// </summary>
        IntPtr id_review_Lcom_jalbevia_android_promote_Item_;
        /// <summary>
        /// One-argument overload. Choosing it in C# also chooses the Java overload, through the
        /// fixed signature string.
        /// </summary>
        public unsafe void Review (global::Com.Jalbevia.Android.Promote.Item p0)
        {
            if (id_review_Lcom_jalbevia_android_promote_Item_ == IntPtr.Zero)
                id_review_Lcom_jalbevia_android_promote_Item_ = JNIEnv.GetMethodID (class_ref, "review", "(Lcom/jalbevia/android/promote/Item;)V");
            JValue* __args = stackalloc JValue [1];
            __args [0] = new JValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
            JNIEnv.CallVoidMethod (Handle, id_review_Lcom_jalbevia_android_promote_Item_, __args);
        }

        /// <summary>
        /// Cache for the two-argument review callback, whose delegate takes four IntPtr values.
        /// </summary>
        static Delegate cb_review_Lcom_jalbevia_android_promote_Item_Lcom_jalbevia_android_promote_Review_;
#pragma warning disable 0169
        static Delegate GetReview_Lcom_jalbevia_android_promote_Item_Lcom_jalbevia_android_promote_Review_Handler ()
        {
            if (cb_review_Lcom_jalbevia_android_promote_Item_Lcom_jalbevia_android_promote_Review_ == null)
                cb_review_Lcom_jalbevia_android_promote_Item_Lcom_jalbevia_android_promote_Review_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_Review_Lcom_jalbevia_android_promote_Item_Lcom_jalbevia_android_promote_Review_);
            return cb_review_Lcom_jalbevia_android_promote_Item_Lcom_jalbevia_android_promote_Review_;
        }

        /// <summary>
        /// Converts each handle on its own terms, p0 to an Item and p1 to a Review, then calls the
        /// two-parameter overload. Argument order follows the Java signature, with the Item first.
        /// </summary>
        static void n_Review_Lcom_jalbevia_android_promote_Item_Lcom_jalbevia_android_promote_Review_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
        {
            global::Com.Jalbevia.Android.IContext __this = global::Java.Lang.Object.GetObject<global::Com.Jalbevia.Android.IContext> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            global::Com.Jalbevia.Android.Promote.Item p0 = global::Java.Lang.Object.GetObject<global::Com.Jalbevia.Android.Promote.Item> (native_p0, JniHandleOwnership.DoNotTransfer);
            global::Com.Jalbevia.Android.Promote.Review p1 = global::Java.Lang.Object.GetObject<global::Com.Jalbevia.Android.Promote.Review> (native_p1, JniHandleOwnership.DoNotTransfer);
            __this.Review (p0, p1);
        }
#pragma warning restore 0169

        /// <summary>
        /// ID for review(Item, Review), resolved separately from the one-argument review ID.
        /// </summary>
        IntPtr id_review_Lcom_jalbevia_android_promote_Item_Lcom_jalbevia_android_promote_Review_;
        public unsafe void Review (global::Com.Jalbevia.Android.Promote.Item p0, global::Com.Jalbevia.Android.Promote.Review p1)
        {
            if (id_review_Lcom_jalbevia_android_promote_Item_Lcom_jalbevia_android_promote_Review_ == IntPtr.Zero)
                id_review_Lcom_jalbevia_android_promote_Item_Lcom_jalbevia_android_promote_Review_ = JNIEnv.GetMethodID (class_ref, "review", "(Lcom/jalbevia/android/promote/Item;Lcom/jalbevia/android/promote/Review;)V");
            // Two slots for two parameters. Slot order must follow the signature: the Item goes in
            // slot 0 and the Review in slot 1.
            JValue* __args = stackalloc JValue [2];
            __args [0] = new JValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
            // Each slot has its own null check, so either argument can be null without affecting
            // the other.
            __args [1] = new JValue (p1 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
            JNIEnv.CallVoidMethod (Handle, id_review_Lcom_jalbevia_android_promote_Item_Lcom_jalbevia_android_promote_Review_, __args);
        }

        /// <summary>
        /// Cache for the setCampaignHandler callback, which carries an object and a string.
        /// </summary>
        static Delegate cb_setCampaignHandler_Lcom_jalbevia_android_CampaignHandler_Ljava_lang_String_;
#pragma warning disable 0169
        static Delegate GetSetCampaignHandler_Lcom_jalbevia_android_CampaignHandler_Ljava_lang_String_Handler ()
        {
            if (cb_setCampaignHandler_Lcom_jalbevia_android_CampaignHandler_Ljava_lang_String_ == null)
                cb_setCampaignHandler_Lcom_jalbevia_android_CampaignHandler_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_SetCampaignHandler_Lcom_jalbevia_android_CampaignHandler_Ljava_lang_String_);
            return cb_setCampaignHandler_Lcom_jalbevia_android_CampaignHandler_Ljava_lang_String_;
        }

        /// <summary>
        /// Mixed conversion. The handler arrives as an object reference and becomes an
        /// ICampaignHandler peer, while the string reference is read into a managed string.
        /// </summary>
        static void n_SetCampaignHandler_Lcom_jalbevia_android_CampaignHandler_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
        {
            global::Com.Jalbevia.Android.IContext __this = global::Java.Lang.Object.GetObject<global::Com.Jalbevia.Android.IContext> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            global::Com.Jalbevia.Android.ICampaignHandler p0 = global::Java.Lang.Object.GetObject<global::Com.Jalbevia.Android.ICampaignHandler> (native_p0, JniHandleOwnership.DoNotTransfer);
            // JNIEnv.GetString reads the Java string into a .NET string. With DoNotTransfer, the
            // Java reference itself stays with the caller.
            string p1 = JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer);
            __this.SetCampaignHandler (p0, p1);
        }
#pragma warning restore 0169

        IntPtr id_setCampaignHandler_Lcom_jalbevia_android_CampaignHandler_Ljava_lang_String_;
        /// <summary>
        /// Passes a campaign handler and a string to Java. p0 is an interface type, so at run time
        /// it must be an object derived from Java.Lang.Object, or the cast below throws
        /// InvalidCastException.
        /// </summary>
        public unsafe void SetCampaignHandler (global::Com.Jalbevia.Android.ICampaignHandler p0, string p1)
        {
            if (id_setCampaignHandler_Lcom_jalbevia_android_CampaignHandler_Ljava_lang_String_ == IntPtr.Zero)
                id_setCampaignHandler_Lcom_jalbevia_android_CampaignHandler_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "setCampaignHandler", "(Lcom/jalbevia/android/CampaignHandler;Ljava/lang/String;)V");
            // A .NET string has no JNI handle of its own, so a new Java string local reference is
            // created before the call.
            IntPtr native_p1 = JNIEnv.NewString (p1);
            JValue* __args = stackalloc JValue [2];
            __args [0] = new JValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
            __args [1] = new JValue (native_p1);
            JNIEnv.CallVoidMethod (Handle, id_setCampaignHandler_Lcom_jalbevia_android_CampaignHandler_Ljava_lang_String_, __args);
            // The string reference belongs to this method, so it is deleted once Java has
            // returned. The handler handle in slot 0 was not created here and is not deleted.
            JNIEnv.DeleteLocalRef (native_p1);
        }

        /// <summary>
        /// Cache for the share callback, another single-Item event.
        /// </summary>
        static Delegate cb_share_Lcom_jalbevia_android_promote_Item_;
#pragma warning disable 0169
        static Delegate GetShare_Lcom_jalbevia_android_promote_Item_Handler ()
        {
            if (cb_share_Lcom_jalbevia_android_promote_Item_ == null)
                cb_share_Lcom_jalbevia_android_promote_Item_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_Share_Lcom_jalbevia_android_promote_Item_);
            return cb_share_Lcom_jalbevia_android_promote_Item_;
        }

        /// <summary>
        /// Routes a Java share call to IContext.Share after wrapping the Item handle.
        /// </summary>
        static void n_Share_Lcom_jalbevia_android_promote_Item_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            global::Com.Jalbevia.Android.IContext __this = global::Java.Lang.Object.GetObject<global::Com.Jalbevia.Android.IContext> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            global::Com.Jalbevia.Android.Promote.Item p0 = global::Java.Lang.Object.GetObject<global::Com.Jalbevia.Android.Promote.Item> (native_p0, JniHandleOwnership.DoNotTransfer);
            __this.Share (p0);
        }
#pragma warning restore 0169

        IntPtr id_share_Lcom_jalbevia_android_promote_Item_;
        /// <summary>
        /// Sends one Item to Java share. Apart from the method name and its ID field, it matches
        /// Comment and Favorite step for step.
        /// </summary>
        public unsafe void Share (global::Com.Jalbevia.Android.Promote.Item p0)
        {
            if (id_share_Lcom_jalbevia_android_promote_Item_ == IntPtr.Zero)
                id_share_Lcom_jalbevia_android_promote_Item_ = JNIEnv.GetMethodID (class_ref, "share", "(Lcom/jalbevia/android/promote/Item;)V");
            JValue* __args = stackalloc JValue [1];
            __args [0] = new JValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
            JNIEnv.CallVoidMethod (Handle, id_share_Lcom_jalbevia_android_promote_Item_, __args);
        }

        /// <summary>
        /// Cache for the trackAction callback, whose only argument is a string.
        /// </summary>
        static Delegate cb_trackAction_Ljava_lang_String_;
#pragma warning disable 0169
        static Delegate GetTrackAction_Ljava_lang_String_Handler ()
        {
            if (cb_trackAction_Ljava_lang_String_ == null)
                cb_trackAction_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_TrackAction_Ljava_lang_String_);
            return cb_trackAction_Ljava_lang_String_;
        }

        /// <summary>
        /// Reads the Java string argument into a .NET string and calls TrackAction. The argument
        /// needs no object peer.
        /// </summary>
        static void n_TrackAction_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            global::Com.Jalbevia.Android.IContext __this = global::Java.Lang.Object.GetObject<global::Com.Jalbevia.Android.IContext> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
            __this.TrackAction (p0);
        }
#pragma warning restore 0169

        IntPtr id_trackAction_Ljava_lang_String_;
        /// <summary>
        /// Sends one string to Java trackAction.
        /// </summary>
        public unsafe void TrackAction (string p0)
        {
            if (id_trackAction_Ljava_lang_String_ == IntPtr.Zero)
                id_trackAction_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "trackAction", "(Ljava/lang/String;)V");
            // An object argument passes an existing handle, but a string needs a new Java string,
            // created here and owned by this call.
            IntPtr native_p0 = JNIEnv.NewString (p0);
            JValue* __args = stackalloc JValue [1];
            __args [0] = new JValue (native_p0);
            JNIEnv.CallVoidMethod (Handle, id_trackAction_Ljava_lang_String_, __args);
            // Deleted after the call, so repeated tracking calls do not accumulate local
            // references.
            JNIEnv.DeleteLocalRef (native_p0);
        }

        /// <summary>
        /// Cache for the trackClickthrough callback that takes an Android Intent. The two other
        /// trackClickthrough overloads keep their own caches.
        /// </summary>
        static Delegate cb_trackClickthrough_Landroid_content_Intent_;
#pragma warning disable 0169
        static Delegate GetTrackClickthrough_Landroid_content_Intent_Handler ()
        {
            if (cb_trackClickthrough_Landroid_content_Intent_ == null)
                cb_trackClickthrough_Landroid_content_Intent_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_TrackClickthrough_Landroid_content_Intent_);
            return cb_trackClickthrough_Landroid_content_Intent_;
        }

        /// <summary>
        /// The Intent handle is wrapped as an Android.Content.Intent peer before the Intent
        /// overload of TrackClickthrough runs. This n_ method fixes the overload choice, not the
        /// run-time type of the argument.
        /// </summary>
        static void n_TrackClickthrough_Landroid_content_Intent_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            global::Com.Jalbevia.Android.IContext __this = global::Java.Lang.Object.GetObject<global::Com.Jalbevia.Android.IContext> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            global::Android.Content.Intent p0 = global::Java.Lang.Object.GetObject<global::Android.Content.Intent> (native_p0, JniHandleOwnership.DoNotTransfer);
            __this.TrackClickthrough (p0);
        }
#pragma warning restore 0169

        IntPtr id_trackClickthrough_Landroid_content_Intent_;
        /// <summary>
        /// Intent overload. An Intent is a Java.Lang.Object subclass, so the handle cast in the
        /// argument holds for any non-null value.
        /// </summary>
        public unsafe void TrackClickthrough (global::Android.Content.Intent p0)
        {
            if (id_trackClickthrough_Landroid_content_Intent_ == IntPtr.Zero)
                id_trackClickthrough_Landroid_content_Intent_ = JNIEnv.GetMethodID (class_ref, "trackClickthrough", "(Landroid/content/Intent;)V");
            JValue* __args = stackalloc JValue [1];
            __args [0] = new JValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
            JNIEnv.CallVoidMethod (Handle, id_trackClickthrough_Landroid_content_Intent_, __args);
        }

        /// <summary>
        /// Cache for the trackClickthrough callback that takes a Campaign.
        /// </summary>
        static Delegate cb_trackClickthrough_Lcom_jalbevia_android_Campaign_;
#pragma warning disable 0169
        static Delegate GetTrackClickthrough_Lcom_jalbevia_android_Campaign_Handler ()
        {
            if (cb_trackClickthrough_Lcom_jalbevia_android_Campaign_ == null)
                cb_trackClickthrough_Lcom_jalbevia_android_Campaign_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_TrackClickthrough_Lcom_jalbevia_android_Campaign_);
            return cb_trackClickthrough_Lcom_jalbevia_android_Campaign_;
        }

        /// <summary>
        /// Wraps the Campaign handle as an ICampaign peer and calls the ICampaign overload of
        /// TrackClickthrough.
        /// </summary>
        static void n_TrackClickthrough_Lcom_jalbevia_android_Campaign_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            global::Com.Jalbevia.Android.IContext __this = global::Java.Lang.Object.GetObject<global::Com.Jalbevia.Android.IContext> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            global::Com.Jalbevia.Android.ICampaign p0 = global::Java.Lang.Object.GetObject<global::Com.Jalbevia.Android.ICampaign> (native_p0, JniHandleOwnership.DoNotTransfer);
            __this.TrackClickthrough (p0);
        }
#pragma warning restore 0169

        IntPtr id_trackClickthrough_Lcom_jalbevia_android_Campaign_;
        /// <summary>
        /// Campaign overload. As with SetCampaignHandler, its parameter is an interface, so a
        /// non-null argument must also derive from Java.Lang.Object for the cast to succeed.
        /// </summary>
        public unsafe void TrackClickthrough (global::Com.Jalbevia.Android.ICampaign p0)
        {
            if (id_trackClickthrough_Lcom_jalbevia_android_Campaign_ == IntPtr.Zero)
                id_trackClickthrough_Lcom_jalbevia_android_Campaign_ = JNIEnv.GetMethodID (class_ref, "trackClickthrough", "(Lcom/jalbevia/android/Campaign;)V");
            JValue* __args = stackalloc JValue [1];
            __args [0] = new JValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
            JNIEnv.CallVoidMethod (Handle, id_trackClickthrough_Lcom_jalbevia_android_Campaign_, __args);
        }

        /// <summary>
        /// Cache for the trackClickthrough callback that takes a java.util.Map.
        /// </summary>
        static Delegate cb_trackClickthrough_Ljava_util_Map_;
#pragma warning disable 0169
        static Delegate GetTrackClickthrough_Ljava_util_Map_Handler ()
        {
            if (cb_trackClickthrough_Ljava_util_Map_ == null)
                cb_trackClickthrough_Ljava_util_Map_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_TrackClickthrough_Ljava_util_Map_);
            return cb_trackClickthrough_Ljava_util_Map_;
        }

        /// <summary>
        /// A Map argument is exposed as IDictionary&lt;string, string&gt; through
        /// JavaDictionary.FromJniHandle rather than as an object peer.
        /// </summary>
        static void n_TrackClickthrough_Ljava_util_Map_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            global::Com.Jalbevia.Android.IContext __this = global::Java.Lang.Object.GetObject<global::Com.Jalbevia.Android.IContext> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // DoNotTransfer applies here too: the dictionary is built from the caller's Map
            // reference without taking ownership of it.
            global::System.Collections.Generic.IDictionary<string, string> p0 = global::Android.Runtime.JavaDictionary<string, string>.FromJniHandle (native_p0, JniHandleOwnership.DoNotTransfer);
            __this.TrackClickthrough (p0);
        }
#pragma warning restore 0169

        IntPtr id_trackClickthrough_Ljava_util_Map_;
        /// <summary>
        /// Map overload. The dictionary is turned into a local Java Map reference for the call, and
        /// that reference is released afterward.
        /// </summary>
        public unsafe void TrackClickthrough (global::System.Collections.Generic.IDictionary<string, string> p0)
        {
            if (id_trackClickthrough_Ljava_util_Map_ == IntPtr.Zero)
                id_trackClickthrough_Ljava_util_Map_ = JNIEnv.GetMethodID (class_ref, "trackClickthrough", "(Ljava/util/Map;)V");
            // ToLocalJniHandle yields a local reference, which this method deletes after the call.
            IntPtr native_p0 = global::Android.Runtime.JavaDictionary<string, string>.ToLocalJniHandle (p0);
            JValue* __args = stackalloc JValue [1];
            __args [0] = new JValue (native_p0);
            JNIEnv.CallVoidMethod (Handle, id_trackClickthrough_Ljava_util_Map_, __args);
            // Deleted after the call, so the temporary Map reference does not outlive the method.
            JNIEnv.DeleteLocalRef (native_p0);
        }

        /// <summary>
        /// Cache for the trackDismissal callback, which carries a Campaign.
        /// </summary>
        static Delegate cb_trackDismissal_Lcom_jalbevia_android_Campaign_;
#pragma warning disable 0169
        static Delegate GetTrackDismissal_Lcom_jalbevia_android_Campaign_Handler ()
        {
            if (cb_trackDismissal_Lcom_jalbevia_android_Campaign_ == null)
                cb_trackDismissal_Lcom_jalbevia_android_Campaign_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_TrackDismissal_Lcom_jalbevia_android_Campaign_);
            return cb_trackDismissal_Lcom_jalbevia_android_Campaign_;
        }

        /// <summary>
        /// Forwards a Java dismissal to IContext.TrackDismissal, with its Campaign wrapped as
        /// ICampaign.
        /// </summary>
        static void n_TrackDismissal_Lcom_jalbevia_android_Campaign_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            global::Com.Jalbevia.Android.IContext __this = global::Java.Lang.Object.GetObject<global::Com.Jalbevia.Android.IContext> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            global::Com.Jalbevia.Android.ICampaign p0 = global::Java.Lang.Object.GetObject<global::Com.Jalbevia.Android.ICampaign> (native_p0, JniHandleOwnership.DoNotTransfer);
            __this.TrackDismissal (p0);
        }
#pragma warning restore 0169

        IntPtr id_trackDismissal_Lcom_jalbevia_android_Campaign_;
        /// <summary>
        /// Sends one Campaign to Java trackDismissal. The argument follows the same cast rule as
        /// the Campaign overload of TrackClickthrough.
        /// </summary>
        public unsafe void TrackDismissal (global::Com.Jalbevia.Android.ICampaign p0)
        {
            if (id_trackDismissal_Lcom_jalbevia_android_Campaign_ == IntPtr.Zero)
                id_trackDismissal_Lcom_jalbevia_android_Campaign_ = JNIEnv.GetMethodID (class_ref, "trackDismissal", "(Lcom/jalbevia/android/Campaign;)V");
            JValue* __args = stackalloc JValue [1];
            __args [0] = new JValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
            JNIEnv.CallVoidMethod (Handle, id_trackDismissal_Lcom_jalbevia_android_Campaign_, __args);
        }

        /// <summary>
        /// Cache for the trackImpression callback, built on first request.
        /// </summary>
        static Delegate cb_trackImpression_Lcom_jalbevia_android_Campaign_;
#pragma warning disable 0169
        static Delegate GetTrackImpression_Lcom_jalbevia_android_Campaign_Handler ()
        {
            if (cb_trackImpression_Lcom_jalbevia_android_Campaign_ == null)
                cb_trackImpression_Lcom_jalbevia_android_Campaign_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_TrackImpression_Lcom_jalbevia_android_Campaign_);
            return cb_trackImpression_Lcom_jalbevia_android_Campaign_;
        }

        /// <summary>
        /// Converts the Campaign handle and calls IContext.TrackImpression on the peer of
        /// native__this.
        /// </summary>
        static void n_TrackImpression_Lcom_jalbevia_android_Campaign_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            global::Com.Jalbevia.Android.IContext __this = global::Java.Lang.Object.GetObject<global::Com.Jalbevia.Android.IContext> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            global::Com.Jalbevia.Android.ICampaign p0 = global::Java.Lang.Object.GetObject<global::Com.Jalbevia.Android.ICampaign> (native_p0, JniHandleOwnership.DoNotTransfer);
            __this.TrackImpression (p0);
        }
#pragma warning restore 0169

        IntPtr id_trackImpression_Lcom_jalbevia_android_Campaign_;
        /// <summary>
        /// Sends one Campaign to Java trackImpression. Its signature equals trackDismissal's, but
        /// the names differ, so it needs its own ID field.
        /// </summary>
        public unsafe void TrackImpression (global::Com.Jalbevia.Android.ICampaign p0)
        {
            if (id_trackImpression_Lcom_jalbevia_android_Campaign_ == IntPtr.Zero)
                id_trackImpression_Lcom_jalbevia_android_Campaign_ = JNIEnv.GetMethodID (class_ref, "trackImpression", "(Lcom/jalbevia/android/Campaign;)V");
            JValue* __args = stackalloc JValue [1];
            __args [0] = new JValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
            JNIEnv.CallVoidMethod (Handle, id_trackImpression_Lcom_jalbevia_android_Campaign_, __args);
        }

        /// <summary>
        /// Cache for the one-argument viewCategory callback.
        /// </summary>
        static Delegate cb_viewCategory_Lcom_jalbevia_android_promote_Category_;
#pragma warning disable 0169
        static Delegate GetViewCategory_Lcom_jalbevia_android_promote_Category_Handler ()
        {
            if (cb_viewCategory_Lcom_jalbevia_android_promote_Category_ == null)
                cb_viewCategory_Lcom_jalbevia_android_promote_Category_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_ViewCategory_Lcom_jalbevia_android_promote_Category_);
            return cb_viewCategory_Lcom_jalbevia_android_promote_Category_;
        }

        /// <summary>
        /// Wraps the Category handle and calls the one-parameter ViewCategory overload.
        /// </summary>
        static void n_ViewCategory_Lcom_jalbevia_android_promote_Category_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            global::Com.Jalbevia.Android.IContext __this = global::Java.Lang.Object.GetObject<global::Com.Jalbevia.Android.IContext> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            global::Com.Jalbevia.Android.Promote.Category p0 = global::Java.Lang.Object.GetObject<global::Com.Jalbevia.Android.Promote.Category> (native_p0, JniHandleOwnership.DoNotTransfer);
            __this.ViewCategory (p0);
        }
#pragma warning restore 0169

        IntPtr id_viewCategory_Lcom_jalbevia_android_promote_Category_;
        /// <summary>
        /// Sends a Category to Java viewCategory, with no string.
        /// </summary>
        public unsafe void ViewCategory (global::Com.Jalbevia.Android.Promote.Category p0)
        {
            if (id_viewCategory_Lcom_jalbevia_android_promote_Category_ == IntPtr.Zero)
                id_viewCategory_Lcom_jalbevia_android_promote_Category_ = JNIEnv.GetMethodID (class_ref, "viewCategory", "(Lcom/jalbevia/android/promote/Category;)V");
            JValue* __args = stackalloc JValue [1];
            __args [0] = new JValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
            JNIEnv.CallVoidMethod (Handle, id_viewCategory_Lcom_jalbevia_android_promote_Category_, __args);
        }

        /// <summary>
        /// Cache for the viewCategory callback that adds a string after the Category.
        /// </summary>
        static Delegate cb_viewCategory_Lcom_jalbevia_android_promote_Category_Ljava_lang_String_;
#pragma warning disable 0169
        static Delegate GetViewCategory_Lcom_jalbevia_android_promote_Category_Ljava_lang_String_Handler ()
        {
            if (cb_viewCategory_Lcom_jalbevia_android_promote_Category_Ljava_lang_String_ == null)
                cb_viewCategory_Lcom_jalbevia_android_promote_Category_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_ViewCategory_Lcom_jalbevia_android_promote_Category_Ljava_lang_String_);
            return cb_viewCategory_Lcom_jalbevia_android_promote_Category_Ljava_lang_String_;
        }

        /// <summary>
        /// Converts the Category to its peer and the second argument to a .NET string, then calls
        /// the two-parameter overload.
        /// </summary>
        static void n_ViewCategory_Lcom_jalbevia_android_promote_Category_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
        {
            global::Com.Jalbevia.Android.IContext __this = global::Java.Lang.Object.GetObject<global::Com.Jalbevia.Android.IContext> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            global::Com.Jalbevia.Android.Promote.Category p0 = global::Java.Lang.Object.GetObject<global::Com.Jalbevia.Android.Promote.Category> (native_p0, JniHandleOwnership.DoNotTransfer);
            string p1 = JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer);
            __this.ViewCategory (p0, p1);
        }
#pragma warning restore 0169

        IntPtr id_viewCategory_Lcom_jalbevia_android_promote_Category_Ljava_lang_String_;
        /// <summary>
        /// Category-plus-string overload. The Category handle is passed as it is, while the string
        /// reference is created here.
        /// </summary>
        public unsafe void ViewCategory (global::Com.Jalbevia.Android.Promote.Category p0, string p1)
        {
            if (id_viewCategory_Lcom_jalbevia_android_promote_Category_Ljava_lang_String_ == IntPtr.Zero)
                id_viewCategory_Lcom_jalbevia_android_promote_Category_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "viewCategory", "(Lcom/jalbevia/android/promote/Category;Ljava/lang/String;)V");
            // The string is created before the buffer is filled, so slot 1 can hold its handle. It
            // is deleted only after CallVoidMethod returns.
            IntPtr native_p1 = JNIEnv.NewString (p1);
            JValue* __args = stackalloc JValue [2];
            __args [0] = new JValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
            __args [1] = new JValue (native_p1);
            JNIEnv.CallVoidMethod (Handle, id_viewCategory_Lcom_jalbevia_android_promote_Category_Ljava_lang_String_, __args);
            JNIEnv.DeleteLocalRef (native_p1);
        }

        /// <summary>
        /// Cache for the one-argument viewItem callback.
        /// </summary>
        static Delegate cb_viewItem_Lcom_jalbevia_android_promote_Item_;
#pragma warning disable 0169
        static Delegate GetViewItem_Lcom_jalbevia_android_promote_Item_Handler ()
        {
            if (cb_viewItem_Lcom_jalbevia_android_promote_Item_ == null)
                cb_viewItem_Lcom_jalbevia_android_promote_Item_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_ViewItem_Lcom_jalbevia_android_promote_Item_);
            return cb_viewItem_Lcom_jalbevia_android_promote_Item_;
        }

        /// <summary>
        /// Wraps the Item handle and calls the one-parameter ViewItem overload.
        /// </summary>
        static void n_ViewItem_Lcom_jalbevia_android_promote_Item_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            global::Com.Jalbevia.Android.IContext __this = global::Java.Lang.Object.GetObject<global::Com.Jalbevia.Android.IContext> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            global::Com.Jalbevia.Android.Promote.Item p0 = global::Java.Lang.Object.GetObject<global::Com.Jalbevia.Android.Promote.Item> (native_p0, JniHandleOwnership.DoNotTransfer);
            __this.ViewItem (p0);
        }
#pragma warning restore 0169

        IntPtr id_viewItem_Lcom_jalbevia_android_promote_Item_;
        /// <summary>
        /// Sends one Item to Java viewItem.
        /// </summary>
        public unsafe void ViewItem (global::Com.Jalbevia.Android.Promote.Item p0)
        {
            if (id_viewItem_Lcom_jalbevia_android_promote_Item_ == IntPtr.Zero)
                id_viewItem_Lcom_jalbevia_android_promote_Item_ = JNIEnv.GetMethodID (class_ref, "viewItem", "(Lcom/jalbevia/android/promote/Item;)V");
            JValue* __args = stackalloc JValue [1];
            __args [0] = new JValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
            JNIEnv.CallVoidMethod (Handle, id_viewItem_Lcom_jalbevia_android_promote_Item_, __args);
        }

        /// <summary>
        /// Cache for the viewItem callback that adds a string.
        /// </summary>
        static Delegate cb_viewItem_Lcom_jalbevia_android_promote_Item_Ljava_lang_String_;
#pragma warning disable 0169
        static Delegate GetViewItem_Lcom_jalbevia_android_promote_Item_Ljava_lang_String_Handler ()
        {
            if (cb_viewItem_Lcom_jalbevia_android_promote_Item_Ljava_lang_String_ == null)
                cb_viewItem_Lcom_jalbevia_android_promote_Item_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_ViewItem_Lcom_jalbevia_android_promote_Item_Ljava_lang_String_);
            return cb_viewItem_Lcom_jalbevia_android_promote_Item_Ljava_lang_String_;
        }

        /// <summary>
        /// Converts the Item and the string separately, then runs the two-parameter ViewItem.
        /// </summary>
        static void n_ViewItem_Lcom_jalbevia_android_promote_Item_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
        {
            global::Com.Jalbevia.Android.IContext __this = global::Java.Lang.Object.GetObject<global::Com.Jalbevia.Android.IContext> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            global::Com.Jalbevia.Android.Promote.Item p0 = global::Java.Lang.Object.GetObject<global::Com.Jalbevia.Android.Promote.Item> (native_p0, JniHandleOwnership.DoNotTransfer);
            string p1 = JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer);
            __this.ViewItem (p0, p1);
        }
#pragma warning restore 0169

        IntPtr id_viewItem_Lcom_jalbevia_android_promote_Item_Ljava_lang_String_;
        /// <summary>
        /// Item-plus-string overload. It handles the string in the same order as ViewCategory with
        /// a string: create, call, then delete.
        /// </summary>
        public unsafe void ViewItem (global::Com.Jalbevia.Android.Promote.Item p0, string p1)
        {
            if (id_viewItem_Lcom_jalbevia_android_promote_Item_Ljava_lang_String_ == IntPtr.Zero)
                id_viewItem_Lcom_jalbevia_android_promote_Item_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "viewItem", "(Lcom/jalbevia/android/promote/Item;Ljava/lang/String;)V");
            IntPtr native_p1 = JNIEnv.NewString (p1);
            JValue* __args = stackalloc JValue [2];
            __args [0] = new JValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
            __args [1] = new JValue (native_p1);
            JNIEnv.CallVoidMethod (Handle, id_viewItem_Lcom_jalbevia_android_promote_Item_Ljava_lang_String_, __args);
            JNIEnv.DeleteLocalRef (native_p1);
        }

        /// <summary>
        /// Cache for the one-argument viewItemDetail callback.
        /// </summary>
        static Delegate cb_viewItemDetail_Lcom_jalbevia_android_promote_Item_;
#pragma warning disable 0169
        static Delegate GetViewItemDetail_Lcom_jalbevia_android_promote_Item_Handler ()
        {
            if (cb_viewItemDetail_Lcom_jalbevia_android_promote_Item_ == null)
                cb_viewItemDetail_Lcom_jalbevia_android_promote_Item_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_ViewItemDetail_Lcom_jalbevia_android_promote_Item_);
            return cb_viewItemDetail_Lcom_jalbevia_android_promote_Item_;
        }

        /// <summary>
        /// Wraps the Item and calls the one-parameter ViewItemDetail.
        /// </summary>
        static void n_ViewItemDetail_Lcom_jalbevia_android_promote_Item_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            global::Com.Jalbevia.Android.IContext __this = global::Java.Lang.Object.GetObject<global::Com.Jalbevia.Android.IContext> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            global::Com.Jalbevia.Android.Promote.Item p0 = global::Java.Lang.Object.GetObject<global::Com.Jalbevia.Android.Promote.Item> (native_p0, JniHandleOwnership.DoNotTransfer);
            __this.ViewItemDetail (p0);
        }
#pragma warning restore 0169

        IntPtr id_viewItemDetail_Lcom_jalbevia_android_promote_Item_;
        /// <summary>
        /// Sends one Item to Java viewItemDetail.
        /// </summary>
        public unsafe void ViewItemDetail (global::Com.Jalbevia.Android.Promote.Item p0)
        {
            if (id_viewItemDetail_Lcom_jalbevia_android_promote_Item_ == IntPtr.Zero)
                id_viewItemDetail_Lcom_jalbevia_android_promote_Item_ = JNIEnv.GetMethodID (class_ref, "viewItemDetail", "(Lcom/jalbevia/android/promote/Item;)V");
            JValue* __args = stackalloc JValue [1];
            __args [0] = new JValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
            JNIEnv.CallVoidMethod (Handle, id_viewItemDetail_Lcom_jalbevia_android_promote_Item_, __args);
        }

        /// <summary>
        /// Cache for the viewItemDetail callback that adds a string.
        /// </summary>
        static Delegate cb_viewItemDetail_Lcom_jalbevia_android_promote_Item_Ljava_lang_String_;
#pragma warning disable 0169
        static Delegate GetViewItemDetail_Lcom_jalbevia_android_promote_Item_Ljava_lang_String_Handler ()
        {
            if (cb_viewItemDetail_Lcom_jalbevia_android_promote_Item_Ljava_lang_String_ == null)
                cb_viewItemDetail_Lcom_jalbevia_android_promote_Item_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_ViewItemDetail_Lcom_jalbevia_android_promote_Item_Ljava_lang_String_);
            return cb_viewItemDetail_Lcom_jalbevia_android_promote_Item_Ljava_lang_String_;
        }

        /// <summary>
        /// Converts the Item handle to a peer and the string reference to text, then calls the
        /// two-parameter overload.
        /// </summary>
        static void n_ViewItemDetail_Lcom_jalbevia_android_promote_Item_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
        {
            global::Com.Jalbevia.Android.IContext __this = global::Java.Lang.Object.GetObject<global::Com.Jalbevia.Android.IContext> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            global::Com.Jalbevia.Android.Promote.Item p0 = global::Java.Lang.Object.GetObject<global::Com.Jalbevia.Android.Promote.Item> (native_p0, JniHandleOwnership.DoNotTransfer);
            string p1 = JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer);
            __this.ViewItemDetail (p0, p1);
        }
#pragma warning restore 0169

        IntPtr id_viewItemDetail_Lcom_jalbevia_android_promote_Item_Ljava_lang_String_;
        /// <summary>
        /// Item-plus-string overload of viewItemDetail. The string's local reference lives only for
        /// this call.
        /// </summary>
        public unsafe void ViewItemDetail (global::Com.Jalbevia.Android.Promote.Item p0, string p1)
        {
            if (id_viewItemDetail_Lcom_jalbevia_android_promote_Item_Ljava_lang_String_ == IntPtr.Zero)
                id_viewItemDetail_Lcom_jalbevia_android_promote_Item_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "viewItemDetail", "(Lcom/jalbevia/android/promote/Item;Ljava/lang/String;)V");
            IntPtr native_p1 = JNIEnv.NewString (p1);
            JValue* __args = stackalloc JValue [2];
            __args [0] = new JValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
            __args [1] = new JValue (native_p1);
            JNIEnv.CallVoidMethod (Handle, id_viewItemDetail_Lcom_jalbevia_android_promote_Item_Ljava_lang_String_, __args);
            JNIEnv.DeleteLocalRef (native_p1);
        }

        /// <summary>
        /// Cache for the one-argument viewTag callback.
        /// </summary>
        static Delegate cb_viewTag_Lcom_jalbevia_android_promote_Tag_;
#pragma warning disable 0169
        static Delegate GetViewTag_Lcom_jalbevia_android_promote_Tag_Handler ()
        {
            if (cb_viewTag_Lcom_jalbevia_android_promote_Tag_ == null)
                cb_viewTag_Lcom_jalbevia_android_promote_Tag_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_ViewTag_Lcom_jalbevia_android_promote_Tag_);
            return cb_viewTag_Lcom_jalbevia_android_promote_Tag_;
        }

        /// <summary>
        /// Wraps the Tag handle and calls the one-parameter ViewTag.
        /// </summary>
        static void n_ViewTag_Lcom_jalbevia_android_promote_Tag_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            global::Com.Jalbevia.Android.IContext __this = global::Java.Lang.Object.GetObject<global::Com.Jalbevia.Android.IContext> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            global::Com.Jalbevia.Android.Promote.Tag p0 = global::Java.Lang.Object.GetObject<global::Com.Jalbevia.Android.Promote.Tag> (native_p0, JniHandleOwnership.DoNotTransfer);
            __this.ViewTag (p0);
        }
#pragma warning restore 0169

        IntPtr id_viewTag_Lcom_jalbevia_android_promote_Tag_;
        /// <summary>
        /// Sends one Tag to Java viewTag.
        /// </summary>
        public unsafe void ViewTag (global::Com.Jalbevia.Android.Promote.Tag p0)
        {
            if (id_viewTag_Lcom_jalbevia_android_promote_Tag_ == IntPtr.Zero)
                id_viewTag_Lcom_jalbevia_android_promote_Tag_ = JNIEnv.GetMethodID (class_ref, "viewTag", "(Lcom/jalbevia/android/promote/Tag;)V");
            JValue* __args = stackalloc JValue [1];
            __args [0] = new JValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
            JNIEnv.CallVoidMethod (Handle, id_viewTag_Lcom_jalbevia_android_promote_Tag_, __args);
        }

        /// <summary>
        /// Cache for the viewTag callback that adds a string.
        /// </summary>
        static Delegate cb_viewTag_Lcom_jalbevia_android_promote_Tag_Ljava_lang_String_;
#pragma warning disable 0169
        static Delegate GetViewTag_Lcom_jalbevia_android_promote_Tag_Ljava_lang_String_Handler ()
        {
            if (cb_viewTag_Lcom_jalbevia_android_promote_Tag_Ljava_lang_String_ == null)
                cb_viewTag_Lcom_jalbevia_android_promote_Tag_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_ViewTag_Lcom_jalbevia_android_promote_Tag_Ljava_lang_String_);
            return cb_viewTag_Lcom_jalbevia_android_promote_Tag_Ljava_lang_String_;
        }

        /// <summary>
        /// Converts the Tag and the string, then calls the two-parameter ViewTag.
        /// </summary>
        static void n_ViewTag_Lcom_jalbevia_android_promote_Tag_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
        {
            global::Com.Jalbevia.Android.IContext __this = global::Java.Lang.Object.GetObject<global::Com.Jalbevia.Android.IContext> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            global::Com.Jalbevia.Android.Promote.Tag p0 = global::Java.Lang.Object.GetObject<global::Com.Jalbevia.Android.Promote.Tag> (native_p0, JniHandleOwnership.DoNotTransfer);
            string p1 = JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer);
            __this.ViewTag (p0, p1);
        }
#pragma warning restore 0169

        IntPtr id_viewTag_Lcom_jalbevia_android_promote_Tag_Ljava_lang_String_;
        /// <summary>
        /// Tag-plus-string overload, the last of the string-carrying methods. Like the others, it
        /// owns only the string reference it creates.
        /// </summary>
        public unsafe void ViewTag (global::Com.Jalbevia.Android.Promote.Tag p0, string p1)
        {
            if (id_viewTag_Lcom_jalbevia_android_promote_Tag_Ljava_lang_String_ == IntPtr.Zero)
                id_viewTag_Lcom_jalbevia_android_promote_Tag_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "viewTag", "(Lcom/jalbevia/android/promote/Tag;Ljava/lang/String;)V");
            IntPtr native_p1 = JNIEnv.NewString (p1);
            JValue* __args = stackalloc JValue [2];
            __args [0] = new JValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
            __args [1] = new JValue (native_p1);
            JNIEnv.CallVoidMethod (Handle, id_viewTag_Lcom_jalbevia_android_promote_Tag_Ljava_lang_String_, __args);
            // Released after the call, pairing with the NewString above. The Tag handle in slot 0
            // is left alone because this method did not create it.
            JNIEnv.DeleteLocalRef (native_p1);
        }

        /// <summary>
        /// This static metadata ties the Java interface name to this managed type. ThresholdType
        /// and java_class_ref both read it, so it must name exactly com/jalbevia/android/Context.
        /// </summary>
        static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("com/jalbevia/android/Context", typeof (IContextInvoker));
    }
}
