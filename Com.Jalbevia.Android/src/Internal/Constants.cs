/*
 * Exposes a Java class's constants and one nested Java interface to C# through Xamarin.Android's
 * JNI binding layer. The string keys are C# `const` values that the compiler copies into calling
 * code, so reading them never crosses into Java. The two object-valued fields, CharsetUtf8 and
 * LocalePosix, are read from the Java class through JNI on every property access. All of these go
 * through the shared `_members` peer table. The nested invoker wraps any Java object implementing
 * the CampaignStatType interface. Its `n_` static callbacks carry Java-to-managed calls, and its
 * instance methods call into Java through method IDs cached per wrapper.
 */
using System;
using System.Text;
using Android.Runtime;
using Java.Interop;

namespace Com.Jalbevia.Android.Internal {
	[global::Android.Runtime.Register ("com/jalbevia/android/internal/Constants", DoNotGenerateAcw=true)]
	public partial class Constants : global::Java.Lang.Object {
		/// <summary>
		/// Each Register attribute pairs a C# constant with the Java field name it mirrors. Because
		/// the value is a `const`, callers compiled against it keep the old string until they are
		/// rebuilt, and editing it here does not change the Java field.
		/// </summary>
		[global::Android.Runtime.Register ("BLOG_OR_ARTICLE_MODIFIED_DATE")]
		public const string BlogOrArticleModifiedDate = "modifiedDate";
		[global::Android.Runtime.Register ("BLOG_OR_ARTICLE_SUBTITLE")]
		public const string BlogOrArticleSubtitle = "subtitle";
		[global::Android.Runtime.Register ("CAMPAIGN_CONTEXT_ID")]
		public const string CampaignContextId = "routingId";
		[global::Android.Runtime.Register ("CAMPAIGN_DATA_MAP")]
		public const string CampaignDataMap = "dataMap";
		[global::Android.Runtime.Register ("CAMPAIGN_EXPERIENCE_ID")]
		public const string CampaignExperienceId = "experienceId";
		[global::Android.Runtime.Register ("CAMPAIGN_EXPERIENCE_NAME")]
		public const string CampaignExperienceName = "experienceName";
		[global::Android.Runtime.Register ("CAMPAIGN_ID")]
		public const string CampaignId = "campaignId";
		[global::Android.Runtime.Register ("CAMPAIGN_MESSAGE_CONTENT_HASH")]
		public const string CampaignMessageContentHash = "contentHash";
		/// <summary>
		/// The string "id" is also used by CampaignStatPayloadId, so code that receives only the
		/// string cannot tell which of the two constants produced it.
		/// </summary>
		[global::Android.Runtime.Register ("CAMPAIGN_MESSAGE_ID")]
		public const string CampaignMessageId = "id";
		/// <summary>
		/// CampaignMessageType, CampaignStatPayloadType and ItemType all hold "type". They are
		/// separate names for the same key text, not separate keys.
		/// </summary>
		[global::Android.Runtime.Register ("CAMPAIGN_MESSAGE_TYPE")]
		public const string CampaignMessageType = "type";
		[global::Android.Runtime.Register ("CAMPAIGN_MESSAGE_TYPE_DATA")]
		public const string CampaignMessageTypeData = "evg_md";
		[global::Android.Runtime.Register ("CAMPAIGN_MESSAGE_TYPE_IN_APP_MESSAGE")]
		public const string CampaignMessageTypeInAppMessage = "evg_mn";
		[global::Android.Runtime.Register ("CAMPAIGN_MOBILE_DATA_MESSAGES")]
		public const string CampaignMobileDataMessages = "mobileDataMessages";
		[global::Android.Runtime.Register ("CAMPAIGN_MOBILE_UI_MESSAGES")]
		public const string CampaignMobileUiMessages = "mobileUiMessages";
		[global::Android.Runtime.Register ("CAMPAIGN_NAME")]
		public const string CampaignName = "campaignName";
		[global::Android.Runtime.Register ("CAMPAIGN_PROMOTED_ITEM_KEYS")]
		public const string CampaignPromotedItemKeys = "promotedItemKeys";
		[global::Android.Runtime.Register ("CAMPAIGN_STAT_PAYLOAD_CAMPAIGN_STAT_TYPE_CLICKTHROUGH")]
		public const string CampaignStatPayloadCampaignStatTypeClickthrough = "c";
		[global::Android.Runtime.Register ("CAMPAIGN_STAT_PAYLOAD_CAMPAIGN_STAT_TYPE_DISMISSAL")]
		public const string CampaignStatPayloadCampaignStatTypeDismissal = "d";
		[global::Android.Runtime.Register ("CAMPAIGN_STAT_PAYLOAD_CAMPAIGN_STAT_TYPE_IMPRESSION")]
		public const string CampaignStatPayloadCampaignStatTypeImpression = "i";
		[global::Android.Runtime.Register ("CAMPAIGN_STAT_PAYLOAD_COMPONENT_TYPE_EXPERIENCE")]
		public const string CampaignStatPayloadComponentTypeExperience = "e";
		[global::Android.Runtime.Register ("CAMPAIGN_STAT_PAYLOAD_COMPONENT_TYPE_MESSAGE")]
		public const string CampaignStatPayloadComponentTypeMessage = "m";
		[global::Android.Runtime.Register ("CAMPAIGN_STAT_PAYLOAD_EXPERIENCE_ID")]
		public const string CampaignStatPayloadExperienceId = "eid";
		[global::Android.Runtime.Register ("CAMPAIGN_STAT_PAYLOAD_ID")]
		public const string CampaignStatPayloadId = "id";
		[global::Android.Runtime.Register ("CAMPAIGN_STAT_PAYLOAD_PROMOTED_ITEM_KEYS")]
		public const string CampaignStatPayloadPromotedItemKeys = "piks";
		[global::Android.Runtime.Register ("CAMPAIGN_STAT_PAYLOAD_STAT")]
		public const string CampaignStatPayloadStat = "stat";
		[global::Android.Runtime.Register ("CAMPAIGN_STAT_PAYLOAD_TYPE")]
		public const string CampaignStatPayloadType = "type";
		[global::Android.Runtime.Register ("CAMPAIGN_STAT_PAYLOAD_USER_GROUP")]
		public const string CampaignStatPayloadUserGroup = "ug";
		/// <summary>
		/// This has the same text, "Control", as CampaignUserGroupControl below. A string
		/// comparison against either one matches both.
		/// </summary>
		[global::Android.Runtime.Register ("CAMPAIGN_STAT_PAYLOAD_USER_GROUP_CONTROL")]
		public const string CampaignStatPayloadUserGroupControl = "Control";
		[global::Android.Runtime.Register ("CAMPAIGN_TARGET_NAME")]
		public const string CampaignTargetName = "targetName";
		[global::Android.Runtime.Register ("CAMPAIGN_TEST")]
		public const string CampaignTest = "test";
		[global::Android.Runtime.Register ("CAMPAIGN_TTL")]
		public const string CampaignTtl = "ttl";
		[global::Android.Runtime.Register ("CAMPAIGN_USER_GROUP")]
		public const string CampaignUserGroup = "userGroup";
		[global::Android.Runtime.Register ("CAMPAIGN_USER_GROUP_CONTROL")]
		public const string CampaignUserGroupControl = "Control";
		[global::Android.Runtime.Register ("CAMPAIGN_USER_GROUP_DEFAULT")]
		public const string CampaignUserGroupDefault = "Default";
		[global::Android.Runtime.Register ("CATEGORY_IS_DEPARTMENT")]
		public const string CategoryIsDepartment = "isDepartment";
		[global::Android.Runtime.Register ("EVG_PREFIX")]
		public const string EvgPrefix = "evg";
		[global::Android.Runtime.Register ("ITEM_CATEGORIES")]
		public const string ItemCategories = "categories";
		[global::Android.Runtime.Register ("ITEM_DESCRIPTION")]
		public const string ItemDescription = "description";
		[global::Android.Runtime.Register ("ITEM_EXPIRATION")]
		public const string ItemExpiration = "expiration";
		[global::Android.Runtime.Register ("ITEM_ID")]
		public const string ItemId = "_id";
		[global::Android.Runtime.Register ("ITEM_IMAGE_URL")]
		public const string ItemImageUrl = "imageUrl";
		[global::Android.Runtime.Register ("ITEM_LOCATION")]
		public const string ItemLocation = "location";
		[global::Android.Runtime.Register ("ITEM_NAME")]
		public const string ItemName = "name";
		[global::Android.Runtime.Register ("ITEM_NUM_RATINGS")]
		public const string ItemNumRatings = "numRatings";
		[global::Android.Runtime.Register ("ITEM_PROMOTION_STATE")]
		public const string ItemPromotionState = "promotionState";
		[global::Android.Runtime.Register ("ITEM_PUBLISHED")]
		public const string ItemPublished = "published";
		/// <summary>
		/// ReviewRating holds the same "rating" string as ItemRating.
		/// </summary>
		[global::Android.Runtime.Register ("ITEM_RATING")]
		public const string ItemRating = "rating";
		[global::Android.Runtime.Register ("ITEM_TAGS")]
		public const string ItemTags = "tags";
		[global::Android.Runtime.Register ("ITEM_TYPE")]
		public const string ItemType = "type";
		[global::Android.Runtime.Register ("ITEM_URL")]
		public const string ItemUrl = "url";
		[global::Android.Runtime.Register ("LINE_ITEM_ATTRIBUTED_TERM")]
		public const string LineItemAttributedTerm = "attributedTerm";
		[global::Android.Runtime.Register ("LINE_ITEM_ITEM")]
		public const string LineItemItem = "item";
		[global::Android.Runtime.Register ("LINE_ITEM_QUANTITY")]
		public const string LineItemQuantity = "quantity";
		[global::Android.Runtime.Register ("LOCATION_CITY")]
		public const string LocationCity = "city";
		[global::Android.Runtime.Register ("LOCATION_LONGLAT")]
		public const string LocationLonglat = "longlat";
		[global::Android.Runtime.Register ("LOCATION_POSTAL_CODE")]
		public const string LocationPostalCode = "postalCode";
		[global::Android.Runtime.Register ("LOCATION_STATE_PROVINCE")]
		public const string LocationStateProvince = "stateProvinceCode";
		[global::Android.Runtime.Register ("ORDER_ID")]
		public const string OrderId = "orderId";
		[global::Android.Runtime.Register ("ORDER_LINE_ITEMS")]
		public const string OrderLineItems = "lineItems";
		[global::Android.Runtime.Register ("ORDER_TOTAL_VALUE")]
		public const string OrderTotalValue = "totalValue";
		[global::Android.Runtime.Register ("ORDER_TOTAL_VALUE_CURRENCY")]
		public const string OrderTotalValueCurrency = "totalValueCurrency";
		[global::Android.Runtime.Register ("OS_NAME")]
		public const string OsName = "Android";
		[global::Android.Runtime.Register ("PRODUCT_ALTERNATE_ID")]
		public const string ProductAlternateId = "alternateId";
		[global::Android.Runtime.Register ("PRODUCT_CURRENCY")]
		public const string ProductCurrency = "currency";
		[global::Android.Runtime.Register ("PRODUCT_INVENTORY_COUNT")]
		public const string ProductInventoryCount = "inventoryCount";
		[global::Android.Runtime.Register ("PRODUCT_IS_PRODUCT")]
		public const string ProductIsProduct = "isProduct";
		[global::Android.Runtime.Register ("PRODUCT_LIST_PRICE")]
		public const string ProductListPrice = "listPrice";
		[global::Android.Runtime.Register ("PRODUCT_PRICE")]
		public const string ProductPrice = "price";
		[global::Android.Runtime.Register ("PRODUCT_PRICE_DESCRIPTION")]
		public const string ProductPriceDescription = "priceDescription";
		/// <summary>
		/// The three Push keys share a hyphenated form. Comparisons against them must use exactly
		/// these strings, including the hyphen.
		/// </summary>
		[global::Android.Runtime.Register ("PUSH_EXPERIENCE_ID")]
		public const string PushExperienceId = "evg-eid";
		[global::Android.Runtime.Register ("PUSH_PROMOTED_ITEM_KEYS")]
		public const string PushPromotedItemKeys = "evg-piks";
		[global::Android.Runtime.Register ("PUSH_TEST")]
		public const string PushTest = "evg-t";
		[global::Android.Runtime.Register ("REVIEW_CONTENT")]
		public const string ReviewContent = "content";
		[global::Android.Runtime.Register ("REVIEW_DATE")]
		public const string ReviewDate = "date";
		[global::Android.Runtime.Register ("REVIEW_ITEM_ID")]
		public const string ReviewItemId = "itemId";
		[global::Android.Runtime.Register ("REVIEW_PURCHASED")]
		public const string ReviewPurchased = "purchased";
		[global::Android.Runtime.Register ("REVIEW_RATING")]
		public const string ReviewRating = "rating";
		[global::Android.Runtime.Register ("REVIEW_TITLE")]
		public const string ReviewTitle = "title";
		[global::Android.Runtime.Register ("REVIEW_USER_DISPLAY_NAME")]
		public const string ReviewUserDisplayName = "userDisplayName";
		[global::Android.Runtime.Register ("TAG_TYPE")]
		public const string TagType = "tagType";

