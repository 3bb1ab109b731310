/*
 * Binds an abstract Java runnable to .NET. C# code subclasses it and overrides RunImpl, and the
 * Java side calls that override through the native callback registered for runImpl. Run and
 * WaitUntilFinished go straight to the Java implementations. ExceptionLogMessage reads and writes
 * a Java instance field through JNI on every access and keeps no managed copy.
 */
using System;
using System.Runtime.CompilerServices;
using Android.Runtime;
using Java.Interop;

namespace Com.Jalbevia.Android.Internal.Util
{
	public partial class SafetyUtil // SafeRunnable
	{
		[Register ("com/jalbevia/android/internal/util/SafetyUtil$SafeRunnable", DoNotGenerateAcw=true)]
		public abstract class SafeRunnable : global::Java.Lang.Object, global::Java.Lang.IRunnable
		{
			static readonly JniPeerMembers _members = new XAPeerMembers ("com/jalbevia/android/internal/util/SafetyUtil$SafeRunnable", typeof (SafeRunnable));

			/// <summary>
			/// This is the cached delegate that Java's runImpl is bound to; it is built on first
			/// request and reused afterwards.
			/// </summary>
			static Delegate? cb_runImpl;

			[Register ("exceptionLogMessage")]
			public string ExceptionLogMessage {
				get {
					// TransferLocalRef makes GetString release the field's local reference after
					// copying the text.
					return JNIEnv.GetString (_members.InstanceFields.GetObjectValue ("exceptionLogMessage.Ljava/lang/String;", this).Handle, JniHandleOwnership.TransferLocalRef)!;
				}
				set {
					IntPtr jnivalue = JNIEnv.NewString (value);
					try {
						_members.InstanceFields.SetValue (
						    "exceptionLogMessage.Ljava/lang/String;",
						    this,
						    new JniObjectReference (jnivalue));
					} finally {
						// The field now holds its own reference to the string, so the local one is
						// freed, even if the write failed.
						JNIEnv.DeleteLocalRef (jnivalue);
					}
				}
			}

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

			protected SafeRunnable (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}

			[Register (".ctor", "()V", "")]
			public unsafe SafeRunnable () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				if (Handle != IntPtr.Zero)
					return;

				var __r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			}

			[Register ("run", "()V", "")]
			public unsafe void Run ()
			{
				// This is a nonvirtual call, so it always runs SafeRunnable's own Java run and
				// never an override in a Java subclass.
				_members.InstanceMethods.InvokeNonvirtualVoidMethod ("run.()V", this, null);
			}

			static Delegate GetRunImplHandler ()
			{
				if (cb_runImpl == null)
					cb_runImpl = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_RunImpl);
				return cb_runImpl;
			}

			static void n_RunImpl (IntPtr jnienv, IntPtr native__this)
			{
				// DoNotTransfer is used because the reference belongs to the calling JNI frame;
				// GetObject maps it to the existing managed subclass instance.
				var __this = global::Java.Lang.Object.GetObject<SafeRunnable> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				__this.RunImpl ();
			}

			/// <summary>
			/// Java reaches this through GetRunImplHandler, and every concrete managed subclass
			/// must implement it.
			/// </summary>
			[Register ("runImpl", "()V", "GetRunImplHandler")]
			public abstract void RunImpl ();

			[Register ("waitUntilFinished", "(J)Z", "")]
			public unsafe bool WaitUntilFinished (long millis)
			{
				// millis is packed as a Java long, and the boolean is returned exactly as the Java
				// method reports it.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (millis);
				return _members.InstanceMethods.InvokeNonvirtualBooleanMethod ("waitUntilFinished.(J)Z", this, __args);
			}
		}
	}
}
