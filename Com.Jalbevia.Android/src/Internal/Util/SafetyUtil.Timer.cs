/*
 * Wraps a Java timer object built from an Android Handler and a SafeRunnable, with cancel,
 * restart-with-delay and a cancelled-or-not-started check. Each of those three members is virtual
 * and has a registered native callback, so a C# subclass can override it and Java calls will reach
 * the override. The public members forward to the Java methods through JNI. All timer state lives
 * in the Java object; the managed side holds only the handle.
 */
using System;
using System.Runtime.CompilerServices;
using Android.Runtime;
using Java.Interop;

namespace Com.Jalbevia.Android.Internal.Util
{
	public partial class SafetyUtil // Timer
	{
		[Register ("com/jalbevia/android/internal/util/SafetyUtil$Timer", DoNotGenerateAcw=true)]
		public class Timer : global::Java.Lang.Object
		{
			static readonly JniPeerMembers _members = new XAPeerMembers ("com/jalbevia/android/internal/util/SafetyUtil$Timer", typeof (Timer));

			/// <summary>
			/// These are the delegates that Java's native methods are bound to, one per overridable
			/// member; each is created on first use and then reused.
			/// </summary>
			static Delegate? cb_isCancelledOrNotStarted;
			static Delegate? cb_cancel;
			static Delegate? cb_restartWithDelay_J;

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

			protected Timer (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}

			[Register (".ctor", "(Landroid/os/Handler;Lcom/jalbevia/android/internal/util/SafetyUtil$SafeRunnable;)V", "")]
			public unsafe Timer (global::Android.OS.Handler handler, SafeRunnable safeRunnable) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				if (Handle != IntPtr.Zero)
					return;

				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				// A null handler or runnable is sent to Java as a null reference; whether that is
				// accepted is decided by the Java constructor.
				__args [0] = new JniArgumentValue (handler == null ? IntPtr.Zero : handler.Handle);
				__args [1] = new JniArgumentValue (safeRunnable == null ? IntPtr.Zero : safeRunnable.Handle);
				var __r = _members.InstanceMethods.StartCreateInstance ("(Landroid/os/Handler;Lcom/jalbevia/android/internal/util/SafetyUtil$SafeRunnable;)V", GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Landroid/os/Handler;Lcom/jalbevia/android/internal/util/SafetyUtil$SafeRunnable;)V", this, __args);
			}

			static Delegate GetIsCancelledOrNotStartedHandler ()
			{
				if (cb_isCancelledOrNotStarted == null)
					cb_isCancelledOrNotStarted = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_IsCancelledOrNotStarted);
				return cb_isCancelledOrNotStarted;
			}

			/// <summary>
			/// This is the entry point from Java: it resolves the managed Timer for the Java
			/// reference and reads the possibly overridden property.
			/// </summary>
			static bool n_IsCancelledOrNotStarted (IntPtr jnienv, IntPtr native__this)
			{
				var __this = global::Java.Lang.Object.GetObject<Timer> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				return __this.IsCancelledOrNotStarted;
			}

			public virtual unsafe bool IsCancelledOrNotStarted {
				[Register ("isCancelledOrNotStarted", "()Z", "GetIsCancelledOrNotStartedHandler")]
				get {
					// The virtual invoke dispatches virtually for this exact type but nonvirtually
					// for a managed subclass, so an override that reads
					// base.IsCancelledOrNotStarted gets the Java result instead of calling itself
					// again.
					return _members.InstanceMethods.InvokeVirtualBooleanMethod ("isCancelledOrNotStarted.()Z", this, null);
				}
			}

			static Delegate GetCancelHandler ()
			{
				if (cb_cancel == null)
					cb_cancel = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_Cancel);
				return cb_cancel;
			}

			static void n_Cancel (IntPtr jnienv, IntPtr native__this)
			{
				var __this = global::Java.Lang.Object.GetObject<Timer> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				__this.Cancel ();
			}

			[Register ("cancel", "()V", "GetCancelHandler")]
			public virtual unsafe void Cancel ()
			{
				// This follows the same dispatch rule as the property above; any change to the
				// scheduling state happens in the Java object.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("cancel.()V", this, null);
			}

			static Delegate GetRestartWithDelay_JHandler ()
			{
				if (cb_restartWithDelay_J == null)
					cb_restartWithDelay_J = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, long>) n_RestartWithDelay_J);
				return cb_restartWithDelay_J;
			}

			/// <summary>
			/// The delay arrives as a Java long and is handed unchanged to the managed, possibly
			/// overridden, RestartWithDelay.
			/// </summary>
			static void n_RestartWithDelay_J (IntPtr jnienv, IntPtr native__this, long delayMillis)
			{
				var __this = global::Java.Lang.Object.GetObject<Timer> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				__this.RestartWithDelay (delayMillis);
			}

			[Register ("restartWithDelay", "(J)V", "GetRestartWithDelay_JHandler")]
			public virtual unsafe void RestartWithDelay (long delayMillis)
			{
				// delayMillis is the single 64-bit JNI argument, and there is no range check here,
				// so zero or negative values reach Java exactly as given.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (delayMillis);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("restartWithDelay.(J)V", this, __args);
			}
		}
	}
}
