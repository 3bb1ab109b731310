/*
 * Binds a Java class of static helpers that work on org.json objects. JSONObject arguments are
 * passed by their existing handles, with null as a zero handle. String arguments become local
 * references freed in finally, and any returned JSONObject is wrapped through TransferLocalRef.
 * The log and reset methods return nothing, the two check methods return a Java boolean, and the
 * three sparsify methods return a JSONObject wrapper. Apart from the shared _members table, no
 * state is kept on the managed side.
 */
using Android.Runtime;
using System;
using Com.Jalbevia.Android.Internal.Util;

namespace Com.Jalbevia.Android.Internal.Util
{
	[global::Android.Runtime.Register ("com/jalbevia/android/internal/util/PromoteUtil", DoNotGenerateAcw=true)]
	public class PromoteUtil : Java.Lang.Object
	{
		/// <summary>
		/// Each id below must match the Java method exactly, or the lookup fails. For example,
		/// "isRequiredObjectMissing.(Lorg/json/JSONObject;Ljava/lang/String;)Z" means a JSONObject
		/// and a String in and a boolean out.
		/// </summary>
		private static readonly Java.Interop.JniPeerMembers _members = new XAPeerMembers ("com/jalbevia/android/internal/util/PromoteUtil", typeof (PromoteUtil));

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

		protected PromoteUtil (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe PromoteUtil () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			const string __id = "()V";

			// A non-zero handle means a Java object is already attached, so no second one is
			// created.
			if (Handle != IntPtr.Zero)
				return;

			// The local reference from StartCreateInstance passes to this wrapper through
			// SetHandle before FinishCreateInstance completes construction.
			var __r = _members.InstanceMethods.StartCreateInstance (__id, GetType (), null);
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance (__id, this, null);
		}

		[global::Android.Runtime.Register ("isRequiredObjectMissing", "(Lorg/json/JSONObject;Ljava/lang/String;)Z", "")]
		public static unsafe bool IsRequiredObjectMissing (Org.Json.JSONObject jsonObject, string objectName)
		{
			const string __id = "isRequiredObjectMissing.(Lorg/json/JSONObject;Ljava/lang/String;)Z";
			// Only the string needs a new local reference. The JSONObject already has a handle,
			// which is passed as-is and not freed here.
			IntPtr native_objectName = JNIEnv.NewString (objectName);
			try {
				Java.Interop.JniArgumentValue* __args = stackalloc Java.Interop.JniArgumentValue [2];
				__args [0] = new Java.Interop.JniArgumentValue ((jsonObject == null) ? IntPtr.Zero : jsonObject.Handle);
				__args [1] = new Java.Interop.JniArgumentValue (native_objectName);
				// The boolean is returned from inside try, and finally still deletes the name
				// reference.
				return _members.StaticMethods.InvokeBooleanMethod (__id, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_objectName);
			}
		}

		[global::Android.Runtime.Register ("itemHasRequiredStringFields", "(Lorg/json/JSONObject;Ljava/lang/String;)Z", "")]
		public static unsafe bool ItemHasRequiredStringFields (Org.Json.JSONObject itemJson, string name)
		{
			const string __id = "itemHasRequiredStringFields.(Lorg/json/JSONObject;Ljava/lang/String;)Z";
			// As in IsRequiredObjectMissing, only the name string is turned into a local reference
			// and freed afterwards.
			IntPtr native_name = JNIEnv.NewString (name);
			try {
				Java.Interop.JniArgumentValue* __args = stackalloc Java.Interop.JniArgumentValue [2];
				__args [0] = new Java.Interop.JniArgumentValue ((itemJson == null) ? IntPtr.Zero : itemJson.Handle);
				__args [1] = new Java.Interop.JniArgumentValue (native_name);
				return _members.StaticMethods.InvokeBooleanMethod (__id, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_name);
			}
		}

		[global::Android.Runtime.Register ("logUnknownItemFields", "(Lorg/json/JSONObject;)V", "")]
		public static unsafe void LogUnknownItemFields (Org.Json.JSONObject item)
		{
			const string __id = "logUnknownItemFields.(Lorg/json/JSONObject;)V";
			// No local reference is created, so no try/finally is needed; a null item reaches Java
			// as null.
			Java.Interop.JniArgumentValue* __args = stackalloc Java.Interop.JniArgumentValue [1];
			__args [0] = new Java.Interop.JniArgumentValue ((item == null) ? IntPtr.Zero : item.Handle);
			_members.StaticMethods.InvokeVoidMethod (__id, __args);
		}

