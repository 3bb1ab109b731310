/*
 * Binds a Java class of static helpers that take file names and JSON text. Each wrapper converts
 * its string arguments into JNI local references and calls the Java static method matching its
 * name and signature through _members. It deletes those references in finally, so they are freed
 * even if the Java call throws. The wrappers only marshal arguments and results; what happens to
 * the files is decided by the Java methods.
 */
using Android.Runtime;
using System;
using Com.Jalbevia.Android.Internal.Util;

namespace Com.Jalbevia.Android.Internal.Util
{
	[global::Android.Runtime.Register ("com/jalbevia/android/internal/util/Persistence", DoNotGenerateAcw=true)]
	public class Persistence : Java.Lang.Object
	{
		/// <summary>
		/// Keyed to the Java class name. Each id below selects one static method; for example
		/// "deleteFilename.(Ljava/lang/String;)V" takes one String and returns nothing.
		/// </summary>
		private static readonly Java.Interop.JniPeerMembers _members = new XAPeerMembers ("com/jalbevia/android/internal/util/Persistence", typeof (Persistence));

		internal static IntPtr class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		public override Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		protected Persistence (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe Persistence () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			const string __id = "()V";

			// A non-zero handle means a Java object is already attached, so no second one is
			// created.
			if (Handle != IntPtr.Zero)
				return;

			// The new object's local reference is handed to this wrapper before
			// FinishCreateInstance completes construction, so the order must not change.
			var __r = _members.InstanceMethods.StartCreateInstance (__id, GetType (), null);
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance (__id, this, null);
		}

		[global::Android.Runtime.Register ("deleteFilename", "(Ljava/lang/String;)V", "")]
		public static unsafe void DeleteFilename (string fileName)
		{
			const string __id = "deleteFilename.(Ljava/lang/String;)V";
			IntPtr native_fileName = JNIEnv.NewString (fileName);
			try {
				Java.Interop.JniArgumentValue* __args = stackalloc Java.Interop.JniArgumentValue [1];
				__args [0] = new Java.Interop.JniArgumentValue (native_fileName);
				_members.StaticMethods.InvokeVoidMethod (__id, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_fileName);
			}
		}

		[global::Android.Runtime.Register ("loadJSONArrayFromFile", "(Ljava/lang/String;)Lorg/json/JSONArray;", "")]
		public static unsafe Org.Json.JSONArray LoadJSONArrayFromFile (string fileName)
		{
			const string __id = "loadJSONArrayFromFile.(Ljava/lang/String;)Lorg/json/JSONArray;";
			IntPtr native_fileName = JNIEnv.NewString (fileName);
			try {
				Java.Interop.JniArgumentValue* __args = stackalloc Java.Interop.JniArgumentValue [1];
				__args [0] = new Java.Interop.JniArgumentValue (native_fileName);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				// Wraps the returned org.json.JSONArray, taking over its local reference; a null
				// Java result gives null.
				return Java.Lang.Object.GetObject<Org.Json.JSONArray> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_fileName);
			}
		}

		[global::Android.Runtime.Register ("loadJSONFromFile", "(Ljava/lang/String;)Lorg/json/JSONObject;", "")]
		public static unsafe Org.Json.JSONObject LoadJSONFromFile (string fileName)
		{
			const string __id = "loadJSONFromFile.(Ljava/lang/String;)Lorg/json/JSONObject;";
			IntPtr native_fileName = JNIEnv.NewString (fileName);
			try {
				Java.Interop.JniArgumentValue* __args = stackalloc Java.Interop.JniArgumentValue [1];
				__args [0] = new Java.Interop.JniArgumentValue (native_fileName);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				// Same pattern as LoadJSONArrayFromFile, but the result is wrapped as an
				// org.json.JSONObject.
				return Java.Lang.Object.GetObject<Org.Json.JSONObject> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_fileName);
			}
		}

		[global::Android.Runtime.Register ("saveRawJSONToFile", "(Ljava/lang/String;Ljava/lang/String;)V", "")]
		public static unsafe void SaveRawJSONToFile (string fileName, string json)
		{
			const string __id = "saveRawJSONToFile.(Ljava/lang/String;Ljava/lang/String;)V";
			// Each string gets its own local reference, and finally deletes both after the call.
			IntPtr native_fileName = JNIEnv.NewString (fileName);
			IntPtr native_json = JNIEnv.NewString (json);
			try {
				Java.Interop.JniArgumentValue* __args = stackalloc Java.Interop.JniArgumentValue [2];
				__args [0] = new Java.Interop.JniArgumentValue (native_fileName);
				__args [1] = new Java.Interop.JniArgumentValue (native_json);
				_members.StaticMethods.InvokeVoidMethod (__id, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_fileName);
				JNIEnv.DeleteLocalRef (native_json);
			}
		}
	}
}
