/*
 * Exposes a Java string helper class to C# for parsing a hex color, validating and checking
 * character sequences, and trimming or truncating strings tagged with a field name. Each method
 * turns its .NET arguments into JNI local references, calls the Java static method, and releases
 * those references in a finally block so they are freed even when the call throws. Null .NET
 * strings arrive in Java as null references, and null Java results come back as null. The string
 * overload of IsValid wraps its argument in a Java string and defers to the CharSequence overload.
 */
using System;
using System.Runtime.CompilerServices;
using Android.Runtime;
using Java.Interop;

namespace Com.Jalbevia.Android.Internal.Util
{
	[Register ("com/jalbevia/android/internal/util/StringUtil", DoNotGenerateAcw=true)]
	public class StringUtil : global::Java.Lang.Object
	{
		/// <summary>
		/// This holds the peer metadata for the Java StringUtil class, and every static call below
		/// goes through its StaticMethods.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/jalbevia/android/internal/util/StringUtil", typeof (StringUtil));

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

		protected StringUtil (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		[Register (".ctor", "()V", "")]
		public unsafe StringUtil () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// This skips creating a Java object when one already backs this peer, which happens
			// when Java code constructs the managed object.
			if (Handle != IntPtr.Zero)
				return;

			var __r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
		}

		[Register ("colorFromHexString", "(Ljava/lang/String;)Ljava/lang/Integer;", "")]
		public static unsafe global::Java.Lang.Integer? ColorFromHexString(string? hexString)
		{
			// A null hexString yields a zero handle, so Java receives null.
			IntPtr native_hexString = JNIEnv.NewString (hexString);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_hexString);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("colorFromHexString.(Ljava/lang/String;)Ljava/lang/Integer;", __args);
				// The result is a boxed Java Integer, so a null reference from Java comes back as
				// null rather than a number.
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Integer> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_hexString);
			}
		}

		[Register ("isValid", "(Ljava/lang/CharSequence;)Z", "")]
		public static unsafe bool IsValid(global::Java.Lang.ICharSequence? charSequence)
		{
			// ToLocalJniHandle makes a local reference for the sequence (zero for null), which
			// this method owns and must delete.
			IntPtr native_charSequence = CharSequence.ToLocalJniHandle (charSequence);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_charSequence);
				return _members.StaticMethods.InvokeBooleanMethod ("isValid.(Ljava/lang/CharSequence;)Z", __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_charSequence);
			}
		}

		public static bool IsValid(string? charSequence)
		{
			// A temporary Java string is created only for non-null input; null goes to the other
			// overload as null.
			global::Java.Lang.String? jls_charSequence = charSequence == null ? null : new global::Java.Lang.String (charSequence);
			bool __result = IsValid ((global::Java.Lang.ICharSequence?) jls_charSequence);
			// Disposing drops the temporary Java peer at once instead of waiting for garbage
			// collection; the result was already copied into a bool.
			jls_charSequence?.Dispose ();
			return __result;
		}

		[Register ("onlyAlphaNumericCharsInString", "(Ljava/lang/String;)Z", "")]
		public static unsafe bool OnlyAlphaNumericCharsInString(string? @string)
		{
			// Null input is passed as a null Java String, and the character check itself runs in
			// Java.
			IntPtr native_string = JNIEnv.NewString (@string);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_string);
				return _members.StaticMethods.InvokeBooleanMethod ("onlyAlphaNumericCharsInString.(Ljava/lang/String;)Z", __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_string);
			}
		}

		[Register ("trimString", "(Ljava/lang/String;Ljava/lang/String;)Ljava/lang/String;", "")]
		public static unsafe string? TrimString(string? fieldName, string? @string)
		{
			// The field name and the value are converted separately, and both local references are
			// released in the finally block.
			IntPtr native_fieldName = JNIEnv.NewString (fieldName);
			IntPtr native_string = JNIEnv.NewString (@string);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_fieldName);
				__args [1] = new JniArgumentValue (native_string);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("trimString.(Ljava/lang/String;Ljava/lang/String;)Ljava/lang/String;", __args);
				// GetString copies the Java result and frees its local reference, and a null
				// result gives a null string.
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_fieldName);
				JNIEnv.DeleteLocalRef (native_string);
			}
		}

		[Register ("truncate", "(Ljava/lang/String;Ljava/lang/String;)Ljava/lang/String;", "")]
		public static unsafe string? Truncate(string? fieldName, string? str)
		{
			IntPtr native_fieldName = JNIEnv.NewString (fieldName);
			// The argument layout is the same as TrimString: the field name first, then the text,
			// matching the JNI signature.
			IntPtr native_str = JNIEnv.NewString (str);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_fieldName);
				__args [1] = new JniArgumentValue (native_str);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("truncate.(Ljava/lang/String;Ljava/lang/String;)Ljava/lang/String;", __args);
				// The result is converted and the references are released exactly as in
				// TrimString.
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_fieldName);
				JNIEnv.DeleteLocalRef (native_str);
			}
		}
	}
}
