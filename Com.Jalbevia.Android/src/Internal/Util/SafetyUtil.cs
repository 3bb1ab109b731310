/*
 * Gives C# static access to a Java helper class for assertions, closing streams and scheduling
 * SafeRunnable work on a Handler, the main thread or the background. Every static method packs its
 * arguments into a stack-allocated JNI argument array, turns null objects into zero handles, and
 * calls the Java static method with the matching signature. Results come back from the Java side
 * unchanged. The main Handler and Looper are Java static fields that are read afresh on each
 * property access.
 */
using System;
using System.Runtime.CompilerServices;
using Android.Runtime;
using Java.Interop;

namespace Com.Jalbevia.Android.Internal.Util
{
	[Register ("com/jalbevia/android/internal/util/SafetyUtil", DoNotGenerateAcw=true)]
	public partial class SafetyUtil : global::Java.Lang.Object
	{
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/jalbevia/android/internal/util/SafetyUtil", typeof (SafetyUtil));

		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		protected SafetyUtil (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		[Register (".ctor", "()V", "")]
		public unsafe SafetyUtil () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// This skips creating a Java object when one already backs this peer, which happens
			// when Java code constructs the managed object.
			if (Handle != IntPtr.Zero)
				return;

			var __r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
		}

		[Register ("sMainHandler")]
		public static global::Android.OS.Handler SMainHandler {
			get {
				// Each read fetches the field through JNI and lets the wrapper take over the local
				// reference; the null-forgiving ! means a null field would reach callers despite
				// the non-nullable type.
				return global::Java.Lang.Object.GetObject<global::Android.OS.Handler>(_members.StaticFields.GetObjectValue("sMainHandler.Landroid/os/Handler;").Handle, JniHandleOwnership.TransferLocalRef)!;
			}
		}

		[Register ("sMainLooper")]
		public static global::Android.OS.Looper SMainLooper {
			get {
				// This is read the same way as SMainHandler, with the same non-null assumption.
				return global::Java.Lang.Object.GetObject<global::Android.OS.Looper>(_members.StaticFields.GetObjectValue("sMainLooper.Landroid/os/Looper;").Handle, JniHandleOwnership.TransferLocalRef)!;
			}
		}

		/// <summary>
		/// IntDef documents that logLevel should be one of the listed log level constants, but the
		/// int itself is not checked here.
		/// </summary>
		[Register ("assertFail", "(ILjava/lang/String;Ljava/lang/Throwable;Z)V", "")]
		public static unsafe void AssertFail([global::Android.Runtime.IntDef (Type="Com.Jalbevia.Android.ILogLevel", Fields=new string[] {"Error", "Warn", "Info", "Debug", "Off", "All"})] int logLevel, string message, global::Java.Lang.Throwable? optionalCause, bool logError)
		{
			IntPtr native_message = JNIEnv.NewString (message);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [4];
				__args [0] = new JniArgumentValue (logLevel);
				__args [1] = new JniArgumentValue (native_message);
				// optionalCause may be null, and it is then sent as a null Java reference.
				__args [2] = new JniArgumentValue (optionalCause == null ? IntPtr.Zero : optionalCause.Handle);
				__args [3] = new JniArgumentValue (logError);
				_members.StaticMethods.InvokeVoidMethod ("assertFail.(ILjava/lang/String;Ljava/lang/Throwable;Z)V", __args);
			} finally {
				// Releasing the message in finally frees its local reference even when the Java
				// call throws.
				JNIEnv.DeleteLocalRef (native_message);
			}
		}

		[Register ("assertOnMain", "()V", "")]
		public static unsafe void AssertOnMain()
		{
			// There are no arguments; any check of the current thread is done by the Java method.
			_members.StaticMethods.InvokeVoidMethod ("assertOnMain.()V", null);
		}

		[Register ("closeSafely", "(Ljava/io/Closeable;Z)V", "")]
		public static unsafe void CloseSafely(global::Java.IO.ICloseable? closeable, bool logException)
		{
			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			// The interface is cast to Java.Lang.Object to reach its JNI handle, so a closeable
			// that is not a Java-bound object throws InvalidCastException here, while null passes
			// through as null.
			__args [0] = new JniArgumentValue (closeable == null ? IntPtr.Zero : ((global::Java.Lang.Object) closeable).Handle);
			__args [1] = new JniArgumentValue (logException);
			_members.StaticMethods.InvokeVoidMethod ("closeSafely.(Ljava/io/Closeable;Z)V", __args);
		}

