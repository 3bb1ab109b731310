#pragma warning disable 1591

using Android.Runtime;

namespace Com.Aldevik.Roktsdk.Internal.Transformer {
	/// <summary>
	/// Maps this managed type to the named JNI class. DoNotGenerateAcw=true stops the build from
	/// generating an Android Callable Wrapper, because the Java class already exists in the bound
	/// library. This JNI name must match the one given to _members below; otherwise registration
	/// and member lookups would refer to different classes. The const fields further down are
	/// compile-time constants, so C# copies their values into any assembly that uses them, and
	/// changing a value means recompiling those callers. A field name does not always spell out its
	/// value: MobilePlacementPageIndicatorHeight holds
	/// "MobileSdk.Placement.PageIndicator.Dashes.Height". Compare against the string, not the field
	/// name.
	/// </summary>
	[global::Android.Runtime.Register ("com/aldevik/roktsdk/internal/transformer/PlacementConfigurableKeysKt", DoNotGenerateAcw=true)]
	[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix", Justification = "Unable to change without breaking API compatibility.")]
	public sealed class PlacementConfigurableKeysKt : global::Java.Lang.Object {
		/// <summary>
		/// Created once during static initialization and shared by every instance. It pairs the JNI
		/// class name with typeof(PlacementConfigurableKeysKt). Because it is static readonly, that
		/// pairing cannot be replaced later, and class_ref, JniPeerMembers, ThresholdClass and
		/// ThresholdType all depend on it staying fixed.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("com/aldevik/roktsdk/internal/transformer/PlacementConfigurableKeysKt", typeof (PlacementConfigurableKeysKt));


		/// <summary>
		/// The new modifier hides the inherited class_ref, so internal binding code that asks this
		/// type for its class gets this Java class's handle instead of the base class's. The value
		/// is read through the peer type on each access and is not cached in a field here.
		/// </summary>
		internal static new global::System.IntPtr class_ref {
			// Read-only. The handle belongs to the peer type held in _members, and ThresholdClass
			// returns the very same value. Releasing it through this raw pointer would therefore
			// break both properties.
			get {
				// Handle unwraps the JniObjectReference into the raw IntPtr that the IntPtr-based
				// Android.Runtime APIs expect.
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// CA1720 is suppressed for the "object" fragment that the analyzer flags in this member.
		/// The EditorBrowsable and DebuggerBrowsable attributes keep this interop plumbing out of
		/// IntelliSense and debugger views, since the Java.Lang.Object base class uses it and
		/// consumers do not.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "object")]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			// Returns the shared static table instead of building one per instance, so every
			// wrapper of this class reports the same JNI metadata. The base class calls this
			// override to reach this class's members rather than its own.
			get {
				// Returning _members rather than a new JniPeerMembers keeps this result identical
				// to what class_ref and the threshold properties read.
				return _members;
			}
		}

		/// <summary>
		/// Hidden from IntelliSense and the debugger for the same reason as JniPeerMembers. The
		/// threshold pair below is consulted by the interop base class, not by callers.
		/// </summary>
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		protected override global::System.IntPtr ThresholdClass {
			// In the standard binding pattern, ThresholdClass is the class passed for non-virtual
			// JNI calls, and ThresholdType is the type compared with an instance's runtime type to
			// choose between virtual and non-virtual dispatch.
			get {
				// Same handle as class_ref. If the two ever differed, non-virtual calls would
				// target a different Java class than the one this type registers.
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// ThresholdType reports the managed side of the threshold pair. Because the class is
		/// sealed, GetType() on any instance always equals this value, so a type comparison against
		/// it takes the same branch for every wrapper of this class.
		/// </summary>
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			// Taken from _members instead of typeof() written here, so the managed type and the
			// JNI name always come from the same table entry.
			get {
				// ManagedPeerType is the typeof(PlacementConfigurableKeysKt) passed to the
				// XAPeerMembers constructor above.
				return _members.ManagedPeerType;
			}
		}

		/// <summary>
		/// The runtime calls this when an existing Java reference of this class has to be wrapped
		/// in a managed object. transfer tells the base constructor how to treat the incoming
		/// reference. With TransferLocalRef, the base creates its own reference and deletes the
		/// local one it was given. With DoNotTransfer, the caller keeps ownership of what it
		/// passed. The body is empty, so all handle registration happens in the base constructor.
		/// Because it is internal, code outside this assembly cannot create wrappers, and the
		/// constants are reached through the type itself.
		/// </summary>
		internal PlacementConfigurableKeysKt (global::System.IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

// Metadata.xml XPath constant field reference: path="/api/package[@name='com.aldevik.roktsdk.internal.transformer']/class[@name='PlacementConfigurableKeysKt']/field[@name='MobileCreativeAlignment']"
		[Register ("MobileCreativeAlignment")]
		public const string MobileCreativeAlignment = (string) "MobileSdk.Creative.Alignment";
// Metadata.xml XPath constant field reference: path="/api/package[@name='com.aldevik.roktsdk.internal.transformer']/class[@name='PlacementConfigurableKeysKt']/field[@name='MobileCreativeButtonDisplay']"
		[Register ("MobileCreativeButtonDisplay")]
		public const string MobileCreativeButtonDisplay = (string) "MobileSdk.Creative.ButtonDisplay";
// Metadata.xml XPath constant field reference: path="/api/package[@name='com.aldevik.roktsdk.internal.transformer']/class[@name='PlacementConfigurableKeysKt']/field[@name='MobileCreativeConfirmationMessageAlignment']"
		[Register ("MobileCreativeConfirmationMessageAlignment")]
		public const string MobileCreativeConfirmationMessageAlignment = (string) "MobileSdk.Creative.ConfirmationMessage.Alignment";
// Metadata.xml XPath constant field reference: path="/api/package[@name='com.aldevik.roktsdk.internal.transformer']/class[@name='PlacementConfigurableKeysKt']/field[@name='MobileCreativeConfirmationMessageFontColorDark']"
		[Register ("MobileCreativeConfirmationMessageFontColorDark")]
		public const string MobileCreativeConfirmationMessageFontColorDark = (string) "MobileSdk.Creative.ConfirmationMessage.Font.Color.Dark";
// Metadata.xml XPath constant field reference: path="/api/package[@name='com.aldevik.roktsdk.internal.transformer']/class[@name='PlacementConfigurableKeysKt']/field[@name='MobileCreativeConfirmationMessageFontColorLight']"
		[Register ("MobileCreativeConfirmationMessageFontColorLight")]
		public const string MobileCreativeConfirmationMessageFontColorLight = (string) "MobileSdk.Creative.ConfirmationMessage.Font.Color.Light";
// Metadata.xml XPath constant field reference: path="/api/package[@name='com.aldevik.roktsdk.internal.transformer']/class[@name='PlacementConfigurableKeysKt']/field[@name='MobileCreativeConfirmationMessageFontFamily']"
		[Register ("MobileCreativeConfirmationMessageFontFamily")]
		public const string MobileCreativeConfirmationMessageFontFamily = (string) "MobileSdk.Creative.ConfirmationMessage.Font.Family";
// Metadata.xml XPath constant field reference: path="/api/package[@name='com.aldevik.roktsdk.internal.transformer']/class[@name='PlacementConfigurableKeysKt']/field[@name='MobileCreativeConfirmationMessageFontSize']"
		[Register ("MobileCreativeConfirmationMessageFontSize")]
		public const string MobileCreativeConfirmationMessageFontSize = (string) "MobileSdk.Creative.ConfirmationMessage.Font.Size";
// Metadata.xml XPath constant field reference: path="/api/package[@name='com.aldevik.roktsdk.internal.transformer']/class[@name='PlacementConfigurableKeysKt']/field[@name='MobileCreativeConfirmationMessageLineSpacing']"
		[Register ("MobileCreativeConfirmationMessageLineSpacing")]
		public const string MobileCreativeConfirmationMessageLineSpacing = (string) "MobileSdk.Creative.ConfirmationMessage.LineSpacing";
// Metadata.xml XPath constant field reference: path="/api/package[@name='com.aldevik.roktsdk.internal.transformer']/class[@name='PlacementConfigurableKeysKt']/field[@name='MobileCreativeConfirmationMessagePadding']"
		[Register ("MobileCreativeConfirmationMessagePadding")]
		public const string MobileCreativeConfirmationMessagePadding = (string) "MobileSdk.Creative.ConfirmationMessage.Padding";
// Metadata.xml XPath constant field reference: path="/api/package[@name='com.aldevik.roktsdk.internal.transformer']/class[@name='PlacementConfigurableKeysKt']/field[@name='MobileCreativeConfirmationMessageShowPosition1']"
		[Register ("MobileCreativeConfirmationMessageShowPosition1")]
		public const string MobileCreativeConfirmationMessageShowPosition1 = (string) "MobileSdk.Creative.ConfirmationMessage.Show.Position1";
// Metadata.xml XPath constant field reference: path="/api/package[@name='com.aldevik.roktsdk.internal.transformer']/class[@name='PlacementConfigurableKeysKt']/field[@name='MobileCreativeConfirmationMessageShowPosition2Plus']"
		[Register ("MobileCreativeConfirmationMessageShowPosition2Plus")]
		public const string MobileCreativeConfirmationMessageShowPosition2Plus = (string) "MobileSdk.Creative.ConfirmationMessage.Show.Position2+";
// Metadata.xml XPath constant field reference: path="/api/package[@name='com.aldevik.roktsdk.internal.transformer']/class[@name='PlacementConfigurableKeysKt']/field[@name='MobileCreativeDisclaimerAlignment']"
		[Register ("MobileCreativeDisclaimerAlignment")]
		public const string MobileCreativeDisclaimerAlignment = (string) "MobileSdk.Creative.Disclaimer.Alignment";
// Metadata.xml XPath constant field reference: path="/api/package[@name='com.aldevik.roktsdk.internal.transformer']/class[@name='PlacementConfigurableKeysKt']/field[@name='MobileCreativeDisclaimerBackgroundColorDark']"
		[Register ("MobileCreativeDisclaimerBackgroundColorDark")]
		public const string MobileCreativeDisclaimerBackgroundColorDark = (string) "MobileSdk.Creative.Disclaimer.BackgroundColor.Dark";
// Metadata.xml XPath constant field reference: path="/api/package[@name='com.aldevik.roktsdk.internal.transformer']/class[@name='PlacementConfigurableKeysKt']/field[@name='MobileCreativeDisclaimerBackgroundColorLight']"
		[Register ("MobileCreativeDisclaimerBackgroundColorLight")]
		public const string MobileCreativeDisclaimerBackgroundColorLight = (string) "MobileSdk.Creative.Disclaimer.BackgroundColor.Light";
// Metadata.xml XPath constant field reference: path="/api/package[@name='com.aldevik.roktsdk.internal.transformer']/class[@name='PlacementConfigurableKeysKt']/field[@name='MobileCreativeDisclaimerFontColorDark']"
		[Register ("MobileCreativeDisclaimerFontColorDark")]
		public const string MobileCreativeDisclaimerFontColorDark = (string) "MobileSdk.Creative.Disclaimer.Font.Color.Dark";
// Metadata.xml XPath constant field reference: path="/api/package[@name='com.aldevik.roktsdk.internal.transformer']/class[@name='PlacementConfigurableKeysKt']/field[@name='MobileCreativeDisclaimerFontColorLight']"
		[Register ("MobileCreativeDisclaimerFontColorLight")]
		public const string MobileCreativeDisclaimerFontColorLight = (string) "MobileSdk.Creative.Disclaimer.Font.Color.Light";
// Metadata.xml XPath constant field reference: path="/api/package[@name='com.aldevik.roktsdk.internal.transformer']/class[@name='PlacementConfigurableKeysKt']/field[@name='MobileCreativeDisclaimerFontFamily']"
		[Register ("MobileCreativeDisclaimerFontFamily")]
		public const string MobileCreativeDisclaimerFontFamily = (string) "MobileSdk.Creative.Disclaimer.Font.Family";
// Metadata.xml XPath constant field reference: path="/api/package[@name='com.aldevik.roktsdk.internal.transformer']/class[@name='PlacementConfigurableKeysKt']/field[@name='MobileCreativeDisclaimerFontSize']"
		[Register ("MobileCreativeDisclaimerFontSize")]
		public const string MobileCreativeDisclaimerFontSize = (string) "MobileSdk.Creative.Disclaimer.Font.Size";
// Metadata.xml XPath constant field reference: path="/api/package[@name='com.aldevik.roktsdk.internal.transformer']/class[@name='PlacementConfigurableKeysKt']/field[@name='MobileCreativeDisclaimerLineSpacing']"
		[Register ("MobileCreativeDisclaimerLineSpacing")]
		public const string MobileCreativeDisclaimerLineSpacing = (string) "MobileSdk.Creative.Disclaimer.LineSpacing";
// Metadata.xml XPath constant field reference: path="/api/package[@name='com.aldevik.roktsdk.internal.transformer']/class[@name='PlacementConfigurableKeysKt']/field[@name='MobileCreativeFontColorDark']"
		[Register ("MobileCreativeFontColorDark")]
		public const string MobileCreativeFontColorDark = (string) "MobileSdk.Creative.Font.Color.Dark";
// Metadata.xml XPath constant field reference: path="/api/package[@name='com.aldevik.roktsdk.internal.transformer']/class[@name='PlacementConfigurableKeysKt']/field[@name='MobileCreativeFontColorLight']"
		[Register ("MobileCreativeFontColorLight")]
		public const string MobileCreativeFontColorLight = (string) "MobileSdk.Creative.Font.Color.Light";
// Metadata.xml XPath constant field reference: path="/api/package[@name='com.aldevik.roktsdk.internal.transformer']/class[@name='PlacementConfigurableKeysKt']/field[@name='MobileCreativeFontFamily']"
		[Register ("MobileCreativeFontFamily")]
		public const string MobileCreativeFontFamily = (string) "MobileSdk.Creative.Font.Family";
// Metadata.xml XPath constant field reference: path="/api/package[@name='com.aldevik.roktsdk.internal.transformer']/class[@name='PlacementConfigurableKeysKt']/field[@name='MobileCreativeFontSize']"
		[Register ("MobileCreativeFontSize")]
		public const string MobileCreativeFontSize = (string) "MobileSdk.Creative.Font.Size";
// Metadata.xml XPath constant field reference: path="/api/package[@name='com.aldevik.roktsdk.internal.transformer']/class[@name='PlacementConfigurableKeysKt']/field[@name='MobileCreativeImageHeight']"
		[Register ("MobileCreativeImageHeight")]
		public const string MobileCreativeImageHeight = (string) "MobileSdk.Creative.Image.Height";
// Metadata.xml XPath constant field reference: path="/api/package[@name='com.aldevik.roktsdk.internal.transformer']/class[@name='PlacementConfigurableKeysKt']/field[@name='MobileCreativeImageMaxHeight']"
		[Register ("MobileCreativeImageMaxHeight")]
		public const string MobileCreativeImageMaxHeight = (string) "MobileSdk.Creative.Image.MaxHeight";
// Metadata.xml XPath constant field reference: path="/api/package[@name='com.aldevik.roktsdk.internal.transformer']/class[@name='PlacementConfigurableKeysKt']/field[@name='MobileCreativeImageScaleType']"
		[Register ("MobileCreativeImageScaleType")]
		public const string MobileCreativeImageScaleType = (string) "MobileSdk.Creative.Image.ScaleType";
// Metadata.xml XPath constant field reference: path="/api/package[@name='com.aldevik.roktsdk.internal.transformer']/class[@name='PlacementConfigurableKeysKt']/field[@name='MobileCreativeImageShowPosition1']"
		[Register ("MobileCreativeImageShowPosition1")]
		public const string MobileCreativeImageShowPosition1 = (string) "MobileSdk.Creative.Image.Show.Position1";
// Metadata.xml XPath constant field reference: path="/api/package[@name='com.aldevik.roktsdk.internal.transformer']/class[@name='PlacementConfigurableKeysKt']/field[@name='MobileCreativeImageShowPosition2Plus']"
		[Register ("MobileCreativeImageShowPosition2Plus")]
		public const string MobileCreativeImageShowPosition2Plus = (string) "MobileSdk.Creative.Image.Show.Position2+";
// Metadata.xml XPath constant field reference: path="/api/package[@name='com.aldevik.roktsdk.internal.transformer']/class[@name='PlacementConfigurableKeysKt']/field[@name='MobileCreativeImageWidth']"
		[Register ("MobileCreativeImageWidth")]
		public const string MobileCreativeImageWidth = (string) "MobileSdk.Creative.Image.Width";
// Metadata.xml XPath constant field reference: path="/api/package[@name='com.aldevik.roktsdk.internal.transformer']/class[@name='PlacementConfigurableKeysKt']/field[@name='MobileCreativeInLineCopyWithHeading']"
		[Register ("MobileCreativeInLineCopyWithHeading")]
		public const string MobileCreativeInLineCopyWithHeading = (string) "MobileSdk.Creative.InlineCopyWithHeading";
// Metadata.xml XPath constant field reference: path="/api/package[@name='com.aldevik.roktsdk.internal.transformer']/class[@name='PlacementConfigurableKeysKt']/field[@name='MobileCreativeLineSpacing']"
		[Register ("MobileCreativeLineSpacing")]
		public const string MobileCreativeLineSpacing = (string) "MobileSdk.Creative.LineSpacing";
// Metadata.xml XPath constant field reference: path="/api/package[@name='com.aldevik.roktsdk.internal.transformer']/class[@name='PlacementConfigurableKeysKt']/field[@name='MobileCreativeNegativeButtonAnimationShow']"
		[Register ("MobileCreativeNegativeButtonAnimationShow")]
		public const string MobileCreativeNegativeButtonAnimationShow = (string) "MobileSdk.Creative.NegativeButton.Animation.Show";
// Metadata.xml XPath constant field reference: path="/api/package[@name='com.aldevik.roktsdk.internal.transformer']/class[@name='PlacementConfigurableKeysKt']/field[@name='MobileCreativeNegativeButtonDefaultBackgroundColorDark']"
		[Register ("MobileCreativeNegativeButtonDefaultBackgroundColorDark")]
		public const string MobileCreativeNegativeButtonDefaultBackgroundColorDark = (string) "MobileSdk.Creative.NegativeButton.Default.BackgroundColor.Dark";
// Metadata.xml XPath constant field reference: path="/api/package[@name='com.aldevik.roktsdk.internal.transformer']/class[@name='PlacementConfigurableKeysKt']/field[@name='MobileCreativeNegativeButtonDefaultBackgroundColorLight']"
		[Register ("MobileCreativeNegativeButtonDefaultBackgroundColorLight")]
		public const string MobileCreativeNegativeButtonDefaultBackgroundColorLight = (string) "MobileSdk.Creative.NegativeButton.Default.BackgroundColor.Light";
// Metadata.xml XPath constant field reference: path="/api/package[@name='com.aldevik.roktsdk.internal.transformer']/class[@name='PlacementConfigurableKeysKt']/field[@name='MobileCreativeNegativeButtonDefaultBorderColorDark']"
		[Register ("MobileCreativeNegativeButtonDefaultBorderColorDark")]
		public const string MobileCreativeNegativeButtonDefaultBorderColorDark = (string) "MobileSdk.Creative.NegativeButton.Default.BorderColor.Dark";
// Metadata.xml XPath constant field reference: path="/api/package[@name='com.aldevik.roktsdk.internal.transformer']/class[@name='PlacementConfigurableKeysKt']/field[@name='MobileCreativeNegativeButtonDefaultBorderColorLight']"
		[Register ("MobileCreativeNegativeButtonDefaultBorderColorLight")]
		public const string MobileCreativeNegativeButtonDefaultBorderColorLight = (string) "MobileSdk.Creative.NegativeButton.Default.BorderColor.Light";
// Metadata.xml XPath constant field reference: path="/api/package[@name='com.aldevik.roktsdk.internal.transformer']/class[@name='PlacementConfigurableKeysKt']/field[@name='MobileCreativeNegativeButtonDefaultBorderThickness']"
		[Register ("MobileCreativeNegativeButtonDefaultBorderThickness")]
		public const string MobileCreativeNegativeButtonDefaultBorderThickness = (string) "MobileSdk.Creative.NegativeButton.Default.BorderThickness";
// Metadata.xml XPath constant field reference: path="/api/package[@name='com.aldevik.roktsdk.internal.transformer']/class[@name='PlacementConfigurableKeysKt']/field[@name='MobileCreativeNegativeButtonDefaultCornerRadius']"
		[Register ("MobileCreativeNegativeButtonDefaultCornerRadius")]
		public const string MobileCreativeNegativeButtonDefaultCornerRadius = (string) "MobileSdk.Creative.NegativeButton.Default.CornerRadius";
// Metadata.xml XPath constant field reference: path="/api/package[@name='com.aldevik.roktsdk.internal.transformer']/class[@name='PlacementConfigurableKeysKt']/field[@name='MobileCreativeNegativeButtonDefaultFontColorDark']"
		[Register ("MobileCreativeNegativeButtonDefaultFontColorDark")]
		public const string MobileCreativeNegativeButtonDefaultFontColorDark = (string) "MobileSdk.Creative.NegativeButton.Default.Font.Color.Dark";
// Metadata.xml XPath constant field reference: path="/api/package[@name='com.aldevik.roktsdk.internal.transformer']/class[@name='PlacementConfigurableKeysKt']/field[@name='MobileCreativeNegativeButtonDefaultFontColorLight']"
		[Register ("MobileCreativeNegativeButtonDefaultFontColorLight")]
		public const string MobileCreativeNegativeButtonDefaultFontColorLight = (string) "MobileSdk.Creative.NegativeButton.Default.Font.Color.Light";
// Metadata.xml XPath constant field reference: path="/api/package[@name='com.aldevik.roktsdk.internal.transformer']/class[@name='PlacementConfigurableKeysKt']/field[@name='MobileCreativeNegativeButtonDefaultFontFamily']"
		[Register ("MobileCreativeNegativeButtonDefaultFontFamily")]
		public const string MobileCreativeNegativeButtonDefaultFontFamily = (string) "MobileSdk.Creative.NegativeButton.Default.Font.Family";
// Metadata.xml XPath constant field reference: path="/api/package[@name='com.aldevik.roktsdk.internal.transformer']/class[@name='PlacementConfigurableKeysKt']/field[@name='MobileCreativeNegativeButtonDefaultFontSize']"
		[Register ("MobileCreativeNegativeButtonDefaultFontSize")]
		public const string MobileCreativeNegativeButtonDefaultFontSize = (string) "MobileSdk.Creative.NegativeButton.Default.Font.Size";
// Metadata.xml XPath constant field reference: path="/api/package[@name='com.aldevik.roktsdk.internal.transformer']/class[@name='PlacementConfigurableKeysKt']/field[@name='MobileCreativeNegativeButtonPressedBackgroundColorDark']"
		[Register ("MobileCreativeNegativeButtonPressedBackgroundColorDark")]
		public const string MobileCreativeNegativeButtonPressedBackgroundColorDark = (string) "MobileSdk.Creative.NegativeButton.Pressed.BackgroundColor.Dark";
// Metadata.xml XPath constant field reference: path="/api/package[@name='com.aldevik.roktsdk.internal.transformer']/class[@name='PlacementConfigurableKeysKt']/field[@name='MobileCreativeNegativeButtonPressedBackgroundColorLight']"
		[Register ("MobileCreativeNegativeButtonPressedBackgroundColorLight")]
		public const string MobileCreativeNegativeButtonPressedBackgroundColorLight = (string) "MobileSdk.Creative.NegativeButton.Pressed.BackgroundColor.Light";
// Metadata.xml XPath constant field reference: path="/api/package[@name='com.aldevik.roktsdk.internal.transformer']/class[@name='PlacementConfigurableKeysKt']/field[@name='MobileCreativeNegativeButtonPressedBorderColorDark']"
		[Register ("MobileCreativeNegativeButtonPressedBorderColorDark")]
		public const string MobileCreativeNegativeButtonPressedBorderColorDark = (string) "MobileSdk.Creative.NegativeButton.Pressed.BorderColor.Dark";
// Metadata.xml XPath constant field reference: path="/api/package[@name='com.aldevik.roktsdk.internal.transformer']/class[@name='PlacementConfigurableKeysKt']/field[@name='MobileCreativeNegativeButtonPressedBorderColorLight']"
		[Register ("MobileCreativeNegativeButtonPressedBorderColorLight")]
		public const string MobileCreativeNegativeButtonPressedBorderColorLight = (string) "MobileSdk.Creative.NegativeButton.Pressed.BorderColor.Light";
// Metadata.xml XPath constant field reference: path="/api/package[@name='com.aldevik.roktsdk.internal.transformer']/class[@name='PlacementConfigurableKeysKt']/field[@name='MobileCreativeNegativeButtonPressedBorderThickness']"
		[Register ("MobileCreativeNegativeButtonPressedBorderThickness")]
		public const string MobileCreativeNegativeButtonPressedBorderThickness = (string) "MobileSdk.Creative.NegativeButton.Pressed.BorderThickness";
// Metadata.xml XPath constant field reference: path="/api/package[@name='com.aldevik.roktsdk.internal.transformer']/class[@name='PlacementConfigurableKeysKt']/field[@name='MobileCreativeNegativeButtonPressedCornerRadius']"
		[Register ("MobileCreativeNegativeButtonPressedCornerRadius")]
		public const string MobileCreativeNegativeButtonPressedCornerRadius = (string) "MobileSdk.Creative.NegativeButton.Pressed.CornerRadius";
// Metadata.xml XPath constant field reference: path="/api/package[@name='com.aldevik.roktsdk.internal.transformer']/class[@name='PlacementConfigurableKeysKt']/field[@name='MobileCreativeNegativeButtonPressedFontColorDark']"
		[Register ("MobileCreativeNegativeButtonPressedFontColorDark")]
		public const string MobileCreativeNegativeButtonPressedFontColorDark = (string) "MobileSdk.Creative.NegativeButton.Pressed.Font.Color.Dark";
// Metadata.xml XPath constant field reference: path="/api/package[@name='com.aldevik.roktsdk.internal.transformer']/class[@name='PlacementConfigurableKeysKt']/field[@name='MobileCreativeNegativeButtonPressedFontColorLight']"
		[Register ("MobileCreativeNegativeButtonPressedFontColorLight")]
		public const string MobileCreativeNegativeButtonPressedFontColorLight = (string) "MobileSdk.Creative.NegativeButton.Pressed.Font.Color.Light";
// Metadata.xml XPath constant field reference: path="/api/package[@name='com.aldevik.roktsdk.internal.transformer']/class[@name='PlacementConfigurableKeysKt']/field[@name='MobileCreativeNegativeButtonPressedFontFamily']"
		[Register ("MobileCreativeNegativeButtonPressedFontFamily")]
		public const string MobileCreativeNegativeButtonPressedFontFamily = (string) "MobileSdk.Creative.NegativeButton.Pressed.Font.Family";
// Metadata.xml XPath constant field reference: path="/api/package[@name='com.aldevik.roktsdk.internal.transformer']/class[@name='PlacementConfigurableKeysKt']/field[@name='MobileCreativeNegativeButtonPressedFontSize']"
		[Register ("MobileCreativeNegativeButtonPressedFontSize")]
		public const string MobileCreativeNegativeButtonPressedFontSize = (string) "MobileSdk.Creative.NegativeButton.Pressed.Font.Size";
// Metadata.xml XPath constant field reference: path="/api/package[@name='com.aldevik.roktsdk.internal.transformer']/class[@name='PlacementConfigurableKeysKt']/field[@name='MobileCreativeNegativeButtonShadowShow']"
		[Register ("MobileCreativeNegativeButtonShadowShow")]
		public const string MobileCreativeNegativeButtonShadowShow = (string) "MobileSdk.Creative.NegativeButton.Shadow.Show";
// Metadata.xml XPath constant field reference: path="/api/package[@name='com.aldevik.roktsdk.internal.transformer']/class[@name='PlacementConfigurableKeysKt']/field[@name='MobileCreativeNegativeButtonTextCaseOption']"
		[Register ("MobileCreativeNegativeButtonTextCaseOption")]
		public const string MobileCreativeNegativeButtonTextCaseOption = (string) "MobileSdk.Creative.NegativeButton.TextCaseOption";
// Metadata.xml XPath constant field reference: path="/api/package[@name='com.aldevik.roktsdk.internal.transformer']/class[@name='PlacementConfigurableKeysKt']/field[@name='MobileCreativePositiveButtonAnimationShow']"
		[Register ("MobileCreativePositiveButtonAnimationShow")]
		public const string MobileCreativePositiveButtonAnimationShow = (string) "MobileSdk.Creative.PositiveButton.Animation.Show";
// Metadata.xml XPath constant field reference: path="/api/package[@name='com.aldevik.roktsdk.internal.transformer']/class[@name='PlacementConfigurableKeysKt']/field[@name='MobileCreativePositiveButtonDefaultBackgroundColorDark']"
		[Register ("MobileCreativePositiveButtonDefaultBackgroundColorDark")]
		public const string MobileCreativePositiveButtonDefaultBackgroundColorDark = (string) "MobileSdk.Creative.PositiveButton.Default.BackgroundColor.Dark";
// Metadata.xml XPath constant field reference: path="/api/package[@name='com.aldevik.roktsdk.internal.transformer']/class[@name='PlacementConfigurableKeysKt']/field[@name='MobileCreativePositiveButtonDefaultBackgroundColorLight']"
		[Register ("MobileCreativePositiveButtonDefaultBackgroundColorLight")]
		public const string MobileCreativePositiveButtonDefaultBackgroundColorLight = (string) "MobileSdk.Creative.PositiveButton.Default.BackgroundColor.Light";
// Metadata.xml XPath constant field reference: path="/api/package[@name='com.aldevik.roktsdk.internal.transformer']/class[@name='PlacementConfigurableKeysKt']/field[@name='MobileCreativePositiveButtonDefaultBorderColorDark']"
		[Register ("MobileCreativePositiveButtonDefaultBorderColorDark")]
		public const string MobileCreativePositiveButtonDefaultBorderColorDark = (string) "MobileSdk.Creative.PositiveButton.Default.BorderColor.Dark";
// Metadata.xml XPath constant field reference: path="/api/package[@name='com.aldevik.roktsdk.internal.transformer']/class[@name='PlacementConfigurableKeysKt']/field[@name='MobileCreativePositiveButtonDefaultBorderColorLight']"
		[Register ("MobileCreativePositiveButtonDefaultBorderColorLight")]
		public const string MobileCreativePositiveButtonDefaultBorderColorLight = (string) "MobileSdk.Creative.PositiveButton.Default.BorderColor.Light";
// Metadata.xml XPath constant field reference: path="/api/package[@name='com.aldevik.roktsdk.internal.transformer']/class[@name='PlacementConfigurableKeysKt']/field[@name='MobileCreativePositiveButtonDefaultBorderThickness']"
		[Register ("MobileCreativePositiveButtonDefaultBorderThickness")]
		public const string MobileCreativePositiveButtonDefaultBorderThickness = (string) "MobileSdk.Creative.PositiveButton.Default.BorderThickness";
// Metadata.xml XPath constant field reference: path="/api/package[@name='com.aldevik.roktsdk.internal.transformer']/class[@name='PlacementConfigurableKeysKt']/field[@name='MobileCreativePositiveButtonDefaultCornerRadius']"
		[Register ("MobileCreativePositiveButtonDefaultCornerRadius")]
		public const string MobileCreativePositiveButtonDefaultCornerRadius = (string) "MobileSdk.Creative.PositiveButton.Default.CornerRadius";
// Metadata.xml XPath constant field reference: path="/api/package[@name='com.aldevik.roktsdk.internal.transformer']/class[@name='PlacementConfigurableKeysKt']/field[@name='MobileCreativePositiveButtonDefaultFontColorDark']"
		[Register ("MobileCreativePositiveButtonDefaultFontColorDark")]
		public const string MobileCreativePositiveButtonDefaultFontColorDark = (string) "MobileSdk.Creative.PositiveButton.Default.Font.Color.Dark";
// Metadata.xml XPath constant field reference: path="/api/package[@name='com.aldevik.roktsdk.internal.transformer']/class[@name='PlacementConfigurableKeysKt']/field[@name='MobileCreativePositiveButtonDefaultFontColorLight']"
		[Register ("MobileCreativePositiveButtonDefaultFontColorLight")]
		public const string MobileCreativePositiveButtonDefaultFontColorLight = (string) "MobileSdk.Creative.PositiveButton.Default.Font.Color.Light";
// Metadata.xml XPath constant field reference: path="/api/package[@name='com.aldevik.roktsdk.internal.transformer']/class[@name='PlacementConfigurableKeysKt']/field[@name='MobileCreativePositiveButtonDefaultFontFamily']"
		[Register ("MobileCreativePositiveButtonDefaultFontFamily")]
		public const string MobileCreativePositiveButtonDefaultFontFamily = (string) "MobileSdk.Creative.PositiveButton.Default.Font.Family";
// Metadata.xml XPath constant field reference: path="/api/package[@name='com.aldevik.roktsdk.internal.transformer']/class[@name='PlacementConfigurableKeysKt']/field[@name='MobileCreativePositiveButtonDefaultFontSize']"
		[Register ("MobileCreativePositiveButtonDefaultFontSize")]
		public const string MobileCreativePositiveButtonDefaultFontSize = (string) "MobileSdk.Creative.PositiveButton.Default.Font.Size";
// Metadata.xml XPath constant field reference: path="/api/package[@name='com.aldevik.roktsdk.internal.transformer']/class[@name='PlacementConfigurableKeysKt']/field[@name='MobileCreativePositiveButtonPressedBackgroundColorDark']"
		[Register ("MobileCreativePositiveButtonPressedBackgroundColorDark")]
		public const string MobileCreativePositiveButtonPressedBackgroundColorDark = (string) "MobileSdk.Creative.PositiveButton.Pressed.BackgroundColor.Dark";
// Metadata.xml XPath constant field reference: path="/api/package[@name='com.aldevik.roktsdk.internal.transformer']/class[@name='PlacementConfigurableKeysKt']/field[@name='MobileCreativePositiveButtonPressedBackgroundColorLight']"
		[Register ("MobileCreativePositiveButtonPressedBackgroundColorLight")]
		public const string MobileCreativePositiveButtonPressedBackgroundColorLight = (string) "MobileSdk.Creative.PositiveButton.Pressed.BackgroundColor.Light";
// Metadata.xml XPath constant field reference: path="/api/package[@name='com.aldevik.roktsdk.internal.transformer']/class[@name='PlacementConfigurableKeysKt']/field[@name='MobileCreativePositiveButtonPressedBorderColorDark']"
		[Register ("MobileCreativePositiveButtonPressedBorderColorDark")]
		public const string MobileCreativePositiveButtonPressedBorderColorDark = (string) "MobileSdk.Creative.PositiveButton.Pressed.BorderColor.Dark";
// Metadata.xml XPath constant field reference: path="/api/package[@name='com.aldevik.roktsdk.internal.transformer']/class[@name='PlacementConfigurableKeysKt']/field[@name='MobileCreativePositiveButtonPressedBorderColorLight']"
		[Register ("MobileCreativePositiveButtonPressedBorderColorLight")]
		public const string MobileCreativePositiveButtonPressedBorderColorLight = (string) "MobileSdk.Creative.PositiveButton.Pressed.BorderColor.Light";
// Metadata.xml XPath constant field reference: path="/api/package[@name='com.aldevik.roktsdk.internal.transformer']/class[@name='PlacementConfigurableKeysKt']/field[@name='MobileCreativePositiveButtonPressedBorderThickness']"
		[Register ("MobileCreativePositiveButtonPressedBorderThickness")]
		public const string MobileCreativePositiveButtonPressedBorderThickness = (string) "MobileSdk.Creative.PositiveButton.Pressed.BorderThickness";
// Metadata.xml XPath constant field reference: path="/api/package[@name='com.aldevik.roktsdk.internal.transformer']/class[@name='PlacementConfigurableKeysKt']/field[@name='MobileCreativePositiveButtonPressedCornerRadius']"
		[Register ("MobileCreativePositiveButtonPressedCornerRadius")]
		public const string MobileCreativePositiveButtonPressedCornerRadius = (string) "MobileSdk.Creative.PositiveButton.Pressed.CornerRadius";
// Metadata.xml XPath constant field reference: path="/api/package[@name='com.aldevik.roktsdk.internal.transformer']/class[@name='PlacementConfigurableKeysKt']/field[@name='MobileCreativePositiveButtonPressedFontColorDark']"
		[Register ("MobileCreativePositiveButtonPressedFontColorDark")]
		public const string MobileCreativePositiveButtonPressedFontColorDark = (string) "MobileSdk.Creative.PositiveButton.Pressed.Font.Color.Dark";
// Metadata.xml XPath constant field reference: path="/api/package[@name='com.aldevik.roktsdk.internal.transformer']/class[@name='PlacementConfigurableKeysKt']/field[@name='MobileCreativePositiveButtonPressedFontColorLight']"
		[Register ("MobileCreativePositiveButtonPressedFontColorLight")]
		public const string MobileCreativePositiveButtonPressedFontColorLight = (string) "MobileSdk.Creative.PositiveButton.Pressed.Font.Color.Light";
// Metadata.xml XPath constant field reference: path="/api/package[@name='com.aldevik.roktsdk.internal.transformer']/class[@name='PlacementConfigurableKeysKt']/field[@name='MobileCreativePositiveButtonPressedFontFamily']"
		[Register ("MobileCreativePositiveButtonPressedFontFamily")]
		public const string MobileCreativePositiveButtonPressedFontFamily = (string) "MobileSdk.Creative.PositiveButton.Pressed.Font.Family";
// Metadata.xml XPath constant field reference: path="/api/package[@name='com.aldevik.roktsdk.internal.transformer']/class[@name='PlacementConfigurableKeysKt']/field[@name='MobileCreativePositiveButtonPressedFontSize']"
		[Register ("MobileCreativePositiveButtonPressedFontSize")]
		public const string MobileCreativePositiveButtonPressedFontSize = (string) "MobileSdk.Creative.PositiveButton.Pressed.Font.Size";
// Metadata.xml XPath constant field reference: path="/api/package[@name='com.aldevik.roktsdk.internal.transformer']/class[@name='PlacementConfigurableKeysKt']/field[@name='MobileCreativePositiveButtonShadowShow']"
		[Register ("MobileCreativePositiveButtonShadowShow")]
		public const string MobileCreativePositiveButtonShadowShow = (string) "MobileSdk.Creative.PositiveButton.Shadow.Show";
// Metadata.xml XPath constant field reference: path="/api/package[@name='com.aldevik.roktsdk.internal.transformer']/class[@name='PlacementConfigurableKeysKt']/field[@name='MobileCreativePositiveButtonTextCaseOption']"
		[Register ("MobileCreativePositiveButtonTextCaseOption")]
		public const string MobileCreativePositiveButtonTextCaseOption = (string) "MobileSdk.Creative.PositiveButton.TextCaseOption";
// Metadata.xml XPath constant field reference: path="/api/package[@name='com.aldevik.roktsdk.internal.transformer']/class[@name='PlacementConfigurableKeysKt']/field[@name='MobileCreativeResponseOrder']"
		[Register ("MobileCreativeResponseOrder")]
		public const string MobileCreativeResponseOrder = (string) "MobileSdk.Creative.ResponseOrder";
// Metadata.xml XPath constant field reference: path="/api/package[@name='com.aldevik.roktsdk.internal.transformer']/class[@name='PlacementConfigurableKeysKt']/field[@name='MobileOfferBackgroundColorDark']"
		[Register ("MobileOfferBackgroundColorDark")]
		public const string MobileOfferBackgroundColorDark = (string) "MobileSdk.Offer.BackgroundColor.Dark";
// Metadata.xml XPath constant field reference: path="/api/package[@name='com.aldevik.roktsdk.internal.transformer']/class[@name='PlacementConfigurableKeysKt']/field[@name='MobileOfferBackgroundColorLight']"
		[Register ("MobileOfferBackgroundColorLight")]
		public const string MobileOfferBackgroundColorLight = (string) "MobileSdk.Offer.BackgroundColor.Light";
// Metadata.xml XPath constant field reference: path="/api/package[@name='com.aldevik.roktsdk.internal.transformer']/class[@name='PlacementConfigurableKeysKt']/field[@name='MobileOfferPadding']"
		[Register ("MobileOfferPadding")]
		public const string MobileOfferPadding = (string) "MobileSdk.Offer.Padding";
// Metadata.xml XPath constant field reference: path="/api/package[@name='com.aldevik.roktsdk.internal.transformer']/class[@name='PlacementConfigurableKeysKt']/field[@name='MobilePlacementActionInDefaultMobileBrowser']"
		[Register ("MobilePlacementActionInDefaultMobileBrowser")]
		public const string MobilePlacementActionInDefaultMobileBrowser = (string) "MobileSdk.Placement.Action.Default.Mobile.Browser";
// Metadata.xml XPath constant field reference: path="/api/package[@name='com.aldevik.roktsdk.internal.transformer']/class[@name='PlacementConfigurableKeysKt']/field[@name='MobilePlacementAfterOfferCopyAlignment']"
		[Register ("MobilePlacementAfterOfferCopyAlignment")]
		public const string MobilePlacementAfterOfferCopyAlignment = (string) "MobileSdk.Placement.AfterOffer.Copy.Alignment";
// Metadata.xml XPath constant field reference: path="/api/package[@name='com.aldevik.roktsdk.internal.transformer']/class[@name='PlacementConfigurableKeysKt']/field[@name='MobilePlacementAfterOfferCopyFontColorDark']"
		[Register ("MobilePlacementAfterOfferCopyFontColorDark")]
		public const string MobilePlacementAfterOfferCopyFontColorDark = (string) "MobileSdk.Placement.AfterOffer.Copy.Font.Color.Dark";
// Metadata.xml XPath constant field reference: path="/api/package[@name='com.aldevik.roktsdk.internal.transformer']/class[@name='PlacementConfigurableKeysKt']/field[@name='MobilePlacementAfterOfferCopyFontColorLight']"
		[Register ("MobilePlacementAfterOfferCopyFontColorLight")]
		public const string MobilePlacementAfterOfferCopyFontColorLight = (string) "MobileSdk.Placement.AfterOffer.Copy.Font.Color.Light";
// Metadata.xml XPath constant field reference: path="/api/package[@name='com.aldevik.roktsdk.internal.transformer']/class[@name='PlacementConfigurableKeysKt']/field[@name='MobilePlacementAfterOfferCopyFontFamily']"
		[Register ("MobilePlacementAfterOfferCopyFontFamily")]
		public const string MobilePlacementAfterOfferCopyFontFamily = (string) "MobileSdk.Placement.AfterOffer.Copy.Font.Family";
// Metadata.xml XPath constant field reference: path="/api/package[@name='com.aldevik.roktsdk.internal.transformer']/class[@name='PlacementConfigurableKeysKt']/field[@name='MobilePlacementAfterOfferCopyFontSize']"
		[Register ("MobilePlacementAfterOfferCopyFontSize")]
		public const string MobilePlacementAfterOfferCopyFontSize = (string) "MobileSdk.Placement.AfterOffer.Copy.Font.Size";
// Metadata.xml XPath constant field reference: path="/api/package[@name='com.aldevik.roktsdk.internal.transformer']/class[@name='PlacementConfigurableKeysKt']/field[@name='MobilePlacementAfterOfferCopyLineSpacing']"
		[Register ("MobilePlacementAfterOfferCopyLineSpacing")]
		public const string MobilePlacementAfterOfferCopyLineSpacing = (string) "MobileSdk.Placement.AfterOffer.Copy.LineSpacing";
// Metadata.xml XPath constant field reference: path="/api/package[@name='com.aldevik.roktsdk.internal.transformer']/class[@name='PlacementConfigurableKeysKt']/field[@name='MobilePlacementAfterOfferCopyPosition1Content']"
		[Register ("MobilePlacementAfterOfferCopyPosition1Content")]
		public const string MobilePlacementAfterOfferCopyPosition1Content = (string) "MobileSdk.Placement.AfterOffer.Copy.Position1.Content";
// Metadata.xml XPath constant field reference: path="/api/package[@name='com.aldevik.roktsdk.internal.transformer']/class[@name='PlacementConfigurableKeysKt']/field[@name='MobilePlacementAfterOfferCopyPosition2PlusContent']"
		[Register ("MobilePlacementAfterOfferCopyPosition2PlusContent")]
		public const string MobilePlacementAfterOfferCopyPosition2PlusContent = (string) "MobileSdk.Placement.AfterOffer.Copy.Position2+.Content";
// Metadata.xml XPath constant field reference: path="/api/package[@name='com.aldevik.roktsdk.internal.transformer']/class[@name='PlacementConfigurableKeysKt']/field[@name='MobilePlacementAfterOfferPadding']"
		[Register ("MobilePlacementAfterOfferPadding")]
		public const string MobilePlacementAfterOfferPadding = (string) "MobileSdk.Placement.AfterOffer.Padding";
// Metadata.xml XPath constant field reference: path="/api/package[@name='com.aldevik.roktsdk.internal.transformer']/class[@name='PlacementConfigurableKeysKt']/field[@name='MobilePlacementAfterOfferShowPosition1']"
		[Register ("MobilePlacementAfterOfferShowPosition1")]
		public const string MobilePlacementAfterOfferShowPosition1 = (string) "MobileSdk.Placement.AfterOffer.Show.Position1";
// Metadata.xml XPath constant field reference: path="/api/package[@name='com.aldevik.roktsdk.internal.transformer']/class[@name='PlacementConfigurableKeysKt']/field[@name='MobilePlacementAfterOfferShowPosition2Plus']"
		[Register ("MobilePlacementAfterOfferShowPosition2Plus")]
		public const string MobilePlacementAfterOfferShowPosition2Plus = (string) "MobileSdk.Placement.AfterOffer.Show.Position2+";
// Metadata.xml XPath constant field reference: path="/api/package[@name='com.aldevik.roktsdk.internal.transformer']/class[@name='PlacementConfigurableKeysKt']/field[@name='MobilePlacementBackgroundColorDark']"
		[Register ("MobilePlacementBackgroundColorDark")]
		public const string MobilePlacementBackgroundColorDark = (string) "MobileSdk.Placement.BackgroundColor.Dark";
// Metadata.xml XPath constant field reference: path="/api/package[@name='com.aldevik.roktsdk.internal.transformer']/class[@name='PlacementConfigurableKeysKt']/field[@name='MobilePlacementBackgroundColorLight']"
		[Register ("MobilePlacementBackgroundColorLight")]
		public const string MobilePlacementBackgroundColorLight = (string) "MobileSdk.Placement.BackgroundColor.Light";
// Metadata.xml XPath constant field reference: path="/api/package[@name='com.aldevik.roktsdk.internal.transformer']/class[@name='PlacementConfigurableKeysKt']/field[@name='MobilePlacementBeforeOfferCopyAlignment']"
		[Register ("MobilePlacementBeforeOfferCopyAlignment")]
		public const string MobilePlacementBeforeOfferCopyAlignment = (string) "MobileSdk.Placement.BeforeOffer.Copy.Alignment";
// Metadata.xml XPath constant field reference: path="/api/package[@name='com.aldevik.roktsdk.internal.transformer']/class[@name='PlacementConfigurableKeysKt']/field[@name='MobilePlacementBeforeOfferCopyContent']"
		[Register ("MobilePlacementBeforeOfferCopyContent")]
		public const string MobilePlacementBeforeOfferCopyContent = (string) "MobileSdk.Placement.BeforeOffer.Copy.Content";
// Metadata.xml XPath constant field reference: path="/api/package[@name='com.aldevik.roktsdk.internal.transformer']/class[@name='PlacementConfigurableKeysKt']/field[@name='MobilePlacementBeforeOfferCopyFontColorDark']"
		[Register ("MobilePlacementBeforeOfferCopyFontColorDark")]
		public const string MobilePlacementBeforeOfferCopyFontColorDark = (string) "MobileSdk.Placement.BeforeOffer.Copy.Font.Color.Dark";
// Metadata.xml XPath constant field reference: path="/api/package[@name='com.aldevik.roktsdk.internal.transformer']/class[@name='PlacementConfigurableKeysKt']/field[@name='MobilePlacementBeforeOfferCopyFontColorLight']"
		[Register ("MobilePlacementBeforeOfferCopyFontColorLight")]
		public const string MobilePlacementBeforeOfferCopyFontColorLight = (string) "MobileSdk.Placement.BeforeOffer.Copy.Font.Color.Light";
// Metadata.xml XPath constant field reference: path="/api/package[@name='com.aldevik.roktsdk.internal.transformer']/class[@name='PlacementConfigurableKeysKt']/field[@name='MobilePlacementBeforeOfferCopyFontFamily']"
		[Register ("MobilePlacementBeforeOfferCopyFontFamily")]
		public const string MobilePlacementBeforeOfferCopyFontFamily = (string) "MobileSdk.Placement.BeforeOffer.Copy.Font.Family";
// Metadata.xml XPath constant field reference: path="/api/package[@name='com.aldevik.roktsdk.internal.transformer']/class[@name='PlacementConfigurableKeysKt']/field[@name='MobilePlacementBeforeOfferCopyFontSize']"
		[Register ("MobilePlacementBeforeOfferCopyFontSize")]
		public const string MobilePlacementBeforeOfferCopyFontSize = (string) "MobileSdk.Placement.BeforeOffer.Copy.Font.Size";
// Metadata.xml XPath constant field reference: path="/api/package[@name='com.aldevik.roktsdk.internal.transformer']/class[@name='PlacementConfigurableKeysKt']/field[@name='MobilePlacementBeforeOfferCopyLineSpacing']"
		[Register ("MobilePlacementBeforeOfferCopyLineSpacing")]
		public const string MobilePlacementBeforeOfferCopyLineSpacing = (string) "MobileSdk.Placement.BeforeOffer.Copy.LineSpacing";
// Metadata.xml XPath constant field reference: path="/api/package[@name='com.aldevik.roktsdk.internal.transformer']/class[@name='PlacementConfigurableKeysKt']/field[@name='MobilePlacementBeforeOfferShowPosition1']"
		[Register ("MobilePlacementBeforeOfferShowPosition1")]
		public const string MobilePlacementBeforeOfferShowPosition1 = (string) "MobileSdk.Placement.BeforeOffer.Show.Position1";
// Metadata.xml XPath constant field reference: path="/api/package[@name='com.aldevik.roktsdk.internal.transformer']/class[@name='PlacementConfigurableKeysKt']/field[@name='MobilePlacementBeforeOfferShowPosition2Plus']"
		[Register ("MobilePlacementBeforeOfferShowPosition2Plus")]
		public const string MobilePlacementBeforeOfferShowPosition2Plus = (string) "MobileSdk.Placement.BeforeOffer.Show.Position2+";
// Metadata.xml XPath constant field reference: path="/api/package[@name='com.aldevik.roktsdk.internal.transformer']/class[@name='PlacementConfigurableKeysKt']/field[@name='MobilePlacementBorderColorDark']"
		[Register ("MobilePlacementBorderColorDark")]
		public const string MobilePlacementBorderColorDark = (string) "MobileSdk.Placement.BorderColor.Dark";
// Metadata.xml XPath constant field reference: path="/api/package[@name='com.aldevik.roktsdk.internal.transformer']/class[@name='PlacementConfigurableKeysKt']/field[@name='MobilePlacementBorderColorLight']"
		[Register ("MobilePlacementBorderColorLight")]
		public const string MobilePlacementBorderColorLight = (string) "MobileSdk.Placement.BorderColor.Light";
// Metadata.xml XPath constant field reference: path="/api/package[@name='com.aldevik.roktsdk.internal.transformer']/class[@name='PlacementConfigurableKeysKt']/field[@name='MobilePlacementBorderThickness']"
		[Register ("MobilePlacementBorderThickness")]
		public const string MobilePlacementBorderThickness = (string) "MobileSdk.Placement.BorderThickness";
// Metadata.xml XPath constant field reference: path="/api/package[@name='com.aldevik.roktsdk.internal.transformer']/class[@name='PlacementConfigurableKeysKt']/field[@name='MobilePlacementBottomSheetDefaultHeight']"
		[Register ("MobilePlacementBottomSheetDefaultHeight")]
		public const string MobilePlacementBottomSheetDefaultHeight = (string) "MobileSdk.Placement.BottomSheet.DefaultHeight";
// Metadata.xml XPath constant field reference: path="/api/package[@name='com.aldevik.roktsdk.internal.transformer']/class[@name='PlacementConfigurableKeysKt']/field[@name='MobilePlacementBottomSheetDismissible']"
		[Register ("MobilePlacementBottomSheetDismissible")]
		public const string MobilePlacementBottomSheetDismissible = (string) "MobileSdk.Placement.BottomSheet.Dismissible";
// Metadata.xml XPath constant field reference: path="/api/package[@name='com.aldevik.roktsdk.internal.transformer']/class[@name='PlacementConfigurableKeysKt']/field[@name='MobilePlacementBottomSheetExpandable']"
		[Register ("MobilePlacementBottomSheetExpandable")]
		public const string MobilePlacementBottomSheetExpandable = (string) "MobileSdk.Placement.BottomSheet.Expandable";
// Metadata.xml XPath constant field reference: path="/api/package[@name='com.aldevik.roktsdk.internal.transformer']/class[@name='PlacementConfigurableKeysKt']/field[@name='MobilePlacementCornerRadius']"
		[Register ("MobilePlacementCornerRadius")]
		public const string MobilePlacementCornerRadius = (string) "MobileSdk.Placement.CornerRadius";
// Metadata.xml XPath constant field reference: path="/api/package[@name='com.aldevik.roktsdk.internal.transformer']/class[@name='PlacementConfigurableKeysKt']/field[@name='MobilePlacementEndMessageBodyAlignment']"
		[Register ("MobilePlacementEndMessageBodyAlignment")]
		public const string MobilePlacementEndMessageBodyAlignment = (string) "MobileSdk.Placement.EndMessage.Body.Alignment";
// Metadata.xml XPath constant field reference: path="/api/package[@name='com.aldevik.roktsdk.internal.transformer']/class[@name='PlacementConfigurableKeysKt']/field[@name='MobilePlacementEndMessageBodyContent']"
		[Register ("MobilePlacementEndMessageBodyContent")]
		public const string MobilePlacementEndMessageBodyContent = (string) "MobileSdk.Placement.EndMessage.Body.Content";
// Metadata.xml XPath constant field reference: path="/api/package[@name='com.aldevik.roktsdk.internal.transformer']/class[@name='PlacementConfigurableKeysKt']/field[@name='MobilePlacementEndMessageBodyFontColorDark']"
		[Register ("MobilePlacementEndMessageBodyFontColorDark")]
		public const string MobilePlacementEndMessageBodyFontColorDark = (string) "MobileSdk.Placement.EndMessage.Body.Font.Color.Dark";
// Metadata.xml XPath constant field reference: path="/api/package[@name='com.aldevik.roktsdk.internal.transformer']/class[@name='PlacementConfigurableKeysKt']/field[@name='MobilePlacementEndMessageBodyFontColorLight']"
		[Register ("MobilePlacementEndMessageBodyFontColorLight")]
		public const string MobilePlacementEndMessageBodyFontColorLight = (string) "MobileSdk.Placement.EndMessage.Body.Font.Color.Light";
// Metadata.xml XPath constant field reference: path="/api/package[@name='com.aldevik.roktsdk.internal.transformer']/class[@name='PlacementConfigurableKeysKt']/field[@name='MobilePlacementEndMessageBodyFontFamily']"
		[Register ("MobilePlacementEndMessageBodyFontFamily")]
		public const string MobilePlacementEndMessageBodyFontFamily = (string) "MobileSdk.Placement.EndMessage.Body.Font.Family";
// Metadata.xml XPath constant field reference: path="/api/package[@name='com.aldevik.roktsdk.internal.transformer']/class[@name='PlacementConfigurableKeysKt']/field[@name='MobilePlacementEndMessageBodyFontSize']"
		[Register ("MobilePlacementEndMessageBodyFontSize")]
		public const string MobilePlacementEndMessageBodyFontSize = (string) "MobileSdk.Placement.EndMessage.Body.Font.Size";
// Metadata.xml XPath constant field reference: path="/api/package[@name='com.aldevik.roktsdk.internal.transformer']/class[@name='PlacementConfigurableKeysKt']/field[@name='MobilePlacementEndMessageBodyLineSpacing']"
		[Register ("MobilePlacementEndMessageBodyLineSpacing")]
		public const string MobilePlacementEndMessageBodyLineSpacing = (string) "MobileSdk.Placement.EndMessage.Body.LineSpacing";
// Metadata.xml XPath constant field reference: path="/api/package[@name='com.aldevik.roktsdk.internal.transformer']/class[@name='PlacementConfigurableKeysKt']/field[@name='MobilePlacementEndMessageTitleAlignment']"
		[Register ("MobilePlacementEndMessageTitleAlignment")]
		public const string MobilePlacementEndMessageTitleAlignment = (string) "MobileSdk.Placement.EndMessage.Title.Alignment";
// Metadata.xml XPath constant field reference: path="/api/package[@name='com.aldevik.roktsdk.internal.transformer']/class[@name='PlacementConfigurableKeysKt']/field[@name='MobilePlacementEndMessageTitleContent']"
		[Register ("MobilePlacementEndMessageTitleContent")]
		public const string MobilePlacementEndMessageTitleContent = (string) "MobileSdk.Placement.EndMessage.Title.Content";
// Metadata.xml XPath constant field reference: path="/api/package[@name='com.aldevik.roktsdk.internal.transformer']/class[@name='PlacementConfigurableKeysKt']/field[@name='MobilePlacementEndMessageTitleFontColorDark']"
		[Register ("MobilePlacementEndMessageTitleFontColorDark")]
		public const string MobilePlacementEndMessageTitleFontColorDark = (string) "MobileSdk.Placement.EndMessage.Title.Font.Color.Dark";
// Metadata.xml XPath constant field reference: path="/api/package[@name='com.aldevik.roktsdk.internal.transformer']/class[@name='PlacementConfigurableKeysKt']/field[@name='MobilePlacementEndMessageTitleFontColorLight']"
		[Register ("MobilePlacementEndMessageTitleFontColorLight")]
		public const string MobilePlacementEndMessageTitleFontColorLight = (string) "MobileSdk.Placement.EndMessage.Title.Font.Color.Light";
// Metadata.xml XPath constant field reference: path="/api/package[@name='com.aldevik.roktsdk.internal.transformer']/class[@name='PlacementConfigurableKeysKt']/field[@name='MobilePlacementEndMessageTitleFontFamily']"
		[Register ("MobilePlacementEndMessageTitleFontFamily")]
		public const string MobilePlacementEndMessageTitleFontFamily = (string) "MobileSdk.Placement.EndMessage.Title.Font.Family";
// Metadata.xml XPath constant field reference: path="/api/package[@name='com.aldevik.roktsdk.internal.transformer']/class[@name='PlacementConfigurableKeysKt']/field[@name='MobilePlacementEndMessageTitleFontSize']"
		[Register ("MobilePlacementEndMessageTitleFontSize")]
		public const string MobilePlacementEndMessageTitleFontSize = (string) "MobileSdk.Placement.EndMessage.Title.Font.Size";
// Metadata.xml XPath constant field reference: path="/api/package[@name='com.aldevik.roktsdk.internal.transformer']/class[@name='PlacementConfigurableKeysKt']/field[@name='MobilePlacementEndMessageTitleLineSpacing']"
		[Register ("MobilePlacementEndMessageTitleLineSpacing")]
		public const string MobilePlacementEndMessageTitleLineSpacing = (string) "MobileSdk.Placement.EndMessage.Title.LineSpacing";
// Metadata.xml XPath constant field reference: path="/api/package[@name='com.aldevik.roktsdk.internal.transformer']/class[@name='PlacementConfigurableKeysKt']/field[@name='MobilePlacementEndOfJourneyBehavior']"
		[Register ("MobilePlacementEndOfJourneyBehavior")]
		public const string MobilePlacementEndOfJourneyBehavior = (string) "MobileSdk.Placement.EndOfJourneyBehavior";
// Metadata.xml XPath constant field reference: path="/api/package[@name='com.aldevik.roktsdk.internal.transformer']/class[@name='PlacementConfigurableKeysKt']/field[@name='MobilePlacementFooterBackgroundColorDark']"
		[Register ("MobilePlacementFooterBackgroundColorDark")]
		public const string MobilePlacementFooterBackgroundColorDark = (string) "MobileSdk.Placement.Footer.BackgroundColor.Dark";
// Metadata.xml XPath constant field reference: path="/api/package[@name='com.aldevik.roktsdk.internal.transformer']/class[@name='PlacementConfigurableKeysKt']/field[@name='MobilePlacementFooterBackgroundColorLight']"
		[Register ("MobilePlacementFooterBackgroundColorLight")]
		public const string MobilePlacementFooterBackgroundColorLight = (string) "MobileSdk.Placement.Footer.BackgroundColor.Light";
// Metadata.xml XPath constant field reference: path="/api/package[@name='com.aldevik.roktsdk.internal.transformer']/class[@name='PlacementConfigurableKeysKt']/field[@name='MobilePlacementFooterDividerBackgroundColorDark']"
		[Register ("MobilePlacementFooterDividerBackgroundColorDark")]
		public const string MobilePlacementFooterDividerBackgroundColorDark = (string) "MobileSdk.Placement.Footer.Divider.BackgroundColor.Dark";
// Metadata.xml XPath constant field reference: path="/api/package[@name='com.aldevik.roktsdk.internal.transformer']/class[@name='PlacementConfigurableKeysKt']/field[@name='MobilePlacementFooterDividerBackgroundColorLight']"
		[Register ("MobilePlacementFooterDividerBackgroundColorLight")]
		public const string MobilePlacementFooterDividerBackgroundColorLight = (string) "MobileSdk.Placement.Footer.Divider.BackgroundColor.Light";
// Metadata.xml XPath constant field reference: path="/api/package[@name='com.aldevik.roktsdk.internal.transformer']/class[@name='PlacementConfigurableKeysKt']/field[@name='MobilePlacementFooterDividerShow']"
		[Register ("MobilePlacementFooterDividerShow")]
		public const string MobilePlacementFooterDividerShow = (string) "MobileSdk.Placement.Footer.Divider.Show";
// Metadata.xml XPath constant field reference: path="/api/package[@name='com.aldevik.roktsdk.internal.transformer']/class[@name='PlacementConfigurableKeysKt']/field[@name='MobilePlacementFooterPartnerPrivacyPolicyAlignment']"
		[Register ("MobilePlacementFooterPartnerPrivacyPolicyAlignment")]
		public const string MobilePlacementFooterPartnerPrivacyPolicyAlignment = (string) "MobileSdk.Placement.Footer.PartnerPrivacyPolicy.Alignment";
// Metadata.xml XPath constant field reference: path="/api/package[@name='com.aldevik.roktsdk.internal.transformer']/class[@name='PlacementConfigurableKeysKt']/field[@name='MobilePlacementFooterPartnerPrivacyPolicyBackgroundColorDark']"
		[Register ("MobilePlacementFooterPartnerPrivacyPolicyBackgroundColorDark")]
		public const string MobilePlacementFooterPartnerPrivacyPolicyBackgroundColorDark = (string) "MobileSdk.Placement.Footer.PartnerPrivacyPolicy.BackgroundColor.Dark";
// Metadata.xml XPath constant field reference: path="/api/package[@name='com.aldevik.roktsdk.internal.transformer']/class[@name='PlacementConfigurableKeysKt']/field[@name='MobilePlacementFooterPartnerPrivacyPolicyBackgroundColorLight']"
		[Register ("MobilePlacementFooterPartnerPrivacyPolicyBackgroundColorLight")]
		public const string MobilePlacementFooterPartnerPrivacyPolicyBackgroundColorLight = (string) "MobileSdk.Placement.Footer.PartnerPrivacyPolicy.BackgroundColor.Light";
// Metadata.xml XPath constant field reference: path="/api/package[@name='com.aldevik.roktsdk.internal.transformer']/class[@name='PlacementConfigurableKeysKt']/field[@name='MobilePlacementFooterPartnerPrivacyPolicyContent']"
		[Register ("MobilePlacementFooterPartnerPrivacyPolicyContent")]
		public const string MobilePlacementFooterPartnerPrivacyPolicyContent = (string) "MobileSdk.Placement.Footer.PartnerPrivacyPolicy.Content";
// Metadata.xml XPath constant field reference: path="/api/package[@name='com.aldevik.roktsdk.internal.transformer']/class[@name='PlacementConfigurableKeysKt']/field[@name='MobilePlacementFooterPartnerPrivacyPolicyFontColorDark']"
		[Register ("MobilePlacementFooterPartnerPrivacyPolicyFontColorDark")]
		public const string MobilePlacementFooterPartnerPrivacyPolicyFontColorDark = (string) "MobileSdk.Placement.Footer.PartnerPrivacyPolicy.Font.Color.Dark";
// Metadata.xml XPath constant field reference: path="/api/package[@name='com.aldevik.roktsdk.internal.transformer']/class[@name='PlacementConfigurableKeysKt']/field[@name='MobilePlacementFooterPartnerPrivacyPolicyFontColorLight']"
		[Register ("MobilePlacementFooterPartnerPrivacyPolicyFontColorLight")]
		public const string MobilePlacementFooterPartnerPrivacyPolicyFontColorLight = (string) "MobileSdk.Placement.Footer.PartnerPrivacyPolicy.Font.Color.Light";
// Metadata.xml XPath constant field reference: path="/api/package[@name='com.aldevik.roktsdk.internal.transformer']/class[@name='PlacementConfigurableKeysKt']/field[@name='MobilePlacementFooterPartnerPrivacyPolicyFontFamily']"
		[Register ("MobilePlacementFooterPartnerPrivacyPolicyFontFamily")]
		public const string MobilePlacementFooterPartnerPrivacyPolicyFontFamily = (string) "MobileSdk.Placement.Footer.PartnerPrivacyPolicy.Font.Family";
// Metadata.xml XPath constant field reference: path="/api/package[@name='com.aldevik.roktsdk.internal.transformer']/class[@name='PlacementConfigurableKeysKt']/field[@name='MobilePlacementFooterPartnerPrivacyPolicyFontSize']"
		[Register ("MobilePlacementFooterPartnerPrivacyPolicyFontSize")]
		public const string MobilePlacementFooterPartnerPrivacyPolicyFontSize = (string) "MobileSdk.Placement.Footer.PartnerPrivacyPolicy.Font.Size";
// Metadata.xml XPath constant field reference: path="/api/package[@name='com.aldevik.roktsdk.internal.transformer']/class[@name='PlacementConfigurableKeysKt']/field[@name='MobilePlacementFooterPartnerPrivacyPolicyLineSpacing']"
		[Register ("MobilePlacementFooterPartnerPrivacyPolicyLineSpacing")]
		public const string MobilePlacementFooterPartnerPrivacyPolicyLineSpacing = (string) "MobileSdk.Placement.Footer.PartnerPrivacyPolicy.LineSpacing";
// Metadata.xml XPath constant field reference: path="/api/package[@name='com.aldevik.roktsdk.internal.transformer']/class[@name='PlacementConfigurableKeysKt']/field[@name='MobilePlacementFooterPartnerPrivacyPolicyLink']"
		[Register ("MobilePlacementFooterPartnerPrivacyPolicyLink")]
		public const string MobilePlacementFooterPartnerPrivacyPolicyLink = (string) "MobileSdk.Placement.Footer.PartnerPrivacyPolicy.Link";
// Metadata.xml XPath constant field reference: path="/api/package[@name='com.aldevik.roktsdk.internal.transformer']/class[@name='PlacementConfigurableKeysKt']/field[@name='MobilePlacementFooterPartnerPrivacyPolicyTitle']"
		[Register ("MobilePlacementFooterPartnerPrivacyPolicyTitle")]
		public const string MobilePlacementFooterPartnerPrivacyPolicyTitle = (string) "MobileSdk.Placement.Footer.PartnerPrivacyPolicy.Title";
// Metadata.xml XPath constant field reference: path="/api/package[@name='com.aldevik.roktsdk.internal.transformer']/class[@name='PlacementConfigurableKeysKt']/field[@name='MobilePlacementFooterAldevikPrivacyPolicyAlignment']"
		[Register ("MobilePlacementFooterAldevikPrivacyPolicyAlignment")]
		public const string MobilePlacementFooterAldevikPrivacyPolicyAlignment = (string) "MobileSdk.Placement.Footer.AldevikPrivacyPolicy.Alignment";
// Metadata.xml XPath constant field reference: path="/api/package[@name='com.aldevik.roktsdk.internal.transformer']/class[@name='PlacementConfigurableKeysKt']/field[@name='MobilePlacementFooterAldevikPrivacyPolicyBackgroundColorDark']"
		[Register ("MobilePlacementFooterAldevikPrivacyPolicyBackgroundColorDark")]
		public const string MobilePlacementFooterAldevikPrivacyPolicyBackgroundColorDark = (string) "MobileSdk.Placement.Footer.AldevikPrivacyPolicy.BackgroundColor.Dark";
// Metadata.xml XPath constant field reference: path="/api/package[@name='com.aldevik.roktsdk.internal.transformer']/class[@name='PlacementConfigurableKeysKt']/field[@name='MobilePlacementFooterAldevikPrivacyPolicyBackgroundColorLight']"
		[Register ("MobilePlacementFooterAldevikPrivacyPolicyBackgroundColorLight")]
		public const string MobilePlacementFooterAldevikPrivacyPolicyBackgroundColorLight = (string) "MobileSdk.Placement.Footer.AldevikPrivacyPolicy.BackgroundColor.Light";
// Metadata.xml XPath constant field reference: path="/api/package[@name='com.aldevik.roktsdk.internal.transformer']/class[@name='PlacementConfigurableKeysKt']/field[@name='MobilePlacementFooterAldevikPrivacyPolicyContent']"
		[Register ("MobilePlacementFooterAldevikPrivacyPolicyContent")]
		public const string MobilePlacementFooterAldevikPrivacyPolicyContent = (string) "MobileSdk.Placement.Footer.AldevikPrivacyPolicy.Content";
// Metadata.xml XPath constant field reference: path="/api/package[@name='com.aldevik.roktsdk.internal.transformer']/class[@name='PlacementConfigurableKeysKt']/field[@name='MobilePlacementFooterAldevikPrivacyPolicyFontColorDark']"
		[Register ("MobilePlacementFooterAldevikPrivacyPolicyFontColorDark")]
		public const string MobilePlacementFooterAldevikPrivacyPolicyFontColorDark = (string) "MobileSdk.Placement.Footer.AldevikPrivacyPolicy.Font.Color.Dark";
// Metadata.xml XPath constant field reference: path="/api/package[@name='com.aldevik.roktsdk.internal.transformer']/class[@name='PlacementConfigurableKeysKt']/field[@name='MobilePlacementFooterAldevikPrivacyPolicyFontColorLight']"
		[Register ("MobilePlacementFooterAldevikPrivacyPolicyFontColorLight")]
		public const string MobilePlacementFooterAldevikPrivacyPolicyFontColorLight = (string) "MobileSdk.Placement.Footer.AldevikPrivacyPolicy.Font.Color.Light";
// Metadata.xml XPath constant field reference: path="/api/package[@name='com.aldevik.roktsdk.internal.transformer']/class[@name='PlacementConfigurableKeysKt']/field[@name='MobilePlacementFooterAldevikPrivacyPolicyFontFamily']"
		[Register ("MobilePlacementFooterAldevikPrivacyPolicyFontFamily")]
		public const string MobilePlacementFooterAldevikPrivacyPolicyFontFamily = (string) "MobileSdk.Placement.Footer.AldevikPrivacyPolicy.Font.Family";
// Metadata.xml XPath constant field reference: path="/api/package[@name='com.aldevik.roktsdk.internal.transformer']/class[@name='PlacementConfigurableKeysKt']/field[@name='MobilePlacementFooterAldevikPrivacyPolicyFontSize']"
		[Register ("MobilePlacementFooterAldevikPrivacyPolicyFontSize")]
		public const string MobilePlacementFooterAldevikPrivacyPolicyFontSize = (string) "MobileSdk.Placement.Footer.AldevikPrivacyPolicy.Font.Size";
// Metadata.xml XPath constant field reference: path="/api/package[@name='com.aldevik.roktsdk.internal.transformer']/class[@name='PlacementConfigurableKeysKt']/field[@name='MobilePlacementFooterAldevikPrivacyPolicyLineSpacing']"
		[Register ("MobilePlacementFooterAldevikPrivacyPolicyLineSpacing")]
		public const string MobilePlacementFooterAldevikPrivacyPolicyLineSpacing = (string) "MobileSdk.Placement.Footer.AldevikPrivacyPolicy.LineSpacing";
// Metadata.xml XPath constant field reference: path="/api/package[@name='com.aldevik.roktsdk.internal.transformer']/class[@name='PlacementConfigurableKeysKt']/field[@name='MobilePlacementFooterAldevikPrivacyPolicyLink']"
		[Register ("MobilePlacementFooterAldevikPrivacyPolicyLink")]
		public const string MobilePlacementFooterAldevikPrivacyPolicyLink = (string) "MobileSdk.Placement.Footer.AldevikPrivacyPolicy.Link";
// Metadata.xml XPath constant field reference: path="/api/package[@name='com.aldevik.roktsdk.internal.transformer']/class[@name='PlacementConfigurableKeysKt']/field[@name='MobilePlacementFooterAldevikPrivacyPolicyTitle']"
		[Register ("MobilePlacementFooterAldevikPrivacyPolicyTitle")]
		public const string MobilePlacementFooterAldevikPrivacyPolicyTitle = (string) "MobileSdk.Placement.Footer.AldevikPrivacyPolicy.Title";
// Metadata.xml XPath constant field reference: path="/api/package[@name='com.aldevik.roktsdk.internal.transformer']/class[@name='PlacementConfigurableKeysKt']/field[@name='MobilePlacementLaunchDelayMilliseconds']"
		[Register ("MobilePlacementLaunchDelayMilliseconds")]
		public const string MobilePlacementLaunchDelayMilliseconds = (string) "MobileSdk.Placement.LaunchDelayMilliseconds";
// Metadata.xml XPath constant field reference: path="/api/package[@name='com.aldevik.roktsdk.internal.transformer']/class[@name='PlacementConfigurableKeysKt']/field[@name='MobilePlacementLightboxBackgroundColorDark']"
		[Register ("MobilePlacementLightboxBackgroundColorDark")]
		public const string MobilePlacementLightboxBackgroundColorDark = (string) "MobileSdk.Placement.Lightbox.BackgroundColor.Dark";
// Metadata.xml XPath constant field reference: path="/api/package[@name='com.aldevik.roktsdk.internal.transformer']/class[@name='PlacementConfigurableKeysKt']/field[@name='MobilePlacementLightboxBackgroundColorLight']"
		[Register ("MobilePlacementLightboxBackgroundColorLight")]
		public const string MobilePlacementLightboxBackgroundColorLight = (string) "MobileSdk.Placement.Lightbox.BackgroundColor.Light";
// Metadata.xml XPath constant field reference: path="/api/package[@name='com.aldevik.roktsdk.internal.transformer']/class[@name='PlacementConfigurableKeysKt']/field[@name='MobilePlacementLoadingIndicatorBackgroundColorDark']"
		[Register ("MobilePlacementLoadingIndicatorBackgroundColorDark")]
		public const string MobilePlacementLoadingIndicatorBackgroundColorDark = (string) "MobileSdk.Placement.LoadingIndicator.BackgroundColor.Dark";
// Metadata.xml XPath constant field reference: path="/api/package[@name='com.aldevik.roktsdk.internal.transformer']/class[@name='PlacementConfigurableKeysKt']/field[@name='MobilePlacementLoadingIndicatorBackgroundColorLight']"
		[Register ("MobilePlacementLoadingIndicatorBackgroundColorLight")]
		public const string MobilePlacementLoadingIndicatorBackgroundColorLight = (string) "MobileSdk.Placement.LoadingIndicator.BackgroundColor.Light";
// Metadata.xml XPath constant field reference: path="/api/package[@name='com.aldevik.roktsdk.internal.transformer']/class[@name='PlacementConfigurableKeysKt']/field[@name='MobilePlacementLoadingIndicatorForegroundColorDark']"
		[Register ("MobilePlacementLoadingIndicatorForegroundColorDark")]
		public const string MobilePlacementLoadingIndicatorForegroundColorDark = (string) "MobileSdk.Placement.LoadingIndicator.ForegroundColor.Dark";
// Metadata.xml XPath constant field reference: path="/api/package[@name='com.aldevik.roktsdk.internal.transformer']/class[@name='PlacementConfigurableKeysKt']/field[@name='MobilePlacementLoadingIndicatorForegroundColorLight']"
		[Register ("MobilePlacementLoadingIndicatorForegroundColorLight")]
		public const string MobilePlacementLoadingIndicatorForegroundColorLight = (string) "MobileSdk.Placement.LoadingIndicator.ForegroundColor.Light";
// Metadata.xml XPath constant field reference: path="/api/package[@name='com.aldevik.roktsdk.internal.transformer']/class[@name='PlacementConfigurableKeysKt']/field[@name='MobilePlacementMargin']"
		[Register ("MobilePlacementMargin")]
		public const string MobilePlacementMargin = (string) "MobileSdk.Placement.Margin";
// Metadata.xml XPath constant field reference: path="/api/package[@name='com.aldevik.roktsdk.internal.transformer']/class[@name='PlacementConfigurableKeysKt']/field[@name='MobilePlacementPadding']"
		[Register ("MobilePlacementPadding")]
		public const string MobilePlacementPadding = (string) "MobileSdk.Placement.Padding";
// Metadata.xml XPath constant field reference: path="/api/package[@name='com.aldevik.roktsdk.internal.transformer']/class[@name='PlacementConfigurableKeysKt']/field[@name='MobilePlacementPageIndicatorDiameter']"
		[Register ("MobilePlacementPageIndicatorDiameter")]
		public const string MobilePlacementPageIndicatorDiameter = (string) "MobileSdk.Placement.PageIndicator.Diameter";
// Metadata.xml XPath constant field reference: path="/api/package[@name='com.aldevik.roktsdk.internal.transformer']/class[@name='PlacementConfigurableKeysKt']/field[@name='MobilePlacementPageIndicatorHeight']"
		[Register ("MobilePlacementPageIndicatorHeight")]
		public const string MobilePlacementPageIndicatorHeight = (string) "MobileSdk.Placement.PageIndicator.Dashes.Height";
// Metadata.xml XPath constant field reference: path="/api/package[@name='com.aldevik.roktsdk.internal.transformer']/class[@name='PlacementConfigurableKeysKt']/field[@name='MobilePlacementPageIndicatorLocation']"
		[Register ("MobilePlacementPageIndicatorLocation")]
		public const string MobilePlacementPageIndicatorLocation = (string) "MobileSdk.Placement.PageIndicator.Location";
// Metadata.xml XPath constant field reference: path="/api/package[@name='com.aldevik.roktsdk.internal.transformer']/class[@name='PlacementConfigurableKeysKt']/field[@name='MobilePlacementPageIndicatorMargin']"
		[Register ("MobilePlacementPageIndicatorMargin")]
		public const string MobilePlacementPageIndicatorMargin = (string) "MobileSdk.Placement.PageIndicator.Margin";
// Metadata.xml XPath constant field reference: path="/api/package[@name='com.aldevik.roktsdk.internal.transformer']/class[@name='PlacementConfigurableKeysKt']/field[@name='MobilePlacementPageIndicatorPadding']"
		[Register ("MobilePlacementPageIndicatorPadding")]
		public const string MobilePlacementPageIndicatorPadding = (string) "MobileSdk.Placement.PageIndicator.Padding";
// Metadata.xml XPath constant field reference: path="/api/package[@name='com.aldevik.roktsdk.internal.transformer']/class[@name='PlacementConfigurableKeysKt']/field[@name='MobilePlacementPageIndicatorSeenColorDark']"
		[Register ("MobilePlacementPageIndicatorSeenColorDark")]
		public const string MobilePlacementPageIndicatorSeenColorDark = (string) "MobileSdk.Placement.PageIndicator.Seen.Color.Dark";
// Metadata.xml XPath constant field reference: path="/api/package[@name='com.aldevik.roktsdk.internal.transformer']/class[@name='PlacementConfigurableKeysKt']/field[@name='MobilePlacementPageIndicatorSeenColorLight']"
		[Register ("MobilePlacementPageIndicatorSeenColorLight")]
		public const string MobilePlacementPageIndicatorSeenColorLight = (string) "MobileSdk.Placement.PageIndicator.Seen.Color.Light";
// Metadata.xml XPath constant field reference: path="/api/package[@name='com.aldevik.roktsdk.internal.transformer']/class[@name='PlacementConfigurableKeysKt']/field[@name='MobilePlacementPageIndicatorSeenFontColorDark']"
		[Register ("MobilePlacementPageIndicatorSeenFontColorDark")]
		public const string MobilePlacementPageIndicatorSeenFontColorDark = (string) "MobileSdk.Placement.PageIndicator.Seen.Font.Color.Dark";
// Metadata.xml XPath constant field reference: path="/api/package[@name='com.aldevik.roktsdk.internal.transformer']/class[@name='PlacementConfigurableKeysKt']/field[@name='MobilePlacementPageIndicatorSeenFontColorLight']"
		[Register ("MobilePlacementPageIndicatorSeenFontColorLight")]
		public const string MobilePlacementPageIndicatorSeenFontColorLight = (string) "MobileSdk.Placement.PageIndicator.Seen.Font.Color.Light";
// Metadata.xml XPath constant field reference: path="/api/package[@name='com.aldevik.roktsdk.internal.transformer']/class[@name='PlacementConfigurableKeysKt']/field[@name='MobilePlacementPageIndicatorSeenFontFamily']"
		[Register ("MobilePlacementPageIndicatorSeenFontFamily")]
		public const string MobilePlacementPageIndicatorSeenFontFamily = (string) "MobileSdk.Placement.PageIndicator.Seen.Font.Family";
// Metadata.xml XPath constant field reference: path="/api/package[@name='com.aldevik.roktsdk.internal.transformer']/class[@name='PlacementConfigurableKeysKt']/field[@name='MobilePlacementPageIndicatorSeenFontSize']"
		[Register ("MobilePlacementPageIndicatorSeenFontSize")]
		public const string MobilePlacementPageIndicatorSeenFontSize = (string) "MobileSdk.Placement.PageIndicator.Seen.Font.Size";
// Metadata.xml XPath constant field reference: path="/api/package[@name='com.aldevik.roktsdk.internal.transformer']/class[@name='PlacementConfigurableKeysKt']/field[@name='MobilePlacementPageIndicatorStartingPosition']"
		[Register ("MobilePlacementPageIndicatorStartingPosition")]
		public const string MobilePlacementPageIndicatorStartingPosition = (string) "MobileSdk.Placement.PageIndicator.StartingPosition";
// Metadata.xml XPath constant field reference: path="/api/package[@name='com.aldevik.roktsdk.internal.transformer']/class[@name='PlacementConfigurableKeysKt']/field[@name='MobilePlacementPageIndicatorStartNumberCounter']"
		[Register ("MobilePlacementPageIndicatorStartNumberCounter")]
		public const string MobilePlacementPageIndicatorStartNumberCounter = (string) "MobileSdk.Placement.PageIndicator.StartNumberCounter";
// Metadata.xml XPath constant field reference: path="/api/package[@name='com.aldevik.roktsdk.internal.transformer']/class[@name='PlacementConfigurableKeysKt']/field[@name='MobilePlacementPageIndicatorType']"
		[Register ("MobilePlacementPageIndicatorType")]
		public const string MobilePlacementPageIndicatorType = (string) "MobileSdk.Placement.PageIndicator.Type";
// Metadata.xml XPath constant field reference: path="/api/package[@name='com.aldevik.roktsdk.internal.transformer']/class[@name='PlacementConfigurableKeysKt']/field[@name='MobilePlacementPageIndicatorUnseenColorDark']"
		[Register ("MobilePlacementPageIndicatorUnseenColorDark")]
		public const string MobilePlacementPageIndicatorUnseenColorDark = (string) "MobileSdk.Placement.PageIndicator.Unseen.Color.Dark";
// Metadata.xml XPath constant field reference: path="/api/package[@name='com.aldevik.roktsdk.internal.transformer']/class[@name='PlacementConfigurableKeysKt']/field[@name='MobilePlacementPageIndicatorUnseenColorLight']"
		[Register ("MobilePlacementPageIndicatorUnseenColorLight")]
		public const string MobilePlacementPageIndicatorUnseenColorLight = (string) "MobileSdk.Placement.PageIndicator.Unseen.Color.Light";
// Metadata.xml XPath constant field reference: path="/api/package[@name='com.aldevik.roktsdk.internal.transformer']/class[@name='PlacementConfigurableKeysKt']/field[@name='MobilePlacementPageIndicatorUnseenFontColorDark']"
		[Register ("MobilePlacementPageIndicatorUnseenFontColorDark")]
		public const string MobilePlacementPageIndicatorUnseenFontColorDark = (string) "MobileSdk.Placement.PageIndicator.Unseen.Font.Color.Dark";
// Metadata.xml XPath constant field reference: path="/api/package[@name='com.aldevik.roktsdk.internal.transformer']/class[@name='PlacementConfigurableKeysKt']/field[@name='MobilePlacementPageIndicatorUnseenFontColorLight']"
		[Register ("MobilePlacementPageIndicatorUnseenFontColorLight")]
		public const string MobilePlacementPageIndicatorUnseenFontColorLight = (string) "MobileSdk.Placement.PageIndicator.Unseen.Font.Color.Light";
// Metadata.xml XPath constant field reference: path="/api/package[@name='com.aldevik.roktsdk.internal.transformer']/class[@name='PlacementConfigurableKeysKt']/field[@name='MobilePlacementPageIndicatorUnseenFontFamily']"
		[Register ("MobilePlacementPageIndicatorUnseenFontFamily")]
		public const string MobilePlacementPageIndicatorUnseenFontFamily = (string) "MobileSdk.Placement.PageIndicator.Unseen.Font.Family";
// Metadata.xml XPath constant field reference: path="/api/package[@name='com.aldevik.roktsdk.internal.transformer']/class[@name='PlacementConfigurableKeysKt']/field[@name='MobilePlacementPageIndicatorUnseenFontSize']"
		[Register ("MobilePlacementPageIndicatorUnseenFontSize")]
		public const string MobilePlacementPageIndicatorUnseenFontSize = (string) "MobileSdk.Placement.PageIndicator.Unseen.Font.Size";
// Metadata.xml XPath constant field reference: path="/api/package[@name='com.aldevik.roktsdk.internal.transformer']/class[@name='PlacementConfigurableKeysKt']/field[@name='MobilePlacementPageIndicatorWidth']"
		[Register ("MobilePlacementPageIndicatorWidth")]
		public const string MobilePlacementPageIndicatorWidth = (string) "MobileSdk.Placement.PageIndicator.Dashes.Width";
// Metadata.xml XPath constant field reference: path="/api/package[@name='com.aldevik.roktsdk.internal.transformer']/class[@name='PlacementConfigurableKeysKt']/field[@name='MobilePlacementTitleAlignment']"
		[Register ("MobilePlacementTitleAlignment")]
		public const string MobilePlacementTitleAlignment = (string) "MobileSdk.Placement.Title.Alignment";
// Metadata.xml XPath constant field reference: path="/api/package[@name='com.aldevik.roktsdk.internal.transformer']/class[@name='PlacementConfigurableKeysKt']/field[@name='MobilePlacementTitleBackgroundColorDark']"
		[Register ("MobilePlacementTitleBackgroundColorDark")]
		public const string MobilePlacementTitleBackgroundColorDark = (string) "MobileSdk.Placement.Title.BackgroundColor.Dark";
// Metadata.xml XPath constant field reference: path="/api/package[@name='com.aldevik.roktsdk.internal.transformer']/class[@name='PlacementConfigurableKeysKt']/field[@name='MobilePlacementTitleBackgroundColorLight']"
		[Register ("MobilePlacementTitleBackgroundColorLight")]
		public const string MobilePlacementTitleBackgroundColorLight = (string) "MobileSdk.Placement.Title.BackgroundColor.Light";
// Metadata.xml XPath constant field reference: path="/api/package[@name='com.aldevik.roktsdk.internal.transformer']/class[@name='PlacementConfigurableKeysKt']/field[@name='MobilePlacementTitleCloseButtonCircleColorDark']"
		[Register ("MobilePlacementTitleCloseButtonCircleColorDark")]
		public const string MobilePlacementTitleCloseButtonCircleColorDark = (string) "MobileSdk.Placement.Title.CloseButtonCircle.Color.Dark";
// Metadata.xml XPath constant field reference: path="/api/package[@name='com.aldevik.roktsdk.internal.transformer']/class[@name='PlacementConfigurableKeysKt']/field[@name='MobilePlacementTitleCloseButtonCircleColorLight']"
		[Register ("MobilePlacementTitleCloseButtonCircleColorLight")]
		public const string MobilePlacementTitleCloseButtonCircleColorLight = (string) "MobileSdk.Placement.Title.CloseButtonCircle.Color.Light";
// Metadata.xml XPath constant field reference: path="/api/package[@name='com.aldevik.roktsdk.internal.transformer']/class[@name='PlacementConfigurableKeysKt']/field[@name='MobilePlacementTitleCloseButtonColorDark']"
		[Register ("MobilePlacementTitleCloseButtonColorDark")]
		public const string MobilePlacementTitleCloseButtonColorDark = (string) "MobileSdk.Placement.Title.CloseButton.Color.Dark";
// Metadata.xml XPath constant field reference: path="/api/package[@name='com.aldevik.roktsdk.internal.transformer']/class[@name='PlacementConfigurableKeysKt']/field[@name='MobilePlacementTitleCloseButtonColorLight']"
		[Register ("MobilePlacementTitleCloseButtonColorLight")]
		public const string MobilePlacementTitleCloseButtonColorLight = (string) "MobileSdk.Placement.Title.CloseButton.Color.Light";
// Metadata.xml XPath constant field reference: path="/api/package[@name='com.aldevik.roktsdk.internal.transformer']/class[@name='PlacementConfigurableKeysKt']/field[@name='MobilePlacementTitleContent']"
		[Register ("MobilePlacementTitleContent")]
		public const string MobilePlacementTitleContent = (string) "MobileSdk.Placement.Title.Content";
// Metadata.xml XPath constant field reference: path="/api/package[@name='com.aldevik.roktsdk.internal.transformer']/class[@name='PlacementConfigurableKeysKt']/field[@name='MobilePlacementTitleFontColorDark']"
		[Register ("MobilePlacementTitleFontColorDark")]
		public const string MobilePlacementTitleFontColorDark = (string) "MobileSdk.Placement.Title.Font.Color.Dark";
// Metadata.xml XPath constant field reference: path="/api/package[@name='com.aldevik.roktsdk.internal.transformer']/class[@name='PlacementConfigurableKeysKt']/field[@name='MobilePlacementTitleFontColorLight']"
		[Register ("MobilePlacementTitleFontColorLight")]
		public const string MobilePlacementTitleFontColorLight = (string) "MobileSdk.Placement.Title.Font.Color.Light";
// Metadata.xml XPath constant field reference: path="/api/package[@name='com.aldevik.roktsdk.internal.transformer']/class[@name='PlacementConfigurableKeysKt']/field[@name='MobilePlacementTitleFontFamily']"
		[Register ("MobilePlacementTitleFontFamily")]
		public const string MobilePlacementTitleFontFamily = (string) "MobileSdk.Placement.Title.Font.Family";
// Metadata.xml XPath constant field reference: path="/api/package[@name='com.aldevik.roktsdk.internal.transformer']/class[@name='PlacementConfigurableKeysKt']/field[@name='MobilePlacementTitleFontSize']"
		[Register ("MobilePlacementTitleFontSize")]
		public const string MobilePlacementTitleFontSize = (string) "MobileSdk.Placement.Title.Font.Size";
// Metadata.xml XPath constant field reference: path="/api/package[@name='com.aldevik.roktsdk.internal.transformer']/class[@name='PlacementConfigurableKeysKt']/field[@name='MobilePlacementTitleLineSpacing']"
		[Register ("MobilePlacementTitleLineSpacing")]
		public const string MobilePlacementTitleLineSpacing = (string) "MobileSdk.Placement.Title.LineSpacing";
	}
}
#pragma warning restore 1591
