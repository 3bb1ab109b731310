/*
 * Exposes the Java BuildConfig values to managed code as constants, and binds the managed type to
 * that Java class so instances can be created and wrapped. The values are C# constants, so they
 * are compiled into the calling code and never read from Java at run time. The Register attributes
 * name the matching Java fields. The static peer-members object supplies the Java class handle and
 * the constructor calls.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Jalbevia.Android
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.jalbevia.android']/class[@name='BuildConfig']"
	[global::Android.Runtime.Register ("com/jalbevia/android/BuildConfig", DoNotGenerateAcw=true)]
	public sealed partial class BuildConfig : global::Java.Lang.Object {
		/// <summary>
		/// Same Java class handle that ThresholdClass returns, both taken from _members.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}


		[global::Android.Runtime.Register ("APPLICATION_ID")]
		public const string ApplicationId = (string) "com.jalbevia.android";

		[global::Android.Runtime.Register ("BUILD_TYPE")]
		public const string BuildType = (string) "release";

		[global::Android.Runtime.Register ("DEBUG")]
		public const bool Debug = (bool) false;

		[global::Android.Runtime.Register ("FLAVOR")]
		public const string Flavor = (string) "";

		[global::Android.Runtime.Register ("VERSION_CODE")]
		public const int VersionCode = (int) 5;

		[global::Android.Runtime.Register ("VERSION_NAME")]
		public const string VersionName = (string) "1.3.0";
		/// <summary>
		/// Ties this managed type to the Java class by its JNI name; class_ref, the threshold
		/// members and the constructor all resolve the Java class through it.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/jalbevia/android/BuildConfig", typeof (BuildConfig));

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		internal BuildConfig (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.jalbevia.android']/class[@name='BuildConfig']/constructor[@name='BuildConfig' and count(parameter)=0]"
		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe BuildConfig () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Skips Java construction when a handle is already set, so an existing peer is not
			// replaced by a second Java object.
			if (Handle != IntPtr.Zero)
				return;

			// Runs the Java no-argument constructor ()V for the runtime type, adopts the returned
			// local reference as this object's handle, then finishes creation; the three calls
			// must run in this order.
			JniObjectReference __r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
		}

	}
}
