/*
 * Binds a concrete Java SafeRunnable subclass built around another SafeRunnable, which is passed
 * to the constructor. Unlike its abstract base it has a real runImpl, which this class calls
 * through JNI and which C# subclasses may override through the registered callback.
 * SafetyUtil.RunAfterDelay takes this type.
 */
using System;
using System.Runtime.CompilerServices;
using Android.Runtime;
using Java.Interop;

namespace Com.Jalbevia.Android.Internal.Util
{
	public partial class SafetyUtil // WeakSafeRunnable
	{
		[Register ("com/jalbevia/android/internal/util/SafetyUtil$WeakSafeRunnable", DoNotGenerateAcw=true)]
		public class WeakSafeRunnable : SafeRunnable
		{
			static readonly JniPeerMembers _members = new XAPeerMembers ("com/jalbevia/android/internal/util/SafetyUtil$WeakSafeRunnable", typeof (WeakSafeRunnable));

			/// <summary>
			/// This is kept separate from the base class's cached delegate so that Java's runImpl
			/// on this class binds to this type's n_RunImpl.
			/// </summary>
			static Delegate? cb_runImpl;

			/// <summary>
			/// new hides SafeRunnable.class_ref, so this returns the WeakSafeRunnable Java class
			/// rather than the base class.
			/// </summary>
			internal static new IntPtr class_ref {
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

			protected WeakSafeRunnable (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}

			[Register (".ctor", "(Lcom/jalbevia/android/internal/util/SafetyUtil$SafeRunnable;)V", "")]
			public unsafe WeakSafeRunnable (SafeRunnable @delegate) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				if (Handle != IntPtr.Zero)
					return;

				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// The wrapped runnable travels as a Java reference, and null is passed as a null
				// reference.
				__args [0] = new JniArgumentValue (@delegate == null ? IntPtr.Zero : @delegate.Handle);
				var __r = _members.InstanceMethods.StartCreateInstance ("(Lcom/jalbevia/android/internal/util/SafetyUtil$SafeRunnable;)V", GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Lcom/jalbevia/android/internal/util/SafetyUtil$SafeRunnable;)V", this, __args);
			}

			static Delegate GetRunImplHandler ()
			{
				if (cb_runImpl == null)
					cb_runImpl = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_RunImpl);
				return cb_runImpl;
			}

			static void n_RunImpl (IntPtr jnienv, IntPtr native__this)
			{
				var __this = global::Java.Lang.Object.GetObject<WeakSafeRunnable> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				__this.RunImpl ();
			}

			[Register ("runImpl", "()V", "GetRunImplHandler")]
			public override unsafe void RunImpl ()
			{
				// Dispatch is virtual for this exact type and nonvirtual for managed subclasses,
				// so base.RunImpl() from an override runs the Java implementation once instead of
				// looping.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("runImpl.()V", this, null);
			}
		}
	}
}
