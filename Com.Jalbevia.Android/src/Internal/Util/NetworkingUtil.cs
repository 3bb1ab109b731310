/*
 * Exposes a Java utility class to managed code over JNI. Each static method turns its managed
 * arguments into JNI references and calls the Java static method named by its name and signature
 * through the shared _members table. It then turns the result back into a managed value or
 * wrapper. Local references the methods create are freed in finally blocks, so they are released
 * even when the Java call throws. A nested constant holder mirrors the Java ConnectivityProblem
 * int values. An invoker class wraps Java objects of that nested type and forwards the four
 * annotation methods through method IDs it caches per instance.
 */
using Android.Runtime;
using System;
using System.Collections.Generic;
using System.Text;
using Com.Jalbevia.Android.Internal.Util;

namespace Com.Jalbevia.Android.Internal.Util
{
	[global::Android.Runtime.Register ("com/jalbevia/android/internal/util/NetworkingUtil", DoNotGenerateAcw=true)]
	public partial class NetworkingUtil : Java.Lang.Object
	{
		/// <summary>
		/// One table per class, tied to the Java class name. Every call below passes an id of the
		/// form name.signature; for example "connectivityProblemForError.(Ljava/lang/Exception;)I"
		/// means one Exception in and an int out. The table resolves the static method matching
		/// that id.
		/// </summary>
		private static readonly Java.Interop.JniPeerMembers _members = new XAPeerMembers ("com/jalbevia/android/internal/util/NetworkingUtil", typeof (NetworkingUtil));

		/// <summary>
		/// Handle of the Java class reference held by _members; ThresholdClass returns the same
		/// handle.
		/// </summary>
		internal static IntPtr class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		public override Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Together with ThresholdType, reports the Java class and the managed type this wrapper
		/// binds; the Java.Lang.Object base consults both when dispatching calls.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Used when wrapping a Java object that already exists; transfer says whether this wrapper
		/// takes over the given reference or leaves it with the caller.
		/// </summary>
		protected NetworkingUtil (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe NetworkingUtil () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			const string __id = "()V";

			// A non-zero handle means a Java instance is already attached to this managed object,
			// so creating another one here would leave it unattached.
			if (Handle != IntPtr.Zero)
				return;

			// StartCreateInstance yields the new Java object's local reference, SetHandle makes
			// this wrapper own it, and FinishCreateInstance completes construction against that
			// handle. These three calls must stay in this order.
			var __r = _members.InstanceMethods.StartCreateInstance (__id, GetType (), null);
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance (__id, this, null);
		}

		[global::Android.Runtime.Register ("addQueryParams", "(Ljava/util/Map;Landroid/net/Uri;)Landroid/net/Uri;", "")]
		public static unsafe global::Android.Net.Uri AddQueryParams (IDictionary<string, string> @params, global::Android.Net.Uri toURL)
		{
			const string __id = "addQueryParams.(Ljava/util/Map;Landroid/net/Uri;)Landroid/net/Uri;";
			// The dictionary becomes a local reference to a java.util.Map; finally deletes it
			// whether or not the call throws.
			IntPtr native__params = JavaDictionary<string, string>.ToLocalJniHandle (@params);
			try {
				Java.Interop.JniArgumentValue* __args = stackalloc Java.Interop.JniArgumentValue [2];
				__args [0] = new Java.Interop.JniArgumentValue (native__params);
				// A null managed Uri is passed as a zero handle, which Java receives as null.
				__args [1] = new Java.Interop.JniArgumentValue ((toURL == null) ? IntPtr.Zero : toURL.Handle);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				// TransferLocalRef hands the returned local reference to the wrapper; a zero
				// result yields null instead of a Uri.
				return Java.Lang.Object.GetObject<global::Android.Net.Uri> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native__params);
			}
		}

