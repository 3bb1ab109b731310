using System;
using Android.Runtime;

namespace Com.Jalbevia.Android {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.jalbevia.android']/class[@name='JalbeviaActivity']"
	[global::Android.Runtime.Register ("com/jalbevia/android/JalbeviaActivity", DoNotGenerateAcw=true)]
	public class JalbeviaActivity : global::Android.App.Activity {

		/// <summary>
		/// Keyed to com/jalbevia/android/JalbeviaActivity to match the Register attribute;
		/// ThresholdClass and ThresholdType both read from it.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("com/jalbevia/android/JalbeviaActivity", typeof (JalbeviaActivity));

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

		protected JalbeviaActivity (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.jalbevia.android']/class[@name='JalbeviaActivity']/constructor[@name='JalbeviaActivity' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe JalbeviaActivity () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A nonzero handle means Java is creating the activity and has already bound this
			// peer.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// Same order as the Jalbevia constructor: the handle is bound before the Java
				// constructor runs, so callbacks made during construction reach this instance.
				var __0 = _members.InstanceMethods.StartCreateInstance ("()V", this.GetType (), null);
				SetHandle (__0.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			} finally {
			}
		}
	}
}