		/// <summary>
		/// Each get reads the Java static field through JNI using its "name.descriptor" signature
		/// and wraps the returned local reference with TransferLocalRef, so the wrapper takes
		/// ownership of it. The result is not cached, so callers that use it in a loop should store
		/// it in a local first.
		/// </summary>
		[global::Android.Runtime.Register ("CHARSET_UTF_8")]
		public static global::Java.Nio.Charset.Charset CharsetUtf8 {
			get {
				return global::Java.Lang.Object.GetObject<global::Java.Nio.Charset.Charset> (_members.StaticFields.GetObjectValue ("CHARSET_UTF_8.Ljava/nio/charset/Charset;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Works the same way as CharsetUtf8: every access performs a fresh JNI static-field read
		/// and wraps the Locale it returns.
		/// </summary>
		[global::Android.Runtime.Register ("LOCALE_POSIX")]
		public static global::Java.Util.Locale LocalePosix {
			get {
				return global::Java.Lang.Object.GetObject<global::Java.Util.Locale> (_members.StaticFields.GetObjectValue ("LOCALE_POSIX.Ljava/util/Locale;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// The single peer table for this class, looked up by its JNI class name. That name must
		/// match the Register attribute on the class, or field reads and constructor calls resolve
		/// against the wrong class.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/jalbevia/android/internal/Constants", typeof (Constants));
		/// <summary>
		/// Declared with `new`, so it hides the base member. It returns the class handle held by
		/// `_members`, not a separately created reference.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// ThresholdClass and ThresholdType report this binding's own Java class and managed type
		/// to the Java.Lang.Object base, which compares them against the runtime type of an
		/// instance.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// The runtime uses this constructor when it wraps a Java object that already exists.
		/// `transfer` states whether the wrapper takes over the passed reference or leaves it with
		/// the caller.
		/// </summary>
		protected Constants (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		/// <summary>
		/// Passing IntPtr.Zero to the base means no Java object exists yet. If a handle has already
		/// been set by the time the check runs, the method returns without creating a second Java
		/// instance.
		/// </summary>
		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe Constants () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;

			const string __id = "()V";
			try {
				// The steps must run in this order. StartCreateInstance allocates the Java object
				// for the actual runtime type of `this`, so subclasses get their own class.
				// SetHandle takes ownership of the local reference. FinishCreateInstance then runs
				// the "()V" constructor on an object that is already bound to this wrapper.
				var __o = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), null);
				SetHandle (__o.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance (__id, this, null);
			} finally {
			}
		}

		/// <summary>
		/// Wraps a Java object of the nested interface, named with `$` as JNI requires. Its members
		/// mirror those of java.lang.annotation.Annotation: annotationType, equals, hashCode and
		/// toString.
		/// </summary>
		[global::Android.Runtime.Register ("com/jalbevia/android/internal/Constants$CampaignStatType", DoNotGenerateAcw=true)]
		internal class ICampaignStatTypeInvoker : global::Java.Lang.Object, ICampaignStatType {
			static readonly JniPeerMembers _members = new XAPeerMembers ("com/jalbevia/android/internal/Constants$CampaignStatType", typeof (ICampaignStatTypeInvoker));
			/// <summary>
			/// A per-instance global reference to the wrapped object's concrete class. It differs
			/// from the static `java_class_ref`, which points at the interface itself. Method IDs
			/// are looked up against this concrete class.
			/// </summary>
			IntPtr class_ref;

			static IntPtr java_class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			protected override IntPtr ThresholdClass {
				get { return class_ref; }
			}

			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Returns the managed wrapper for a Java handle. `transfer` decides who owns the
			/// passed reference afterward.
			/// </summary>
			public static ICampaignStatType GetObject (IntPtr handle, JniHandleOwnership transfer)
			{
				return global::Java.Lang.Object.GetObject<ICampaignStatType> (handle, transfer);
			}

			/// <summary>
			/// This runs before the base constructor because it is evaluated as that constructor's
			/// argument. A handle whose Java object does not implement the interface is rejected
			/// with an InvalidCastException that names the object's actual Java class.
			/// </summary>
			static IntPtr Validate (IntPtr handle)
			{
				if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
					throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
							JNIEnv.GetClassNameFromInstance (handle), "com.jalbevia.android.internal.Constants.CampaignStatType"));
				return handle;
			}

			/// <summary>
			/// Zeroing `class_ref` after deleting it means a second Dispose call skips the delete
			/// instead of releasing the same global reference twice. The base Dispose runs last and
			/// releases the wrapped object's handle.
			/// </summary>
			protected override void Dispose (bool disposing)
			{
				if (this.class_ref != IntPtr.Zero)
					JNIEnv.DeleteGlobalRef (this.class_ref);
				this.class_ref = IntPtr.Zero;
				base.Dispose (disposing);
			}

			/// <summary>
			/// GetObjectClass returns a local reference that becomes invalid when the current JNI
			/// frame ends. The constructor promotes it to a global reference kept for the wrapper's
			/// lifetime, then frees the local one.
			/// </summary>
			public ICampaignStatTypeInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
			{
				IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
				this.class_ref = JNIEnv.NewGlobalRef (local_ref);
				JNIEnv.DeleteLocalRef (local_ref);
			}

			static Delegate cb_annotationType;
			/// <summary>
			/// The delegate is built on the first request and stored in a static field, so later
			/// requests return the same instance. The check has no lock, so two threads racing here
			/// can each build a delegate before one of them is stored.
			/// </summary>
			static Delegate GetAnnotationTypeHandler ()
			{
				if (cb_annotationType == null)
					cb_annotationType = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_AnnotationType);
				return cb_annotationType;
			}

			/// <summary>
			/// Entry point for a Java-side call. DoNotTransfer leaves ownership of `native__this`
			/// with Java. The managed result is returned to Java as a new local handle.
			/// </summary>
			static IntPtr n_AnnotationType (IntPtr jnienv, IntPtr native__this)
			{
				return JNIEnv.ToLocalJniHandle (GetObject<ICampaignStatType> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).AnnotationType());
			}

			IntPtr id_annotationType;
			public global::Java.Lang.Class AnnotationType ()
			{
				// The method ID is looked up once per wrapper against its own `class_ref` and
				// reused after that. The returned Class is wrapped with TransferLocalRef, so the
				// wrapper releases the local reference.
				if (id_annotationType == IntPtr.Zero)
					id_annotationType = JNIEnv.GetMethodID (class_ref, "annotationType", "()Ljava/lang/Class;");
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Class> (JNIEnv.CallObjectMethod  (Handle, id_annotationType), JniHandleOwnership.TransferLocalRef);
			}

			static Delegate cb_equals_Ljava_lang_Object_;
			static Delegate GetEquals_Ljava_lang_Object_Handler ()
			{
				if (cb_equals_Ljava_lang_Object_ == null)
					cb_equals_Ljava_lang_Object_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, bool>) n_Equals_Ljava_lang_Object_);
				return cb_equals_Ljava_lang_Object_;
			}

			static bool n_Equals_Ljava_lang_Object_ (IntPtr jnienv, IntPtr native__this, IntPtr native_obj)
			{
				// Both arguments are wrapped with DoNotTransfer, because the references still
				// belong to the calling Java frame.
				var __this = GetObject<ICampaignStatType> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				var obj = global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (native_obj, JniHandleOwnership.DoNotTransfer);
				return __this.Equals (obj);
			}

			IntPtr id_equals_Ljava_lang_Object_;
			public unsafe bool Equals (global::Java.Lang.Object obj)
			{
				if (id_equals_Ljava_lang_Object_ == IntPtr.Zero)
					id_equals_Ljava_lang_Object_ = JNIEnv.GetMethodID (class_ref, "equals", "(Ljava/lang/Object;)Z");
				// equals takes one parameter, so a single JValue is allocated on the stack and
				// passed to the boolean call.
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (obj);
				return JNIEnv.CallBooleanMethod  (Handle, id_equals_Ljava_lang_Object_, __args);
			}

			static Delegate cb_hashCode;
			static Delegate GetGetHashCodeHandler ()
			{
				if (cb_hashCode == null)
					cb_hashCode = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetHashCode);
				return cb_hashCode;
			}

			static int n_GetHashCode (IntPtr jnienv, IntPtr native__this)
			{
				// This calls the wrapper's own GetHashCode (the `new` one below), so the value
				// Java receives comes from Java's hashCode.
				return GetObject<ICampaignStatType> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).GetHashCode ();
			}

