using Android.Runtime;

namespace Com.Jalbevia.Android
{
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.jalbevia.android']/interface[@name='Context']"
	[Register ("com/jalbevia/android/Context", "", "Com.Jalbevia.Android.IContextInvoker")]
	public partial interface IContext : global::Android.Runtime.IJavaObject, global::System.IDisposable, global::Java.Interop.IJavaPeerable
	{
		
		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalbevia.android']/interface[@name='Context']/method[@name='isActive' and count(parameter)=0]"
		bool IsActive {
			// Each member of this interface carries a Register attribute with three parts: the
			// Java method name, its JNI descriptor, and a connector naming a handler on
			// IContextInvoker in JalbeviaSdk.Droid.
			[Register ("isActive", "()Z", "GetIsActiveHandler:Com.Jalbevia.Android.IContextInvoker, JalbeviaSdk.Droid")]
			get;
		}
		
		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalbevia.android']/interface[@name='Context']/method[@name='addToCart' and count(parameter)=1 and parameter[1][@type='LineItem']]"
		[Register ("addToCart", "(Lcom/jalbevia/android/promote/LineItem;)V", "GetAddToCart_Lcom_jalbevia_android_promote_LineItem_Handler:Com.Jalbevia.Android.IContextInvoker, JalbeviaSdk.Droid")]
		void AddToCart (global::Com.Jalbevia.Android.Promote.LineItem p0);
		
		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalbevia.android']/interface[@name='Context']/method[@name='comment' and count(parameter)=1 and parameter[1][@type='Item']]"
		[Register ("comment", "(Lcom/jalbevia/android/promote/Item;)V", "GetComment_Lcom_jalbevia_android_promote_Item_Handler:Com.Jalbevia.Android.IContextInvoker, JalbeviaSdk.Droid")]
		void Comment (global::Com.Jalbevia.Android.Promote.Item p0);
		
		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalbevia.android']/interface[@name='Context']/method[@name='favorite' and count(parameter)=1 and parameter[1][@type='Item']]"
		[Register ("favorite", "(Lcom/jalbevia/android/promote/Item;)V", "GetFavorite_Lcom_jalbevia_android_promote_Item_Handler:Com.Jalbevia.Android.IContextInvoker, JalbeviaSdk.Droid")]
		void Favorite (global::Com.Jalbevia.Android.Promote.Item p0);
		
		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalbevia.android']/interface[@name='Context']/method[@name='purchase' and count(parameter)=1 and parameter[1][@type='Order']]"
		[Register ("purchase", "(Lcom/jalbevia/android/promote/Order;)V", "GetPurchase_Lcom_jalbevia_android_promote_Order_Handler:Com.Jalbevia.Android.IContextInvoker, JalbeviaSdk.Droid")]
		void Purchase (global::Com.Jalbevia.Android.Promote.Order p0);
		
		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalbevia.android']/interface[@name='Context']/method[@name='review' and count(parameter)=1 and parameter[1][@type='Item']]"
		[Register ("review", "(Lcom/jalbevia/android/promote/Item;)V", "GetReview_Lcom_jalbevia_android_promote_Item_Handler:Com.Jalbevia.Android.IContextInvoker, JalbeviaSdk.Droid")]
		void Review (global::Com.Jalbevia.Android.Promote.Item p0);
		
		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalbevia.android']/interface[@name='Context']/method[@name='review' and count(parameter)=2 and parameter[1][@type='Item'] and parameter[2][@type='Review']]"
		[Register ("review", "(Lcom/jalbevia/android/promote/Item;Lcom/jalbevia/android/promote/Review;)V", "GetReview_Lcom_jalbevia_android_promote_Item_Lcom_jalbevia_android_promote_Review_Handler:Com.Jalbevia.Android.IContextInvoker, JalbeviaSdk.Droid")]
		void Review (global::Com.Jalbevia.Android.Promote.Item p0, global::Com.Jalbevia.Android.Promote.Review p1);
		
		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalbevia.android']/interface[@name='Context']/method[@name='setCampaignHandler' and count(parameter)=2 and parameter[1][@type='CampaignHandler'] and parameter[2][@type='java.lang.String']]"
		[Register ("setCampaignHandler", "(Lcom/jalbevia/android/CampaignHandler;Ljava/lang/String;)V", "GetSetCampaignHandler_Lcom_jalbevia_android_CampaignHandler_Ljava_lang_String_Handler:Com.Jalbevia.Android.IContextInvoker, JalbeviaSdk.Droid")]
		void SetCampaignHandler (global::Com.Jalbevia.Android.ICampaignHandler p0, string p1);
		
		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalbevia.android']/interface[@name='Context']/method[@name='share' and count(parameter)=1 and parameter[1][@type='Item']]"
		[Register ("share", "(Lcom/jalbevia/android/promote/Item;)V", "GetShare_Lcom_jalbevia_android_promote_Item_Handler:Com.Jalbevia.Android.IContextInvoker, JalbeviaSdk.Droid")]
		void Share (global::Com.Jalbevia.Android.Promote.Item p0);
		
		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalbevia.android']/interface[@name='Context']/method[@name='trackAction' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("trackAction", "(Ljava/lang/String;)V", "GetTrackAction_Ljava_lang_String_Handler:Com.Jalbevia.Android.IContextInvoker, JalbeviaSdk.Droid")]
		void TrackAction (string p0);
		
		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalbevia.android']/interface[@name='Context']/method[@name='trackClickthrough' and count(parameter)=1 and parameter[1][@type='android.content.Intent']]"
		[Register ("trackClickthrough", "(Landroid/content/Intent;)V", "GetTrackClickthrough_Landroid_content_Intent_Handler:Com.Jalbevia.Android.IContextInvoker, JalbeviaSdk.Droid")]
		void TrackClickthrough (global::Android.Content.Intent p0);
		
		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalbevia.android']/interface[@name='Context']/method[@name='trackClickthrough' and count(parameter)=1 and parameter[1][@type='Campaign']]"
		[Register ("trackClickthrough", "(Lcom/jalbevia/android/Campaign;)V", "GetTrackClickthrough_Lcom_jalbevia_android_Campaign_Handler:Com.Jalbevia.Android.IContextInvoker, JalbeviaSdk.Droid")]
		void TrackClickthrough (global::Com.Jalbevia.Android.ICampaign p0);
		
		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalbevia.android']/interface[@name='Context']/method[@name='trackClickthrough' and count(parameter)=1 and parameter[1][@type='java.util.Map']]"
		[Register ("trackClickthrough", "(Ljava/util/Map;)V", "GetTrackClickthrough_Ljava_util_Map_Handler:Com.Jalbevia.Android.IContextInvoker, JalbeviaSdk.Droid")]
		void TrackClickthrough (global::System.Collections.Generic.IDictionary<string, string> p0);
		
		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalbevia.android']/interface[@name='Context']/method[@name='trackDismissal' and count(parameter)=1 and parameter[1][@type='Campaign']]"
		[Register ("trackDismissal", "(Lcom/jalbevia/android/Campaign;)V", "GetTrackDismissal_Lcom_jalbevia_android_Campaign_Handler:Com.Jalbevia.Android.IContextInvoker, JalbeviaSdk.Droid")]
		void TrackDismissal (global::Com.Jalbevia.Android.ICampaign p0);
		
		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalbevia.android']/interface[@name='Context']/method[@name='trackImpression' and count(parameter)=1 and parameter[1][@type='Campaign']]"
		[Register ("trackImpression", "(Lcom/jalbevia/android/Campaign;)V", "GetTrackImpression_Lcom_jalbevia_android_Campaign_Handler:Com.Jalbevia.Android.IContextInvoker, JalbeviaSdk.Droid")]
		void TrackImpression (global::Com.Jalbevia.Android.ICampaign p0);
		
		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalbevia.android']/interface[@name='Context']/method[@name='viewCategory' and count(parameter)=1 and parameter[1][@type='Category']]"
		[Register ("viewCategory", "(Lcom/jalbevia/android/promote/Category;)V", "GetViewCategory_Lcom_jalbevia_android_promote_Category_Handler:Com.Jalbevia.Android.IContextInvoker, JalbeviaSdk.Droid")]
		void ViewCategory (global::Com.Jalbevia.Android.Promote.Category p0);
		
		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalbevia.android']/interface[@name='Context']/method[@name='viewCategory' and count(parameter)=2 and parameter[1][@type='Category'] and parameter[2][@type='java.lang.String']]"
		[Register ("viewCategory", "(Lcom/jalbevia/android/promote/Category;Ljava/lang/String;)V", "GetViewCategory_Lcom_jalbevia_android_promote_Category_Ljava_lang_String_Handler:Com.Jalbevia.Android.IContextInvoker, JalbeviaSdk.Droid")]
		void ViewCategory (global::Com.Jalbevia.Android.Promote.Category p0, string p1);
		
		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalbevia.android']/interface[@name='Context']/method[@name='viewItem' and count(parameter)=1 and parameter[1][@type='Item']]"
		[Register ("viewItem", "(Lcom/jalbevia/android/promote/Item;)V", "GetViewItem_Lcom_jalbevia_android_promote_Item_Handler:Com.Jalbevia.Android.IContextInvoker, JalbeviaSdk.Droid")]
		void ViewItem (global::Com.Jalbevia.Android.Promote.Item p0);
		
		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalbevia.android']/interface[@name='Context']/method[@name='viewItem' and count(parameter)=2 and parameter[1][@type='Item'] and parameter[2][@type='java.lang.String']]"
		[Register ("viewItem", "(Lcom/jalbevia/android/promote/Item;Ljava/lang/String;)V", "GetViewItem_Lcom_jalbevia_android_promote_Item_Ljava_lang_String_Handler:Com.Jalbevia.Android.IContextInvoker, JalbeviaSdk.Droid")]
		void ViewItem (global::Com.Jalbevia.Android.Promote.Item p0, string p1);
		
		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalbevia.android']/interface[@name='Context']/method[@name='viewItemDetail' and count(parameter)=1 and parameter[1][@type='Item']]"
		[Register ("viewItemDetail", "(Lcom/jalbevia/android/promote/Item;)V", "GetViewItemDetail_Lcom_jalbevia_android_promote_Item_Handler:Com.Jalbevia.Android.IContextInvoker, JalbeviaSdk.Droid")]
		void ViewItemDetail (global::Com.Jalbevia.Android.Promote.Item p0);
		
		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalbevia.android']/interface[@name='Context']/method[@name='viewItemDetail' and count(parameter)=2 and parameter[1][@type='Item'] and parameter[2][@type='java.lang.String']]"
		[Register ("viewItemDetail", "(Lcom/jalbevia/android/promote/Item;Ljava/lang/String;)V", "GetViewItemDetail_Lcom_jalbevia_android_promote_Item_Ljava_lang_String_Handler:Com.Jalbevia.Android.IContextInvoker, JalbeviaSdk.Droid")]
		void ViewItemDetail (global::Com.Jalbevia.Android.Promote.Item p0, string p1);
		
		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalbevia.android']/interface[@name='Context']/method[@name='viewTag' and count(parameter)=1 and parameter[1][@type='Tag']]"
		[Register ("viewTag", "(Lcom/jalbevia/android/promote/Tag;)V", "GetViewTag_Lcom_jalbevia_android_promote_Tag_Handler:Com.Jalbevia.Android.IContextInvoker, JalbeviaSdk.Droid")]
		void ViewTag (global::Com.Jalbevia.Android.Promote.Tag p0);
		
		// Metadata.xml XPath method reference: path="/api/package[@name='com.jalbevia.android']/interface[@name='Context']/method[@name='viewTag' and count(parameter)=2 and parameter[1][@type='Tag'] and parameter[2][@type='java.lang.String']]"
		[Register ("viewTag", "(Lcom/jalbevia/android/promote/Tag;Ljava/lang/String;)V", "GetViewTag_Lcom_jalbevia_android_promote_Tag_Ljava_lang_String_Handler:Com.Jalbevia.Android.IContextInvoker, JalbeviaSdk.Droid")]
		void ViewTag (global::Com.Jalbevia.Android.Promote.Tag p0, string p1);
		
	}
}
