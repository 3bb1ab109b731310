/*
 * Binds the Java ClientConfiguration class and its nested Builder, so managed code can read an
 * account, a dataset and a push-notification flag, and can build a configuration by chaining
 * builder calls. Calls from managed code go through a per-class peer-members object, which invokes
 * the Java method by its name-plus-signature key and wraps the returned local reference. Calls
 * from Java go through lazily created static delegates: each n_ method turns the JNI this pointer
 * back into its managed peer, calls the virtual member, and converts the result to a JNI handle.
 * Builder setters return a Builder, and Build returns a ClientConfiguration.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Jalbevia.Android
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.jalbevia.android']/class[@name='ClientConfiguration']"
	[global::Android.Runtime.Register ("com/jalbevia/android/ClientConfiguration", DoNotGenerateAcw=true)]
	public partial class ClientConfiguration : global::Java.Lang.Object {
		/// <summary>
		/// Java class handle taken from _members; ThresholdClass returns the same value.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Ties this type to its Java class by JNI name; every invoke below looks up its Java
		/// method through this object by the __id key.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/jalbevia/android/ClientConfiguration", typeof (ClientConfiguration));

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// ThresholdClass and ThresholdType give the base object the Java class handle and managed
		/// type bound by _members.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java reference; transfer says whether this object takes over that
		/// reference or only borrows it.
		/// </summary>
		protected ClientConfiguration (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		/// <summary>
		/// Cached delegate for calls from Java into getAccount; GetGetAccountHandler builds it on
		/// first request and returns the same instance afterwards.
		/// </summary>
		static Delegate cb_getAccount;
#pragma warning disable 0169
		static Delegate GetGetAccountHandler ()
		{
			if (cb_getAccount == null)
				cb_getAccount = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetAccount);
			return cb_getAccount;
		}

		/// <summary>
		/// Runs when Java calls getAccount on a managed peer: the this handle is borrowed
		/// (DoNotTransfer), the managed Account value is read, and a new Java string is returned as
		/// the JNI result.
		/// </summary>
		static IntPtr n_GetAccount (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Jalbevia.Android.ClientConfiguration __this = global::Java.Lang.Object.GetObject<global::Com.Jalbevia.Android.ClientConfiguration> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.Account);
		}
#pragma warning restore 0169

		public virtual unsafe string Account {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.jalbevia.android']/class[@name='ClientConfiguration']/method[@name='getAccount' and count(parameter)=0]"
			[global::Android.Runtime.Register ("getAccount", "()Ljava/lang/String;", "GetGetAccountHandler")]
			get {
				// Key of method name plus JNI signature; the String return type makes this an
				// object-returning virtual call.
				const string __id = "getAccount.()Ljava/lang/String;";

				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// The call yields a local reference; TransferLocalRef hands it to GetString, which
				// takes ownership of it after copying the text.
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Same delegate-caching pattern as cb_getAccount, for getDataset.
		/// </summary>
		static Delegate cb_getDataset;
#pragma warning disable 0169
		static Delegate GetGetDatasetHandler ()
		{
			if (cb_getDataset == null)
				cb_getDataset = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetDataset);
			return cb_getDataset;
		}

		static IntPtr n_GetDataset (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Jalbevia.Android.ClientConfiguration __this = global::Java.Lang.Object.GetObject<global::Com.Jalbevia.Android.ClientConfiguration> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Returns the managed Dataset value to Java as a new Java string, as n_GetAccount does
			// for Account.
			return JNIEnv.NewString (__this.Dataset);
		}
#pragma warning restore 0169

		public virtual unsafe string Dataset {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.jalbevia.android']/class[@name='ClientConfiguration']/method[@name='getDataset' and count(parameter)=0]"
			[global::Android.Runtime.Register ("getDataset", "()Ljava/lang/String;", "GetGetDatasetHandler")]
			get {
				const string __id = "getDataset.()Ljava/lang/String;";

				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Cached delegate for Java calls into usePushNotifications, built once on first request.
		/// </summary>
		static Delegate cb_usePushNotifications;
#pragma warning disable 0169
		static Delegate GetUsePushNotificationsHandler ()
		{
			if (cb_usePushNotifications == null)
				cb_usePushNotifications = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_UsePushNotifications);
			return cb_usePushNotifications;
		}

		static IntPtr n_UsePushNotifications (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Jalbevia.Android.ClientConfiguration __this = global::Java.Lang.Object.GetObject<global::Com.Jalbevia.Android.ClientConfiguration> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The result is a boxed java.lang.Boolean object, not a primitive, so it goes back to
			// Java as a local object handle.
			return JNIEnv.ToLocalJniHandle (__this.UsePushNotifications ());
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalbevia.android']/class[@name='ClientConfiguration']/method[@name='usePushNotifications' and count(parameter)=0]"
		[global::Android.Runtime.Register ("usePushNotifications", "()Ljava/lang/Boolean;", "GetUsePushNotificationsHandler")]
		public virtual unsafe global::Java.Lang.Boolean UsePushNotifications ()
		{
			const string __id = "usePushNotifications.()Ljava/lang/Boolean;";

			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
			// Wraps the returned local reference as a managed Boolean; GetObject takes ownership
			// of the reference.
			return global::Java.Lang.Object.GetObject<global::Java.Lang.Boolean> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		// Metadata.xml XPath class reference: path="/api/package[@name='com.jalbevia.android']/class[@name='ClientConfiguration.Builder']"
		[global::Android.Runtime.Register ("com/jalbevia/android/ClientConfiguration$Builder", DoNotGenerateAcw=true)]
		public partial class Builder : global::Java.Lang.Object {
			/// <summary>
			/// Handle of the nested Java class ClientConfiguration$Builder, distinct from the outer
			/// class's handle.
			/// </summary>
			internal static new IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			/// <summary>
			/// Separate peer-members object keyed by the nested class's JNI name with its $
			/// separator; all Builder invocations look up methods here and not in the outer class's
			/// object.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("com/jalbevia/android/ClientConfiguration$Builder", typeof (Builder));

			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Wraps an existing Java Builder reference under the given ownership rule.
			/// </summary>
			protected Builder (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}

			// Metadata.xml XPath constructor reference: path="/api/package[@name='com.jalbevia.android']/class[@name='ClientConfiguration.Builder']/constructor[@name='ClientConfiguration.Builder' and count(parameter)=0]"
			[global::Android.Runtime.Register (".ctor", "()V", "")]
			public unsafe Builder () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// Skips Java construction when a handle is already set, so an existing peer is
				// kept.
				if (Handle != IntPtr.Zero)
					return;

				// Runs Java's no-argument Builder constructor, adopts the local reference, then
				// finishes creation, in that order.
				JniObjectReference __r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			}

			/// <summary>
			/// Cached delegate for Java calls into account(String), created once and reused.
			/// </summary>
			static Delegate cb_account_Ljava_lang_String_;
#pragma warning disable 0169
			static Delegate GetAccount_Ljava_lang_String_Handler ()
			{
				if (cb_account_Ljava_lang_String_ == null)
					cb_account_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_Account_Ljava_lang_String_);
				return cb_account_Ljava_lang_String_;
			}

			static IntPtr n_Account_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_account)
			{
				global::Com.Jalbevia.Android.ClientConfiguration.Builder __this = global::Java.Lang.Object.GetObject<global::Com.Jalbevia.Android.ClientConfiguration.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				// Java still owns the argument reference, so the string is copied with
				// DoNotTransfer and not freed here.
				string account = JNIEnv.GetString (native_account, JniHandleOwnership.DoNotTransfer);
				// The Builder returned by the managed override goes back to Java as a new local
				// handle.
				IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.Account (account));
				return __ret;
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='com.jalbevia.android']/class[@name='ClientConfiguration.Builder']/method[@name='account' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[global::Android.Runtime.Register ("account", "(Ljava/lang/String;)Lcom/jalbevia/android/ClientConfiguration$Builder;", "GetAccount_Ljava_lang_String_Handler")]
			public virtual unsafe global::Com.Jalbevia.Android.ClientConfiguration.Builder Account (string account)
			{
				const string __id = "account.(Ljava/lang/String;)Lcom/jalbevia/android/ClientConfiguration$Builder;";
				// A new Java string is made for the argument and deleted in finally, so the local
				// reference is freed even when the Java call throws.
				IntPtr native_account = JNIEnv.NewString (account);
				try {
					// A one-slot argument array on the stack matches the single String parameter
					// in the signature.
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_account);
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
					// GetObject wraps the returned reference as a Builder and takes ownership of
					// it.
					return global::Java.Lang.Object.GetObject<global::Com.Jalbevia.Android.ClientConfiguration.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					JNIEnv.DeleteLocalRef (native_account);
				}
			}

			/// <summary>
			/// Cached delegate for Java calls into build, created once and reused.
			/// </summary>
			static Delegate cb_build;
#pragma warning disable 0169
			static Delegate GetBuildHandler ()
			{
				if (cb_build == null)
					cb_build = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_Build);
				return cb_build;
			}

			static IntPtr n_Build (IntPtr jnienv, IntPtr native__this)
			{
				global::Com.Jalbevia.Android.ClientConfiguration.Builder __this = global::Java.Lang.Object.GetObject<global::Com.Jalbevia.Android.ClientConfiguration.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				// The managed Build result is returned to Java as a local handle to the
				// ClientConfiguration.
				return JNIEnv.ToLocalJniHandle (__this.Build ());
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='com.jalbevia.android']/class[@name='ClientConfiguration.Builder']/method[@name='build' and count(parameter)=0]"
			[global::Android.Runtime.Register ("build", "()Lcom/jalbevia/android/ClientConfiguration;", "GetBuildHandler")]
			public virtual unsafe global::Com.Jalbevia.Android.ClientConfiguration Build ()
			{
				const string __id = "build.()Lcom/jalbevia/android/ClientConfiguration;";

				// No arguments are passed, so the args pointer is null; the result is wrapped as a
				// ClientConfiguration owning the local reference.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				return global::Java.Lang.Object.GetObject<global::Com.Jalbevia.Android.ClientConfiguration> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}

			/// <summary>
			/// Same delegate-caching pattern as the account setter, for dataset(String).
			/// </summary>
			static Delegate cb_dataset_Ljava_lang_String_;
#pragma warning disable 0169
			static Delegate GetDataset_Ljava_lang_String_Handler ()
			{
				if (cb_dataset_Ljava_lang_String_ == null)
					cb_dataset_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_Dataset_Ljava_lang_String_);
				return cb_dataset_Ljava_lang_String_;
			}

			static IntPtr n_Dataset_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_dataset)
			{
				global::Com.Jalbevia.Android.ClientConfiguration.Builder __this = global::Java.Lang.Object.GetObject<global::Com.Jalbevia.Android.ClientConfiguration.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				// The borrowed Java string is copied without taking ownership.
				string dataset = JNIEnv.GetString (native_dataset, JniHandleOwnership.DoNotTransfer);
				IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.Dataset (dataset));
				return __ret;
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='com.jalbevia.android']/class[@name='ClientConfiguration.Builder']/method[@name='dataset' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[global::Android.Runtime.Register ("dataset", "(Ljava/lang/String;)Lcom/jalbevia/android/ClientConfiguration$Builder;", "GetDataset_Ljava_lang_String_Handler")]
			public virtual unsafe global::Com.Jalbevia.Android.ClientConfiguration.Builder Dataset (string dataset)
			{
				const string __id = "dataset.(Ljava/lang/String;)Lcom/jalbevia/android/ClientConfiguration$Builder;";
				// As in Account, the temporary Java string is released in finally whether or not
				// the call succeeds.
				IntPtr native_dataset = JNIEnv.NewString (dataset);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_dataset);
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::Com.Jalbevia.Android.ClientConfiguration.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					JNIEnv.DeleteLocalRef (native_dataset);
				}
			}

			/// <summary>
			/// Cached delegate for Java calls into usePushNotifications(Boolean), created once and
			/// reused.
			/// </summary>
			static Delegate cb_usePushNotifications_Ljava_lang_Boolean_;
#pragma warning disable 0169
			static Delegate GetUsePushNotifications_Ljava_lang_Boolean_Handler ()
			{
				if (cb_usePushNotifications_Ljava_lang_Boolean_ == null)
					cb_usePushNotifications_Ljava_lang_Boolean_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_UsePushNotifications_Ljava_lang_Boolean_);
				return cb_usePushNotifications_Ljava_lang_Boolean_;
			}

			static IntPtr n_UsePushNotifications_Ljava_lang_Boolean_ (IntPtr jnienv, IntPtr native__this, IntPtr native_usePushNotifications)
			{
				global::Com.Jalbevia.Android.ClientConfiguration.Builder __this = global::Java.Lang.Object.GetObject<global::Com.Jalbevia.Android.ClientConfiguration.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				// The Boolean argument is wrapped without taking ownership, since Java still owns
				// that reference.
				global::Java.Lang.Boolean usePushNotifications = global::Java.Lang.Object.GetObject<global::Java.Lang.Boolean> (native_usePushNotifications, JniHandleOwnership.DoNotTransfer);
				IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.UsePushNotifications (usePushNotifications));
				return __ret;
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='com.jalbevia.android']/class[@name='ClientConfiguration.Builder']/method[@name='usePushNotifications' and count(parameter)=1 and parameter[1][@type='java.lang.Boolean']]"
			[global::Android.Runtime.Register ("usePushNotifications", "(Ljava/lang/Boolean;)Lcom/jalbevia/android/ClientConfiguration$Builder;", "GetUsePushNotifications_Ljava_lang_Boolean_Handler")]
			public virtual unsafe global::Com.Jalbevia.Android.ClientConfiguration.Builder UsePushNotifications (global::Java.Lang.Boolean usePushNotifications)
			{
				const string __id = "usePushNotifications.(Ljava/lang/Boolean;)Lcom/jalbevia/android/ClientConfiguration$Builder;";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null Boolean is passed as a zero handle, which is Java null; otherwise the
				// wrapper's existing handle is passed. No new reference is created, so unlike the
				// String setters nothing needs deleting in a finally block.
				__args [0] = new JniArgumentValue (usePushNotifications == null ? IntPtr.Zero : ((global::Java.Lang.Object) usePushNotifications).Handle);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				// The returned reference is wrapped as a Builder, which takes ownership of it, so
				// calls can be chained.
				return global::Java.Lang.Object.GetObject<global::Com.Jalbevia.Android.ClientConfiguration.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}

		}
	}
}
