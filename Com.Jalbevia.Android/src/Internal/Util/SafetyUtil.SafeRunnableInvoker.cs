/*
 * Lets C# hold a SafeRunnable whose Java object has no managed subclass, such as one created on
 * the Java side. RunImpl then makes a virtual Java call, so the object's own Java implementation
 * of runImpl runs.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Jalbevia.Android.Internal.Util
{
	public partial class SafetyUtil // SafeRunnable
	{
		[Register ("com/jalbevia/android/internal/util/SafetyUtil$SafeRunnable", DoNotGenerateAcw=true)]
		internal class SafeRunnableInvoker : SafeRunnable
		{
			/// <summary>
			/// This is keyed to the same Java class as SafeRunnable, but with this type recorded as
			/// the managed peer type.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("com/jalbevia/android/internal/util/SafetyUtil$SafeRunnable", typeof (SafeRunnableInvoker));

			public SafeRunnableInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer)
			{
			}

			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			[Register ("runImpl", "()V", "GetRunImplHandler")]
			public override unsafe void RunImpl ()
			{
				_members.InstanceMethods.InvokeAbstractVoidMethod ("runImpl.()V", this, null);
			}
		}
	}
}