		[global::Android.Runtime.Register ("logUnknownLineItemFields", "(Lorg/json/JSONObject;)V", "")]
		public static unsafe void LogUnknownLineItemFields (Org.Json.JSONObject lineItem)
		{
			const string __id = "logUnknownLineItemFields.(Lorg/json/JSONObject;)V";
			Java.Interop.JniArgumentValue* __args = stackalloc Java.Interop.JniArgumentValue [1];
			// Same pattern as LogUnknownItemFields, with the line item handle as the only
			// argument.
			__args [0] = new Java.Interop.JniArgumentValue ((lineItem == null) ? IntPtr.Zero : lineItem.Handle);
			_members.StaticMethods.InvokeVoidMethod (__id, __args);
		}

		[global::Android.Runtime.Register ("logUnknownOrderFields", "(Lorg/json/JSONObject;)V", "")]
		public static unsafe void LogUnknownOrderFields (Org.Json.JSONObject order)
		{
			const string __id = "logUnknownOrderFields.(Lorg/json/JSONObject;)V";
			Java.Interop.JniArgumentValue* __args = stackalloc Java.Interop.JniArgumentValue [1];
			// Same pattern again; a null order is passed as a zero handle.
			__args [0] = new Java.Interop.JniArgumentValue ((order == null) ? IntPtr.Zero : order.Handle);
			_members.StaticMethods.InvokeVoidMethod (__id, __args);
		}

		[global::Android.Runtime.Register ("logUnknownReviewFields", "(Lorg/json/JSONObject;)V", "")]
		public static unsafe void LogUnknownReviewFields (Org.Json.JSONObject reviewDetails)
		{
			const string __id = "logUnknownReviewFields.(Lorg/json/JSONObject;)V";
			Java.Interop.JniArgumentValue* __args = stackalloc Java.Interop.JniArgumentValue [1];
			// Same pattern; the review object's handle is passed directly.
			__args [0] = new Java.Interop.JniArgumentValue ((reviewDetails == null) ? IntPtr.Zero : reviewDetails.Handle);
			_members.StaticMethods.InvokeVoidMethod (__id, __args);
		}

		[global::Android.Runtime.Register ("resetPromoteWarnings", "()V", "")]
		public static unsafe void ResetPromoteWarnings ()
		{
			const string __id = "resetPromoteWarnings.()V";
			// The Java method takes no parameters, so null stands in for the argument array.
			_members.StaticMethods.InvokeVoidMethod (__id, null);
		}

		[global::Android.Runtime.Register ("sparsifyItem", "(Lorg/json/JSONObject;)Lorg/json/JSONObject;", "")]
		public static unsafe Org.Json.JSONObject SparsifyItem (Org.Json.JSONObject item)
		{
			const string __id = "sparsifyItem.(Lorg/json/JSONObject;)Lorg/json/JSONObject;";
			Java.Interop.JniArgumentValue* __args = stackalloc Java.Interop.JniArgumentValue [1];
			__args [0] = new Java.Interop.JniArgumentValue ((item == null) ? IntPtr.Zero : item.Handle);
			// TransferLocalRef lets the wrapper take over the returned reference; a null result
			// gives null. Whether the returned object is the one passed in is decided on the Java
			// side.
			var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
			return Java.Lang.Object.GetObject<Org.Json.JSONObject> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		[global::Android.Runtime.Register ("sparsifyLineItem", "(Lorg/json/JSONObject;)Lorg/json/JSONObject;", "")]
		public static unsafe Org.Json.JSONObject SparsifyLineItem (Org.Json.JSONObject lineItem)
		{
			const string __id = "sparsifyLineItem.(Lorg/json/JSONObject;)Lorg/json/JSONObject;";
			Java.Interop.JniArgumentValue* __args = stackalloc Java.Interop.JniArgumentValue [1];
			__args [0] = new Java.Interop.JniArgumentValue ((lineItem == null) ? IntPtr.Zero : lineItem.Handle);
			// Same marshaling as SparsifyItem, applied to a line item.
			var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
			return Java.Lang.Object.GetObject<Org.Json.JSONObject> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		[global::Android.Runtime.Register ("sparsifyLineItemsInOrder", "(Lorg/json/JSONObject;)Lorg/json/JSONObject;", "")]
		public static unsafe Org.Json.JSONObject SparsifyLineItemsInOrder (Org.Json.JSONObject order)
		{
			const string __id = "sparsifyLineItemsInOrder.(Lorg/json/JSONObject;)Lorg/json/JSONObject;";
			Java.Interop.JniArgumentValue* __args = stackalloc Java.Interop.JniArgumentValue [1];
			__args [0] = new Java.Interop.JniArgumentValue ((order == null) ? IntPtr.Zero : order.Handle);
			// Same marshaling as SparsifyItem, with the order's handle passed and the result
			// wrapped as a JSONObject.
			var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
			return Java.Lang.Object.GetObject<Org.Json.JSONObject> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}
	}
}
