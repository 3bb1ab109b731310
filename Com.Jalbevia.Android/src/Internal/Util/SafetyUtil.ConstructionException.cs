/*
 * Exposes a Java exception class to .NET so it can be constructed, thrown or caught from C#. The
 * public constructor builds the Java object through JNI from an int level, a tag, an optional
 * cause and a message, then binds the new handle to this managed peer. The protected constructor
 * wraps a Java object that already exists.
 */
using System;
using System.Runtime.CompilerServices;
using Android.Runtime;
using Java.Interop;

namespace Com.Jalbevia.Android.Internal.Util
{
	public partial class SafetyUtil // ConstructionException
	{
		[Register ("com/jalbevia/android/internal/util/SafetyUtil$ConstructionException", DoNotGenerateAcw=true)]
		public class ConstructionException : global::Java.Lang.Exception
		{
			static readonly JniPeerMembers _members = new XAPeerMembers ("com/jalbevia/android/internal/util/SafetyUtil$ConstructionException", typeof (ConstructionException));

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

			protected ConstructionException (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}

			[Register (".ctor", "(ILjava/lang/String;Ljava/lang/Throwable;Ljava/lang/String;)V", "")]
			public unsafe ConstructionException (int level, string tag, global::Java.Lang.Throwable cause, string message) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// A non-zero handle means the Java side already created this object and is
				// activating its managed peer, so building a second Java instance must be skipped.
				if (Handle != IntPtr.Zero)
					return;

				// Both strings become JNI local references; a null string gives a zero handle,
				// which reaches Java as null.
				IntPtr native_tag = JNIEnv.NewString (tag);
				IntPtr native_message = JNIEnv.NewString (message);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [4];
					__args [0] = new JniArgumentValue (level);
					__args [1] = new JniArgumentValue (native_tag);
					__args [2] = new JniArgumentValue (cause == null ? IntPtr.Zero : cause.Handle);
					__args [3] = new JniArgumentValue (native_message);
					// Passing GetType() rather than this class lets a managed subclass get an
					// instance of its own Java peer class.
					var __r = _members.InstanceMethods.StartCreateInstance ("(ILjava/lang/String;Ljava/lang/Throwable;Ljava/lang/String;)V", GetType (), __args);
					SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
					// This runs after SetHandle so that any callback the Java constructor makes
					// can already find this managed peer.
					_members.InstanceMethods.FinishCreateInstance ("(ILjava/lang/String;Ljava/lang/Throwable;Ljava/lang/String;)V", this, __args);
				} finally {
					// By now the Java constructor has its own references, so the local ones are
					// released whether or not construction threw.
					JNIEnv.DeleteLocalRef (native_tag);
					JNIEnv.DeleteLocalRef (native_message);
				}
			}
		}
	}
}
