using Android.Runtime;

namespace Com.Jalbevia.Android
{
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.jalbevia.android']/interface[@name='CampaignHandler']"
	[Register ("com/jalbevia/android/CampaignHandler", "", "Com.Jalbevia.Android.ICampaignHandlerInvoker")]
	public partial interface ICampaignHandler : global::Android.Runtime.IJavaObject, global::System.IDisposable, global::Java.Interop.IJavaPeerable
	{
		
		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalbevia.android']/interface[@name='CampaignHandler']/method[@name='handleCampaign' and count(parameter)=1 and parameter[1][@type='Campaign']]"
		[Register ("handleCampaign", "(Lcom/jalbevia/android/Campaign;)V", "GetHandleCampaign_Lcom_jalbevia_android_Campaign_Handler:Com.Jalbevia.Android.ICampaignHandlerInvoker, JalbeviaSdk.Droid")]
		void HandleCampaign (global::Com.Jalbevia.Android.ICampaign p0);
		
	}
}