		[global::Android.Runtime.Register ("byteArrayFromInputStream", "(Ljava/io/InputStream;I)[B", "")]
		public static unsafe byte[] ByteArrayFromInputStream (System.IO.Stream inputStream, int contentLength)
		{
			const string __id = "byteArrayFromInputStream.(Ljava/io/InputStream;I)[B";
			// The managed Stream is adapted into a Java InputStream reference for the call, and
			// contentLength is passed as a plain int.
			IntPtr native_inputStream = InputStreamAdapter.ToLocalJniHandle (inputStream);
			try {
				Java.Interop.JniArgumentValue* __args = stackalloc Java.Interop.JniArgumentValue [2];
				__args [0] = new Java.Interop.JniArgumentValue (native_inputStream);
				__args [1] = new Java.Interop.JniArgumentValue (contentLength);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				// The Java byte[] result is turned into a managed byte[], and its local reference
				// is given up through TransferLocalRef.
				return (byte[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (byte));
			} finally {
				JNIEnv.DeleteLocalRef (native_inputStream);
			}
		}

		[global::Android.Runtime.Register ("connectivityProblemForError", "(Ljava/lang/Exception;)I", "")]
		public static unsafe int ConnectivityProblemForError (Java.Lang.Exception e)
		{
			const string __id = "connectivityProblemForError.(Ljava/lang/Exception;)I";
			// No local reference is created here, so there is nothing to free. The int is returned
			// as Java gives it; this method does not check it against the ConnectivityProblem
			// constants.
			Java.Interop.JniArgumentValue* __args = stackalloc Java.Interop.JniArgumentValue [1];
			__args [0] = new Java.Interop.JniArgumentValue ((e == null) ? IntPtr.Zero : e.Handle);
			return _members.StaticMethods.InvokeInt32Method (__id, __args);
		}

		[global::Android.Runtime.Register ("httpDateStringFromMillis", "(Ljava/lang/Long;)Ljava/lang/String;", "")]
		public static unsafe string HttpDateStringFromMillis (Java.Lang.Long millis)
		{
			const string __id = "httpDateStringFromMillis.(Ljava/lang/Long;)Ljava/lang/String;";
			Java.Interop.JniArgumentValue* __args = stackalloc Java.Interop.JniArgumentValue [1];
			// The parameter is a boxed java.lang.Long, so a null millis reaches Java as null
			// instead of a number.
			__args [0] = new Java.Interop.JniArgumentValue ((millis == null) ? IntPtr.Zero : millis.Handle);
			var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
			// GetString reads the Java string and releases its local reference; a null Java result
			// gives a null string.
			return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		[global::Android.Runtime.Register ("millisFromHttpDateString", "(Ljava/lang/String;)Ljava/lang/Long;", "")]
		public static unsafe Java.Lang.Long MillisFromHttpDateString (string httpDateString)
		{
			const string __id = "millisFromHttpDateString.(Ljava/lang/String;)Ljava/lang/Long;";
			// NewString creates a local reference to the Java copy of the text, which finally
			// deletes after the call.
			IntPtr native_httpDateString = JNIEnv.NewString (httpDateString);
			try {
				Java.Interop.JniArgumentValue* __args = stackalloc Java.Interop.JniArgumentValue [1];
				__args [0] = new Java.Interop.JniArgumentValue (native_httpDateString);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				// The result is a boxed Java Long, which is null when the Java method returns
				// null.
				return Java.Lang.Object.GetObject<Java.Lang.Long> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_httpDateString);
			}
		}

		[global::Android.Runtime.Register ("openURLFromString", "(Landroid/content/Context;Ljava/lang/String;)Z", "")]
		public static unsafe bool OpenURLFromString (global::Android.Content.Context context, string urlString)
		{
			const string __id = "openURLFromString.(Landroid/content/Context;Ljava/lang/String;)Z";
			IntPtr native_urlString = JNIEnv.NewString (urlString);
			try {
				Java.Interop.JniArgumentValue* __args = stackalloc Java.Interop.JniArgumentValue [2];
				// A null context is passed as a zero handle; only the URL string gets a local
				// reference that must be freed.
				__args [0] = new Java.Interop.JniArgumentValue ((context == null) ? IntPtr.Zero : context.Handle);
				__args [1] = new Java.Interop.JniArgumentValue (native_urlString);
				// The boolean is returned from inside try, and finally still deletes the string
				// reference before the method exits.
				return _members.StaticMethods.InvokeBooleanMethod (__id, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_urlString);
			}
		}

		/// <summary>
		/// Holds the Java nested type's int constants, bound by field name: None 0, Network 1, Host
		/// 2, Auth 3. Being abstract, it cannot be created. Its internal constructor keeps other
		/// assemblies from deriving from it.
		/// </summary>
		[global::Android.Runtime.RegisterAttribute ("com/jalbevia/android/internal/util/NetworkingUtil$ConnectivityProblem", DoNotGenerateAcw=true)]
		public abstract class ConnectivityProblem : Java.Lang.Object {

			[global::Android.Runtime.RegisterAttribute ("AUTH")]
			public const int Auth = (int) 3;

			[global::Android.Runtime.RegisterAttribute ("HOST")]
			public const int Host = (int) 2;

			[global::Android.Runtime.RegisterAttribute ("NETWORK")]
			public const int Network = (int) 1;

			[global::Android.Runtime.RegisterAttribute ("NONE")]
			public const int None = (int) 0;

			internal ConnectivityProblem () {}
		}

		/// <summary>
		/// Marked obsolete with the error flag set, so any use of this name fails to compile. The
		/// private constructor blocks both derivation and creation.
		/// </summary>
		[global::Android.Runtime.RegisterAttribute ("com/jalbevia/android/internal/util/NetworkingUtil$ConnectivityProblem", DoNotGenerateAcw=true)]
		[System.Obsolete ("Use the 'ConnectivityProblem' type. This type will be removed in a future release.", true)]
		public abstract class ConnectivityProblemConsts : NetworkingUtil.ConnectivityProblem {

			private ConnectivityProblemConsts () {}
		}

		/// <summary>
		/// Wraps a Java object of the nested ConnectivityProblem type as IConnectivityProblem.
		/// Calls go through method IDs looked up on the object's own runtime class, not on the
		/// declared type.
		/// </summary>
		[Register ("com/jalbevia/android/internal/util/NetworkingUtil$ConnectivityProblem", DoNotGenerateAcw=true)]
		internal class IConnectivityProblemInvoker : Java.Lang.Object, IConnectivityProblem {

			/// <summary>
			/// This table is separate from the outer _members and keyed to the nested Java type;
			/// Validate uses its class reference to check incoming handles.
			/// </summary>
			static readonly Java.Interop.JniPeerMembers _members = new XAPeerMembers ("com/jalbevia/android/internal/util/NetworkingUtil$ConnectivityProblem", typeof (IConnectivityProblemInvoker));

			static IntPtr java_class_ref {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			public override Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			/// <summary>
			/// Returns the per-instance runtime class instead of java_class_ref, so dispatch is
			/// judged against the object's actual class.
			/// </summary>
			protected override IntPtr ThresholdClass {
				get { return class_ref; }
			}

			protected override Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Global reference to the wrapped object's class, owned by this instance: the
			/// constructor sets it and Dispose releases it.
			/// </summary>
			IntPtr class_ref;

			public static new IConnectivityProblem GetObject (IntPtr handle, JniHandleOwnership transfer)
			{
				return Java.Lang.Object.GetObject<IConnectivityProblem> (handle, transfer);
			}

			static IntPtr Validate (IntPtr handle)
			{
				// Runs inside the base-constructor argument, before the handle is taken over. A
				// handle of any other Java class is therefore rejected with InvalidCastException
				// and is never owned by this wrapper.
				if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
					throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
							JNIEnv.GetClassNameFromInstance (handle), "com.jalbevia.android.internal.util.NetworkingUtil.ConnectivityProblem"));
				return handle;
			}

			protected override void Dispose (bool disposing)
			{
				// Zeroing after the delete makes a second Dispose skip the release instead of
				// freeing the same global reference twice.
				if (this.class_ref != IntPtr.Zero)
					JNIEnv.DeleteGlobalRef (this.class_ref);
				this.class_ref = IntPtr.Zero;
				base.Dispose (disposing);
			}

			public IConnectivityProblemInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
			{
				// The class from GetObjectClass is a local reference, valid only during the
				// current JNI call. It is promoted to a global reference kept in class_ref, and
				// the local one is freed at once.
				IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
				class_ref = JNIEnv.NewGlobalRef (local_ref);
				JNIEnv.DeleteLocalRef (local_ref);
			}

			/// <summary>
			/// Created on first request and cached in this static field, so every later request
			/// returns the same delegate.
			/// </summary>
			static Delegate cb_annotationType;
#pragma warning disable 0169
			static Delegate GetAnnotationTypeHandler ()
			{
				if (cb_annotationType == null)
					cb_annotationType = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_AnnotationType);
				return cb_annotationType;
			}

