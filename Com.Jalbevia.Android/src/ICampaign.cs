using Android.Runtime;

namespace Com.Jalbevia.Android
{
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.jalbevia.android']/interface[@name='Campaign']"
	[Register ("com/jalbevia/android/Campaign", "", "Com.Jalbevia.Android.ICampaignInvoker")]
	public partial interface ICampaign : global::Android.Runtime.IJavaObject, global::System.IDisposable, global::Java.Interop.IJavaPeerable
	{
		
		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalbevia.android']/interface[@name='Campaign']/method[@name='getCampaignId' and count(parameter)=0]"
		string CampaignId {
			// The Register strings bind this getter to the Java method getCampaignId with JNI
			// signature "()Ljava/lang/String;". The third string names the connector on
			// ICampaignInvoker in the JalbeviaSdk.Droid assembly. Renaming the Java method, the
			// invoker type or the assembly breaks the lookup at run time, not at compile time.
			[Register ("getCampaignId", "()Ljava/lang/String;", "GetGetCampaignIdHandler:Com.Jalbevia.Android.ICampaignInvoker, JalbeviaSdk.Droid")]
			get;
		}
		
		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalbevia.android']/interface[@name='Campaign']/method[@name='getCampaignName' and count(parameter)=0]"
		string CampaignName {
			// The Java name and the "()Ljava/lang/String;" signature must match the Java getter
			// exactly, or the runtime cannot resolve the method.
			[Register ("getCampaignName", "()Ljava/lang/String;", "GetGetCampaignNameHandler:Com.Jalbevia.Android.ICampaignInvoker, JalbeviaSdk.Droid")]
			get;
		}
		
		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalbevia.android']/interface[@name='Campaign']/method[@name='getData' and count(parameter)=0]"
		global::Org.Json.JSONObject Data {
			// The getter returns an org.json JSONObject, a Java object reached through the binding
			// rather than a C# dictionary. Read it with JSONObject calls.
			[Register ("getData", "()Lorg/json/JSONObject;", "GetGetDataHandler:Com.Jalbevia.Android.ICampaignInvoker, JalbeviaSdk.Droid")]
			get;
		}
		
		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalbevia.android']/interface[@name='Campaign']/method[@name='getExperienceId' and count(parameter)=0]"
		string ExperienceId {
			// The connector string pairs this getter with GetGetExperienceIdHandler on
			// ICampaignInvoker. Both must keep the same name.
			[Register ("getExperienceId", "()Ljava/lang/String;", "GetGetExperienceIdHandler:Com.Jalbevia.Android.ICampaignInvoker, JalbeviaSdk.Droid")]
			get;
		}
		
		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalbevia.android']/interface[@name='Campaign']/method[@name='getExperienceName' and count(parameter)=0]"
		string ExperienceName {
			// The "()Ljava/lang/String;" descriptor means no arguments and a java.lang.String
			// result, surfaced here as a C# string.
			[Register ("getExperienceName", "()Ljava/lang/String;", "GetGetExperienceNameHandler:Com.Jalbevia.Android.ICampaignInvoker, JalbeviaSdk.Droid")]
			get;
		}
		
		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalbevia.android']/interface[@name='Campaign']/method[@name='isControlGroup' and count(parameter)=0]"
		bool IsControlGroup {
			// "()Z" is the JNI descriptor for a method with no arguments that returns a Java
			// boolean, mapped to bool. The getter keeps the Java isControlGroup name rather than a
			// get prefix.
			[Register ("isControlGroup", "()Z", "GetIsControlGroupHandler:Com.Jalbevia.Android.ICampaignInvoker, JalbeviaSdk.Droid")]
			get;
		}
		
		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalbevia.android']/interface[@name='Campaign']/method[@name='getMessageId' and count(parameter)=0]"
		string MessageId {
			// The handler name in the connector string is derived from the Java getter name, so
			// getMessageId becomes GetGetMessageIdHandler.
			[Register ("getMessageId", "()Ljava/lang/String;", "GetGetMessageIdHandler:Com.Jalbevia.Android.ICampaignInvoker, JalbeviaSdk.Droid")]
			get;
		}
		
		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalbevia.android']/interface[@name='Campaign']/method[@name='getPromotedItemKeys' and count(parameter)=0]"
		global::Org.Json.JSONArray PromotedItemKeys {
			// The result is an org.json JSONArray, so its elements are read with JSONArray
			// accessors, not C# indexing.
			[Register ("getPromotedItemKeys", "()Lorg/json/JSONArray;", "GetGetPromotedItemKeysHandler:Com.Jalbevia.Android.ICampaignInvoker, JalbeviaSdk.Droid")]
			get;
		}
		
		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalbevia.android']/interface[@name='Campaign']/method[@name='getTarget' and count(parameter)=0]"
		string Target {
			// This binds to getTarget with descriptor "()Ljava/lang/String;" through
			// GetGetTargetHandler on ICampaignInvoker.
			[Register ("getTarget", "()Ljava/lang/String;", "GetGetTargetHandler:Com.Jalbevia.Android.ICampaignInvoker, JalbeviaSdk.Droid")]
			get;
		}
		
		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalbevia.android']/interface[@name='Campaign']/method[@name='equals' and count(parameter)=1 and parameter[1][@type='Object']]"
		[Register ("equals", "(Ljava/lang/Object;)Z", "GetEquals_Ljava_lang_Object_Handler:Com.Jalbevia.Android.ICampaignInvoker, JalbeviaSdk.Droid")]
		bool Equals (global::Java.Lang.Object p0);
		
		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalbevia.android']/interface[@name='Campaign']/method[@name='hashCode' and count(parameter)=0]"
		[Register ("hashCode", "()I", "GetGetHashCodeHandler:Com.Jalbevia.Android.ICampaignInvoker, JalbeviaSdk.Droid")]
		int GetHashCode ();
		
	}
}