		[Register ("runAfterDelay", "(JLandroid/os/Handler;Lcom/jalbevia/android/internal/util/SafetyUtil$WeakSafeRunnable;)Z", "")]
		public static unsafe bool RunAfterDelay(long millis, global::Android.OS.Handler handler, global::Com.Jalbevia.Android.Internal.Util.SafetyUtil.WeakSafeRunnable weakSafeRunnable)
		{
			JniArgumentValue* __args = stackalloc JniArgumentValue [3];
			// The argument order must match the (J, Handler, WeakSafeRunnable) order in the
			// signature string below.
			__args [0] = new JniArgumentValue (millis);
			__args [1] = new JniArgumentValue (handler == null ? IntPtr.Zero : handler.Handle);
			__args [2] = new JniArgumentValue (weakSafeRunnable == null ? IntPtr.Zero : weakSafeRunnable.Handle);
			// The boolean is the Java method's return value, passed back unchanged.
			return _members.StaticMethods.InvokeBooleanMethod ("runAfterDelay.(JLandroid/os/Handler;Lcom/jalbevia/android/internal/util/SafetyUtil$WeakSafeRunnable;)Z", __args);
		}

		[Register ("runAsyncOnHandler", "(Landroid/os/Handler;Lcom/jalbevia/android/internal/util/SafetyUtil$SafeRunnable;)Z", "")]
		public static unsafe bool RunAsyncOnHandler(global::Android.OS.Handler handler, global::Com.Jalbevia.Android.Internal.Util.SafetyUtil.SafeRunnable safeRunnable)
		{
			// Unlike RunAfterDelay, this accepts any SafeRunnable, not only a WeakSafeRunnable.
			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			__args [0] = new JniArgumentValue (handler == null ? IntPtr.Zero : handler.Handle);
			__args [1] = new JniArgumentValue (safeRunnable == null ? IntPtr.Zero : safeRunnable.Handle);
			return _members.StaticMethods.InvokeBooleanMethod ("runAsyncOnHandler.(Landroid/os/Handler;Lcom/jalbevia/android/internal/util/SafetyUtil$SafeRunnable;)Z", __args);
		}

		[Register ("runInBackground", "(Lcom/jalbevia/android/internal/util/SafetyUtil$SafeRunnable;)Z", "")]
		public static unsafe bool RunInBackground(global::Com.Jalbevia.Android.Internal.Util.SafetyUtil.SafeRunnable safeRunnable)
		{
			// Only the runnable is passed and no Handler, so the choice of thread is made in Java.
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (safeRunnable == null ? IntPtr.Zero : safeRunnable.Handle);
			return _members.StaticMethods.InvokeBooleanMethod ("runInBackground.(Lcom/jalbevia/android/internal/util/SafetyUtil$SafeRunnable;)Z", __args);
		}

		[Register ("runOnMain", "(Lcom/jalbevia/android/internal/util/SafetyUtil$SafeRunnable;)Z", "")]
		public static unsafe bool RunOnMain(global::Com.Jalbevia.Android.Internal.Util.SafetyUtil.SafeRunnable safeRunnable)
		{
			// This has the same shape as RunInBackground but targets a different Java method.
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (safeRunnable == null ? IntPtr.Zero : safeRunnable.Handle);
			return _members.StaticMethods.InvokeBooleanMethod ("runOnMain.(Lcom/jalbevia/android/internal/util/SafetyUtil$SafeRunnable;)Z", __args);
		}

		[Register ("runOnMainUNSAFE", "(Ljava/lang/Runnable;)Z", "")]
		public static unsafe bool RunOnMainUNSAFE(global::Java.Lang.IRunnable runnable)
		{
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// This takes a plain IRunnable instead of a SafeRunnable, and like CloseSafely its
			// cast to Java.Lang.Object requires a Java-bound implementation.
			__args [0] = new JniArgumentValue (runnable == null ? IntPtr.Zero : ((global::Java.Lang.Object) runnable).Handle);
			return _members.StaticMethods.InvokeBooleanMethod ("runOnMainUNSAFE.(Ljava/lang/Runnable;)Z", __args);
		}
	}
}