			/// <summary>
			/// Entry point for Java callers. It finds the managed peer without taking ownership of
			/// native__this, calls its AnnotationType, and returns the result as a new local
			/// reference.
			/// </summary>
			static IntPtr n_AnnotationType (IntPtr jnienv, IntPtr native__this)
			{
				return JNIEnv.ToLocalJniHandle (Java.Lang.Object.GetObject<IConnectivityProblem> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).AnnotationType ());
			}
#pragma warning restore 0169

			/// <summary>
			/// Method ID cached per instance; zero means it has not yet been looked up on
			/// class_ref.
			/// </summary>
			IntPtr id_annotationType;
			public Java.Lang.Class AnnotationType ()
			{
				if (id_annotationType == IntPtr.Zero)
					id_annotationType = JNIEnv.GetMethodID (class_ref, "annotationType", "()Ljava/lang/Class;");
				return Java.Lang.Object.GetObject<Java.Lang.Class> (JNIEnv.CallObjectMethod  (Handle, id_annotationType), JniHandleOwnership.TransferLocalRef);
			}

			static Delegate cb_equals_Ljava_lang_Object_;
#pragma warning disable 0169
			static Delegate GetEquals_Ljava_lang_Object_Handler ()
			{
				if (cb_equals_Ljava_lang_Object_ == null)
					cb_equals_Ljava_lang_Object_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, bool>) n_Equals_Ljava_lang_Object_);
				return cb_equals_Ljava_lang_Object_;
			}

			static bool n_Equals_Ljava_lang_Object_ (IntPtr jnienv, IntPtr native__this, IntPtr native_obj)
			{
				// Both handles belong to the Java caller, so DoNotTransfer leaves their lifetimes
				// untouched.
				var __this = Java.Lang.Object.GetObject<IConnectivityProblem> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				var obj = Java.Lang.Object.GetObject<Java.Lang.Object> (native_obj, JniHandleOwnership.DoNotTransfer);
				return __this.Equals (obj);
			}