			IntPtr id_hashCode;
			/// <summary>
			/// Declared `new`, not `override`. A call through an `object`-typed reference therefore
			/// runs .NET's GetHashCode, not Java's hashCode. ToString below behaves the same way.
			/// </summary>
			public new int GetHashCode ()
			{
				if (id_hashCode == IntPtr.Zero)
					id_hashCode = JNIEnv.GetMethodID (class_ref, "hashCode", "()I");
				return JNIEnv.CallIntMethod  (Handle, id_hashCode);
			}

			static Delegate cb_toString;
			static Delegate GetToStringHandler ()
			{
				if (cb_toString == null)
					cb_toString = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_ToString);
				return cb_toString;
			}

			static IntPtr n_ToString (IntPtr jnienv, IntPtr native__this)
			{
				// JNIEnv.NewString turns the managed string into a Java string handle, which
				// becomes the return value of the Java call.
				return JNIEnv.NewString (GetObject<ICampaignStatType> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).ToString ());
			}

			IntPtr id_toString;
			public new string ToString ()
			{
				if (id_toString == IntPtr.Zero)
					id_toString = JNIEnv.GetMethodID (class_ref, "toString", "()Ljava/lang/String;");
				// GetString converts the Java string to a managed string, and TransferLocalRef
				// lets it release the local reference returned by CallObjectMethod.
				return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_toString), JniHandleOwnership.TransferLocalRef);
			}
		}
	}
}
