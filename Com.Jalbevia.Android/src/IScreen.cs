/*
 * Binds the Java interface com/jalbevia/android/Screen to C#; IScreen extends IContext, so an
 * implementer supplies the IContext members plus IsRunning, with calls routed through
 * IScreenInvoker.
 */
using Android.Runtime;

namespace Com.Jalbevia.Android
{
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.jalbevia.android']/interface[@name='Screen']"
	[Register ("com/jalbevia/android/Screen", "", "Com.Jalbevia.Android.IScreenInvoker")]
	public partial interface IScreen : global::Com.Jalbevia.Android.IContext, global::Android.Runtime.IJavaObject, global::System.IDisposable, global::Java.Interop.IJavaPeerable
	{
		
		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalbevia.android']/interface[@name='Screen']/method[@name='isRunning' and count(parameter)=0]"
		bool IsRunning {
			// The JNI descriptor ()Z means no arguments and a Java boolean result.
			[Register ("isRunning", "()Z", "GetIsRunningHandler:Com.Jalbevia.Android.IScreenInvoker, JalbeviaSdk.Droid")]
			get;
		}
		
	}
}