#pragma warning restore 0169

			IntPtr id_equals_Ljava_lang_Object_;
			public unsafe bool Equals (Java.Lang.Object obj)
			{
				if (id_equals_Ljava_lang_Object_ == IntPtr.Zero)
					id_equals_Ljava_lang_Object_ = JNIEnv.GetMethodID (class_ref, "equals", "(Ljava/lang/Object;)Z");
				// The single argument is packed into a one-element stack array for
				// CallBooleanMethod.
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (obj);
				var __rm = JNIEnv.CallBooleanMethod  (Handle, id_equals_Ljava_lang_Object_, __args);
				return __rm;
			}

			static Delegate cb_hashCode;
#pragma warning disable 0169
			static Delegate GetGetHashCodeHandler ()
			{
				if (cb_hashCode == null)
					cb_hashCode = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetHashCode);
				return cb_hashCode;
			}

			static int n_GetHashCode (IntPtr jnienv, IntPtr native__this)
			{
				// Forwards to the managed peer's GetHashCode; the handle stays with the Java
				// caller.
				return Java.Lang.Object.GetObject<IConnectivityProblem> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).GetHashCode ();
			}
#pragma warning restore 0169

			IntPtr id_hashCode;
			public int GetHashCode ()
			{
				if (id_hashCode == IntPtr.Zero)
					id_hashCode = JNIEnv.GetMethodID (class_ref, "hashCode", "()I");
				return JNIEnv.CallIntMethod  (Handle, id_hashCode);
			}

			static Delegate cb_toString;
#pragma warning disable 0169
			static Delegate GetToStringHandler ()
			{
				if (cb_toString == null)
					cb_toString = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_ToString);
				return cb_toString;
			}

			static IntPtr n_ToString (IntPtr jnienv, IntPtr native__this)
			{
				// Builds a new Java string from the managed peer's ToString and returns it as a
				// local reference.
				return JNIEnv.NewString (Java.Lang.Object.GetObject<IConnectivityProblem> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).ToString ());
			}
#pragma warning restore 0169

			IntPtr id_toString;
			public string ToString ()
			{
				if (id_toString == IntPtr.Zero)
					id_toString = JNIEnv.GetMethodID (class_ref, "toString", "()Ljava/lang/String;");
				// GetString frees the local reference that CallObjectMethod returned.
				return JNIEnv.GetString (JNIEnv.CallObjectMethod (Handle, id_toString), JniHandleOwnership.TransferLocalRef);
			}
		}
	}
}
