/*
 * Binds the Java class com/jalbevia/android/Jalbevia to .NET in two directions. The abstract
 * Jalbevia class sends its static members (Tag, Instance, Initialize, SetLogLevel) and its
 * constructor straight to Java through the shared _members table. For each abstract instance
 * member, a Get…Handler method builds and caches a delegate to an n_ callback, which Java reaches
 * when it calls that member on an object whose managed subclass overrides it. JalbeviaInvoker
 * works the other way: it wraps a Java object that has no managed subclass and forwards each
 * abstract member to Java. Its string arguments are turned into JNI local references that each
 * method deletes in a finally block.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Jalbevia.Android {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.jalbevia.android']/class[@name='Jalbevia']"
	[global::Android.Runtime.Register ("com/jalbevia/android/Jalbevia", DoNotGenerateAcw=true)]
	public abstract class Jalbevia : Java.Lang.Object {

		// Metadata.xml XPath field reference: path="/api/package[@name='com.jalbevia.android']/class[@name='Jalbevia']/field[@name='TAG']"
		[Register ("TAG")]
		protected static string Tag {
			// The TAG field is read anew on every access, not cached, so each read crosses JNI.
			// GetObjectValue returns a local reference, and TransferLocalRef lets GetString
			// release it once the Java string has been copied into a managed string.
			get {
				return JNIEnv.GetString (_members.StaticFields.GetObjectValue ("TAG.Ljava/lang/String;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Per-class member table keyed to the Java class name and this managed type. The
		/// constructor, Tag, Instance, Initialize, SetLogLevel, class_ref and both threshold
		/// properties all read it. It resolves and caches method and field IDs from keys of the
		/// form name.signature, such as "setLogLevel.(I)V".
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/jalbevia/android/Jalbevia", typeof (Jalbevia));

		/// <summary>
		/// Handle of the Java class object, exposed internally so other bindings in the assembly
		/// can reach this class without looking it up again.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// The runtime uses this table for the member calls of an instance. JalbeviaInvoker
		/// overrides it again with a table keyed to its own type.
		/// </summary>
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Reports the Java class handle that belongs to this binding level, read from the same
		/// shared table as class_ref.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// Reports the managed type recorded in _members, which is Jalbevia here and
		/// JalbeviaInvoker in the invoker.
		/// </summary>
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps a Java object that already exists instead of creating one. The transfer value
		/// tells the base class whether it takes over the reference passed in. JalbeviaInvoker
		/// reaches Java objects only through this constructor.
		/// </summary>
		protected Jalbevia (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.jalbevia.android']/class[@name='Jalbevia']/constructor[@name='Jalbevia' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe Jalbevia () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A non-zero handle here means the Java side already exists and the managed peer is
			// being attached to it, so a second Java object must not be created.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// StartCreateInstance is given this.GetType(), so a managed subclass is built from
				// its own Java peer class rather than from com/jalbevia/android/Jalbevia itself.
				var __0 = _members.InstanceMethods.StartCreateInstance ("()V", this.GetType (), null);
				// The local reference from StartCreateInstance is handed to this object with
				// TransferLocalRef, so this object owns it from here on and the caller must not
				// delete it.
				SetHandle (__0.Handle, JniHandleOwnership.TransferLocalRef);
				// Runs the no-argument Java constructor on the instance that StartCreateInstance
				// only allocated. The managed handle was set one step earlier, so it is already in
				// place when this runs.
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			} finally {
			}
		}

		/// <summary>
		/// Caches the delegate for getAccountId. It stays null until the runtime first asks for the
		/// handler named in the Register attribute, so a class that never needs the callback never
		/// builds it.
		/// </summary>
		static Delegate? cb_getAccountId;
#pragma warning disable 0169
		/// <summary>
		/// Reached by the name given in the Register attribute, not by a direct call. The first
		/// call wraps n_GetAccountId with JNINativeWrapper.CreateDelegate, and later calls return
		/// the cached delegate.
		/// </summary>
		static Delegate GetGetAccountIdHandler ()
		{
			if (cb_getAccountId == null)
				cb_getAccountId = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetAccountId);
			return cb_getAccountId;
		}

		/// <summary>
		/// Entry point when Java calls getAccountId on an object backed by a managed subclass.
		/// DoNotTransfer is used because the reference to this belongs to the JNI caller and must
		/// not be released here.
		/// </summary>
		static IntPtr n_GetAccountId (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Jalbevia.Android.Jalbevia __this = global::Java.Lang.Object.GetObject<global::Com.Jalbevia.Android.Jalbevia> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// NewString creates a new local reference to a Java string holding the managed value,
			// and that reference is handed back to Java as the method's result.
			return JNIEnv.NewString (__this.AccountId);
		}
#pragma warning restore 0169

		static Delegate? cb_setAccountId_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetSetAccountId_Ljava_lang_String_Handler ()
		{
			if (cb_setAccountId_Ljava_lang_String_ == null)
				cb_setAccountId_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetAccountId_Ljava_lang_String_);
			return cb_setAccountId_Ljava_lang_String_;
		}

		/// <summary>
		/// Java-to-managed path for setAccountId. It resolves the managed peer, then converts the
		/// Java string argument without taking ownership of it.
		/// </summary>
		static void n_SetAccountId_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Jalbevia.Android.Jalbevia __this = global::Java.Lang.Object.GetObject<global::Com.Jalbevia.Android.Jalbevia> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			string? p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			// A null Java string arrives as a null p0. The ! operator only silences the nullable
			// warning, so null still reaches the AccountId setter of the subclass.
			__this.AccountId = p0!;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalbevia.android']/class[@name='Jalbevia']/method[@name='getAccountId' and count(parameter)=0]"
		public abstract string? AccountId {
			// Maps this getter to the Java method getAccountId with JNI signature
			// ()Ljava/lang/String;. The third argument names the connector method that supplies
			// the callback delegate.
			[Register ("getAccountId", "()Ljava/lang/String;", "GetGetAccountIdHandler")]
			get;
			// Maps the setter to setAccountId taking one String and returning void. It is bound
			// separately from the getter, through its own connector.
			[Register ("setAccountId", "(Ljava/lang/String;)V", "GetSetAccountId_Ljava_lang_String_Handler")]
			set;
		}

		/// <summary>
		/// Delegate cache for getAnonymousId. It is filled on the first request, in the same way as
		/// the AccountId cache.
		/// </summary>
		static Delegate? cb_getAnonymousId;
#pragma warning disable 0169
		/// <summary>
		/// Lazily builds the delegate for n_GetAnonymousId and then reuses it on later requests.
		/// </summary>
		static Delegate GetGetAnonymousIdHandler ()
		{
			if (cb_getAnonymousId == null)
				cb_getAnonymousId = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetAnonymousId);
			return cb_getAnonymousId;
		}

		/// <summary>
		/// Resolves the managed peer of the Java caller without taking over the reference, then
		/// returns AnonymousId as a new local Java string.
		/// </summary>
		static IntPtr n_GetAnonymousId (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Jalbevia.Android.Jalbevia __this = global::Java.Lang.Object.GetObject<global::Com.Jalbevia.Android.Jalbevia> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.NewString (__this.AnonymousId);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalbevia.android']/class[@name='Jalbevia']/method[@name='getAnonymousId' and count(parameter)=0]"
		public abstract string? AnonymousId {
			// AnonymousId binds only a getter, so no Java setter is connected for it.
			[Register ("getAnonymousId", "()Ljava/lang/String;", "GetGetAnonymousIdHandler")]
			get;
		}

		/// <summary>
		/// Delegate cache for getGlobalContext. It stays null until the runtime asks for the
		/// handler.
		/// </summary>
		static Delegate? cb_getGlobalContext;
#pragma warning disable 0169
		/// <summary>
		/// Creates the callback delegate once and returns the same instance after that.
		/// </summary>
		static Delegate GetGetGlobalContextHandler ()
		{
			if (cb_getGlobalContext == null)
				cb_getGlobalContext = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetGlobalContext);
			return cb_getGlobalContext;
		}

		/// <summary>
		/// Callback for getGlobalContext. Its result is an object rather than a string, so it goes
		/// back through ToLocalJniHandle instead of NewString.
		/// </summary>
		static IntPtr n_GetGlobalContext (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Jalbevia.Android.Jalbevia __this = global::Java.Lang.Object.GetObject<global::Com.Jalbevia.Android.Jalbevia> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// ToLocalJniHandle gives Java a local reference to the Java object behind the managed
			// IContext that the subclass returns.
			return JNIEnv.ToLocalJniHandle (__this.GlobalContext);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalbevia.android']/class[@name='Jalbevia']/method[@name='getGlobalContext' and count(parameter)=0]"
		public abstract global::Com.Jalbevia.Android.IContext GlobalContext {
			// The JNI return type is com/jalbevia/android/Context, which the managed side sees as
			// the interface IContext.
			[Register ("getGlobalContext", "()Lcom/jalbevia/android/Context;", "GetGetGlobalContextHandler")]
			get;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalbevia.android']/class[@name='Jalbevia']/method[@name='getInstance' and count(parameter)=0]"
		public static unsafe global::Com.Jalbevia.Android.Jalbevia Instance {
			// Static and not overridable, so no connector name is given, and Java never calls back
			// into managed code for it.
			[Register ("getInstance", "()Lcom/jalbevia/android/Jalbevia;", "")]
			get {
				// Lookup key in name.signature form. _members uses it to resolve and cache the
				// static method ID.
				const string __id = "getInstance.()Lcom/jalbevia/android/Jalbevia;";
				try {
					// Null is passed because getInstance takes no arguments. The call returns a
					// local reference to the Java object.
					var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
					// TransferLocalRef lets GetObject take the returned local reference and
					// release it. When no managed peer exists yet, the abstract type is wrapped
					// through JalbeviaInvoker.
					return global::Java.Lang.Object.GetObject<global::Com.Jalbevia.Android.Jalbevia> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		/// <summary>
		/// Delegate cache for getUserId, filled lazily on the first request.
		/// </summary>
		static Delegate? cb_getUserId;
#pragma warning disable 0169
		/// <summary>
		/// Returns the delegate for n_GetUserId and builds it only on the first call.
		/// </summary>
		static Delegate GetGetUserIdHandler ()
		{
			if (cb_getUserId == null)
				cb_getUserId = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetUserId);
			return cb_getUserId;
		}

		/// <summary>
		/// Java-to-managed path for getUserId. It reads UserId from the managed override and
		/// returns it as a new local Java string.
		/// </summary>
		static IntPtr n_GetUserId (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Jalbevia.Android.Jalbevia __this = global::Java.Lang.Object.GetObject<global::Com.Jalbevia.Android.Jalbevia> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.NewString (__this.UserId);
		}
#pragma warning restore 0169

		/// <summary>
		/// Delegate cache for setUserId, kept separate from the getter's cache.
		/// </summary>
		static Delegate? cb_setUserId_Ljava_lang_String_;
#pragma warning disable 0169
		/// <summary>
		/// Builds the setUserId callback delegate once and reuses it afterward.
		/// </summary>
		static Delegate GetSetUserId_Ljava_lang_String_Handler ()
		{
			if (cb_setUserId_Ljava_lang_String_ == null)
				cb_setUserId_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetUserId_Ljava_lang_String_);
			return cb_setUserId_Ljava_lang_String_;
		}

		/// <summary>
		/// Converts the Java string argument while the caller keeps ownership of it, then assigns
		/// it to UserId. A null Java string arrives as null.
		/// </summary>
		static void n_SetUserId_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Jalbevia.Android.Jalbevia __this = global::Java.Lang.Object.GetObject<global::Com.Jalbevia.Android.Jalbevia> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			string? p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.UserId = p0!;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalbevia.android']/class[@name='Jalbevia']/method[@name='getUserId' and count(parameter)=0]"
		public abstract string? UserId {
			// Binds the UserId getter to getUserId with signature ()Ljava/lang/String;.
			[Register ("getUserId", "()Ljava/lang/String;", "GetGetUserIdHandler")]
			get;
			// Binds the UserId setter to setUserId with signature (Ljava/lang/String;)V.
			[Register ("setUserId", "(Ljava/lang/String;)V", "GetSetUserId_Ljava_lang_String_Handler")]
			set;
		}

		/// <summary>
		/// Delegate cache for getScreenForActivity, filled on the first request.
		/// </summary>
		static Delegate? cb_getScreenForActivity_Landroid_app_Activity_;
#pragma warning disable 0169
		/// <summary>
		/// The delegate type has three IntPtr inputs: the JNI environment, the Java this, and the
		/// Activity argument, plus an IntPtr result.
		/// </summary>
		static Delegate GetGetScreenForActivity_Landroid_app_Activity_Handler ()
		{
			if (cb_getScreenForActivity_Landroid_app_Activity_ == null)
				cb_getScreenForActivity_Landroid_app_Activity_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_GetScreenForActivity_Landroid_app_Activity_);
			return cb_getScreenForActivity_Landroid_app_Activity_;
		}

		/// <summary>
		/// Both the Java this and the Activity argument are wrapped with DoNotTransfer, because the
		/// JNI caller still owns those references.
		/// </summary>
		static IntPtr n_GetScreenForActivity_Landroid_app_Activity_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Jalbevia.Android.Jalbevia __this = global::Java.Lang.Object.GetObject<global::Com.Jalbevia.Android.Jalbevia> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Android.App.Activity p0 = global::Java.Lang.Object.GetObject<global::Android.App.Activity> (native_p0, JniHandleOwnership.DoNotTransfer)!;
			// The IScreen result goes back to Java as a new local reference made by
			// ToLocalJniHandle.
			return JNIEnv.ToLocalJniHandle (__this.GetScreenForActivity (p0));
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalbevia.android']/class[@name='Jalbevia']/method[@name='getScreenForActivity' and count(parameter)=1 and parameter[1][@type='android.app.Activity']]"
		[Register ("getScreenForActivity", "(Landroid/app/Activity;)Lcom/jalbevia/android/Screen;", "GetGetScreenForActivity_Landroid_app_Activity_Handler")]
		public abstract global::Com.Jalbevia.Android.IScreen GetScreenForActivity (global::Android.App.Activity p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalbevia.android']/class[@name='Jalbevia']/method[@name='initialize' and count(parameter)=1 and parameter[1][@type='android.app.Application']]"
		[Register ("initialize", "(Landroid/app/Application;)V", "")]
		public static unsafe void Initialize (global::Android.App.Application application)
		{
			// Key for the static method initialize, which takes an android.app.Application and
			// returns void.
			const string __id = "initialize.(Landroid/app/Application;)V";
			try {
				// The one-slot argument block lives on the stack and is needed only for the
				// duration of the call.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null application is sent to Java as a null reference (IntPtr.Zero). Otherwise,
				// the handle of its Java peer is passed, and ownership stays with the managed
				// object.
				__args [0] = new JniArgumentValue ((application == null) ? IntPtr.Zero : ((global::Java.Lang.Object) application).Handle);
				// Runs the static Java initialize with the single argument. Any Java exception is
				// left to the JNI invocation layer.
				_members.StaticMethods.InvokeVoidMethod (__id, __args);
			} finally {
			}
		}

		/// <summary>
		/// Delegate cache for processIntent, filled the first time the handler is requested.
		/// </summary>
		static Delegate? cb_processIntent_Landroid_content_Intent_;
#pragma warning disable 0169
		/// <summary>
		/// The delegate returns bool, matching the Z return type of the JNI signature.
		/// </summary>
		static Delegate GetProcessIntent_Landroid_content_Intent_Handler ()
		{
			if (cb_processIntent_Landroid_content_Intent_ == null)
				cb_processIntent_Landroid_content_Intent_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, bool>) n_ProcessIntent_Landroid_content_Intent_);
			return cb_processIntent_Landroid_content_Intent_;
		}

		/// <summary>
		/// Wraps the Java this and the Intent without taking over their references, then passes the
		/// override's bool result back to Java as is.
		/// </summary>
		static bool n_ProcessIntent_Landroid_content_Intent_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Jalbevia.Android.Jalbevia __this = global::Java.Lang.Object.GetObject<global::Com.Jalbevia.Android.Jalbevia> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Android.Content.Intent p0 = global::Java.Lang.Object.GetObject<global::Android.Content.Intent> (native_p0, JniHandleOwnership.DoNotTransfer)!;
			bool __ret = __this.ProcessIntent (p0);
			return __ret;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalbevia.android']/class[@name='Jalbevia']/method[@name='processIntent' and count(parameter)=1 and parameter[1][@type='android.content.Intent']]"
		[Register ("processIntent", "(Landroid/content/Intent;)Z", "GetProcessIntent_Landroid_content_Intent_Handler")]
		public abstract bool ProcessIntent (global::Android.Content.Intent p0);

		/// <summary>
		/// Delegate cache for reset. The callback takes only the JNI environment and the Java this.
		/// </summary>
		static Delegate? cb_reset;
#pragma warning disable 0169
		/// <summary>
		/// Builds the Action delegate for n_Reset once and reuses it after that.
		/// </summary>
		static Delegate GetResetHandler ()
		{
			if (cb_reset == null)
				cb_reset = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_Reset);
			return cb_reset;
		}

		/// <summary>
		/// Resolves the managed peer and calls its Reset override. The callback has no arguments to
		/// convert and no result.
		/// </summary>
		static void n_Reset (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Jalbevia.Android.Jalbevia __this = global::Java.Lang.Object.GetObject<global::Com.Jalbevia.Android.Jalbevia> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.Reset ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalbevia.android']/class[@name='Jalbevia']/method[@name='reset' and count(parameter)=0]"
		[Register ("reset", "()V", "GetResetHandler")]
		public abstract void Reset ();

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalbevia.android']/class[@name='Jalbevia']/method[@name='setLogLevel' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("setLogLevel", "(I)V", "")]
		public static unsafe void SetLogLevel ([global::Android.Runtime.IntDefAttribute (Type = "Com.Jalbevia.Android.ILogLevel", Fields = new []{ "Error", "Warn", "Info", "Debug", "Off", "All" })] int logLevel)
		{
			// Key for the static setLogLevel, which takes a Java int and returns void.
			const string __id = "setLogLevel.(I)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// The int is passed to Java unchanged. The IntDef attribute only lists the
				// ILogLevel names; nothing here checks the range.
				__args [0] = new JniArgumentValue (logLevel);
				_members.StaticMethods.InvokeVoidMethod (__id, __args);
			} finally {
			}
		}

		/// <summary>
		/// Delegate cache for setAccountAttribute. The callback takes two Java strings.
		/// </summary>
		static Delegate? cb_setAccountAttribute_Ljava_lang_String_Ljava_lang_String_;
#pragma warning disable 0169
		/// <summary>
		/// Builds the four-IntPtr Action delegate once: environment, this, and two string
		/// arguments.
		/// </summary>
		static Delegate GetSetAccountAttribute_Ljava_lang_String_Ljava_lang_String_Handler ()
		{
			if (cb_setAccountAttribute_Ljava_lang_String_Ljava_lang_String_ == null)
				cb_setAccountAttribute_Ljava_lang_String_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_SetAccountAttribute_Ljava_lang_String_Ljava_lang_String_);
			return cb_setAccountAttribute_Ljava_lang_String_Ljava_lang_String_;
		}

		/// <summary>
		/// Both strings are converted with DoNotTransfer, and either one may be null. They are
		/// passed on in their original order.
		/// </summary>
		static void n_SetAccountAttribute_Ljava_lang_String_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			global::Com.Jalbevia.Android.Jalbevia __this = global::Java.Lang.Object.GetObject<global::Com.Jalbevia.Android.Jalbevia> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			string? p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			string? p1 = JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer);
			__this.SetAccountAttribute (p0, p1);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalbevia.android']/class[@name='Jalbevia']/method[@name='setAccountAttribute' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String']]"
		[Register ("setAccountAttribute", "(Ljava/lang/String;Ljava/lang/String;)V", "GetSetAccountAttribute_Ljava_lang_String_Ljava_lang_String_Handler")]
		public abstract void SetAccountAttribute (string p0, string p1);

		/// <summary>
		/// Delegate cache for setFirebaseToken, built on the first request.
		/// </summary>
		static Delegate? cb_setFirebaseToken_Ljava_lang_String_;
#pragma warning disable 0169
		/// <summary>
		/// Returns the delegate for n_SetFirebaseToken and creates it only when it is null.
		/// </summary>
		static Delegate GetSetFirebaseToken_Ljava_lang_String_Handler ()
		{
			if (cb_setFirebaseToken_Ljava_lang_String_ == null)
				cb_setFirebaseToken_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetFirebaseToken_Ljava_lang_String_);
			return cb_setFirebaseToken_Ljava_lang_String_;
		}

		/// <summary>
		/// Converts the token argument without taking ownership of it and passes it, possibly null,
		/// to the SetFirebaseToken override.
		/// </summary>
		static void n_SetFirebaseToken_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Jalbevia.Android.Jalbevia __this = global::Java.Lang.Object.GetObject<global::Com.Jalbevia.Android.Jalbevia> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			string? p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.SetFirebaseToken (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalbevia.android']/class[@name='Jalbevia']/method[@name='setFirebaseToken' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("setFirebaseToken", "(Ljava/lang/String;)V", "GetSetFirebaseToken_Ljava_lang_String_Handler")]
		public abstract void SetFirebaseToken (string p0);

		/// <summary>
		/// Delegate cache for setUserAttribute, which is shaped like setAccountAttribute.
		/// </summary>
		static Delegate? cb_setUserAttribute_Ljava_lang_String_Ljava_lang_String_;
#pragma warning disable 0169
		/// <summary>
		/// Builds the delegate for the two-string callback once and reuses it.
		/// </summary>
		static Delegate GetSetUserAttribute_Ljava_lang_String_Ljava_lang_String_Handler ()
		{
			if (cb_setUserAttribute_Ljava_lang_String_Ljava_lang_String_ == null)
				cb_setUserAttribute_Ljava_lang_String_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_SetUserAttribute_Ljava_lang_String_Ljava_lang_String_);
			return cb_setUserAttribute_Ljava_lang_String_Ljava_lang_String_;
		}

		/// <summary>
		/// Converts both Java strings without taking ownership, then calls SetUserAttribute with
		/// them in order.
		/// </summary>
		static void n_SetUserAttribute_Ljava_lang_String_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			global::Com.Jalbevia.Android.Jalbevia __this = global::Java.Lang.Object.GetObject<global::Com.Jalbevia.Android.Jalbevia> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			string? p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			string? p1 = JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer);
			__this.SetUserAttribute (p0, p1);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalbevia.android']/class[@name='Jalbevia']/method[@name='setUserAttribute' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String']]"
		[Register ("setUserAttribute", "(Ljava/lang/String;Ljava/lang/String;)V", "GetSetUserAttribute_Ljava_lang_String_Ljava_lang_String_Handler")]
		public abstract void SetUserAttribute (string p0, string p1);

		/// <summary>
		/// Delegate cache for start(ClientConfiguration). The two-string start overload keeps a
		/// separate cache.
		/// </summary>
		static Delegate? cb_start_Lcom_jalbevia_android_ClientConfiguration_;
#pragma warning disable 0169
		/// <summary>
		/// Uses a connector name that includes the parameter type, so it is kept apart from the
		/// two-string Start overload.
		/// </summary>
		static Delegate GetStart_Lcom_jalbevia_android_ClientConfiguration_Handler ()
		{
			if (cb_start_Lcom_jalbevia_android_ClientConfiguration_ == null)
				cb_start_Lcom_jalbevia_android_ClientConfiguration_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_Start_Lcom_jalbevia_android_ClientConfiguration_);
			return cb_start_Lcom_jalbevia_android_ClientConfiguration_;
		}

		/// <summary>
		/// Wraps the ClientConfiguration argument with DoNotTransfer before calling the managed
		/// Start override.
		/// </summary>
		static void n_Start_Lcom_jalbevia_android_ClientConfiguration_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Jalbevia.Android.Jalbevia __this = global::Java.Lang.Object.GetObject<global::Com.Jalbevia.Android.Jalbevia> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Com.Jalbevia.Android.ClientConfiguration p0 = global::Java.Lang.Object.GetObject<global::Com.Jalbevia.Android.ClientConfiguration> (native_p0, JniHandleOwnership.DoNotTransfer)!;
			__this.Start (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalbevia.android']/class[@name='Jalbevia']/method[@name='start' and count(parameter)=1 and parameter[1][@type='com.jalbevia.android.ClientConfiguration']]"
		[Register ("start", "(Lcom/jalbevia/android/ClientConfiguration;)V", "GetStart_Lcom_jalbevia_android_ClientConfiguration_Handler")]
		public abstract void Start (global::Com.Jalbevia.Android.ClientConfiguration p0);

		/// <summary>
		/// Delegate cache for the two-string start overload. Its handler and callback are marked
		/// Obsolete.
		/// </summary>
		static Delegate? cb_start_Ljava_lang_String_Ljava_lang_String_;
#pragma warning disable 0169
		/// <summary>
		/// Obsolete here matches the Obsolete marking on the invoker's override of the same Java
		/// method.
		/// </summary>
		[global::System.Obsolete]
		static Delegate GetStart_Ljava_lang_String_Ljava_lang_String_Handler ()
		{
			if (cb_start_Ljava_lang_String_Ljava_lang_String_ == null)
				cb_start_Ljava_lang_String_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_Start_Ljava_lang_String_Ljava_lang_String_);
			return cb_start_Ljava_lang_String_Ljava_lang_String_;
		}

		/// <summary>
		/// Callback for the two-string start overload. Either argument may arrive as null.
		/// </summary>
		[global::System.Obsolete]
		static void n_Start_Ljava_lang_String_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			global::Com.Jalbevia.Android.Jalbevia __this = global::Java.Lang.Object.GetObject<global::Com.Jalbevia.Android.Jalbevia> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			string? p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			string? p1 = JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer);
			// Calls the managed two-string Start override with the converted strings.
			__this.Start (p0, p1);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalbevia.android']/class[@name='Jalbevia']/method[@name='start' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String']]"
		[Register ("start", "(Ljava/lang/String;Ljava/lang/String;)V", "GetStart_Ljava_lang_String_Ljava_lang_String_Handler")]
		public abstract void Start (string? p0, string? p1);
	}

	/// <summary>
	/// Wraps Java Jalbevia objects that have no managed subclass, such as the one getInstance
	/// returns, and forwards every abstract member to Java. It shares the Java class name with
	/// Jalbevia. DoNotGenerateAcw is set because that Java class already exists, so no callable
	/// wrapper is built for it.
	/// </summary>
	[global::Android.Runtime.Register ("com/jalbevia/android/Jalbevia", DoNotGenerateAcw=true)]
	internal class JalbeviaInvoker : Jalbevia {

		/// <summary>
		/// Passes the handle and the ownership mode straight to Jalbevia's wrapping constructor, so
		/// no Java object is created.
		/// </summary>
		public JalbeviaInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) {}

		/// <summary>
		/// This member table is keyed to JalbeviaInvoker, so ThresholdType reports the invoker
		/// type, while ThresholdClass is inherited from Jalbevia.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/jalbevia/android/Jalbevia", typeof (JalbeviaInvoker));

		/// <summary>
		/// Gives the invoker's calls the table keyed to JalbeviaInvoker instead of the base class
		/// table.
		/// </summary>
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Reports JalbeviaInvoker as the managed type, while ThresholdClass is still inherited
		/// from Jalbevia.
		/// </summary>
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalbevia.android']/class[@name='Jalbevia']/method[@name='getAccountId' and count(parameter)=0]"
		public override unsafe string? AccountId {
			[Register ("getAccountId", "()Ljava/lang/String;", "GetGetAccountIdHandler")]
			get {
				// The key must match the Java name and signature exactly, or the method ID lookup
				// fails.
				const string __id = "getAccountId.()Ljava/lang/String;";
				// InvokeAbstractObjectMethod dispatches on the actual class of the Java object, so
				// a Java subclass's getAccountId is the one that runs.
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
				// TransferLocalRef lets GetString release the returned local reference once the
				// text is copied. A null Java result becomes null.
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
			[Register ("setAccountId", "(Ljava/lang/String;)V", "GetSetAccountId_Ljava_lang_String_Handler")]
			set {
				// The local Java string is created before the try block, so the finally block
				// always has a reference to delete.
				var native_value = JNIEnv.NewString (value);
				const string __id = "setAccountId.(Ljava/lang/String;)V";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_value);
					_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
				} finally {
					// Deleting the local reference after the call keeps repeated setter calls from
					// building up local references on this thread.
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalbevia.android']/class[@name='Jalbevia']/method[@name='getAnonymousId' and count(parameter)=0]"
		public override unsafe string? AnonymousId {
			[Register ("getAnonymousId", "()Ljava/lang/String;", "GetGetAnonymousIdHandler")]
			get {
				// Key for getAnonymousId. The property is read-only, so there is no matching
				// setter key.
				const string __id = "getAnonymousId.()Ljava/lang/String;";
				// Dispatches getAnonymousId on the Java object and returns a local reference to
				// the result.
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
				// Copies the result into a managed string and releases the local reference.
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalbevia.android']/class[@name='Jalbevia']/method[@name='getGlobalContext' and count(parameter)=0]"
		public override unsafe global::Com.Jalbevia.Android.IContext GlobalContext {
			[Register ("getGlobalContext", "()Lcom/jalbevia/android/Context;", "GetGetGlobalContextHandler")]
			get {
				// Key for getGlobalContext, whose declared Java return type is
				// com/jalbevia/android/Context.
				const string __id = "getGlobalContext.()Lcom/jalbevia/android/Context;";
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
				// GetObject takes over the local reference and returns the managed IContext
				// wrapper. The ! operator only silences the nullable warning.
				return global::Java.Lang.Object.GetObject<global::Com.Jalbevia.Android.IContext> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalbevia.android']/class[@name='Jalbevia']/method[@name='getUserId' and count(parameter)=0]"
		public override unsafe string? UserId {
			[Register ("getUserId", "()Ljava/lang/String;", "GetGetUserIdHandler")]
			get {
				// Key for getUserId, resolved once by _members and then cached.
				const string __id = "getUserId.()Ljava/lang/String;";
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
				// Releases the returned local reference once its text is copied into a managed
				// string.
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
			[Register ("setUserId", "(Ljava/lang/String;)V", "GetSetUserId_Ljava_lang_String_Handler")]
			set {
				// Creates the Java string outside the try block so it can be deleted after the
				// call.
				var native_value = JNIEnv.NewString (value);
				const string __id = "setUserId.(Ljava/lang/String;)V";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_value);
					// Calls setUserId on the Java object with the single string argument.
					_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
				} finally {
					// Releases the local string, whether the call returns normally or throws.
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalbevia.android']/class[@name='Jalbevia']/method[@name='getScreenForActivity' and count(parameter)=1 and parameter[1][@type='android.app.Activity']]"
		[Register ("getScreenForActivity", "(Landroid/app/Activity;)Lcom/jalbevia/android/Screen;", "GetGetScreenForActivity_Landroid_app_Activity_Handler")]
		public override unsafe global::Com.Jalbevia.Android.IScreen GetScreenForActivity (global::Android.App.Activity p0)
		{
			// Key for getScreenForActivity, taking an android.app.Activity and returning
			// com/jalbevia/android/Screen.
			const string __id = "getScreenForActivity.(Landroid/app/Activity;)Lcom/jalbevia/android/Screen;";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// A null activity is sent as a Java null. Otherwise, its existing handle is passed, so
			// there is no local reference to delete afterward.
			__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
			// Takes ownership of the returned local reference and wraps it as IScreen.
			return global::Java.Lang.Object.GetObject<global::Com.Jalbevia.Android.IScreen> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalbevia.android']/class[@name='Jalbevia']/method[@name='processIntent' and count(parameter)=1 and parameter[1][@type='android.content.Intent']]"
		[Register ("processIntent", "(Landroid/content/Intent;)Z", "GetProcessIntent_Landroid_content_Intent_Handler")]
		public override unsafe bool ProcessIntent (global::Android.Content.Intent p0)
		{
			// Key for processIntent. The Z in the signature marks a boolean return value.
			const string __id = "processIntent.(Landroid/content/Intent;)Z";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// A null intent is sent as a Java null. Otherwise, the managed peer's handle is passed
			// without a transfer of ownership.
			__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			// InvokeAbstractBooleanMethod returns the Java boolean already converted to bool.
			var __rm = _members.InstanceMethods.InvokeAbstractBooleanMethod (__id, this, __args);
			return __rm;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalbevia.android']/class[@name='Jalbevia']/method[@name='reset' and count(parameter)=0]"
		[Register ("reset", "()V", "GetResetHandler")]
		public override unsafe void Reset ()
		{
			const string __id = "reset.()V";
			// Calls reset on the Java object with no arguments and no result.
			_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, null);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalbevia.android']/class[@name='Jalbevia']/method[@name='setAccountAttribute' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String']]"
		[Register ("setAccountAttribute", "(Ljava/lang/String;Ljava/lang/String;)V", "GetSetAccountAttribute_Ljava_lang_String_Ljava_lang_String_Handler")]
		public override unsafe void SetAccountAttribute (string? p0, string? p1)
		{
			// Both strings are converted before the try block. The finally block then deletes both
			// local references.
			var native_p0 = JNIEnv.NewString (p0);
			var native_p1 = JNIEnv.NewString (p1);
			const string __id = "setAccountAttribute.(Ljava/lang/String;Ljava/lang/String;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_p0);
				__args [1] = new JniArgumentValue (native_p1);
				// Passes the two arguments to setAccountAttribute in the order given.
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				// Releases both local string references after the call, whether it returns or
				// throws.
				JNIEnv.DeleteLocalRef (native_p0);
				JNIEnv.DeleteLocalRef (native_p1);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalbevia.android']/class[@name='Jalbevia']/method[@name='setFirebaseToken' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("setFirebaseToken", "(Ljava/lang/String;)V", "GetSetFirebaseToken_Ljava_lang_String_Handler")]
		public override unsafe void SetFirebaseToken (string? p0)
		{
			// Converts the token into a local Java string. A null token becomes a null reference.
			var native_p0 = JNIEnv.NewString (p0);
			const string __id = "setFirebaseToken.(Ljava/lang/String;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				// Calls setFirebaseToken on the Java object with the single converted argument.
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				// Deletes the local reference once the call is done.
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalbevia.android']/class[@name='Jalbevia']/method[@name='setUserAttribute' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String']]"
		[Register ("setUserAttribute", "(Ljava/lang/String;Ljava/lang/String;)V", "GetSetUserAttribute_Ljava_lang_String_Ljava_lang_String_Handler")]
		public override unsafe void SetUserAttribute (string? p0, string? p1)
		{
			// Converts the two attribute strings before the try block, in the same way as
			// SetAccountAttribute.
			var native_p0 = JNIEnv.NewString (p0);
			var native_p1 = JNIEnv.NewString (p1);
			const string __id = "setUserAttribute.(Ljava/lang/String;Ljava/lang/String;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_p0);
				__args [1] = new JniArgumentValue (native_p1);
				// Calls setUserAttribute on the Java object, keeping the argument order.
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				// Frees both local string references after the call.
				JNIEnv.DeleteLocalRef (native_p0);
				JNIEnv.DeleteLocalRef (native_p1);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalbevia.android']/class[@name='Jalbevia']/method[@name='start' and count(parameter)=1 and parameter[1][@type='com.jalbevia.android.ClientConfiguration']]"
		[Register ("start", "(Lcom/jalbevia/android/ClientConfiguration;)V", "GetStart_Lcom_jalbevia_android_ClientConfiguration_Handler")]
		public override unsafe void Start (global::Com.Jalbevia.Android.ClientConfiguration p0)
		{
			// Key for the start overload that takes a ClientConfiguration, which is separate from
			// the two-string overload's key.
			const string __id = "start.(Lcom/jalbevia/android/ClientConfiguration;)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// Sends the configuration's existing handle, or a Java null when p0 is null, so there
			// is no local reference to release.
			__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			// Calls start on the Java object with the configuration argument.
			_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
		}

		/// <summary>
		/// Only the invoker's override gives the Obsolete attribute a message. The abstract
		/// declaration is not marked Obsolete.
		/// </summary>
		[global::System.Obsolete ("deprecated")]
		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalbevia.android']/class[@name='Jalbevia']/method[@name='start' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String']]"
		[Register ("start", "(Ljava/lang/String;Ljava/lang/String;)V", "GetStart_Ljava_lang_String_Ljava_lang_String_Handler")]
		public override unsafe void Start (string? p0, string? p1)
		{
			// Converts both strings into local references before the call, and the finally block
			// deletes them.
			var native_p0 = JNIEnv.NewString (p0);
			var native_p1 = JNIEnv.NewString (p1);
			const string __id = "start.(Ljava/lang/String;Ljava/lang/String;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_p0);
				__args [1] = new JniArgumentValue (native_p1);
				// Calls the two-string start overload on the Java object.
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				// Releases both local references, whether the Java call succeeds or throws.
				JNIEnv.DeleteLocalRef (native_p0);
				JNIEnv.DeleteLocalRef (native_p1);
			}
		}

	}
}
