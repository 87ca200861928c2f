/*
 * Exposes the Java sliding-menu layout to C# as a RelativeLayout subclass whose constructors,
 * properties and methods each forward to the Java object behind Handle through JNI. Outbound calls
 * look up a Java method ID once, then make a virtual call for an exact SlidingMenu or a
 * non-virtual call on ThresholdClass for a C# subclass. Inbound calls from a subclass's Java
 * wrapper arrive through static n_ callbacks, which the connector methods hand to the runtime;
 * each callback resolves the managed peer and runs the C# member. Nested invoker classes wrap Java
 * listener objects for C#, and implementor classes back the Close, Closed, Open, Opened and
 * SecondaryOnOpenListner events, created on demand and tracked through weak references. Most
 * cached IDs and delegates are static fields that stay zero or null until first use and are then
 * shared by every instance.
 */
using System;
using Android.Runtime;

namespace Com.Pribevo.Slidingmenu.Lib {
	/// <summary>
	/// Managed peer of the Java class com/pribevo/slidingmenu/lib/SlidingMenu. That class already
	/// exists in the bound library, so no callable wrapper is emitted for this type itself. Each
	/// instance fronts one Java object through Handle, and every member below forwards the call
	/// across JNI. A C# subclass gets its own Java wrapper class, which is why most members branch
	/// on the runtime type.
	/// </summary>
	[Register ("com/pribevo/slidingmenu/lib/SlidingMenu", DoNotGenerateAcw=true)]
	public class SlidingMenu : global::Android.Widget.RelativeLayout {

		/// <summary>
		/// The six constants below mirror the Java static fields named in each Register attribute.
		/// C# copies const values into every caller at compile time, so a change here reaches only
		/// callers that are rebuilt and never alters the Java fields. Keeping both sides equal is a
		/// manual rule that nothing in this class checks.
		/// </summary>
		[Register ("LEFT_RIGHT")]
		public const int LeftRight = 2;

		/// <summary>
		/// The (Activity, int) constructor and both AttachToActivity overloads copy their int
		/// slideStyle into the JValue buffer unchanged. Nothing in this class compares that int
		/// with SlidingContent or SlidingWindow, so a value such as 5 still crosses to Java, and
		/// how it is handled is up to the Java code.
		/// </summary>
		[Register ("SLIDING_CONTENT")]
		public const int SlidingContent = 1;

		/// <summary>
		/// SlidingWindow is 0, which is also the default of any unassigned C# int. An int field
		/// that was never set therefore reads the same as this constant when it is passed along.
		/// </summary>
		[Register ("SLIDING_WINDOW")]
		public const int SlidingWindow = 0;

		/// <summary>
		/// The touch-mode values are not in declaration order: TouchmodeMargin is 0,
		/// TouchmodeFullscreen 1 and TouchmodeNone 2. Use the names rather than inferring values
		/// from their position.
		/// </summary>
		[Register ("TOUCHMODE_FULLSCREEN")]
		public const int TouchmodeFullscreen = 1;

		/// <summary>
		/// TouchModeAbove and SetTouchModeBehind accept any int and send it as is. These constants
		/// are the named values a caller can pass, but no setter here enforces them.
		/// </summary>
		[Register ("TOUCHMODE_MARGIN")]
		public const int TouchmodeMargin = 0;

		/// <summary>
		/// TouchmodeNone has the same value, 2, as LeftRight. Both are plain ints, so passing one
		/// where the other is meant compiles without any warning.
		/// </summary>
		[Register ("TOUCHMODE_NONE")]
		public const int TouchmodeNone = 2;

		/// <summary>
		/// Holds the global class reference that JNIEnv.FindClass stores on the first read of
		/// class_ref. It stays zero until that first read and is then shared by every SlidingMenu
		/// instance and by every C# subclass.
		/// </summary>
		internal static IntPtr java_class_handle;

		internal static IntPtr class_ref {
			get {
				// FindClass does the class lookup only while java_class_handle is zero and returns
				// the stored handle after that, so the many reads of class_ref below cost no extra
				// lookup. Every cached method ID in this class is resolved against this class,
				// never against a subclass's wrapper class.
				return JNIEnv.FindClass ("com/pribevo/slidingmenu/lib/SlidingMenu", ref java_class_handle);
			}
		}

		protected override IntPtr ThresholdClass {
			// Names the Java class whose own implementation a non-virtual call must reach when the
			// runtime type is a C# subclass. Every member's else branch passes it to the
			// CallNonvirtual methods and to the GetMethodID lookup made there.
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			// Each member compares this with GetType(). Equality means the object is exactly
			// SlidingMenu, so a normal virtual JNI call is enough. Any C# subclass fails the
			// comparison and takes the non-virtual branch, which keeps a call from looping back
			// into that subclass's override through its Java wrapper.
			get { return typeof (SlidingMenu); }
		}

		/// <summary>
		/// The runtime uses this constructor to give an existing Java object, such as one returned
		/// from a JNI call, a managed wrapper. transfer tells the base class whether it takes over
		/// javaReference or must make its own reference to it.
		/// </summary>
		protected SlidingMenu (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Cached JNI ID of the Java (Activity, int) constructor. It is filled the first time
		/// exactly SlidingMenu is built through this overload, and later constructions reuse it.
		/// </summary>
		static IntPtr id_ctor_Landroid_app_Activity_I;
		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.pribevo.slidingmenu.lib']/class[@name='SlidingMenu']/constructor[@name='SlidingMenu' and count(parameter)=2 and parameter[1][@type='android.app.Activity'] and parameter[2][@type='int']]"
		[Register (".ctor", "(Landroid/app/Activity;I)V", "")]
		public SlidingMenu (global::Android.App.Activity activity, int slideStyle) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Handle is already non-zero when the Java object was created first and the runtime is
			// running this constructor only to attach the managed peer. Returning here keeps the
			// constructor from making a second Java object and replacing the handle.
			if (Handle != IntPtr.Zero)
				return;

			try {
				unsafe {
					// The two-slot argument buffer lives on the stack and is valid only until the
					// constructor returns, which is enough because both create calls read it
					// synchronously. JValue stores an object's Java handle, so a null activity is
					// sent as a null Java reference.
					JValue* __args = stackalloc JValue [2];
				__args [0] = new JValue (activity);
				__args [1] = new JValue (slideStyle);
					// A C# subclass has its own Java wrapper class, located from GetType(). The
					// Java object must be an instance of that wrapper so that Java-side calls to
					// overridden methods route back into C#. The cached SlidingMenu constructor ID
					// cannot build such an object.
					if (GetType () != typeof (SlidingMenu)) {
						// Allocation and construction are split on purpose. SetHandle binds the
						// allocated but not yet constructed Java object to this peer first, so a
						// virtual method called from inside the Java constructor can already find
						// the managed instance. TransferLocalRef lets SetHandle take over the
						// local reference that StartCreateInstance returns.
						SetHandle (
								global::Android.Runtime.JNIEnv.StartCreateInstance (GetType (), "(Landroid/app/Activity;I)V", __args),
								JniHandleOwnership.TransferLocalRef);
						// In this branch FinishCreateInstance takes the signature string rather
						// than a method ID, because no constructor ID of the subclass's wrapper is
						// cached in this class. The return skips the SlidingMenu-only path below.
						global::Android.Runtime.JNIEnv.FinishCreateInstance (Handle, "(Landroid/app/Activity;I)V", __args);
						return;
					}

					// This path is taken only for exactly SlidingMenu. The <init> ID is looked up
					// once against class_ref and kept for all later constructions through this
					// overload.
					if (id_ctor_Landroid_app_Activity_I == IntPtr.Zero)
						id_ctor_Landroid_app_Activity_I = JNIEnv.GetMethodID (class_ref, "<init>", "(Landroid/app/Activity;I)V");
					// Same two-step pattern as the subclass branch, but the allocation uses
					// class_ref and the cached constructor ID instead of a class found from the
					// runtime type.
					SetHandle (
							global::Android.Runtime.JNIEnv.StartCreateInstance (class_ref, id_ctor_Landroid_app_Activity_I, __args),
							JniHandleOwnership.TransferLocalRef);
					// Runs the Java (Activity, int) constructor on the object that SetHandle has
					// already bound. After this line, Handle refers to a fully constructed Java
					// SlidingMenu.
					JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor_Landroid_app_Activity_I, __args);
				}
			} finally {
			}
		}

		/// <summary>
		/// Each overload has its own ID field because a JNI method ID belongs to one exact
		/// signature. Reusing the (Activity, int) ID for this single-Context constructor would run
		/// the wrong Java constructor.
		/// </summary>
		static IntPtr id_ctor_Landroid_content_Context_;
		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.pribevo.slidingmenu.lib']/class[@name='SlidingMenu']/constructor[@name='SlidingMenu' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[Register (".ctor", "(Landroid/content/Context;)V", "")]
		public SlidingMenu (global::Android.Content.Context context) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// The same early return as in the other constructors: when the runtime activates this
			// peer for a Java object that already exists, Handle is set before this body runs.
			if (Handle != IntPtr.Zero)
				return;

			try {
				unsafe {
					// A one-slot buffer for one parameter. The slot count must match the number of
					// parameters in the JNI signature string, because the JNI call reads as many
					// slots as the signature lists.
					JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (context);
					// Subclass check: a C# type derived from SlidingMenu gets its Java object from
					// its own wrapper class, built with the (Context) signature given as a string.
					if (GetType () != typeof (SlidingMenu)) {
						SetHandle (
								global::Android.Runtime.JNIEnv.StartCreateInstance (GetType (), "(Landroid/content/Context;)V", __args),
								JniHandleOwnership.TransferLocalRef);
						global::Android.Runtime.JNIEnv.FinishCreateInstance (Handle, "(Landroid/content/Context;)V", __args);
						return;
					}

					// The (Context) constructor ID is cached separately from the other overloads
					// and fetched only when exactly SlidingMenu is constructed with a lone
					// Context.
					if (id_ctor_Landroid_content_Context_ == IntPtr.Zero)
						id_ctor_Landroid_content_Context_ = JNIEnv.GetMethodID (class_ref, "<init>", "(Landroid/content/Context;)V");
					// The stored handle ends up as a global reference owned by this peer, and the
					// local reference from StartCreateInstance is not kept.
					SetHandle (
							global::Android.Runtime.JNIEnv.StartCreateInstance (class_ref, id_ctor_Landroid_content_Context_, __args),
							JniHandleOwnership.TransferLocalRef);
					JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor_Landroid_content_Context_, __args);
				}
			} finally {
			}
		}

		/// <summary>
		/// Android's layout inflater calls the Java constructor with the (Context, AttributeSet)
		/// signature. When a C# subclass is declared in a layout, the runtime reaches this C#
		/// constructor with Handle already set, which is what the early return below handles.
		/// </summary>
		static IntPtr id_ctor_Landroid_content_Context_Landroid_util_AttributeSet_;
		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.pribevo.slidingmenu.lib']/class[@name='SlidingMenu']/constructor[@name='SlidingMenu' and count(parameter)=2 and parameter[1][@type='android.content.Context'] and parameter[2][@type='android.util.AttributeSet']]"
		[Register (".ctor", "(Landroid/content/Context;Landroid/util/AttributeSet;)V", "")]
		public SlidingMenu (global::Android.Content.Context context, global::Android.Util.IAttributeSet attrs) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// When the runtime activates a peer for an inflated view, the handle is already
			// present and nothing below runs.
			if (Handle != IntPtr.Zero)
				return;

			try {
				unsafe {
					JValue* __args = stackalloc JValue [2];
				// attrs has an interface type. JValue takes its Java handle, so a null attrs is
				// sent as a null Java reference rather than being rejected here.
				__args [0] = new JValue (context);
				__args [1] = new JValue (attrs);
					// The subclass branch uses the full two-parameter signature string so that the
					// matching constructor of the subclass's wrapper class is found by signature.
					if (GetType () != typeof (SlidingMenu)) {
						SetHandle (
								global::Android.Runtime.JNIEnv.StartCreateInstance (GetType (), "(Landroid/content/Context;Landroid/util/AttributeSet;)V", __args),
								JniHandleOwnership.TransferLocalRef);
						global::Android.Runtime.JNIEnv.FinishCreateInstance (Handle, "(Landroid/content/Context;Landroid/util/AttributeSet;)V", __args);
						return;
					}

					// The cached ID is resolved by name and exact signature. A mismatch in either
					// makes GetMethodID fail rather than pick a nearby overload.
					if (id_ctor_Landroid_content_Context_Landroid_util_AttributeSet_ == IntPtr.Zero)
						id_ctor_Landroid_content_Context_Landroid_util_AttributeSet_ = JNIEnv.GetMethodID (class_ref, "<init>", "(Landroid/content/Context;Landroid/util/AttributeSet;)V");
					SetHandle (
							global::Android.Runtime.JNIEnv.StartCreateInstance (class_ref, id_ctor_Landroid_content_Context_Landroid_util_AttributeSet_, __args),
							JniHandleOwnership.TransferLocalRef);
					JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor_Landroid_content_Context_Landroid_util_AttributeSet_, __args);
				}
			} finally {
			}
		}

		/// <summary>
		/// Cached ID of the three-parameter constructor, which adds an int defStyle after the
		/// Context and AttributeSet.
		/// </summary>
		static IntPtr id_ctor_Landroid_content_Context_Landroid_util_AttributeSet_I;
		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.pribevo.slidingmenu.lib']/class[@name='SlidingMenu']/constructor[@name='SlidingMenu' and count(parameter)=3 and parameter[1][@type='android.content.Context'] and parameter[2][@type='android.util.AttributeSet'] and parameter[3][@type='int']]"
		[Register (".ctor", "(Landroid/content/Context;Landroid/util/AttributeSet;I)V", "")]
		public SlidingMenu (global::Android.Content.Context context, global::Android.Util.IAttributeSet attrs, int defStyle) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// The early return is the same as in the other overloads. A peer that is activated
			// never evaluates the arguments below.
			if (Handle != IntPtr.Zero)
				return;

			try {
				unsafe {
					// Three slots in signature order: context, attrs, defStyle. defStyle is copied
					// as a plain int, so 0 is passed as 0 and is not treated as missing.
					JValue* __args = stackalloc JValue [3];
				__args [0] = new JValue (context);
				__args [1] = new JValue (attrs);
				__args [2] = new JValue (defStyle);
					// Subclasses again go through their wrapper class, so the Java object's
					// runtime class is the subclass's wrapper and not SlidingMenu itself.
					if (GetType () != typeof (SlidingMenu)) {
						SetHandle (
								global::Android.Runtime.JNIEnv.StartCreateInstance (GetType (), "(Landroid/content/Context;Landroid/util/AttributeSet;I)V", __args),
								JniHandleOwnership.TransferLocalRef);
						global::Android.Runtime.JNIEnv.FinishCreateInstance (Handle, "(Landroid/content/Context;Landroid/util/AttributeSet;I)V", __args);
						return;
					}

					// The (Context, AttributeSet, int) ID is fetched on first direct construction
					// and then reused, like the other three constructor IDs.
					if (id_ctor_Landroid_content_Context_Landroid_util_AttributeSet_I == IntPtr.Zero)
						id_ctor_Landroid_content_Context_Landroid_util_AttributeSet_I = JNIEnv.GetMethodID (class_ref, "<init>", "(Landroid/content/Context;Landroid/util/AttributeSet;I)V");
					SetHandle (
							global::Android.Runtime.JNIEnv.StartCreateInstance (class_ref, id_ctor_Landroid_content_Context_Landroid_util_AttributeSet_I, __args),
							JniHandleOwnership.TransferLocalRef);
					JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor_Landroid_content_Context_Landroid_util_AttributeSet_I, __args);
				}
			} finally {
			}
		}


		// Metadata.xml XPath method reference: path="/api/package[@name='com.pribevo.slidingmenu.lib']/class[@name='SlidingMenu']/method[@name='getBehindOffset' and count(parameter)=0]"
		public virtual unsafe int BehindOffset {
		// This getter shows the pattern every member below shares: look up the method ID once,
		// then either call virtually or call non-virtually on ThresholdClass. The non-virtual
		// branch calls GetMethodID again on every access instead of using the cached field.
		[Register ("getBehindOffset", "()I", "GetGetBehindOffsetHandler")]
		get {
			// id_getBehindOffset is declared further down and starts at zero, so the first read on
			// any instance pays for the lookup and later reads on every instance skip it.
			if (id_getBehindOffset == IntPtr.Zero)
				id_getBehindOffset = JNIEnv.GetMethodID (class_ref, "getBehindOffset", "()I");
			try {

				// Worked case: a C# subclass overrides BehindOffset and its override reads
				// base.BehindOffset. GetType() is then not ThresholdType, so the Java base getter
				// is invoked directly. A virtual call would reach the subclass's Java wrapper,
				// which forwards back to the C# override, and the two would call each other
				// without end.
				if (GetType () == ThresholdType)
					return JNIEnv.CallIntMethod  (Handle, id_getBehindOffset);
				else
					return JNIEnv.CallNonvirtualIntMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getBehindOffset", "()I"));
			} finally {
			}
		}
		// The setter packs value into a one-slot buffer. The int reaches Java with no range check,
		// so a negative offset such as -40 is passed unchanged.
		[Register ("setBehindOffset", "(I)V", "GetSetBehindOffset_IHandler")]
		set {
			// The setter caches its own ID, separate from the getter's, because setBehindOffset
			// has the signature (I)V and getBehindOffset has ()I.
			if (id_setBehindOffset_I == IntPtr.Zero)
				id_setBehindOffset_I = JNIEnv.GetMethodID (class_ref, "setBehindOffset", "(I)V");
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (value);

				// An exact SlidingMenu uses the cached setter ID. A subclass resolves
				// setBehindOffset against ThresholdClass for this one call.
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_setBehindOffset_I, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setBehindOffset", "(I)V"), __args);
			} finally {
			}
		}
		}
		/// <summary>
		/// Holds the delegate that the runtime registers as the Java native method for
		/// getBehindOffset in a subclass's wrapper. The getter's Register attribute names
		/// GetGetBehindOffsetHandler as the place to obtain it.
		/// </summary>
		static Delegate cb_getBehindOffset;
#pragma warning disable 0169
		/// <summary>
		/// The runtime calls this connector when it registers native methods for a C# subclass.
		/// Storing the delegate in a static field keeps it reachable, so the garbage collector
		/// cannot collect it while Java may still call through it.
		/// </summary>
		static Delegate GetGetBehindOffsetHandler ()
		{
			// CreateDelegate wraps n_GetBehindOffset in the runtime's native-callback wrapper. It
			// is built once and the same instance is returned on each later request.
			if (cb_getBehindOffset == null)
				cb_getBehindOffset = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetBehindOffset);
			return cb_getBehindOffset;
		}

		/// <summary>
		/// Entry point for calls from Java. GetObject finds the managed peer of native__this
		/// without taking ownership of the reference, which the Java caller keeps. Reading
		/// BehindOffset then dispatches virtually and reaches a C# override when there is one.
		/// </summary>
		static int n_GetBehindOffset (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Pribevo.Slidingmenu.Lib.SlidingMenu __this = global::Java.Lang.Object.GetObject<global::Com.Pribevo.Slidingmenu.Lib.SlidingMenu> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.BehindOffset;
		}
#pragma warning restore 0169

		/// <summary>
		/// Delegate cache for the inbound setBehindOffset call, filled on the first request from
		/// the runtime.
		/// </summary>
		static Delegate cb_setBehindOffset_I;
#pragma warning disable 0169
		/// <summary>
		/// Connector named in the setter's Register attribute. Its delegate type, Action&lt;IntPtr,
		/// IntPtr, int&gt;, matches the native shape: JNI environment, Java this, and the int
		/// argument.
		/// </summary>
		static Delegate GetSetBehindOffset_IHandler ()
		{
			if (cb_setBehindOffset_I == null)
				cb_setBehindOffset_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetBehindOffset_I);
			return cb_setBehindOffset_I;
		}

		/// <summary>
		/// Inbound setter. The int argues arrives already as a C# int, so it is assigned directly
		/// and the virtual setter carries it to any override.
		/// </summary>
		static void n_SetBehindOffset_I (IntPtr jnienv, IntPtr native__this, int i)
		{
			global::Com.Pribevo.Slidingmenu.Lib.SlidingMenu __this = global::Java.Lang.Object.GetObject<global::Com.Pribevo.Slidingmenu.Lib.SlidingMenu> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.BehindOffset = i;
		}
#pragma warning restore 0169

		/// <summary>
		/// Getter ID cache for getBehindOffset. It is zero until the first read, then valid for the
		/// life of the class.
		/// </summary>
		static IntPtr id_getBehindOffset;
		/// <summary>
		/// Setter ID cache for setBehindOffset. It is filled independently of the getter's, so
		/// using only the setter never looks up the getter.
		/// </summary>
		static IntPtr id_setBehindOffset_I;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.pribevo.slidingmenu.lib']/class[@name='SlidingMenu']/method[@name='getBehindScrollScale' and count(parameter)=0]"
		public virtual unsafe float BehindScrollScale {
		// Same dispatch as BehindOffset but over the ()F signature, so CallFloatMethod returns a
		// C# float directly with no conversion.
		[Register ("getBehindScrollScale", "()F", "GetGetBehindScrollScaleHandler")]
		get {
			// The float getter's ID is fetched once against class_ref, as with every other member
			// here.
			if (id_getBehindScrollScale == IntPtr.Zero)
				id_getBehindScrollScale = JNIEnv.GetMethodID (class_ref, "getBehindScrollScale", "()F");
			try {

				// Exact SlidingMenu calls getBehindScrollScale virtually. A subclass calls the
				// Java base method non-virtually, so a C# override that calls the base does not
				// recurse.
				if (GetType () == ThresholdType)
					return JNIEnv.CallFloatMethod  (Handle, id_getBehindScrollScale);
				else
					return JNIEnv.CallNonvirtualFloatMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getBehindScrollScale", "()F"));
			} finally {
			}
		}
		// A float such as 0.25f is sent bit for bit as a Java float. NaN and infinities are not
		// filtered here, so they reach Java as well.
		[Register ("setBehindScrollScale", "(F)V", "GetSetBehindScrollScale_FHandler")]
		set {
			// The setter's (F)V ID is cached in its own field, since the getter and setter are
			// distinct Java methods.
			if (id_setBehindScrollScale_F == IntPtr.Zero)
				id_setBehindScrollScale_F = JNIEnv.GetMethodID (class_ref, "setBehindScrollScale", "(F)V");
			try {
				JValue* __args = stackalloc JValue [1];
				// The JValue float constructor fills the float slot of the union; the signature's
				// F tells JNI to read that slot.
				__args [0] = new JValue (value);

				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_setBehindScrollScale_F, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setBehindScrollScale", "(F)V"), __args);
			} finally {
			}
		}
		}
		/// <summary>
		/// Cache for the inbound getBehindScrollScale delegate.
		/// </summary>
		static Delegate cb_getBehindScrollScale;
#pragma warning disable 0169
		/// <summary>
		/// The Func&lt;IntPtr, IntPtr, float&gt; shape returns a float to Java, matching the ()F
		/// signature in the getter's Register attribute.
		/// </summary>
		static Delegate GetGetBehindScrollScaleHandler ()
		{
			if (cb_getBehindScrollScale == null)
				cb_getBehindScrollScale = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, float>) n_GetBehindScrollScale);
			return cb_getBehindScrollScale;
		}

		/// <summary>
		/// Java calls this on a subclass instance. The peer is resolved with DoNotTransfer and the
		/// virtual property read returns the override's value, or the base Java value if there is
		/// no override.
		/// </summary>
		static float n_GetBehindScrollScale (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Pribevo.Slidingmenu.Lib.SlidingMenu __this = global::Java.Lang.Object.GetObject<global::Com.Pribevo.Slidingmenu.Lib.SlidingMenu> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.BehindScrollScale;
		}
#pragma warning restore 0169

		/// <summary>
		/// Cache for the inbound setBehindScrollScale delegate.
		/// </summary>
		static Delegate cb_setBehindScrollScale_F;
#pragma warning disable 0169
		/// <summary>
		/// Built from n_SetBehindScrollScale_F the first time the runtime asks, and kept for all
		/// later registrations.
		/// </summary>
		static Delegate GetSetBehindScrollScale_FHandler ()
		{
			if (cb_setBehindScrollScale_F == null)
				cb_setBehindScrollScale_F = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, float>) n_SetBehindScrollScale_F);
			return cb_setBehindScrollScale_F;
		}

		/// <summary>
		/// The float argument is passed straight to the virtual setter. For an exact SlidingMenu
		/// this would end in the outbound JNI call, and for a subclass in its override.
		/// </summary>
		static void n_SetBehindScrollScale_F (IntPtr jnienv, IntPtr native__this, float f)
		{
			global::Com.Pribevo.Slidingmenu.Lib.SlidingMenu __this = global::Java.Lang.Object.GetObject<global::Com.Pribevo.Slidingmenu.Lib.SlidingMenu> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.BehindScrollScale = f;
		}
#pragma warning restore 0169

		/// <summary>
		/// getBehindScrollScale ID cache, zero until first read.
		/// </summary>
		static IntPtr id_getBehindScrollScale;
		/// <summary>
		/// setBehindScrollScale ID cache, zero until first write.
		/// </summary>
		static IntPtr id_setBehindScrollScale_F;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.pribevo.slidingmenu.lib']/class[@name='SlidingMenu']/method[@name='getContent' and count(parameter)=0]"
		public virtual unsafe global::Android.Views.View Content {
			// The returned View comes back as a Java local reference. GetObject with
			// TransferLocalRef takes over that reference and returns the managed wrapper already
			// registered for the Java object, or creates one. A null Java result gives null.
			[Register ("getContent", "()Landroid/view/View;", "GetGetContentHandler")]
			get {
			// The getContent ID is looked up once and then used for every virtual read.
			if (id_getContent == IntPtr.Zero)
				id_getContent = JNIEnv.GetMethodID (class_ref, "getContent", "()Landroid/view/View;");
			try {

				// Both branches wrap the result the same way. They differ only in whether the Java
				// call is virtual or goes to the base implementation on ThresholdClass.
				if (GetType () == ThresholdType)
					return global::Java.Lang.Object.GetObject<global::Android.Views.View> (JNIEnv.CallObjectMethod  (Handle, id_getContent), JniHandleOwnership.TransferLocalRef);
				else
					return global::Java.Lang.Object.GetObject<global::Android.Views.View> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getContent", "()Landroid/view/View;")), JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}
		// The Content setter binds setContent with a View parameter. SetContent(int) further down
		// binds a different Java overload with its own ID field, and the two must not share IDs.
		[Register ("setContent", "(Landroid/view/View;)V", "GetSetContent_Landroid_view_View_Handler")]
		set {
			// The View-typed setter ID is kept apart from id_setContent_I, since the two
			// signatures resolve to different Java methods.
			if (id_setContent_Landroid_view_View_ == IntPtr.Zero)
				id_setContent_Landroid_view_View_ = JNIEnv.GetMethodID (class_ref, "setContent", "(Landroid/view/View;)V");
			try {
				JValue* __args = stackalloc JValue [1];
				// JValue stores the View's Java handle. Assigning null sends a null reference, and
				// what Java does with it is decided on the Java side.
				__args [0] = new JValue (value);

				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_setContent_Landroid_view_View_, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setContent", "(Landroid/view/View;)V"), __args);
			} finally {
			}
		}
		}
		/// <summary>
		/// Delegate cache for Java calls to getContent on a subclass.
		/// </summary>
		static Delegate cb_getContent;
#pragma warning disable 0169
		/// <summary>
		/// Connector for getContent. The Func returns IntPtr because an object goes back to Java as
		/// a JNI reference, not as a managed object.
		/// </summary>
		static Delegate GetGetContentHandler ()
		{
			if (cb_getContent == null)
				cb_getContent = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetContent);
			return cb_getContent;
		}

		/// <summary>
		/// Returning an object to Java needs a JNI reference. ToLocalJniHandle makes a new local
		/// reference to the View's Java object, or returns zero for null, and the Java caller
		/// receives it as the method result.
		/// </summary>
		static IntPtr n_GetContent (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Pribevo.Slidingmenu.Lib.SlidingMenu __this = global::Java.Lang.Object.GetObject<global::Com.Pribevo.Slidingmenu.Lib.SlidingMenu> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.Content);
		}
#pragma warning restore 0169

		/// <summary>
		/// Delegate cache for Java calls to setContent(View) on a subclass.
		/// </summary>
		static Delegate cb_setContent_Landroid_view_View_;
#pragma warning disable 0169
		/// <summary>
		/// The connector returns the same delegate instance on every request once it has been
		/// created.
		/// </summary>
		static Delegate GetSetContent_Landroid_view_View_Handler ()
		{
			if (cb_setContent_Landroid_view_View_ == null)
				cb_setContent_Landroid_view_View_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetContent_Landroid_view_View_);
			return cb_setContent_Landroid_view_View_;
		}

		/// <summary>
		/// native_view belongs to the Java caller, so it is wrapped with DoNotTransfer. The caller
		/// keeps ownership and frees it after the call, and this method must not delete it.
		/// </summary>
		static void n_SetContent_Landroid_view_View_ (IntPtr jnienv, IntPtr native__this, IntPtr native_view)
		{
			global::Com.Pribevo.Slidingmenu.Lib.SlidingMenu __this = global::Java.Lang.Object.GetObject<global::Com.Pribevo.Slidingmenu.Lib.SlidingMenu> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.Views.View view = global::Java.Lang.Object.GetObject<global::Android.Views.View> (native_view, JniHandleOwnership.DoNotTransfer);
			__this.Content = view;
		}
#pragma warning restore 0169

		/// <summary>
		/// getContent ID cache.
		/// </summary>
		static IntPtr id_getContent;
		/// <summary>
		/// setContent(View) ID cache, distinct from the int overload's id_setContent_I.
		/// </summary>
		static IntPtr id_setContent_Landroid_view_View_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.pribevo.slidingmenu.lib']/class[@name='SlidingMenu']/method[@name='isMenuShowing' and count(parameter)=0]"
		public virtual unsafe bool IsMenuShowing {
			// Read-only property. Only isMenuShowing is bound, so there is no setter and only one
			// method-ID field.
			[Register ("isMenuShowing", "()Z", "GetIsMenuShowingHandler")]
			get {
			// The boolean getter's ID is cached against class_ref like all the others.
			if (id_isMenuShowing == IntPtr.Zero)
				id_isMenuShowing = JNIEnv.GetMethodID (class_ref, "isMenuShowing", "()Z");
			try {

				// CallBooleanMethod turns the Java boolean into a C# bool. The subclass branch
				// again goes to the base Java method.
				if (GetType () == ThresholdType)
					return JNIEnv.CallBooleanMethod  (Handle, id_isMenuShowing);
				else
					return JNIEnv.CallNonvirtualBooleanMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "isMenuShowing", "()Z"));
			} finally {
			}
		}
		}
		/// <summary>
		/// Delegate cache for inbound isMenuShowing calls.
		/// </summary>
		static Delegate cb_isMenuShowing;
#pragma warning disable 0169
		/// <summary>
		/// Func&lt;IntPtr, IntPtr, bool&gt; lets the runtime marshal the C# bool back as a Java
		/// boolean.
		/// </summary>
		static Delegate GetIsMenuShowingHandler ()
		{
			if (cb_isMenuShowing == null)
				cb_isMenuShowing = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_IsMenuShowing);
			return cb_isMenuShowing;
		}

		/// <summary>
		/// Reads IsMenuShowing virtually after resolving the peer, so a C# override decides the
		/// answer Java receives.
		/// </summary>
		static bool n_IsMenuShowing (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Pribevo.Slidingmenu.Lib.SlidingMenu __this = global::Java.Lang.Object.GetObject<global::Com.Pribevo.Slidingmenu.Lib.SlidingMenu> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.IsMenuShowing;
		}
#pragma warning restore 0169

		/// <summary>
		/// isMenuShowing ID cache.
		/// </summary>
		static IntPtr id_isMenuShowing;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.pribevo.slidingmenu.lib']/class[@name='SlidingMenu']/method[@name='isSecondaryMenuShowing' and count(parameter)=0]"
		public virtual unsafe bool IsSecondaryMenuShowing {
			// Reads a separate Java method from IsMenuShowing. Nothing in this class derives one
			// value from the other.
			[Register ("isSecondaryMenuShowing", "()Z", "GetIsSecondaryMenuShowingHandler")]
			get {
			// Lazily fetched ID for isSecondaryMenuShowing.
			if (id_isSecondaryMenuShowing == IntPtr.Zero)
				id_isSecondaryMenuShowing = JNIEnv.GetMethodID (class_ref, "isSecondaryMenuShowing", "()Z");
			try {

				// Exact type: virtual boolean call. Subclass: non-virtual call to the Java base,
				// resolved again on each access.
				if (GetType () == ThresholdType)
					return JNIEnv.CallBooleanMethod  (Handle, id_isSecondaryMenuShowing);
				else
					return JNIEnv.CallNonvirtualBooleanMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "isSecondaryMenuShowing", "()Z"));
			} finally {
			}
		}
		}
		/// <summary>
		/// Delegate cache for inbound isSecondaryMenuShowing.
		/// </summary>
		static Delegate cb_isSecondaryMenuShowing;
#pragma warning disable 0169
		/// <summary>
		/// Connector named by the getter's Register attribute. It creates the wrapper delegate on
		/// first use.
		/// </summary>
		static Delegate GetIsSecondaryMenuShowingHandler ()
		{
			if (cb_isSecondaryMenuShowing == null)
				cb_isSecondaryMenuShowing = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_IsSecondaryMenuShowing);
			return cb_isSecondaryMenuShowing;
		}

		/// <summary>
		/// The resolved peer's property is read virtually, so an override in a C# subclass is
		/// honoured for calls that start in Java.
		/// </summary>
		static bool n_IsSecondaryMenuShowing (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Pribevo.Slidingmenu.Lib.SlidingMenu __this = global::Java.Lang.Object.GetObject<global::Com.Pribevo.Slidingmenu.Lib.SlidingMenu> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.IsSecondaryMenuShowing;
		}
#pragma warning restore 0169

		/// <summary>
		/// isSecondaryMenuShowing ID cache.
		/// </summary>
		static IntPtr id_isSecondaryMenuShowing;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.pribevo.slidingmenu.lib']/class[@name='SlidingMenu']/method[@name='getMenu' and count(parameter)=0]"
		public virtual unsafe global::Android.Views.View Menu {
			// Property pair over getMenu and setMenu(View). SetMenu(int) further down targets
			// setMenu(I)V, a different Java overload with its own cached ID.
			[Register ("getMenu", "()Landroid/view/View;", "GetGetMenuHandler")]
			get {
			// getMenu ID, looked up once per process.
			if (id_getMenu == IntPtr.Zero)
				id_getMenu = JNIEnv.GetMethodID (class_ref, "getMenu", "()Landroid/view/View;");
			try {

				// The local reference returned by getMenu is taken over by GetObject, so the
				// caller never releases it by hand. null comes back as null.
				if (GetType () == ThresholdType)
					return global::Java.Lang.Object.GetObject<global::Android.Views.View> (JNIEnv.CallObjectMethod  (Handle, id_getMenu), JniHandleOwnership.TransferLocalRef);
				else
					return global::Java.Lang.Object.GetObject<global::Android.Views.View> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getMenu", "()Landroid/view/View;")), JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}
		// The View setter for the primary menu. Its (Landroid/view/View;)V signature keeps it
		// apart from the int overload.
		[Register ("setMenu", "(Landroid/view/View;)V", "GetSetMenu_Landroid_view_View_Handler")]
		set {
			// Cached separately from id_setMenu_I for the same reason: one ID per exact signature.
			if (id_setMenu_Landroid_view_View_ == IntPtr.Zero)
				id_setMenu_Landroid_view_View_ = JNIEnv.GetMethodID (class_ref, "setMenu", "(Landroid/view/View;)V");
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (value);

				// A subclass reaches the Java base setMenu(View) here, resolved through
				// ThresholdClass on each call.
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_setMenu_Landroid_view_View_, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setMenu", "(Landroid/view/View;)V"), __args);
			} finally {
			}
		}
		}
		/// <summary>
		/// Delegate cache for inbound getMenu.
		/// </summary>
		static Delegate cb_getMenu;
#pragma warning disable 0169
		/// <summary>
		/// Returns the shared delegate, building it from n_GetMenu the first time.
		/// </summary>
		static Delegate GetGetMenuHandler ()
		{
			if (cb_getMenu == null)
				cb_getMenu = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetMenu);
			return cb_getMenu;
		}

		/// <summary>
		/// Hands Java a fresh local reference to the menu View, or zero when the property returns
		/// null.
		/// </summary>
		static IntPtr n_GetMenu (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Pribevo.Slidingmenu.Lib.SlidingMenu __this = global::Java.Lang.Object.GetObject<global::Com.Pribevo.Slidingmenu.Lib.SlidingMenu> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.Menu);
		}
#pragma warning restore 0169

		/// <summary>
		/// Delegate cache for inbound setMenu(View).
		/// </summary>
		static Delegate cb_setMenu_Landroid_view_View_;
#pragma warning disable 0169
		/// <summary>
		/// Connector for the View setter. Its Action takes an IntPtr for the View reference.
		/// </summary>
		static Delegate GetSetMenu_Landroid_view_View_Handler ()
		{
			if (cb_setMenu_Landroid_view_View_ == null)
				cb_setMenu_Landroid_view_View_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetMenu_Landroid_view_View_);
			return cb_setMenu_Landroid_view_View_;
		}

		/// <summary>
		/// Wraps the borrowed reference without owning it, then assigns through the virtual
		/// property so an override sees the call.
		/// </summary>
		static void n_SetMenu_Landroid_view_View_ (IntPtr jnienv, IntPtr native__this, IntPtr native_v)
		{
			global::Com.Pribevo.Slidingmenu.Lib.SlidingMenu __this = global::Java.Lang.Object.GetObject<global::Com.Pribevo.Slidingmenu.Lib.SlidingMenu> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.Views.View v = global::Java.Lang.Object.GetObject<global::Android.Views.View> (native_v, JniHandleOwnership.DoNotTransfer);
			__this.Menu = v;
		}
#pragma warning restore 0169

		/// <summary>
		/// getMenu ID cache.
		/// </summary>
		static IntPtr id_getMenu;
		/// <summary>
		/// setMenu(View) ID cache.
		/// </summary>
		static IntPtr id_setMenu_Landroid_view_View_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.pribevo.slidingmenu.lib']/class[@name='SlidingMenu']/method[@name='getMode' and count(parameter)=0]"
		public virtual unsafe int Mode {
		// Mode and the constants at the top are both plain ints. No conversion or validation
		// connects them in this class, so the getter returns whatever int Java reports.
		[Register ("getMode", "()I", "GetGetModeHandler")]
		get {
			if (id_getMode == IntPtr.Zero)
				id_getMode = JNIEnv.GetMethodID (class_ref, "getMode", "()I");
			try {

				// Returns the Java int directly. For a subclass, the base Java getter answers
				// instead of any override on the Java wrapper.
				if (GetType () == ThresholdType)
					return JNIEnv.CallIntMethod  (Handle, id_getMode);
				else
					return JNIEnv.CallNonvirtualIntMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getMode", "()I"));
			} finally {
			}
		}
		// Writes the mode as a raw int, for example LeftRight passes 2, and no check is done
		// before the JNI call.
		[Register ("setMode", "(I)V", "GetSetMode_IHandler")]
		set {
			// setMode's (I)V ID is cached in its own field.
			if (id_setMode_I == IntPtr.Zero)
				id_setMode_I = JNIEnv.GetMethodID (class_ref, "setMode", "(I)V");
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (value);

				// Exact type uses the cached ID. A subclass looks up setMode on ThresholdClass
				// each time and calls it non-virtually.
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_setMode_I, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setMode", "(I)V"), __args);
			} finally {
			}
		}
		}
		/// <summary>
		/// Delegate cache for inbound getMode.
		/// </summary>
		static Delegate cb_getMode;
#pragma warning disable 0169
		/// <summary>
		/// Connector for getMode, with an int return matching ()I.
		/// </summary>
		static Delegate GetGetModeHandler ()
		{
			if (cb_getMode == null)
				cb_getMode = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetMode);
			return cb_getMode;
		}

		/// <summary>
		/// Resolves the peer and returns its Mode, which runs a C# override when one exists.
		/// </summary>
		static int n_GetMode (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Pribevo.Slidingmenu.Lib.SlidingMenu __this = global::Java.Lang.Object.GetObject<global::Com.Pribevo.Slidingmenu.Lib.SlidingMenu> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.Mode;
		}
#pragma warning restore 0169

		/// <summary>
		/// Delegate cache for inbound setMode.
		/// </summary>
		static Delegate cb_setMode_I;
#pragma warning disable 0169
		/// <summary>
		/// Created once from n_SetMode_I and then reused.
		/// </summary>
		static Delegate GetSetMode_IHandler ()
		{
			if (cb_setMode_I == null)
				cb_setMode_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetMode_I);
			return cb_setMode_I;
		}

		/// <summary>
		/// Passes the Java int into the virtual setter unchanged.
		/// </summary>
		static void n_SetMode_I (IntPtr jnienv, IntPtr native__this, int mode)
		{
			global::Com.Pribevo.Slidingmenu.Lib.SlidingMenu __this = global::Java.Lang.Object.GetObject<global::Com.Pribevo.Slidingmenu.Lib.SlidingMenu> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.Mode = mode;
		}
#pragma warning restore 0169

		/// <summary>
		/// getMode ID cache.
		/// </summary>
		static IntPtr id_getMode;
		/// <summary>
		/// setMode ID cache.
		/// </summary>
		static IntPtr id_setMode_I;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.pribevo.slidingmenu.lib']/class[@name='SlidingMenu']/method[@name='getSecondaryMenu' and count(parameter)=0]"
		public virtual unsafe global::Android.Views.View SecondaryMenu {
			// View property for the secondary menu. Like Menu, it has an int overload,
			// SetSecondaryMenu(int), bound separately below.
			[Register ("getSecondaryMenu", "()Landroid/view/View;", "GetGetSecondaryMenuHandler")]
			get {
			// getSecondaryMenu ID, fetched on first read.
			if (id_getSecondaryMenu == IntPtr.Zero)
				id_getSecondaryMenu = JNIEnv.GetMethodID (class_ref, "getSecondaryMenu", "()Landroid/view/View;");
			try {

				// The result is wrapped from a local reference that GetObject takes over. An
				// absent menu comes back as null.
				if (GetType () == ThresholdType)
					return global::Java.Lang.Object.GetObject<global::Android.Views.View> (JNIEnv.CallObjectMethod  (Handle, id_getSecondaryMenu), JniHandleOwnership.TransferLocalRef);
				else
					return global::Java.Lang.Object.GetObject<global::Android.Views.View> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getSecondaryMenu", "()Landroid/view/View;")), JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}
		// Setter over setSecondaryMenu(View). The int overload uses id_setSecondaryMenu_I instead.
		[Register ("setSecondaryMenu", "(Landroid/view/View;)V", "GetSetSecondaryMenu_Landroid_view_View_Handler")]
		set {
			// The View-signature ID is kept in its own field.
			if (id_setSecondaryMenu_Landroid_view_View_ == IntPtr.Zero)
				id_setSecondaryMenu_Landroid_view_View_ = JNIEnv.GetMethodID (class_ref, "setSecondaryMenu", "(Landroid/view/View;)V");
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (value);

				// The subclass path performs a non-virtual call to the Java base setter.
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_setSecondaryMenu_Landroid_view_View_, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setSecondaryMenu", "(Landroid/view/View;)V"), __args);
			} finally {
			}
		}
		}
		/// <summary>
		/// Delegate cache for inbound getSecondaryMenu.
		/// </summary>
		static Delegate cb_getSecondaryMenu;
#pragma warning disable 0169
		/// <summary>
		/// Connector returning the shared delegate for getSecondaryMenu.
		/// </summary>
		static Delegate GetGetSecondaryMenuHandler ()
		{
			if (cb_getSecondaryMenu == null)
				cb_getSecondaryMenu = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetSecondaryMenu);
			return cb_getSecondaryMenu;
		}

		/// <summary>
		/// Converts the managed View back into a new local JNI reference for the Java caller, or
		/// zero for null.
		/// </summary>
		static IntPtr n_GetSecondaryMenu (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Pribevo.Slidingmenu.Lib.SlidingMenu __this = global::Java.Lang.Object.GetObject<global::Com.Pribevo.Slidingmenu.Lib.SlidingMenu> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.SecondaryMenu);
		}
#pragma warning restore 0169

		/// <summary>
		/// Delegate cache for inbound setSecondaryMenu(View).
		/// </summary>
		static Delegate cb_setSecondaryMenu_Landroid_view_View_;
#pragma warning disable 0169
		/// <summary>
		/// Builds the delegate on first request for the View setter connector.
		/// </summary>
		static Delegate GetSetSecondaryMenu_Landroid_view_View_Handler ()
		{
			if (cb_setSecondaryMenu_Landroid_view_View_ == null)
				cb_setSecondaryMenu_Landroid_view_View_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetSecondaryMenu_Landroid_view_View_);
			return cb_setSecondaryMenu_Landroid_view_View_;
		}

		/// <summary>
		/// The borrowed View reference is wrapped with DoNotTransfer, then assigned through the
		/// virtual property.
		/// </summary>
		static void n_SetSecondaryMenu_Landroid_view_View_ (IntPtr jnienv, IntPtr native__this, IntPtr native_v)
		{
			global::Com.Pribevo.Slidingmenu.Lib.SlidingMenu __this = global::Java.Lang.Object.GetObject<global::Com.Pribevo.Slidingmenu.Lib.SlidingMenu> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.Views.View v = global::Java.Lang.Object.GetObject<global::Android.Views.View> (native_v, JniHandleOwnership.DoNotTransfer);
			__this.SecondaryMenu = v;
		}
#pragma warning restore 0169

		/// <summary>
		/// getSecondaryMenu ID cache.
		/// </summary>
		static IntPtr id_getSecondaryMenu;
		/// <summary>
		/// setSecondaryMenu(View) ID cache.
		/// </summary>
		static IntPtr id_setSecondaryMenu_Landroid_view_View_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.pribevo.slidingmenu.lib']/class[@name='SlidingMenu']/method[@name='isSlidingEnabled' and count(parameter)=0]"
		public virtual unsafe bool SlidingEnabled {
		// Bound from isSlidingEnabled and setSlidingEnabled. The C# name drops the is prefix, but
		// the lookups use the Java names kept in the Register attributes and strings below.
		[Register ("isSlidingEnabled", "()Z", "GetIsSlidingEnabledHandler")]
		get {
			// The ()Z getter's ID is looked up once.
			if (id_isSlidingEnabled == IntPtr.Zero)
				id_isSlidingEnabled = JNIEnv.GetMethodID (class_ref, "isSlidingEnabled", "()Z");
			try {

				// A Java boolean returns as a C# bool on both branches.
				if (GetType () == ThresholdType)
					return JNIEnv.CallBooleanMethod  (Handle, id_isSlidingEnabled);
				else
					return JNIEnv.CallNonvirtualBooleanMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "isSlidingEnabled", "()Z"));
			} finally {
			}
		}
		// The setter sends a C# bool as a Java boolean through the (Z)V signature.
		[Register ("setSlidingEnabled", "(Z)V", "GetSetSlidingEnabled_ZHandler")]
		set {
			// Separate cached ID for setSlidingEnabled.
			if (id_setSlidingEnabled_Z == IntPtr.Zero)
				id_setSlidingEnabled_Z = JNIEnv.GetMethodID (class_ref, "setSlidingEnabled", "(Z)V");
			try {
				JValue* __args = stackalloc JValue [1];
				// JValue's bool constructor fills the boolean slot that the Z in the signature
				// tells JNI to read.
				__args [0] = new JValue (value);

				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_setSlidingEnabled_Z, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setSlidingEnabled", "(Z)V"), __args);
			} finally {
			}
		}
		}
		/// <summary>
		/// Delegate cache for inbound isSlidingEnabled.
		/// </summary>
		static Delegate cb_isSlidingEnabled;
#pragma warning disable 0169
		/// <summary>
		/// Connector with a bool return matching ()Z.
		/// </summary>
		static Delegate GetIsSlidingEnabledHandler ()
		{
			if (cb_isSlidingEnabled == null)
				cb_isSlidingEnabled = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_IsSlidingEnabled);
			return cb_isSlidingEnabled;
		}

		/// <summary>
		/// The value Java receives comes from the virtual property, so an override can change what
		/// Java sees.
		/// </summary>
		static bool n_IsSlidingEnabled (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Pribevo.Slidingmenu.Lib.SlidingMenu __this = global::Java.Lang.Object.GetObject<global::Com.Pribevo.Slidingmenu.Lib.SlidingMenu> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.SlidingEnabled;
		}
#pragma warning restore 0169

		/// <summary>
		/// Delegate cache for inbound setSlidingEnabled.
		/// </summary>
		static Delegate cb_setSlidingEnabled_Z;
#pragma warning disable 0169
		/// <summary>
		/// Created once and handed to the runtime on each later request.
		/// </summary>
		static Delegate GetSetSlidingEnabled_ZHandler ()
		{
			if (cb_setSlidingEnabled_Z == null)
				cb_setSlidingEnabled_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, bool>) n_SetSlidingEnabled_Z);
			return cb_setSlidingEnabled_Z;
		}

		/// <summary>
		/// Assigns the Java boolean through the virtual setter.
		/// </summary>
		static void n_SetSlidingEnabled_Z (IntPtr jnienv, IntPtr native__this, bool b)
		{
			global::Com.Pribevo.Slidingmenu.Lib.SlidingMenu __this = global::Java.Lang.Object.GetObject<global::Com.Pribevo.Slidingmenu.Lib.SlidingMenu> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.SlidingEnabled = b;
		}
#pragma warning restore 0169

		/// <summary>
		/// isSlidingEnabled ID cache.
		/// </summary>
		static IntPtr id_isSlidingEnabled;
		/// <summary>
		/// setSlidingEnabled ID cache.
		/// </summary>
		static IntPtr id_setSlidingEnabled_Z;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.pribevo.slidingmenu.lib']/class[@name='SlidingMenu']/method[@name='getTouchModeAbove' and count(parameter)=0]"
		public virtual unsafe int TouchModeAbove {
		// Int property over getTouchModeAbove and setTouchModeAbove. The Touchmode constants are
		// the named values a caller can pass, but no mapping happens here.
		[Register ("getTouchModeAbove", "()I", "GetGetTouchModeAboveHandler")]
		get {
			// getTouchModeAbove ID, fetched once.
			if (id_getTouchModeAbove == IntPtr.Zero)
				id_getTouchModeAbove = JNIEnv.GetMethodID (class_ref, "getTouchModeAbove", "()I");
			try {

				// The exact type makes a virtual int call. A subclass calls the Java base getter
				// without virtual dispatch.
				if (GetType () == ThresholdType)
					return JNIEnv.CallIntMethod  (Handle, id_getTouchModeAbove);
				else
					return JNIEnv.CallNonvirtualIntMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getTouchModeAbove", "()I"));
			} finally {
			}
		}
		// The int goes out unchecked: passing 7, which matches none of the three touch-mode
		// constants, still reaches Java.
		[Register ("setTouchModeAbove", "(I)V", "GetSetTouchModeAbove_IHandler")]
		set {
			// setTouchModeAbove ID is cached separately from the getter's.
			if (id_setTouchModeAbove_I == IntPtr.Zero)
				id_setTouchModeAbove_I = JNIEnv.GetMethodID (class_ref, "setTouchModeAbove", "(I)V");
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (value);

				// The subclass branch looks up setTouchModeAbove on ThresholdClass on each call.
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_setTouchModeAbove_I, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setTouchModeAbove", "(I)V"), __args);
			} finally {
			}
		}
		}
		/// <summary>
		/// Delegate cache for inbound getTouchModeAbove.
		/// </summary>
		static Delegate cb_getTouchModeAbove;
#pragma warning disable 0169
		/// <summary>
		/// Connector for the getter, returning a Func whose int result goes back to Java.
		/// </summary>
		static Delegate GetGetTouchModeAboveHandler ()
		{
			if (cb_getTouchModeAbove == null)
				cb_getTouchModeAbove = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetTouchModeAbove);
			return cb_getTouchModeAbove;
		}

		/// <summary>
		/// Returns the resolved peer's value, which an override may supply.
		/// </summary>
		static int n_GetTouchModeAbove (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Pribevo.Slidingmenu.Lib.SlidingMenu __this = global::Java.Lang.Object.GetObject<global::Com.Pribevo.Slidingmenu.Lib.SlidingMenu> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.TouchModeAbove;
		}
#pragma warning restore 0169

		/// <summary>
		/// Delegate cache for inbound setTouchModeAbove.
		/// </summary>
		static Delegate cb_setTouchModeAbove_I;
#pragma warning disable 0169
		/// <summary>
		/// Built from n_SetTouchModeAbove_I on first request.
		/// </summary>
		static Delegate GetSetTouchModeAbove_IHandler ()
		{
			if (cb_setTouchModeAbove_I == null)
				cb_setTouchModeAbove_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetTouchModeAbove_I);
			return cb_setTouchModeAbove_I;
		}

		/// <summary>
		/// Forwards the int into the virtual setter.
		/// </summary>
		static void n_SetTouchModeAbove_I (IntPtr jnienv, IntPtr native__this, int i)
		{
			global::Com.Pribevo.Slidingmenu.Lib.SlidingMenu __this = global::Java.Lang.Object.GetObject<global::Com.Pribevo.Slidingmenu.Lib.SlidingMenu> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.TouchModeAbove = i;
		}
#pragma warning restore 0169

		/// <summary>
		/// getTouchModeAbove ID cache.
		/// </summary>
		static IntPtr id_getTouchModeAbove;
		/// <summary>
		/// setTouchModeAbove ID cache.
		/// </summary>
		static IntPtr id_setTouchModeAbove_I;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.pribevo.slidingmenu.lib']/class[@name='SlidingMenu']/method[@name='getTouchmodeMarginThreshold' and count(parameter)=0]"
		public virtual unsafe int TouchmodeMarginThreshold {
		// Int property for the margin threshold. Its name casing, Touchmode with a lower-case m,
		// follows the Java getter and setter it binds.
		[Register ("getTouchmodeMarginThreshold", "()I", "GetGetTouchmodeMarginThresholdHandler")]
		get {
			// The getter ID is looked up once against class_ref.
			if (id_getTouchmodeMarginThreshold == IntPtr.Zero)
				id_getTouchmodeMarginThreshold = JNIEnv.GetMethodID (class_ref, "getTouchmodeMarginThreshold", "()I");
			try {

				// Same two-way dispatch as the other int getters.
				if (GetType () == ThresholdType)
					return JNIEnv.CallIntMethod  (Handle, id_getTouchmodeMarginThreshold);
				else
					return JNIEnv.CallNonvirtualIntMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getTouchmodeMarginThreshold", "()I"));
			} finally {
			}
		}
		// The threshold is sent as a raw int. Zero and negative values are not rejected in this
		// class.
		[Register ("setTouchmodeMarginThreshold", "(I)V", "GetSetTouchmodeMarginThreshold_IHandler")]
		set {
			// Cached ID for setTouchmodeMarginThreshold.
			if (id_setTouchmodeMarginThreshold_I == IntPtr.Zero)
				id_setTouchmodeMarginThreshold_I = JNIEnv.GetMethodID (class_ref, "setTouchmodeMarginThreshold", "(I)V");
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (value);

				// The subclass path resolves setTouchmodeMarginThreshold on ThresholdClass each
				// time.
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_setTouchmodeMarginThreshold_I, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setTouchmodeMarginThreshold", "(I)V"), __args);
			} finally {
			}
		}
		}
		/// <summary>
		/// Delegate cache for the inbound threshold getter.
		/// </summary>
		static Delegate cb_getTouchmodeMarginThreshold;
#pragma warning disable 0169
		/// <summary>
		/// Returns the shared delegate, created on first call.
		/// </summary>
		static Delegate GetGetTouchmodeMarginThresholdHandler ()
		{
			if (cb_getTouchmodeMarginThreshold == null)
				cb_getTouchmodeMarginThreshold = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetTouchmodeMarginThreshold);
			return cb_getTouchmodeMarginThreshold;
		}

		/// <summary>
		/// Answers Java with the virtual property's value.
		/// </summary>
		static int n_GetTouchmodeMarginThreshold (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Pribevo.Slidingmenu.Lib.SlidingMenu __this = global::Java.Lang.Object.GetObject<global::Com.Pribevo.Slidingmenu.Lib.SlidingMenu> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.TouchmodeMarginThreshold;
		}
#pragma warning restore 0169

		/// <summary>
		/// Delegate cache for the inbound threshold setter.
		/// </summary>
		static Delegate cb_setTouchmodeMarginThreshold_I;
#pragma warning disable 0169
		/// <summary>
		/// Connector for the setter, created once.
		/// </summary>
		static Delegate GetSetTouchmodeMarginThreshold_IHandler ()
		{
			if (cb_setTouchmodeMarginThreshold_I == null)
				cb_setTouchmodeMarginThreshold_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetTouchmodeMarginThreshold_I);
			return cb_setTouchmodeMarginThreshold_I;
		}

		/// <summary>
		/// Assigns the received int through the virtual setter.
		/// </summary>
		static void n_SetTouchmodeMarginThreshold_I (IntPtr jnienv, IntPtr native__this, int touchmodeMarginThreshold)
		{
			global::Com.Pribevo.Slidingmenu.Lib.SlidingMenu __this = global::Java.Lang.Object.GetObject<global::Com.Pribevo.Slidingmenu.Lib.SlidingMenu> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.TouchmodeMarginThreshold = touchmodeMarginThreshold;
		}
#pragma warning restore 0169

		/// <summary>
		/// getTouchmodeMarginThreshold ID cache.
		/// </summary>
		static IntPtr id_getTouchmodeMarginThreshold;
		/// <summary>
		/// setTouchmodeMarginThreshold ID cache.
		/// </summary>
		static IntPtr id_setTouchmodeMarginThreshold_I;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.pribevo.slidingmenu.lib']/class[@name='SlidingMenu']/method[@name='addIgnoredView' and count(parameter)=1 and parameter[1][@type='android.view.View']]"
		[Register ("addIgnoredView", "(Landroid/view/View;)V", "GetAddIgnoredView_Landroid_view_View_Handler")]
		public virtual unsafe void AddIgnoredView (global::Android.Views.View v)
		{
			// Methods follow the same shape as the property accessors: cache the ID, fill a stack
			// buffer, then dispatch virtually or to the Java base. Here the buffer holds one View
			// handle.
			if (id_addIgnoredView_Landroid_view_View_ == IntPtr.Zero)
				id_addIgnoredView_Landroid_view_View_ = JNIEnv.GetMethodID (class_ref, "addIgnoredView", "(Landroid/view/View;)V");
			try {
				JValue* __args = stackalloc JValue [1];
				// A null v is sent as a null Java reference. Adding the same view twice sends two
				// separate calls, and whether that matters is up to Java.
				__args [0] = new JValue (v);

				// A subclass calls the base Java addIgnoredView non-virtually, so an override of
				// AddIgnoredView that calls base does not recurse.
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_addIgnoredView_Landroid_view_View_, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "addIgnoredView", "(Landroid/view/View;)V"), __args);
			} finally {
			}
		}
		/// <summary>
		/// Delegate cache for inbound addIgnoredView.
		/// </summary>
		static Delegate cb_addIgnoredView_Landroid_view_View_;
#pragma warning disable 0169
		/// <summary>
		/// Connector named by AddIgnoredView's Register attribute.
		/// </summary>
		static Delegate GetAddIgnoredView_Landroid_view_View_Handler ()
		{
			if (cb_addIgnoredView_Landroid_view_View_ == null)
				cb_addIgnoredView_Landroid_view_View_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_AddIgnoredView_Landroid_view_View_);
			return cb_addIgnoredView_Landroid_view_View_;
		}

		/// <summary>
		/// Wraps both the peer and the View argument without taking ownership, then calls the
		/// virtual method so an override runs.
		/// </summary>
		static void n_AddIgnoredView_Landroid_view_View_ (IntPtr jnienv, IntPtr native__this, IntPtr native_v)
		{
			global::Com.Pribevo.Slidingmenu.Lib.SlidingMenu __this = global::Java.Lang.Object.GetObject<global::Com.Pribevo.Slidingmenu.Lib.SlidingMenu> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.Views.View v = global::Java.Lang.Object.GetObject<global::Android.Views.View> (native_v, JniHandleOwnership.DoNotTransfer);
			__this.AddIgnoredView (v);
		}
#pragma warning restore 0169

		/// <summary>
		/// addIgnoredView ID cache.
		/// </summary>
		static IntPtr id_addIgnoredView_Landroid_view_View_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.pribevo.slidingmenu.lib']/class[@name='SlidingMenu']/method[@name='attachToActivity' and count(parameter)=2 and parameter[1][@type='android.app.Activity'] and parameter[2][@type='int']]"
		[Register ("attachToActivity", "(Landroid/app/Activity;I)V", "GetAttachToActivity_Landroid_app_Activity_IHandler")]
		public virtual unsafe void AttachToActivity (global::Android.App.Activity activity, int slideStyle)
		{
			// Two-argument overload, (Landroid/app/Activity;I)V. Its ID is kept apart from the
			// three-argument overload's.
			if (id_attachToActivity_Landroid_app_Activity_I == IntPtr.Zero)
				id_attachToActivity_Landroid_app_Activity_I = JNIEnv.GetMethodID (class_ref, "attachToActivity", "(Landroid/app/Activity;I)V");
			try {
				// Two slots in signature order, activity then slideStyle. Swapping them would make
				// JNI read the int slot as an object.
				JValue* __args = stackalloc JValue [2];
				__args [0] = new JValue (activity);
				__args [1] = new JValue (slideStyle);

				// The subclass branch reaches the base Java attachToActivity with the same buffer.
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_attachToActivity_Landroid_app_Activity_I, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "attachToActivity", "(Landroid/app/Activity;I)V"), __args);
			} finally {
			}
		}
		/// <summary>
		/// Delegate cache for inbound attachToActivity with two arguments.
		/// </summary>
		static Delegate cb_attachToActivity_Landroid_app_Activity_I;
#pragma warning disable 0169
		/// <summary>
		/// The Action takes the JNI environment, Java this, the activity reference and the int, in
		/// that order.
		/// </summary>
		static Delegate GetAttachToActivity_Landroid_app_Activity_IHandler ()
		{
			if (cb_attachToActivity_Landroid_app_Activity_I == null)
				cb_attachToActivity_Landroid_app_Activity_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, int>) n_AttachToActivity_Landroid_app_Activity_I);
			return cb_attachToActivity_Landroid_app_Activity_I;
		}

		/// <summary>
		/// The activity reference is borrowed from Java and wrapped without ownership before the
		/// virtual call.
		/// </summary>
		static void n_AttachToActivity_Landroid_app_Activity_I (IntPtr jnienv, IntPtr native__this, IntPtr native_activity, int slideStyle)
		{
			global::Com.Pribevo.Slidingmenu.Lib.SlidingMenu __this = global::Java.Lang.Object.GetObject<global::Com.Pribevo.Slidingmenu.Lib.SlidingMenu> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.App.Activity activity = global::Java.Lang.Object.GetObject<global::Android.App.Activity> (native_activity, JniHandleOwnership.DoNotTransfer);
			__this.AttachToActivity (activity, slideStyle);
		}
#pragma warning restore 0169

		/// <summary>
		/// attachToActivity(Activity, int) ID cache.
		/// </summary>
		static IntPtr id_attachToActivity_Landroid_app_Activity_I;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.pribevo.slidingmenu.lib']/class[@name='SlidingMenu']/method[@name='attachToActivity' and count(parameter)=3 and parameter[1][@type='android.app.Activity'] and parameter[2][@type='int'] and parameter[3][@type='boolean']]"
		[Register ("attachToActivity", "(Landroid/app/Activity;IZ)V", "GetAttachToActivity_Landroid_app_Activity_IZHandler")]
		public virtual unsafe void AttachToActivity (global::Android.App.Activity activity, int slideStyle, bool actionbarOverlay)
		{
			// Three-argument overload with a trailing boolean, signature
			// (Landroid/app/Activity;IZ)V.
			if (id_attachToActivity_Landroid_app_Activity_IZ == IntPtr.Zero)
				id_attachToActivity_Landroid_app_Activity_IZ = JNIEnv.GetMethodID (class_ref, "attachToActivity", "(Landroid/app/Activity;IZ)V");
			try {
				JValue* __args = stackalloc JValue [3];
				__args [0] = new JValue (activity);
				__args [1] = new JValue (slideStyle);
				__args [2] = new JValue (actionbarOverlay);

				// Exact type uses the cached three-argument ID. A subclass resolves it on
				// ThresholdClass for this call.
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_attachToActivity_Landroid_app_Activity_IZ, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "attachToActivity", "(Landroid/app/Activity;IZ)V"), __args);
			} finally {
			}
		}
		/// <summary>
		/// Delegate cache for inbound attachToActivity with three arguments.
		/// </summary>
		static Delegate cb_attachToActivity_Landroid_app_Activity_IZ;
#pragma warning disable 0169
		/// <summary>
		/// Its Action shape adds a bool parameter for the Z in the signature.
		/// </summary>
		static Delegate GetAttachToActivity_Landroid_app_Activity_IZHandler ()
		{
			if (cb_attachToActivity_Landroid_app_Activity_IZ == null)
				cb_attachToActivity_Landroid_app_Activity_IZ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, int, bool>) n_AttachToActivity_Landroid_app_Activity_IZ);
			return cb_attachToActivity_Landroid_app_Activity_IZ;
		}

		/// <summary>
		/// The int and bool pass through unchanged; only the activity needs wrapping.
		/// </summary>
		static void n_AttachToActivity_Landroid_app_Activity_IZ (IntPtr jnienv, IntPtr native__this, IntPtr native_activity, int slideStyle, bool actionbarOverlay)
		{
			global::Com.Pribevo.Slidingmenu.Lib.SlidingMenu __this = global::Java.Lang.Object.GetObject<global::Com.Pribevo.Slidingmenu.Lib.SlidingMenu> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.App.Activity activity = global::Java.Lang.Object.GetObject<global::Android.App.Activity> (native_activity, JniHandleOwnership.DoNotTransfer);
			__this.AttachToActivity (activity, slideStyle, actionbarOverlay);
		}
#pragma warning restore 0169

		/// <summary>
		/// attachToActivity(Activity, int, boolean) ID cache.
		/// </summary>
		static IntPtr id_attachToActivity_Landroid_app_Activity_IZ;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.pribevo.slidingmenu.lib']/class[@name='SlidingMenu']/method[@name='clearIgnoredViews' and count(parameter)=0]"
		[Register ("clearIgnoredViews", "()V", "GetClearIgnoredViewsHandler")]
		public virtual unsafe void ClearIgnoredViews ()
		{
			// No arguments, so no buffer is allocated and the JNI call overloads without a JValue
			// pointer are used.
			if (id_clearIgnoredViews == IntPtr.Zero)
				id_clearIgnoredViews = JNIEnv.GetMethodID (class_ref, "clearIgnoredViews", "()V");
			try {

				// Exact type: virtual void call. Subclass: non-virtual call to the Java base.
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_clearIgnoredViews);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "clearIgnoredViews", "()V"));
			} finally {
			}
		}
		/// <summary>
		/// Delegate cache for inbound clearIgnoredViews.
		/// </summary>
		static Delegate cb_clearIgnoredViews;
#pragma warning disable 0169
		/// <summary>
		/// Connector whose Action has only the JNI environment and Java this, because the method
		/// takes no arguments.
		/// </summary>
		static Delegate GetClearIgnoredViewsHandler ()
		{
			if (cb_clearIgnoredViews == null)
				cb_clearIgnoredViews = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_ClearIgnoredViews);
			return cb_clearIgnoredViews;
		}

		/// <summary>
		/// Resolves the peer and calls the virtual method, letting a C# override run.
		/// </summary>
		static void n_ClearIgnoredViews (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Pribevo.Slidingmenu.Lib.SlidingMenu __this = global::Java.Lang.Object.GetObject<global::Com.Pribevo.Slidingmenu.Lib.SlidingMenu> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.ClearIgnoredViews ();
		}
#pragma warning restore 0169

		/// <summary>
		/// clearIgnoredViews ID cache.
		/// </summary>
		static IntPtr id_clearIgnoredViews;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.pribevo.slidingmenu.lib']/class[@name='SlidingMenu']/method[@name='manageLayers' and count(parameter)=1 and parameter[1][@type='float']]"
		[Register ("manageLayers", "(F)V", "GetManageLayers_FHandler")]
		public virtual unsafe void ManageLayers (float percentOpen)
		{
			// percentOpen is a float passed unchanged. The wrapper imposes no 0-to-1 range, so
			// 1.5f reaches Java as 1.5f.
			if (id_manageLayers_F == IntPtr.Zero)
				id_manageLayers_F = JNIEnv.GetMethodID (class_ref, "manageLayers", "(F)V");
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (percentOpen);

				// Virtual or non-virtual dispatch, chosen by the runtime type as everywhere else.
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_manageLayers_F, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "manageLayers", "(F)V"), __args);
			} finally {
			}
		}
		/// <summary>
		/// Delegate cache for inbound manageLayers.
		/// </summary>
		static Delegate cb_manageLayers_F;
#pragma warning disable 0169
		/// <summary>
		/// Connector for manageLayers, with a float in its Action shape.
		/// </summary>
		static Delegate GetManageLayers_FHandler ()
		{
			if (cb_manageLayers_F == null)
				cb_manageLayers_F = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, float>) n_ManageLayers_F);
			return cb_manageLayers_F;
		}

		/// <summary>
		/// Forwards the float to the virtual method on the resolved peer.
		/// </summary>
		static void n_ManageLayers_F (IntPtr jnienv, IntPtr native__this, float percentOpen)
		{
			global::Com.Pribevo.Slidingmenu.Lib.SlidingMenu __this = global::Java.Lang.Object.GetObject<global::Com.Pribevo.Slidingmenu.Lib.SlidingMenu> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.ManageLayers (percentOpen);
		}
#pragma warning restore 0169

		/// <summary>
		/// manageLayers ID cache.
		/// </summary>
		static IntPtr id_manageLayers_F;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.pribevo.slidingmenu.lib']/class[@name='SlidingMenu']/method[@name='removeIgnoredView' and count(parameter)=1 and parameter[1][@type='android.view.View']]"
		[Register ("removeIgnoredView", "(Landroid/view/View;)V", "GetRemoveIgnoredView_Landroid_view_View_Handler")]
		public virtual unsafe void RemoveIgnoredView (global::Android.Views.View v)
		{
			// Mirrors AddIgnoredView with its own ID. A view that was never added is still sent,
			// and the outcome is decided in Java.
			if (id_removeIgnoredView_Landroid_view_View_ == IntPtr.Zero)
				id_removeIgnoredView_Landroid_view_View_ = JNIEnv.GetMethodID (class_ref, "removeIgnoredView", "(Landroid/view/View;)V");
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (v);

				// The subclass path calls the base Java removeIgnoredView directly.
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_removeIgnoredView_Landroid_view_View_, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "removeIgnoredView", "(Landroid/view/View;)V"), __args);
			} finally {
			}
		}
		/// <summary>
		/// Delegate cache for inbound removeIgnoredView.
		/// </summary>
		static Delegate cb_removeIgnoredView_Landroid_view_View_;
#pragma warning disable 0169
		/// <summary>
		/// Connector built once for removeIgnoredView.
		/// </summary>
		static Delegate GetRemoveIgnoredView_Landroid_view_View_Handler ()
		{
			if (cb_removeIgnoredView_Landroid_view_View_ == null)
				cb_removeIgnoredView_Landroid_view_View_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_RemoveIgnoredView_Landroid_view_View_);
			return cb_removeIgnoredView_Landroid_view_View_;
		}

		/// <summary>
		/// The borrowed View reference is wrapped without ownership before the virtual call.
		/// </summary>
		static void n_RemoveIgnoredView_Landroid_view_View_ (IntPtr jnienv, IntPtr native__this, IntPtr native_v)
		{
			global::Com.Pribevo.Slidingmenu.Lib.SlidingMenu __this = global::Java.Lang.Object.GetObject<global::Com.Pribevo.Slidingmenu.Lib.SlidingMenu> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.Views.View v = global::Java.Lang.Object.GetObject<global::Android.Views.View> (native_v, JniHandleOwnership.DoNotTransfer);
			__this.RemoveIgnoredView (v);
		}
#pragma warning restore 0169

		/// <summary>
		/// removeIgnoredView ID cache.
		/// </summary>
		static IntPtr id_removeIgnoredView_Landroid_view_View_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.pribevo.slidingmenu.lib']/class[@name='SlidingMenu']/method[@name='setAboveOffset' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("setAboveOffset", "(I)V", "GetSetAboveOffset_IHandler")]
		public virtual unsafe void SetAboveOffset (int i)
		{
			// Sends a pixel-style int offset as is. There is no getter for it in this class, so it
			// is a method rather than a property.
			if (id_setAboveOffset_I == IntPtr.Zero)
				id_setAboveOffset_I = JNIEnv.GetMethodID (class_ref, "setAboveOffset", "(I)V");
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (i);

				// Standard two-way dispatch for a single int argument.
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_setAboveOffset_I, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setAboveOffset", "(I)V"), __args);
			} finally {
			}
		}
		/// <summary>
		/// Delegate cache for inbound setAboveOffset.
		/// </summary>
		static Delegate cb_setAboveOffset_I;
#pragma warning disable 0169
		/// <summary>
		/// Connector returning the shared delegate for setAboveOffset.
		/// </summary>
		static Delegate GetSetAboveOffset_IHandler ()
		{
			if (cb_setAboveOffset_I == null)
				cb_setAboveOffset_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetAboveOffset_I);
			return cb_setAboveOffset_I;
		}

		/// <summary>
		/// Passes the int to the virtual method.
		/// </summary>
		static void n_SetAboveOffset_I (IntPtr jnienv, IntPtr native__this, int i)
		{
			global::Com.Pribevo.Slidingmenu.Lib.SlidingMenu __this = global::Java.Lang.Object.GetObject<global::Com.Pribevo.Slidingmenu.Lib.SlidingMenu> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.SetAboveOffset (i);
		}
#pragma warning restore 0169

		/// <summary>
		/// setAboveOffset ID cache.
		/// </summary>
		static IntPtr id_setAboveOffset_I;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.pribevo.slidingmenu.lib']/class[@name='SlidingMenu']/method[@name='setAboveOffsetRes' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("setAboveOffsetRes", "(I)V", "GetSetAboveOffsetRes_IHandler")]
		public virtual unsafe void SetAboveOffsetRes (int resID)
		{
			// resID goes to Java as a bare int. A zero or unknown id is not checked here, and
			// resolving it is left to Java.
			if (id_setAboveOffsetRes_I == IntPtr.Zero)
				id_setAboveOffsetRes_I = JNIEnv.GetMethodID (class_ref, "setAboveOffsetRes", "(I)V");
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (resID);

				// Exact type uses the cached ID. A subclass calls the base Java method
				// non-virtually.
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_setAboveOffsetRes_I, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setAboveOffsetRes", "(I)V"), __args);
			} finally {
			}
		}
		/// <summary>
		/// Delegate cache for inbound setAboveOffsetRes.
		/// </summary>
		static Delegate cb_setAboveOffsetRes_I;
#pragma warning disable 0169
		/// <summary>
		/// Connector created once for setAboveOffsetRes.
		/// </summary>
		static Delegate GetSetAboveOffsetRes_IHandler ()
		{
			if (cb_setAboveOffsetRes_I == null)
				cb_setAboveOffsetRes_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetAboveOffsetRes_I);
			return cb_setAboveOffsetRes_I;
		}

		/// <summary>
		/// Forwards the resource id to the virtual method.
		/// </summary>
		static void n_SetAboveOffsetRes_I (IntPtr jnienv, IntPtr native__this, int resID)
		{
			global::Com.Pribevo.Slidingmenu.Lib.SlidingMenu __this = global::Java.Lang.Object.GetObject<global::Com.Pribevo.Slidingmenu.Lib.SlidingMenu> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.SetAboveOffsetRes (resID);
		}
#pragma warning restore 0169

		/// <summary>
		/// setAboveOffsetRes ID cache.
		/// </summary>
		static IntPtr id_setAboveOffsetRes_I;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.pribevo.slidingmenu.lib']/class[@name='SlidingMenu']/method[@name='setBehindCanvasTransformer' and count(parameter)=1 and parameter[1][@type='com.pribevo.slidingmenu.lib.SlidingMenu.CanvasTransformer']]"
		[Register ("setBehindCanvasTransformer", "(Lcom/pribevo/slidingmenu/lib/SlidingMenu$CanvasTransformer;)V", "GetSetBehindCanvasTransformer_Lcom_pribevo_slidingmenu_lib_SlidingMenu_CanvasTransformer_Handler")]
		public virtual unsafe void SetBehindCanvasTransformer (global::Com.Pribevo.Slidingmenu.Lib.SlidingMenu.ICanvasTransformer t)
		{
			// The parameter t can be a C# class implementing ICanvasTransformer, which must be a
			// Java object to have a handle, or an invoker wrapping a Java implementation. In both
			// cases JValue sends its Java handle.
			if (id_setBehindCanvasTransformer_Lcom_pribevo_slidingmenu_lib_SlidingMenu_CanvasTransformer_ == IntPtr.Zero)
				id_setBehindCanvasTransformer_Lcom_pribevo_slidingmenu_lib_SlidingMenu_CanvasTransformer_ = JNIEnv.GetMethodID (class_ref, "setBehindCanvasTransformer", "(Lcom/pribevo/slidingmenu/lib/SlidingMenu$CanvasTransformer;)V");
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (t);

				// The subclass path reaches the base Java setter with the same one-slot buffer.
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_setBehindCanvasTransformer_Lcom_pribevo_slidingmenu_lib_SlidingMenu_CanvasTransformer_, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setBehindCanvasTransformer", "(Lcom/pribevo/slidingmenu/lib/SlidingMenu$CanvasTransformer;)V"), __args);
			} finally {
			}
		}
		/// <summary>
		/// Delegate cache for inbound setBehindCanvasTransformer.
		/// </summary>
		static Delegate cb_setBehindCanvasTransformer_Lcom_pribevo_slidingmenu_lib_SlidingMenu_CanvasTransformer_;
#pragma warning disable 0169
		/// <summary>
		/// Connector for the transformer setter, built on first request.
		/// </summary>
		static Delegate GetSetBehindCanvasTransformer_Lcom_pribevo_slidingmenu_lib_SlidingMenu_CanvasTransformer_Handler ()
		{
			if (cb_setBehindCanvasTransformer_Lcom_pribevo_slidingmenu_lib_SlidingMenu_CanvasTransformer_ == null)
				cb_setBehindCanvasTransformer_Lcom_pribevo_slidingmenu_lib_SlidingMenu_CanvasTransformer_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetBehindCanvasTransformer_Lcom_pribevo_slidingmenu_lib_SlidingMenu_CanvasTransformer_);
			return cb_setBehindCanvasTransformer_Lcom_pribevo_slidingmenu_lib_SlidingMenu_CanvasTransformer_;
		}

		static void n_SetBehindCanvasTransformer_Lcom_pribevo_slidingmenu_lib_SlidingMenu_CanvasTransformer_ (IntPtr jnienv, IntPtr native__this, IntPtr native_t)
		{
			global::Com.Pribevo.Slidingmenu.Lib.SlidingMenu __this = global::Java.Lang.Object.GetObject<global::Com.Pribevo.Slidingmenu.Lib.SlidingMenu> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// GetObject for an interface type returns the registered managed object when one
			// exists. Otherwise it wraps the Java object in ICanvasTransformerInvoker, the type
			// named in the interface's Register attribute.
			global::Com.Pribevo.Slidingmenu.Lib.SlidingMenu.ICanvasTransformer t = global::Java.Lang.Object.GetObject<global::Com.Pribevo.Slidingmenu.Lib.SlidingMenu.ICanvasTransformer> (native_t, JniHandleOwnership.DoNotTransfer);
			__this.SetBehindCanvasTransformer (t);
		}
#pragma warning restore 0169

		/// <summary>
		/// setBehindCanvasTransformer ID cache.
		/// </summary>
		static IntPtr id_setBehindCanvasTransformer_Lcom_pribevo_slidingmenu_lib_SlidingMenu_CanvasTransformer_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.pribevo.slidingmenu.lib']/class[@name='SlidingMenu']/method[@name='setBehindOffsetRes' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("setBehindOffsetRes", "(I)V", "GetSetBehindOffsetRes_IHandler")]
		public virtual unsafe void SetBehindOffsetRes (int resID)
		{
			// Resource-id variant of the behind offset. It has no link to the BehindOffset
			// property's ID fields.
			if (id_setBehindOffsetRes_I == IntPtr.Zero)
				id_setBehindOffsetRes_I = JNIEnv.GetMethodID (class_ref, "setBehindOffsetRes", "(I)V");
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (resID);

				// Same dispatch as the other single-int setters.
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_setBehindOffsetRes_I, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setBehindOffsetRes", "(I)V"), __args);
			} finally {
			}
		}
		/// <summary>
		/// Delegate cache for inbound setBehindOffsetRes.
		/// </summary>
		static Delegate cb_setBehindOffsetRes_I;
#pragma warning disable 0169
		/// <summary>
		/// Connector for setBehindOffsetRes.
		/// </summary>
		static Delegate GetSetBehindOffsetRes_IHandler ()
		{
			if (cb_setBehindOffsetRes_I == null)
				cb_setBehindOffsetRes_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetBehindOffsetRes_I);
			return cb_setBehindOffsetRes_I;
		}

		/// <summary>
		/// Passes the resource id to the virtual method.
		/// </summary>
		static void n_SetBehindOffsetRes_I (IntPtr jnienv, IntPtr native__this, int resID)
		{
			global::Com.Pribevo.Slidingmenu.Lib.SlidingMenu __this = global::Java.Lang.Object.GetObject<global::Com.Pribevo.Slidingmenu.Lib.SlidingMenu> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.SetBehindOffsetRes (resID);
		}
#pragma warning restore 0169

		/// <summary>
		/// setBehindOffsetRes ID cache.
		/// </summary>
		static IntPtr id_setBehindOffsetRes_I;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.pribevo.slidingmenu.lib']/class[@name='SlidingMenu']/method[@name='setBehindWidth' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("setBehindWidth", "(I)V", "GetSetBehindWidth_IHandler")]
		public virtual unsafe void SetBehindWidth (int i)
		{
			// Sends a width as a raw int. Zero and negative widths are passed unchanged.
			if (id_setBehindWidth_I == IntPtr.Zero)
				id_setBehindWidth_I = JNIEnv.GetMethodID (class_ref, "setBehindWidth", "(I)V");
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (i);

				// Standard dispatch for a single int.
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_setBehindWidth_I, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setBehindWidth", "(I)V"), __args);
			} finally {
			}
		}
		/// <summary>
		/// Delegate cache for inbound setBehindWidth.
		/// </summary>
		static Delegate cb_setBehindWidth_I;
#pragma warning disable 0169
		/// <summary>
		/// Connector created once for setBehindWidth.
		/// </summary>
		static Delegate GetSetBehindWidth_IHandler ()
		{
			if (cb_setBehindWidth_I == null)
				cb_setBehindWidth_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetBehindWidth_I);
			return cb_setBehindWidth_I;
		}

		/// <summary>
		/// Forwards the int to the virtual method.
		/// </summary>
		static void n_SetBehindWidth_I (IntPtr jnienv, IntPtr native__this, int i)
		{
			global::Com.Pribevo.Slidingmenu.Lib.SlidingMenu __this = global::Java.Lang.Object.GetObject<global::Com.Pribevo.Slidingmenu.Lib.SlidingMenu> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.SetBehindWidth (i);
		}
#pragma warning restore 0169

		/// <summary>
		/// setBehindWidth ID cache.
		/// </summary>
		static IntPtr id_setBehindWidth_I;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.pribevo.slidingmenu.lib']/class[@name='SlidingMenu']/method[@name='setBehindWidthRes' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("setBehindWidthRes", "(I)V", "GetSetBehindWidthRes_IHandler")]
		public virtual unsafe void SetBehindWidthRes (int res)
		{
			// Resource-id variant of SetBehindWidth with its own Java method and cached ID.
			if (id_setBehindWidthRes_I == IntPtr.Zero)
				id_setBehindWidthRes_I = JNIEnv.GetMethodID (class_ref, "setBehindWidthRes", "(I)V");
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (res);

				// Exact type: virtual call. Subclass: base Java method.
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_setBehindWidthRes_I, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setBehindWidthRes", "(I)V"), __args);
			} finally {
			}
		}
		/// <summary>
		/// Delegate cache for inbound setBehindWidthRes.
		/// </summary>
		static Delegate cb_setBehindWidthRes_I;
#pragma warning disable 0169
		/// <summary>
		/// Connector for setBehindWidthRes.
		/// </summary>
		static Delegate GetSetBehindWidthRes_IHandler ()
		{
			if (cb_setBehindWidthRes_I == null)
				cb_setBehindWidthRes_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetBehindWidthRes_I);
			return cb_setBehindWidthRes_I;
		}

		/// <summary>
		/// Passes res on to the virtual method.
		/// </summary>
		static void n_SetBehindWidthRes_I (IntPtr jnienv, IntPtr native__this, int res)
		{
			global::Com.Pribevo.Slidingmenu.Lib.SlidingMenu __this = global::Java.Lang.Object.GetObject<global::Com.Pribevo.Slidingmenu.Lib.SlidingMenu> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.SetBehindWidthRes (res);
		}
#pragma warning restore 0169

		/// <summary>
		/// setBehindWidthRes ID cache.
		/// </summary>
		static IntPtr id_setBehindWidthRes_I;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.pribevo.slidingmenu.lib']/class[@name='SlidingMenu']/method[@name='setContent' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("setContent", "(I)V", "GetSetContent_IHandler")]
		public virtual unsafe void SetContent (int res)
		{
			// Binds setContent(I)V, separate from the Content setter's
			// setContent(Landroid/view/View;)V. JNI picks the overload by signature, which is why
			// each has its own ID field.
			if (id_setContent_I == IntPtr.Zero)
				id_setContent_I = JNIEnv.GetMethodID (class_ref, "setContent", "(I)V");
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (res);

				// The subclass path resolves the int overload on ThresholdClass.
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_setContent_I, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setContent", "(I)V"), __args);
			} finally {
			}
		}
		/// <summary>
		/// Delegate cache for inbound setContent(int).
		/// </summary>
		static Delegate cb_setContent_I;
#pragma warning disable 0169
		/// <summary>
		/// Connector for the int overload. It is distinct from the View setter's connector.
		/// </summary>
		static Delegate GetSetContent_IHandler ()
		{
			if (cb_setContent_I == null)
				cb_setContent_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetContent_I);
			return cb_setContent_I;
		}

		/// <summary>
		/// Forwards res to the virtual SetContent(int), not to the Content property.
		/// </summary>
		static void n_SetContent_I (IntPtr jnienv, IntPtr native__this, int res)
		{
			global::Com.Pribevo.Slidingmenu.Lib.SlidingMenu __this = global::Java.Lang.Object.GetObject<global::Com.Pribevo.Slidingmenu.Lib.SlidingMenu> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.SetContent (res);
		}
#pragma warning restore 0169

		/// <summary>
		/// setContent(int) ID cache.
		/// </summary>
		static IntPtr id_setContent_I;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.pribevo.slidingmenu.lib']/class[@name='SlidingMenu']/method[@name='setFadeDegree' and count(parameter)=1 and parameter[1][@type='float']]"
		[Register ("setFadeDegree", "(F)V", "GetSetFadeDegree_FHandler")]
		public virtual unsafe void SetFadeDegree (float f)
		{
			// The fade amount is a float sent without clamping.
			if (id_setFadeDegree_F == IntPtr.Zero)
				id_setFadeDegree_F = JNIEnv.GetMethodID (class_ref, "setFadeDegree", "(F)V");
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (f);

				// Standard dispatch for a single float.
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_setFadeDegree_F, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setFadeDegree", "(F)V"), __args);
			} finally {
			}
		}
		/// <summary>
		/// Delegate cache for inbound setFadeDegree.
		/// </summary>
		static Delegate cb_setFadeDegree_F;
#pragma warning disable 0169
		/// <summary>
		/// Connector for setFadeDegree.
		/// </summary>
		static Delegate GetSetFadeDegree_FHandler ()
		{
			if (cb_setFadeDegree_F == null)
				cb_setFadeDegree_F = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, float>) n_SetFadeDegree_F);
			return cb_setFadeDegree_F;
		}

		/// <summary>
		/// Forwards the float to the virtual method.
		/// </summary>
		static void n_SetFadeDegree_F (IntPtr jnienv, IntPtr native__this, float f)
		{
			global::Com.Pribevo.Slidingmenu.Lib.SlidingMenu __this = global::Java.Lang.Object.GetObject<global::Com.Pribevo.Slidingmenu.Lib.SlidingMenu> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.SetFadeDegree (f);
		}
#pragma warning restore 0169

		/// <summary>
		/// setFadeDegree ID cache.
		/// </summary>
		static IntPtr id_setFadeDegree_F;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.pribevo.slidingmenu.lib']/class[@name='SlidingMenu']/method[@name='setFadeEnabled' and count(parameter)=1 and parameter[1][@type='boolean']]"
		[Register ("setFadeEnabled", "(Z)V", "GetSetFadeEnabled_ZHandler")]
		public virtual unsafe void SetFadeEnabled (bool b)
		{
			// Turns the fade on or off with a single boolean. There is no bound getter, so the
			// state cannot be read back through this class.
			if (id_setFadeEnabled_Z == IntPtr.Zero)
				id_setFadeEnabled_Z = JNIEnv.GetMethodID (class_ref, "setFadeEnabled", "(Z)V");
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (b);

				// Virtual or base call, as elsewhere.
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_setFadeEnabled_Z, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setFadeEnabled", "(Z)V"), __args);
			} finally {
			}
		}
		/// <summary>
		/// Delegate cache for inbound setFadeEnabled.
		/// </summary>
		static Delegate cb_setFadeEnabled_Z;
#pragma warning disable 0169
		/// <summary>
		/// Connector for setFadeEnabled.
		/// </summary>
		static Delegate GetSetFadeEnabled_ZHandler ()
		{
			if (cb_setFadeEnabled_Z == null)
				cb_setFadeEnabled_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, bool>) n_SetFadeEnabled_Z);
			return cb_setFadeEnabled_Z;
		}

		/// <summary>
		/// Forwards the bool to the virtual method.
		/// </summary>
		static void n_SetFadeEnabled_Z (IntPtr jnienv, IntPtr native__this, bool b)
		{
			global::Com.Pribevo.Slidingmenu.Lib.SlidingMenu __this = global::Java.Lang.Object.GetObject<global::Com.Pribevo.Slidingmenu.Lib.SlidingMenu> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.SetFadeEnabled (b);
		}
#pragma warning restore 0169

		/// <summary>
		/// setFadeEnabled ID cache.
		/// </summary>
		static IntPtr id_setFadeEnabled_Z;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.pribevo.slidingmenu.lib']/class[@name='SlidingMenu']/method[@name='setMenu' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("setMenu", "(I)V", "GetSetMenu_IHandler")]
		public virtual unsafe void SetMenu (int res)
		{
			// int overload of setMenu. The Menu property's setter binds the View overload with a
			// different cached ID.
			if (id_setMenu_I == IntPtr.Zero)
				id_setMenu_I = JNIEnv.GetMethodID (class_ref, "setMenu", "(I)V");
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (res);

				// The subclass path calls the base Java setMenu(I)V directly.
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_setMenu_I, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setMenu", "(I)V"), __args);
			} finally {
			}
		}
		/// <summary>
		/// Delegate cache for inbound setMenu(int).
		/// </summary>
		static Delegate cb_setMenu_I;
#pragma warning disable 0169
		/// <summary>
		/// Connector for the int overload of setMenu.
		/// </summary>
		static Delegate GetSetMenu_IHandler ()
		{
			if (cb_setMenu_I == null)
				cb_setMenu_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetMenu_I);
			return cb_setMenu_I;
		}

		/// <summary>
		/// Forwards res to SetMenu(int).
		/// </summary>
		static void n_SetMenu_I (IntPtr jnienv, IntPtr native__this, int res)
		{
			global::Com.Pribevo.Slidingmenu.Lib.SlidingMenu __this = global::Java.Lang.Object.GetObject<global::Com.Pribevo.Slidingmenu.Lib.SlidingMenu> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.SetMenu (res);
		}
#pragma warning restore 0169

		/// <summary>
		/// setMenu(int) ID cache.
		/// </summary>
		static IntPtr id_setMenu_I;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.pribevo.slidingmenu.lib']/class[@name='SlidingMenu']/method[@name='setOnCloseListener' and count(parameter)=1 and parameter[1][@type='com.pribevo.slidingmenu.lib.SlidingMenu.OnCloseListener']]"
		[Register ("setOnCloseListener", "(Lcom/pribevo/slidingmenu/lib/SlidingMenu$OnCloseListener;)V", "GetSetOnCloseListener_Lcom_pribevo_slidingmenu_lib_SlidingMenu_OnCloseListener_Handler")]
		public virtual unsafe void SetOnCloseListener (global::Com.Pribevo.Slidingmenu.Lib.SlidingMenu.IOnCloseListener listener)
		{
			// The Close event's add and remove paths call this same method, passing their
			// implementor or null. A direct call and the event therefore write to the same Java
			// setter.
			if (id_setOnCloseListener_Lcom_pribevo_slidingmenu_lib_SlidingMenu_OnCloseListener_ == IntPtr.Zero)
				id_setOnCloseListener_Lcom_pribevo_slidingmenu_lib_SlidingMenu_OnCloseListener_ = JNIEnv.GetMethodID (class_ref, "setOnCloseListener", "(Lcom/pribevo/slidingmenu/lib/SlidingMenu$OnCloseListener;)V");
			try {
				JValue* __args = stackalloc JValue [1];
				// A null listener is sent as a null Java reference. The event's remove path relies
				// on exactly that to clear the listener.
				__args [0] = new JValue (listener);

				// The subclass branch calls the Java base setter, so an override of
				// SetOnCloseListener is not re-entered from here.
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_setOnCloseListener_Lcom_pribevo_slidingmenu_lib_SlidingMenu_OnCloseListener_, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setOnCloseListener", "(Lcom/pribevo/slidingmenu/lib/SlidingMenu$OnCloseListener;)V"), __args);
			} finally {
			}
		}
		/// <summary>
		/// Delegate cache for inbound setOnCloseListener.
		/// </summary>
		static Delegate cb_setOnCloseListener_Lcom_pribevo_slidingmenu_lib_SlidingMenu_OnCloseListener_;
#pragma warning disable 0169
		/// <summary>
		/// Connector for setOnCloseListener.
		/// </summary>
		static Delegate GetSetOnCloseListener_Lcom_pribevo_slidingmenu_lib_SlidingMenu_OnCloseListener_Handler ()
		{
			if (cb_setOnCloseListener_Lcom_pribevo_slidingmenu_lib_SlidingMenu_OnCloseListener_ == null)
				cb_setOnCloseListener_Lcom_pribevo_slidingmenu_lib_SlidingMenu_OnCloseListener_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetOnCloseListener_Lcom_pribevo_slidingmenu_lib_SlidingMenu_OnCloseListener_);
			return cb_setOnCloseListener_Lcom_pribevo_slidingmenu_lib_SlidingMenu_OnCloseListener_;
		}

		static void n_SetOnCloseListener_Lcom_pribevo_slidingmenu_lib_SlidingMenu_OnCloseListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_listener)
		{
			global::Com.Pribevo.Slidingmenu.Lib.SlidingMenu __this = global::Java.Lang.Object.GetObject<global::Com.Pribevo.Slidingmenu.Lib.SlidingMenu> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The listener is resolved to its managed object, or wrapped in
			// IOnCloseListenerInvoker if it is a plain Java implementation.
			global::Com.Pribevo.Slidingmenu.Lib.SlidingMenu.IOnCloseListener listener = global::Java.Lang.Object.GetObject<global::Com.Pribevo.Slidingmenu.Lib.SlidingMenu.IOnCloseListener> (native_listener, JniHandleOwnership.DoNotTransfer);
			__this.SetOnCloseListener (listener);
		}
#pragma warning restore 0169

		/// <summary>
		/// setOnCloseListener ID cache.
		/// </summary>
		static IntPtr id_setOnCloseListener_Lcom_pribevo_slidingmenu_lib_SlidingMenu_OnCloseListener_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.pribevo.slidingmenu.lib']/class[@name='SlidingMenu']/method[@name='setOnClosedListener' and count(parameter)=1 and parameter[1][@type='com.pribevo.slidingmenu.lib.SlidingMenu.OnClosedListener']]"
		[Register ("setOnClosedListener", "(Lcom/pribevo/slidingmenu/lib/SlidingMenu$OnClosedListener;)V", "GetSetOnClosedListener_Lcom_pribevo_slidingmenu_lib_SlidingMenu_OnClosedListener_Handler")]
		public virtual unsafe void SetOnClosedListener (global::Com.Pribevo.Slidingmenu.Lib.SlidingMenu.IOnClosedListener listener)
		{
			// The Closed event installs its implementor through this method and clears it with
			// null when the last handler is removed.
			if (id_setOnClosedListener_Lcom_pribevo_slidingmenu_lib_SlidingMenu_OnClosedListener_ == IntPtr.Zero)
				id_setOnClosedListener_Lcom_pribevo_slidingmenu_lib_SlidingMenu_OnClosedListener_ = JNIEnv.GetMethodID (class_ref, "setOnClosedListener", "(Lcom/pribevo/slidingmenu/lib/SlidingMenu$OnClosedListener;)V");
			try {
				JValue* __args = stackalloc JValue [1];
				// The listener's Java handle is stored in the one-slot buffer, and null becomes a
				// null reference.
				__args [0] = new JValue (listener);

				// Standard two-way dispatch for an object argument.
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_setOnClosedListener_Lcom_pribevo_slidingmenu_lib_SlidingMenu_OnClosedListener_, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setOnClosedListener", "(Lcom/pribevo/slidingmenu/lib/SlidingMenu$OnClosedListener;)V"), __args);
			} finally {
			}
		}
		/// <summary>
		/// Delegate cache for inbound setOnClosedListener.
		/// </summary>
		static Delegate cb_setOnClosedListener_Lcom_pribevo_slidingmenu_lib_SlidingMenu_OnClosedListener_;
#pragma warning disable 0169
		/// <summary>
		/// Connector for setOnClosedListener.
		/// </summary>
		static Delegate GetSetOnClosedListener_Lcom_pribevo_slidingmenu_lib_SlidingMenu_OnClosedListener_Handler ()
		{
			if (cb_setOnClosedListener_Lcom_pribevo_slidingmenu_lib_SlidingMenu_OnClosedListener_ == null)
				cb_setOnClosedListener_Lcom_pribevo_slidingmenu_lib_SlidingMenu_OnClosedListener_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetOnClosedListener_Lcom_pribevo_slidingmenu_lib_SlidingMenu_OnClosedListener_);
			return cb_setOnClosedListener_Lcom_pribevo_slidingmenu_lib_SlidingMenu_OnClosedListener_;
		}

		static void n_SetOnClosedListener_Lcom_pribevo_slidingmenu_lib_SlidingMenu_OnClosedListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_listener)
		{
			global::Com.Pribevo.Slidingmenu.Lib.SlidingMenu __this = global::Java.Lang.Object.GetObject<global::Com.Pribevo.Slidingmenu.Lib.SlidingMenu> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Wraps the Java listener as IOnClosedListener, through IOnClosedListenerInvoker when
			// it has no managed peer.
			global::Com.Pribevo.Slidingmenu.Lib.SlidingMenu.IOnClosedListener listener = global::Java.Lang.Object.GetObject<global::Com.Pribevo.Slidingmenu.Lib.SlidingMenu.IOnClosedListener> (native_listener, JniHandleOwnership.DoNotTransfer);
			__this.SetOnClosedListener (listener);
		}
#pragma warning restore 0169

		/// <summary>
		/// setOnClosedListener ID cache.
		/// </summary>
		static IntPtr id_setOnClosedListener_Lcom_pribevo_slidingmenu_lib_SlidingMenu_OnClosedListener_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.pribevo.slidingmenu.lib']/class[@name='SlidingMenu']/method[@name='setOnOpenListener' and count(parameter)=1 and parameter[1][@type='com.pribevo.slidingmenu.lib.SlidingMenu.OnOpenListener']]"
		[Register ("setOnOpenListener", "(Lcom/pribevo/slidingmenu/lib/SlidingMenu$OnOpenListener;)V", "GetSetOnOpenListener_Lcom_pribevo_slidingmenu_lib_SlidingMenu_OnOpenListener_Handler")]
		public virtual unsafe void SetOnOpenListener (global::Com.Pribevo.Slidingmenu.Lib.SlidingMenu.IOnOpenListener listener)
		{
			// The Open event goes through this setter with its implementor, and with null on final
			// removal.
			if (id_setOnOpenListener_Lcom_pribevo_slidingmenu_lib_SlidingMenu_OnOpenListener_ == IntPtr.Zero)
				id_setOnOpenListener_Lcom_pribevo_slidingmenu_lib_SlidingMenu_OnOpenListener_ = JNIEnv.GetMethodID (class_ref, "setOnOpenListener", "(Lcom/pribevo/slidingmenu/lib/SlidingMenu$OnOpenListener;)V");
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (listener);

				// Exact type uses the cached ID. A subclass resolves setOnOpenListener on
				// ThresholdClass.
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_setOnOpenListener_Lcom_pribevo_slidingmenu_lib_SlidingMenu_OnOpenListener_, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setOnOpenListener", "(Lcom/pribevo/slidingmenu/lib/SlidingMenu$OnOpenListener;)V"), __args);
			} finally {
			}
		}
		/// <summary>
		/// Delegate cache for inbound setOnOpenListener.
		/// </summary>
		static Delegate cb_setOnOpenListener_Lcom_pribevo_slidingmenu_lib_SlidingMenu_OnOpenListener_;
#pragma warning disable 0169
		/// <summary>
		/// Connector for setOnOpenListener.
		/// </summary>
		static Delegate GetSetOnOpenListener_Lcom_pribevo_slidingmenu_lib_SlidingMenu_OnOpenListener_Handler ()
		{
			if (cb_setOnOpenListener_Lcom_pribevo_slidingmenu_lib_SlidingMenu_OnOpenListener_ == null)
				cb_setOnOpenListener_Lcom_pribevo_slidingmenu_lib_SlidingMenu_OnOpenListener_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetOnOpenListener_Lcom_pribevo_slidingmenu_lib_SlidingMenu_OnOpenListener_);
			return cb_setOnOpenListener_Lcom_pribevo_slidingmenu_lib_SlidingMenu_OnOpenListener_;
		}

		static void n_SetOnOpenListener_Lcom_pribevo_slidingmenu_lib_SlidingMenu_OnOpenListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_listener)
		{
			global::Com.Pribevo.Slidingmenu.Lib.SlidingMenu __this = global::Java.Lang.Object.GetObject<global::Com.Pribevo.Slidingmenu.Lib.SlidingMenu> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The listener is wrapped with DoNotTransfer because the reference belongs to the Java
			// caller.
			global::Com.Pribevo.Slidingmenu.Lib.SlidingMenu.IOnOpenListener listener = global::Java.Lang.Object.GetObject<global::Com.Pribevo.Slidingmenu.Lib.SlidingMenu.IOnOpenListener> (native_listener, JniHandleOwnership.DoNotTransfer);
			__this.SetOnOpenListener (listener);
		}
#pragma warning restore 0169

		/// <summary>
		/// setOnOpenListener ID cache.
		/// </summary>
		static IntPtr id_setOnOpenListener_Lcom_pribevo_slidingmenu_lib_SlidingMenu_OnOpenListener_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.pribevo.slidingmenu.lib']/class[@name='SlidingMenu']/method[@name='setOnOpenedListener' and count(parameter)=1 and parameter[1][@type='com.pribevo.slidingmenu.lib.SlidingMenu.OnOpenedListener']]"
		[Register ("setOnOpenedListener", "(Lcom/pribevo/slidingmenu/lib/SlidingMenu$OnOpenedListener;)V", "GetSetOnOpenedListener_Lcom_pribevo_slidingmenu_lib_SlidingMenu_OnOpenedListener_Handler")]
		public virtual unsafe void SetOnOpenedListener (global::Com.Pribevo.Slidingmenu.Lib.SlidingMenu.IOnOpenedListener listener)
		{
			// The Opened event installs and clears its implementor through this method.
			if (id_setOnOpenedListener_Lcom_pribevo_slidingmenu_lib_SlidingMenu_OnOpenedListener_ == IntPtr.Zero)
				id_setOnOpenedListener_Lcom_pribevo_slidingmenu_lib_SlidingMenu_OnOpenedListener_ = JNIEnv.GetMethodID (class_ref, "setOnOpenedListener", "(Lcom/pribevo/slidingmenu/lib/SlidingMenu$OnOpenedListener;)V");
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (listener);

				// Standard dispatch for an object argument.
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_setOnOpenedListener_Lcom_pribevo_slidingmenu_lib_SlidingMenu_OnOpenedListener_, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setOnOpenedListener", "(Lcom/pribevo/slidingmenu/lib/SlidingMenu$OnOpenedListener;)V"), __args);
			} finally {
			}
		}
		/// <summary>
		/// Delegate cache for inbound setOnOpenedListener.
		/// </summary>
		static Delegate cb_setOnOpenedListener_Lcom_pribevo_slidingmenu_lib_SlidingMenu_OnOpenedListener_;
#pragma warning disable 0169
		/// <summary>
		/// Connector for setOnOpenedListener.
		/// </summary>
		static Delegate GetSetOnOpenedListener_Lcom_pribevo_slidingmenu_lib_SlidingMenu_OnOpenedListener_Handler ()
		{
			if (cb_setOnOpenedListener_Lcom_pribevo_slidingmenu_lib_SlidingMenu_OnOpenedListener_ == null)
				cb_setOnOpenedListener_Lcom_pribevo_slidingmenu_lib_SlidingMenu_OnOpenedListener_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetOnOpenedListener_Lcom_pribevo_slidingmenu_lib_SlidingMenu_OnOpenedListener_);
			return cb_setOnOpenedListener_Lcom_pribevo_slidingmenu_lib_SlidingMenu_OnOpenedListener_;
		}

		static void n_SetOnOpenedListener_Lcom_pribevo_slidingmenu_lib_SlidingMenu_OnOpenedListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_listener)
		{
			global::Com.Pribevo.Slidingmenu.Lib.SlidingMenu __this = global::Java.Lang.Object.GetObject<global::Com.Pribevo.Slidingmenu.Lib.SlidingMenu> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Resolves the Java listener to IOnOpenedListener before the virtual call.
			global::Com.Pribevo.Slidingmenu.Lib.SlidingMenu.IOnOpenedListener listener = global::Java.Lang.Object.GetObject<global::Com.Pribevo.Slidingmenu.Lib.SlidingMenu.IOnOpenedListener> (native_listener, JniHandleOwnership.DoNotTransfer);
			__this.SetOnOpenedListener (listener);
		}
#pragma warning restore 0169

		/// <summary>
		/// setOnOpenedListener ID cache.
		/// </summary>
		static IntPtr id_setOnOpenedListener_Lcom_pribevo_slidingmenu_lib_SlidingMenu_OnOpenedListener_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.pribevo.slidingmenu.lib']/class[@name='SlidingMenu']/method[@name='setSecondaryMenu' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("setSecondaryMenu", "(I)V", "GetSetSecondaryMenu_IHandler")]
		public virtual unsafe void SetSecondaryMenu (int res)
		{
			// int overload of setSecondaryMenu, distinct from the SecondaryMenu property's View
			// setter.
			if (id_setSecondaryMenu_I == IntPtr.Zero)
				id_setSecondaryMenu_I = JNIEnv.GetMethodID (class_ref, "setSecondaryMenu", "(I)V");
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (res);

				// The subclass path calls the base Java method directly.
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_setSecondaryMenu_I, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setSecondaryMenu", "(I)V"), __args);
			} finally {
			}
		}
		/// <summary>
		/// Delegate cache for inbound setSecondaryMenu(int).
		/// </summary>
		static Delegate cb_setSecondaryMenu_I;
#pragma warning disable 0169
		/// <summary>
		/// Connector for the int overload.
		/// </summary>
		static Delegate GetSetSecondaryMenu_IHandler ()
		{
			if (cb_setSecondaryMenu_I == null)
				cb_setSecondaryMenu_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetSecondaryMenu_I);
			return cb_setSecondaryMenu_I;
		}

		/// <summary>
		/// Forwards res to SetSecondaryMenu(int).
		/// </summary>
		static void n_SetSecondaryMenu_I (IntPtr jnienv, IntPtr native__this, int res)
		{
			global::Com.Pribevo.Slidingmenu.Lib.SlidingMenu __this = global::Java.Lang.Object.GetObject<global::Com.Pribevo.Slidingmenu.Lib.SlidingMenu> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.SetSecondaryMenu (res);
		}
#pragma warning restore 0169

		/// <summary>
		/// setSecondaryMenu(int) ID cache.
		/// </summary>
		static IntPtr id_setSecondaryMenu_I;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.pribevo.slidingmenu.lib']/class[@name='SlidingMenu']/method[@name='setSecondaryOnOpenListner' and count(parameter)=1 and parameter[1][@type='com.pribevo.slidingmenu.lib.SlidingMenu.OnOpenListener']]"
		[Register ("setSecondaryOnOpenListner", "(Lcom/pribevo/slidingmenu/lib/SlidingMenu$OnOpenListener;)V", "GetSetSecondaryOnOpenListner_Lcom_pribevo_slidingmenu_lib_SlidingMenu_OnOpenListener_Handler")]
		public virtual unsafe void SetSecondaryOnOpenListner (global::Com.Pribevo.Slidingmenu.Lib.SlidingMenu.IOnOpenListener listener)
		{
			// Takes the same IOnOpenListener type as SetOnOpenListener but calls the Java method
			// setSecondaryOnOpenListner. The spelling in the name strings must match the Java
			// method exactly, or GetMethodID fails.
			if (id_setSecondaryOnOpenListner_Lcom_pribevo_slidingmenu_lib_SlidingMenu_OnOpenListener_ == IntPtr.Zero)
				id_setSecondaryOnOpenListner_Lcom_pribevo_slidingmenu_lib_SlidingMenu_OnOpenListener_ = JNIEnv.GetMethodID (class_ref, "setSecondaryOnOpenListner", "(Lcom/pribevo/slidingmenu/lib/SlidingMenu$OnOpenListener;)V");
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (listener);

				// Standard dispatch with the listener's handle as the only argument.
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_setSecondaryOnOpenListner_Lcom_pribevo_slidingmenu_lib_SlidingMenu_OnOpenListener_, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setSecondaryOnOpenListner", "(Lcom/pribevo/slidingmenu/lib/SlidingMenu$OnOpenListener;)V"), __args);
			} finally {
			}
		}
		/// <summary>
		/// Delegate cache for inbound setSecondaryOnOpenListner.
		/// </summary>
		static Delegate cb_setSecondaryOnOpenListner_Lcom_pribevo_slidingmenu_lib_SlidingMenu_OnOpenListener_;
#pragma warning disable 0169
		/// <summary>
		/// Connector for setSecondaryOnOpenListner.
		/// </summary>
		static Delegate GetSetSecondaryOnOpenListner_Lcom_pribevo_slidingmenu_lib_SlidingMenu_OnOpenListener_Handler ()
		{
			if (cb_setSecondaryOnOpenListner_Lcom_pribevo_slidingmenu_lib_SlidingMenu_OnOpenListener_ == null)
				cb_setSecondaryOnOpenListner_Lcom_pribevo_slidingmenu_lib_SlidingMenu_OnOpenListener_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetSecondaryOnOpenListner_Lcom_pribevo_slidingmenu_lib_SlidingMenu_OnOpenListener_);
			return cb_setSecondaryOnOpenListner_Lcom_pribevo_slidingmenu_lib_SlidingMenu_OnOpenListener_;
		}

		static void n_SetSecondaryOnOpenListner_Lcom_pribevo_slidingmenu_lib_SlidingMenu_OnOpenListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_listener)
		{
			global::Com.Pribevo.Slidingmenu.Lib.SlidingMenu __this = global::Java.Lang.Object.GetObject<global::Com.Pribevo.Slidingmenu.Lib.SlidingMenu> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Resolves the listener through the IOnOpenListener invoker path when it has no
			// managed peer.
			global::Com.Pribevo.Slidingmenu.Lib.SlidingMenu.IOnOpenListener listener = global::Java.Lang.Object.GetObject<global::Com.Pribevo.Slidingmenu.Lib.SlidingMenu.IOnOpenListener> (native_listener, JniHandleOwnership.DoNotTransfer);
			__this.SetSecondaryOnOpenListner (listener);
		}
#pragma warning restore 0169

		/// <summary>
		/// setSecondaryOnOpenListner ID cache.
		/// </summary>
		static IntPtr id_setSecondaryOnOpenListner_Lcom_pribevo_slidingmenu_lib_SlidingMenu_OnOpenListener_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.pribevo.slidingmenu.lib']/class[@name='SlidingMenu']/method[@name='setSecondaryShadowDrawable' and count(parameter)=1 and parameter[1][@type='android.graphics.drawable.Drawable']]"
		[Register ("setSecondaryShadowDrawable", "(Landroid/graphics/drawable/Drawable;)V", "GetSetSecondaryShadowDrawable_Landroid_graphics_drawable_Drawable_Handler")]
		public virtual unsafe void SetSecondaryShadowDrawable (global::Android.Graphics.Drawables.Drawable d)
		{
			// Two overloads share the Java name setSecondaryShadowDrawable: this one takes a
			// Drawable object, and the next takes an int resource id. Each keeps its own ID field.
			if (id_setSecondaryShadowDrawable_Landroid_graphics_drawable_Drawable_ == IntPtr.Zero)
				id_setSecondaryShadowDrawable_Landroid_graphics_drawable_Drawable_ = JNIEnv.GetMethodID (class_ref, "setSecondaryShadowDrawable", "(Landroid/graphics/drawable/Drawable;)V");
			try {
				JValue* __args = stackalloc JValue [1];
				// A null Drawable is sent as a null Java reference.
				__args [0] = new JValue (d);

				// Exact type: cached ID. Subclass: non-virtual lookup on ThresholdClass.
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_setSecondaryShadowDrawable_Landroid_graphics_drawable_Drawable_, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setSecondaryShadowDrawable", "(Landroid/graphics/drawable/Drawable;)V"), __args);
			} finally {
			}
		}
		/// <summary>
		/// Delegate cache for inbound setSecondaryShadowDrawable(Drawable).
		/// </summary>
		static Delegate cb_setSecondaryShadowDrawable_Landroid_graphics_drawable_Drawable_;
#pragma warning disable 0169
		/// <summary>
		/// Connector for the Drawable overload.
		/// </summary>
		static Delegate GetSetSecondaryShadowDrawable_Landroid_graphics_drawable_Drawable_Handler ()
		{
			if (cb_setSecondaryShadowDrawable_Landroid_graphics_drawable_Drawable_ == null)
				cb_setSecondaryShadowDrawable_Landroid_graphics_drawable_Drawable_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetSecondaryShadowDrawable_Landroid_graphics_drawable_Drawable_);
			return cb_setSecondaryShadowDrawable_Landroid_graphics_drawable_Drawable_;
		}

		static void n_SetSecondaryShadowDrawable_Landroid_graphics_drawable_Drawable_ (IntPtr jnienv, IntPtr native__this, IntPtr native_d)
		{
			global::Com.Pribevo.Slidingmenu.Lib.SlidingMenu __this = global::Java.Lang.Object.GetObject<global::Com.Pribevo.Slidingmenu.Lib.SlidingMenu> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Wraps the borrowed Drawable reference without owning it.
			global::Android.Graphics.Drawables.Drawable d = global::Java.Lang.Object.GetObject<global::Android.Graphics.Drawables.Drawable> (native_d, JniHandleOwnership.DoNotTransfer);
			__this.SetSecondaryShadowDrawable (d);
		}
#pragma warning restore 0169

		/// <summary>
		/// setSecondaryShadowDrawable(Drawable) ID cache.
		/// </summary>
		static IntPtr id_setSecondaryShadowDrawable_Landroid_graphics_drawable_Drawable_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.pribevo.slidingmenu.lib']/class[@name='SlidingMenu']/method[@name='setSecondaryShadowDrawable' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("setSecondaryShadowDrawable", "(I)V", "GetSetSecondaryShadowDrawable_IHandler")]
		public virtual unsafe void SetSecondaryShadowDrawable (int resId)
		{
			// int resource-id overload of setSecondaryShadowDrawable, resolved by the (I)V
			// signature.
			if (id_setSecondaryShadowDrawable_I == IntPtr.Zero)
				id_setSecondaryShadowDrawable_I = JNIEnv.GetMethodID (class_ref, "setSecondaryShadowDrawable", "(I)V");
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (resId);

				// Standard single-int dispatch.
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_setSecondaryShadowDrawable_I, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setSecondaryShadowDrawable", "(I)V"), __args);
			} finally {
			}
		}
		/// <summary>
		/// Delegate cache for the int overload.
		/// </summary>
		static Delegate cb_setSecondaryShadowDrawable_I;
#pragma warning disable 0169
		/// <summary>
		/// Connector for the int overload.
		/// </summary>
		static Delegate GetSetSecondaryShadowDrawable_IHandler ()
		{
			if (cb_setSecondaryShadowDrawable_I == null)
				cb_setSecondaryShadowDrawable_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetSecondaryShadowDrawable_I);
			return cb_setSecondaryShadowDrawable_I;
		}

		/// <summary>
		/// Forwards resId to the int overload, not to the Drawable one.
		/// </summary>
		static void n_SetSecondaryShadowDrawable_I (IntPtr jnienv, IntPtr native__this, int resId)
		{
			global::Com.Pribevo.Slidingmenu.Lib.SlidingMenu __this = global::Java.Lang.Object.GetObject<global::Com.Pribevo.Slidingmenu.Lib.SlidingMenu> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.SetSecondaryShadowDrawable (resId);
		}
#pragma warning restore 0169

		/// <summary>
		/// setSecondaryShadowDrawable(int) ID cache.
		/// </summary>
		static IntPtr id_setSecondaryShadowDrawable_I;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.pribevo.slidingmenu.lib']/class[@name='SlidingMenu']/method[@name='setSelectedView' and count(parameter)=1 and parameter[1][@type='android.view.View']]"
		[Register ("setSelectedView", "(Landroid/view/View;)V", "GetSetSelectedView_Landroid_view_View_Handler")]
		public virtual unsafe void SetSelectedView (global::Android.Views.View v)
		{
			// Marks a view by sending its Java handle. null is passed as a null reference.
			if (id_setSelectedView_Landroid_view_View_ == IntPtr.Zero)
				id_setSelectedView_Landroid_view_View_ = JNIEnv.GetMethodID (class_ref, "setSelectedView", "(Landroid/view/View;)V");
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (v);

				// Standard object-argument dispatch.
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_setSelectedView_Landroid_view_View_, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setSelectedView", "(Landroid/view/View;)V"), __args);
			} finally {
			}
		}
		/// <summary>
		/// Delegate cache for inbound setSelectedView.
		/// </summary>
		static Delegate cb_setSelectedView_Landroid_view_View_;
#pragma warning disable 0169
		/// <summary>
		/// Connector for setSelectedView.
		/// </summary>
		static Delegate GetSetSelectedView_Landroid_view_View_Handler ()
		{
			if (cb_setSelectedView_Landroid_view_View_ == null)
				cb_setSelectedView_Landroid_view_View_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetSelectedView_Landroid_view_View_);
			return cb_setSelectedView_Landroid_view_View_;
		}

		static void n_SetSelectedView_Landroid_view_View_ (IntPtr jnienv, IntPtr native__this, IntPtr native_v)
		{
			global::Com.Pribevo.Slidingmenu.Lib.SlidingMenu __this = global::Java.Lang.Object.GetObject<global::Com.Pribevo.Slidingmenu.Lib.SlidingMenu> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Wraps the borrowed View before calling the virtual method.
			global::Android.Views.View v = global::Java.Lang.Object.GetObject<global::Android.Views.View> (native_v, JniHandleOwnership.DoNotTransfer);
			__this.SetSelectedView (v);
		}
#pragma warning restore 0169

		/// <summary>
		/// setSelectedView ID cache.
		/// </summary>
		static IntPtr id_setSelectedView_Landroid_view_View_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.pribevo.slidingmenu.lib']/class[@name='SlidingMenu']/method[@name='setSelectorBitmap' and count(parameter)=1 and parameter[1][@type='android.graphics.Bitmap']]"
		[Register ("setSelectorBitmap", "(Landroid/graphics/Bitmap;)V", "GetSetSelectorBitmap_Landroid_graphics_Bitmap_Handler")]
		public virtual unsafe void SetSelectorBitmap (global::Android.Graphics.Bitmap b)
		{
			// The Bitmap is passed by its Java handle, and no pixel data is copied by this
			// wrapper.
			if (id_setSelectorBitmap_Landroid_graphics_Bitmap_ == IntPtr.Zero)
				id_setSelectorBitmap_Landroid_graphics_Bitmap_ = JNIEnv.GetMethodID (class_ref, "setSelectorBitmap", "(Landroid/graphics/Bitmap;)V");
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (b);

				// Standard object-argument dispatch.
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_setSelectorBitmap_Landroid_graphics_Bitmap_, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setSelectorBitmap", "(Landroid/graphics/Bitmap;)V"), __args);
			} finally {
			}
		}
		/// <summary>
		/// Delegate cache for inbound setSelectorBitmap.
		/// </summary>
		static Delegate cb_setSelectorBitmap_Landroid_graphics_Bitmap_;
#pragma warning disable 0169
		/// <summary>
		/// Connector for setSelectorBitmap.
		/// </summary>
		static Delegate GetSetSelectorBitmap_Landroid_graphics_Bitmap_Handler ()
		{
			if (cb_setSelectorBitmap_Landroid_graphics_Bitmap_ == null)
				cb_setSelectorBitmap_Landroid_graphics_Bitmap_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetSelectorBitmap_Landroid_graphics_Bitmap_);
			return cb_setSelectorBitmap_Landroid_graphics_Bitmap_;
		}

		static void n_SetSelectorBitmap_Landroid_graphics_Bitmap_ (IntPtr jnienv, IntPtr native__this, IntPtr native_b)
		{
			global::Com.Pribevo.Slidingmenu.Lib.SlidingMenu __this = global::Java.Lang.Object.GetObject<global::Com.Pribevo.Slidingmenu.Lib.SlidingMenu> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Wraps the Bitmap reference with DoNotTransfer.
			global::Android.Graphics.Bitmap b = global::Java.Lang.Object.GetObject<global::Android.Graphics.Bitmap> (native_b, JniHandleOwnership.DoNotTransfer);
			__this.SetSelectorBitmap (b);
		}
#pragma warning restore 0169

		/// <summary>
		/// setSelectorBitmap ID cache.
		/// </summary>
		static IntPtr id_setSelectorBitmap_Landroid_graphics_Bitmap_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.pribevo.slidingmenu.lib']/class[@name='SlidingMenu']/method[@name='setSelectorDrawable' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("setSelectorDrawable", "(I)V", "GetSetSelectorDrawable_IHandler")]
		public virtual unsafe void SetSelectorDrawable (int res)
		{
			// Resource-id form of the selector image, sent as a raw int.
			if (id_setSelectorDrawable_I == IntPtr.Zero)
				id_setSelectorDrawable_I = JNIEnv.GetMethodID (class_ref, "setSelectorDrawable", "(I)V");
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (res);

				// Standard single-int dispatch.
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_setSelectorDrawable_I, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setSelectorDrawable", "(I)V"), __args);
			} finally {
			}
		}
		/// <summary>
		/// Delegate cache for inbound setSelectorDrawable.
		/// </summary>
		static Delegate cb_setSelectorDrawable_I;
#pragma warning disable 0169
		/// <summary>
		/// Connector for setSelectorDrawable.
		/// </summary>
		static Delegate GetSetSelectorDrawable_IHandler ()
		{
			if (cb_setSelectorDrawable_I == null)
				cb_setSelectorDrawable_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetSelectorDrawable_I);
			return cb_setSelectorDrawable_I;
		}

		/// <summary>
		/// Forwards res to the virtual method.
		/// </summary>
		static void n_SetSelectorDrawable_I (IntPtr jnienv, IntPtr native__this, int res)
		{
			global::Com.Pribevo.Slidingmenu.Lib.SlidingMenu __this = global::Java.Lang.Object.GetObject<global::Com.Pribevo.Slidingmenu.Lib.SlidingMenu> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.SetSelectorDrawable (res);
		}
#pragma warning restore 0169

		/// <summary>
		/// setSelectorDrawable ID cache.
		/// </summary>
		static IntPtr id_setSelectorDrawable_I;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.pribevo.slidingmenu.lib']/class[@name='SlidingMenu']/method[@name='setSelectorEnabled' and count(parameter)=1 and parameter[1][@type='boolean']]"
		[Register ("setSelectorEnabled", "(Z)V", "GetSetSelectorEnabled_ZHandler")]
		public virtual unsafe void SetSelectorEnabled (bool b)
		{
			// Boolean switch for the selector. There is no getter, so the state is write-only from
			// C#.
			if (id_setSelectorEnabled_Z == IntPtr.Zero)
				id_setSelectorEnabled_Z = JNIEnv.GetMethodID (class_ref, "setSelectorEnabled", "(Z)V");
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (b);

				// Standard single-bool dispatch.
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_setSelectorEnabled_Z, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setSelectorEnabled", "(Z)V"), __args);
			} finally {
			}
		}
		/// <summary>
		/// Delegate cache for inbound setSelectorEnabled.
		/// </summary>
		static Delegate cb_setSelectorEnabled_Z;
#pragma warning disable 0169
		/// <summary>
		/// Connector for setSelectorEnabled.
		/// </summary>
		static Delegate GetSetSelectorEnabled_ZHandler ()
		{
			if (cb_setSelectorEnabled_Z == null)
				cb_setSelectorEnabled_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, bool>) n_SetSelectorEnabled_Z);
			return cb_setSelectorEnabled_Z;
		}

		/// <summary>
		/// Forwards the bool to the virtual method.
		/// </summary>
		static void n_SetSelectorEnabled_Z (IntPtr jnienv, IntPtr native__this, bool b)
		{
			global::Com.Pribevo.Slidingmenu.Lib.SlidingMenu __this = global::Java.Lang.Object.GetObject<global::Com.Pribevo.Slidingmenu.Lib.SlidingMenu> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.SetSelectorEnabled (b);
		}
#pragma warning restore 0169

		/// <summary>
		/// setSelectorEnabled ID cache.
		/// </summary>
		static IntPtr id_setSelectorEnabled_Z;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.pribevo.slidingmenu.lib']/class[@name='SlidingMenu']/method[@name='setShadowDrawable' and count(parameter)=1 and parameter[1][@type='android.graphics.drawable.Drawable']]"
		[Register ("setShadowDrawable", "(Landroid/graphics/drawable/Drawable;)V", "GetSetShadowDrawable_Landroid_graphics_drawable_Drawable_Handler")]
		public virtual unsafe void SetShadowDrawable (global::Android.Graphics.Drawables.Drawable d)
		{
			// Drawable overload of setShadowDrawable. The int overload follows with its own ID.
			if (id_setShadowDrawable_Landroid_graphics_drawable_Drawable_ == IntPtr.Zero)
				id_setShadowDrawable_Landroid_graphics_drawable_Drawable_ = JNIEnv.GetMethodID (class_ref, "setShadowDrawable", "(Landroid/graphics/drawable/Drawable;)V");
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (d);

				// Standard object-argument dispatch.
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_setShadowDrawable_Landroid_graphics_drawable_Drawable_, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setShadowDrawable", "(Landroid/graphics/drawable/Drawable;)V"), __args);
			} finally {
			}
		}
		/// <summary>
		/// Delegate cache for inbound setShadowDrawable(Drawable).
		/// </summary>
		static Delegate cb_setShadowDrawable_Landroid_graphics_drawable_Drawable_;
#pragma warning disable 0169
		/// <summary>
		/// Connector for the Drawable overload.
		/// </summary>
		static Delegate GetSetShadowDrawable_Landroid_graphics_drawable_Drawable_Handler ()
		{
			if (cb_setShadowDrawable_Landroid_graphics_drawable_Drawable_ == null)
				cb_setShadowDrawable_Landroid_graphics_drawable_Drawable_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetShadowDrawable_Landroid_graphics_drawable_Drawable_);
			return cb_setShadowDrawable_Landroid_graphics_drawable_Drawable_;
		}

		static void n_SetShadowDrawable_Landroid_graphics_drawable_Drawable_ (IntPtr jnienv, IntPtr native__this, IntPtr native_d)
		{
			global::Com.Pribevo.Slidingmenu.Lib.SlidingMenu __this = global::Java.Lang.Object.GetObject<global::Com.Pribevo.Slidingmenu.Lib.SlidingMenu> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Wraps the borrowed Drawable reference before the virtual call.
			global::Android.Graphics.Drawables.Drawable d = global::Java.Lang.Object.GetObject<global::Android.Graphics.Drawables.Drawable> (native_d, JniHandleOwnership.DoNotTransfer);
			__this.SetShadowDrawable (d);
		}
#pragma warning restore 0169

		/// <summary>
		/// setShadowDrawable(Drawable) ID cache.
		/// </summary>
		static IntPtr id_setShadowDrawable_Landroid_graphics_drawable_Drawable_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.pribevo.slidingmenu.lib']/class[@name='SlidingMenu']/method[@name='setShadowDrawable' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("setShadowDrawable", "(I)V", "GetSetShadowDrawable_IHandler")]
		public virtual unsafe void SetShadowDrawable (int resId)
		{
			// int resource-id overload of setShadowDrawable.
			if (id_setShadowDrawable_I == IntPtr.Zero)
				id_setShadowDrawable_I = JNIEnv.GetMethodID (class_ref, "setShadowDrawable", "(I)V");
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (resId);

				// Standard single-int dispatch.
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_setShadowDrawable_I, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setShadowDrawable", "(I)V"), __args);
			} finally {
			}
		}
		/// <summary>
		/// Delegate cache for the int overload.
		/// </summary>
		static Delegate cb_setShadowDrawable_I;
#pragma warning disable 0169
		/// <summary>
		/// Connector for the int overload.
		/// </summary>
		static Delegate GetSetShadowDrawable_IHandler ()
		{
			if (cb_setShadowDrawable_I == null)
				cb_setShadowDrawable_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetShadowDrawable_I);
			return cb_setShadowDrawable_I;
		}

		/// <summary>
		/// Forwards resId to the int overload.
		/// </summary>
		static void n_SetShadowDrawable_I (IntPtr jnienv, IntPtr native__this, int resId)
		{
			global::Com.Pribevo.Slidingmenu.Lib.SlidingMenu __this = global::Java.Lang.Object.GetObject<global::Com.Pribevo.Slidingmenu.Lib.SlidingMenu> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.SetShadowDrawable (resId);
		}
#pragma warning restore 0169

		/// <summary>
		/// setShadowDrawable(int) ID cache.
		/// </summary>
		static IntPtr id_setShadowDrawable_I;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.pribevo.slidingmenu.lib']/class[@name='SlidingMenu']/method[@name='setShadowWidth' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("setShadowWidth", "(I)V", "GetSetShadowWidth_IHandler")]
		public virtual unsafe void SetShadowWidth (int pixels)
		{
			// The parameter is named pixels, but it is a raw int that no code here converts from
			// density-independent units.
			if (id_setShadowWidth_I == IntPtr.Zero)
				id_setShadowWidth_I = JNIEnv.GetMethodID (class_ref, "setShadowWidth", "(I)V");
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (pixels);

				// Standard single-int dispatch.
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_setShadowWidth_I, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setShadowWidth", "(I)V"), __args);
			} finally {
			}
		}
		/// <summary>
		/// Delegate cache for inbound setShadowWidth.
		/// </summary>
		static Delegate cb_setShadowWidth_I;
#pragma warning disable 0169
		/// <summary>
		/// Connector for setShadowWidth.
		/// </summary>
		static Delegate GetSetShadowWidth_IHandler ()
		{
			if (cb_setShadowWidth_I == null)
				cb_setShadowWidth_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetShadowWidth_I);
			return cb_setShadowWidth_I;
		}

		/// <summary>
		/// Forwards pixels to the virtual method.
		/// </summary>
		static void n_SetShadowWidth_I (IntPtr jnienv, IntPtr native__this, int pixels)
		{
			global::Com.Pribevo.Slidingmenu.Lib.SlidingMenu __this = global::Java.Lang.Object.GetObject<global::Com.Pribevo.Slidingmenu.Lib.SlidingMenu> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.SetShadowWidth (pixels);
		}
#pragma warning restore 0169

		/// <summary>
		/// setShadowWidth ID cache.
		/// </summary>
		static IntPtr id_setShadowWidth_I;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.pribevo.slidingmenu.lib']/class[@name='SlidingMenu']/method[@name='setShadowWidthRes' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("setShadowWidthRes", "(I)V", "GetSetShadowWidthRes_IHandler")]
		public virtual unsafe void SetShadowWidthRes (int resId)
		{
			// Resource-id variant of SetShadowWidth with a separate Java method.
			if (id_setShadowWidthRes_I == IntPtr.Zero)
				id_setShadowWidthRes_I = JNIEnv.GetMethodID (class_ref, "setShadowWidthRes", "(I)V");
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (resId);

				// Standard single-int dispatch.
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_setShadowWidthRes_I, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setShadowWidthRes", "(I)V"), __args);
			} finally {
			}
		}
		/// <summary>
		/// Delegate cache for inbound setShadowWidthRes.
		/// </summary>
		static Delegate cb_setShadowWidthRes_I;
#pragma warning disable 0169
		/// <summary>
		/// Connector for setShadowWidthRes.
		/// </summary>
		static Delegate GetSetShadowWidthRes_IHandler ()
		{
			if (cb_setShadowWidthRes_I == null)
				cb_setShadowWidthRes_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetShadowWidthRes_I);
			return cb_setShadowWidthRes_I;
		}

		/// <summary>
		/// Forwards resId to the virtual method.
		/// </summary>
		static void n_SetShadowWidthRes_I (IntPtr jnienv, IntPtr native__this, int resId)
		{
			global::Com.Pribevo.Slidingmenu.Lib.SlidingMenu __this = global::Java.Lang.Object.GetObject<global::Com.Pribevo.Slidingmenu.Lib.SlidingMenu> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.SetShadowWidthRes (resId);
		}
#pragma warning restore 0169

		/// <summary>
		/// setShadowWidthRes ID cache.
		/// </summary>
		static IntPtr id_setShadowWidthRes_I;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.pribevo.slidingmenu.lib']/class[@name='SlidingMenu']/method[@name='setStatic' and count(parameter)=1 and parameter[1][@type='boolean']]"
		[Register ("setStatic", "(Z)V", "GetSetStatic_ZHandler")]
		public virtual unsafe void SetStatic (bool b)
		{
			// A single boolean sent through the (Z)V signature. No getter is bound for it.
			if (id_setStatic_Z == IntPtr.Zero)
				id_setStatic_Z = JNIEnv.GetMethodID (class_ref, "setStatic", "(Z)V");
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (b);

				// Standard single-bool dispatch.
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_setStatic_Z, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setStatic", "(Z)V"), __args);
			} finally {
			}
		}
		/// <summary>
		/// Delegate cache for inbound setStatic.
		/// </summary>
		static Delegate cb_setStatic_Z;
#pragma warning disable 0169
		/// <summary>
		/// Connector for setStatic.
		/// </summary>
		static Delegate GetSetStatic_ZHandler ()
		{
			if (cb_setStatic_Z == null)
				cb_setStatic_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, bool>) n_SetStatic_Z);
			return cb_setStatic_Z;
		}

		/// <summary>
		/// Forwards the bool to the virtual method.
		/// </summary>
		static void n_SetStatic_Z (IntPtr jnienv, IntPtr native__this, bool b)
		{
			global::Com.Pribevo.Slidingmenu.Lib.SlidingMenu __this = global::Java.Lang.Object.GetObject<global::Com.Pribevo.Slidingmenu.Lib.SlidingMenu> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.SetStatic (b);
		}
#pragma warning restore 0169

		/// <summary>
		/// setStatic ID cache.
		/// </summary>
		static IntPtr id_setStatic_Z;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.pribevo.slidingmenu.lib']/class[@name='SlidingMenu']/method[@name='setTouchModeBehind' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("setTouchModeBehind", "(I)V", "GetSetTouchModeBehind_IHandler")]
		public virtual unsafe void SetTouchModeBehind (int i)
		{
			// Unlike TouchModeAbove, only a setter exists for the behind touch mode, so it is a
			// method. Its int is passed unchecked.
			if (id_setTouchModeBehind_I == IntPtr.Zero)
				id_setTouchModeBehind_I = JNIEnv.GetMethodID (class_ref, "setTouchModeBehind", "(I)V");
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (i);

				// Standard single-int dispatch.
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_setTouchModeBehind_I, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setTouchModeBehind", "(I)V"), __args);
			} finally {
			}
		}
		/// <summary>
		/// Delegate cache for inbound setTouchModeBehind.
		/// </summary>
		static Delegate cb_setTouchModeBehind_I;
#pragma warning disable 0169
		/// <summary>
		/// Connector for setTouchModeBehind.
		/// </summary>
		static Delegate GetSetTouchModeBehind_IHandler ()
		{
			if (cb_setTouchModeBehind_I == null)
				cb_setTouchModeBehind_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetTouchModeBehind_I);
			return cb_setTouchModeBehind_I;
		}

		/// <summary>
		/// Forwards the int to the virtual method.
		/// </summary>
		static void n_SetTouchModeBehind_I (IntPtr jnienv, IntPtr native__this, int i)
		{
			global::Com.Pribevo.Slidingmenu.Lib.SlidingMenu __this = global::Java.Lang.Object.GetObject<global::Com.Pribevo.Slidingmenu.Lib.SlidingMenu> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.SetTouchModeBehind (i);
		}
#pragma warning restore 0169

		/// <summary>
		/// setTouchModeBehind ID cache.
		/// </summary>
		static IntPtr id_setTouchModeBehind_I;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.pribevo.slidingmenu.lib']/class[@name='SlidingMenu']/method[@name='showContent' and count(parameter)=0]"
		[Register ("showContent", "()V", "GetShowContentHandler")]
		public virtual unsafe void ShowContent ()
		{
			// No-argument overload of showContent. The bool overload below has its own ID because
			// the signatures differ.
			if (id_showContent == IntPtr.Zero)
				id_showContent = JNIEnv.GetMethodID (class_ref, "showContent", "()V");
			try {

				// No buffer is needed, so the pointer-free JNI call forms are used.
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_showContent);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "showContent", "()V"));
			} finally {
			}
		}
		/// <summary>
		/// Delegate cache for inbound showContent().
		/// </summary>
		static Delegate cb_showContent;
#pragma warning disable 0169
		/// <summary>
		/// Connector for the no-argument overload.
		/// </summary>
		static Delegate GetShowContentHandler ()
		{
			if (cb_showContent == null)
				cb_showContent = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_ShowContent);
			return cb_showContent;
		}

		/// <summary>
		/// Calls the virtual no-argument ShowContent on the peer.
		/// </summary>
		static void n_ShowContent (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Pribevo.Slidingmenu.Lib.SlidingMenu __this = global::Java.Lang.Object.GetObject<global::Com.Pribevo.Slidingmenu.Lib.SlidingMenu> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.ShowContent ();
		}
#pragma warning restore 0169

		/// <summary>
		/// showContent() ID cache.
		/// </summary>
		static IntPtr id_showContent;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.pribevo.slidingmenu.lib']/class[@name='SlidingMenu']/method[@name='showContent' and count(parameter)=1 and parameter[1][@type='boolean']]"
		[Register ("showContent", "(Z)V", "GetShowContent_ZHandler")]
		public virtual unsafe void ShowContent (bool animate)
		{
			// Overload with an animate flag, signature (Z)V.
			if (id_showContent_Z == IntPtr.Zero)
				id_showContent_Z = JNIEnv.GetMethodID (class_ref, "showContent", "(Z)V");
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (animate);

				// Standard single-bool dispatch.
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_showContent_Z, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "showContent", "(Z)V"), __args);
			} finally {
			}
		}
		/// <summary>
		/// Delegate cache for inbound showContent(boolean).
		/// </summary>
		static Delegate cb_showContent_Z;
#pragma warning disable 0169
		/// <summary>
		/// Connector for the bool overload.
		/// </summary>
		static Delegate GetShowContent_ZHandler ()
		{
			if (cb_showContent_Z == null)
				cb_showContent_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, bool>) n_ShowContent_Z);
			return cb_showContent_Z;
		}

		/// <summary>
		/// Forwards animate to the bool overload.
		/// </summary>
		static void n_ShowContent_Z (IntPtr jnienv, IntPtr native__this, bool animate)
		{
			global::Com.Pribevo.Slidingmenu.Lib.SlidingMenu __this = global::Java.Lang.Object.GetObject<global::Com.Pribevo.Slidingmenu.Lib.SlidingMenu> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.ShowContent (animate);
		}
#pragma warning restore 0169

		/// <summary>
		/// showContent(boolean) ID cache.
		/// </summary>
		static IntPtr id_showContent_Z;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.pribevo.slidingmenu.lib']/class[@name='SlidingMenu']/method[@name='showMenu' and count(parameter)=0]"
		[Register ("showMenu", "()V", "GetShowMenuHandler")]
		public virtual unsafe void ShowMenu ()
		{
			// No-argument showMenu. It is separate from the overload that takes animate.
			if (id_showMenu == IntPtr.Zero)
				id_showMenu = JNIEnv.GetMethodID (class_ref, "showMenu", "()V");
			try {

				// Exact type: virtual call. Subclass: base Java method.
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_showMenu);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "showMenu", "()V"));
			} finally {
			}
		}
		/// <summary>
		/// Delegate cache for inbound showMenu().
		/// </summary>
		static Delegate cb_showMenu;
#pragma warning disable 0169
		/// <summary>
		/// Connector for showMenu().
		/// </summary>
		static Delegate GetShowMenuHandler ()
		{
			if (cb_showMenu == null)
				cb_showMenu = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_ShowMenu);
			return cb_showMenu;
		}

		/// <summary>
		/// Calls the virtual ShowMenu() on the resolved peer.
		/// </summary>
		static void n_ShowMenu (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Pribevo.Slidingmenu.Lib.SlidingMenu __this = global::Java.Lang.Object.GetObject<global::Com.Pribevo.Slidingmenu.Lib.SlidingMenu> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.ShowMenu ();
		}
#pragma warning restore 0169

		/// <summary>
		/// showMenu() ID cache.
		/// </summary>
		static IntPtr id_showMenu;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.pribevo.slidingmenu.lib']/class[@name='SlidingMenu']/method[@name='showMenu' and count(parameter)=1 and parameter[1][@type='boolean']]"
		[Register ("showMenu", "(Z)V", "GetShowMenu_ZHandler")]
		public virtual unsafe void ShowMenu (bool animate)
		{
			// showMenu with an animate flag.
			if (id_showMenu_Z == IntPtr.Zero)
				id_showMenu_Z = JNIEnv.GetMethodID (class_ref, "showMenu", "(Z)V");
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (animate);

				// Standard single-bool dispatch.
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_showMenu_Z, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "showMenu", "(Z)V"), __args);
			} finally {
			}
		}
		/// <summary>
		/// Delegate cache for inbound showMenu(boolean).
		/// </summary>
		static Delegate cb_showMenu_Z;
#pragma warning disable 0169
		/// <summary>
		/// Connector for showMenu(boolean).
		/// </summary>
		static Delegate GetShowMenu_ZHandler ()
		{
			if (cb_showMenu_Z == null)
				cb_showMenu_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, bool>) n_ShowMenu_Z);
			return cb_showMenu_Z;
		}

		/// <summary>
		/// Forwards animate to ShowMenu(bool).
		/// </summary>
		static void n_ShowMenu_Z (IntPtr jnienv, IntPtr native__this, bool animate)
		{
			global::Com.Pribevo.Slidingmenu.Lib.SlidingMenu __this = global::Java.Lang.Object.GetObject<global::Com.Pribevo.Slidingmenu.Lib.SlidingMenu> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.ShowMenu (animate);
		}
#pragma warning restore 0169

		/// <summary>
		/// showMenu(boolean) ID cache.
		/// </summary>
		static IntPtr id_showMenu_Z;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.pribevo.slidingmenu.lib']/class[@name='SlidingMenu']/method[@name='showSecondaryMenu' and count(parameter)=0]"
		[Register ("showSecondaryMenu", "()V", "GetShowSecondaryMenuHandler")]
		public virtual unsafe void ShowSecondaryMenu ()
		{
			// No-argument showSecondaryMenu.
			if (id_showSecondaryMenu == IntPtr.Zero)
				id_showSecondaryMenu = JNIEnv.GetMethodID (class_ref, "showSecondaryMenu", "()V");
			try {

				// Exact type: virtual call. Subclass: base Java method.
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_showSecondaryMenu);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "showSecondaryMenu", "()V"));
			} finally {
			}
		}
		/// <summary>
		/// Delegate cache for inbound showSecondaryMenu().
		/// </summary>
		static Delegate cb_showSecondaryMenu;
#pragma warning disable 0169
		/// <summary>
		/// Connector for showSecondaryMenu().
		/// </summary>
		static Delegate GetShowSecondaryMenuHandler ()
		{
			if (cb_showSecondaryMenu == null)
				cb_showSecondaryMenu = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_ShowSecondaryMenu);
			return cb_showSecondaryMenu;
		}

		/// <summary>
		/// Calls the virtual ShowSecondaryMenu() on the peer.
		/// </summary>
		static void n_ShowSecondaryMenu (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Pribevo.Slidingmenu.Lib.SlidingMenu __this = global::Java.Lang.Object.GetObject<global::Com.Pribevo.Slidingmenu.Lib.SlidingMenu> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.ShowSecondaryMenu ();
		}
#pragma warning restore 0169

		/// <summary>
		/// showSecondaryMenu() ID cache.
		/// </summary>
		static IntPtr id_showSecondaryMenu;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.pribevo.slidingmenu.lib']/class[@name='SlidingMenu']/method[@name='showSecondaryMenu' and count(parameter)=1 and parameter[1][@type='boolean']]"
		[Register ("showSecondaryMenu", "(Z)V", "GetShowSecondaryMenu_ZHandler")]
		public virtual unsafe void ShowSecondaryMenu (bool animate)
		{
			// showSecondaryMenu with an animate flag.
			if (id_showSecondaryMenu_Z == IntPtr.Zero)
				id_showSecondaryMenu_Z = JNIEnv.GetMethodID (class_ref, "showSecondaryMenu", "(Z)V");
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (animate);

				// Standard single-bool dispatch.
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_showSecondaryMenu_Z, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "showSecondaryMenu", "(Z)V"), __args);
			} finally {
			}
		}
		/// <summary>
		/// Delegate cache for inbound showSecondaryMenu(boolean).
		/// </summary>
		static Delegate cb_showSecondaryMenu_Z;
#pragma warning disable 0169
		/// <summary>
		/// Connector for showSecondaryMenu(boolean).
		/// </summary>
		static Delegate GetShowSecondaryMenu_ZHandler ()
		{
			if (cb_showSecondaryMenu_Z == null)
				cb_showSecondaryMenu_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, bool>) n_ShowSecondaryMenu_Z);
			return cb_showSecondaryMenu_Z;
		}

		/// <summary>
		/// Forwards animate to ShowSecondaryMenu(bool).
		/// </summary>
		static void n_ShowSecondaryMenu_Z (IntPtr jnienv, IntPtr native__this, bool animate)
		{
			global::Com.Pribevo.Slidingmenu.Lib.SlidingMenu __this = global::Java.Lang.Object.GetObject<global::Com.Pribevo.Slidingmenu.Lib.SlidingMenu> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.ShowSecondaryMenu (animate);
		}
#pragma warning restore 0169

		/// <summary>
		/// showSecondaryMenu(boolean) ID cache.
		/// </summary>
		static IntPtr id_showSecondaryMenu_Z;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.pribevo.slidingmenu.lib']/class[@name='SlidingMenu']/method[@name='toggle' and count(parameter)=0]"
		[Register ("toggle", "()V", "GetToggleHandler")]
		public virtual unsafe void Toggle ()
		{
			// No-argument toggle. The choice between showing and hiding is made on the Java side,
			// since no state is read here.
			if (id_toggle == IntPtr.Zero)
				id_toggle = JNIEnv.GetMethodID (class_ref, "toggle", "()V");
			try {

				// Exact type: virtual call. Subclass: base Java method.
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_toggle);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "toggle", "()V"));
			} finally {
			}
		}
		/// <summary>
		/// Delegate cache for inbound toggle().
		/// </summary>
		static Delegate cb_toggle;
#pragma warning disable 0169
		/// <summary>
		/// Connector for toggle().
		/// </summary>
		static Delegate GetToggleHandler ()
		{
			if (cb_toggle == null)
				cb_toggle = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_Toggle);
			return cb_toggle;
		}

		/// <summary>
		/// Calls the virtual Toggle() on the peer.
		/// </summary>
		static void n_Toggle (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Pribevo.Slidingmenu.Lib.SlidingMenu __this = global::Java.Lang.Object.GetObject<global::Com.Pribevo.Slidingmenu.Lib.SlidingMenu> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.Toggle ();
		}
#pragma warning restore 0169

		/// <summary>
		/// toggle() ID cache.
		/// </summary>
		static IntPtr id_toggle;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.pribevo.slidingmenu.lib']/class[@name='SlidingMenu']/method[@name='toggle' and count(parameter)=1 and parameter[1][@type='boolean']]"
		[Register ("toggle", "(Z)V", "GetToggle_ZHandler")]
		public virtual unsafe void Toggle (bool animate)
		{
			// toggle with an animate flag.
			if (id_toggle_Z == IntPtr.Zero)
				id_toggle_Z = JNIEnv.GetMethodID (class_ref, "toggle", "(Z)V");
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (animate);

				// Standard single-bool dispatch.
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_toggle_Z, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "toggle", "(Z)V"), __args);
			} finally {
			}
		}
		/// <summary>
		/// Delegate cache for inbound toggle(boolean).
		/// </summary>
		static Delegate cb_toggle_Z;
#pragma warning disable 0169
		/// <summary>
		/// Connector for toggle(boolean).
		/// </summary>
		static Delegate GetToggle_ZHandler ()
		{
			if (cb_toggle_Z == null)
				cb_toggle_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, bool>) n_Toggle_Z);
			return cb_toggle_Z;
		}

		/// <summary>
		/// Forwards animate to Toggle(bool).
		/// </summary>
		static void n_Toggle_Z (IntPtr jnienv, IntPtr native__this, bool animate)
		{
			global::Com.Pribevo.Slidingmenu.Lib.SlidingMenu __this = global::Java.Lang.Object.GetObject<global::Com.Pribevo.Slidingmenu.Lib.SlidingMenu> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.Toggle (animate);
		}
#pragma warning restore 0169

		/// <summary>
		/// toggle(boolean) ID cache.
		/// </summary>
		static IntPtr id_toggle_Z;
		/// <summary>
		/// Weak reference to the implementor that the Close event installed. It is weak so this
		/// view does not keep the implementor alive from the managed side, yet EventHelper can
		/// still find and reuse it on later add and remove calls while it is alive.
		/// </summary>
		WeakReference weak_implementor_SetOnCloseListener;

		public event EventHandler Close {
			add {
				// On add, EventHelper reuses the live implementor from the weak reference, or
				// creates one with the factory and installs it through SetOnCloseListener. It then
				// appends value to the implementor's Handler. Adding a second handler therefore
				// does not create a second Java listener.
				global::Java.Interop.EventHelper.AddEventHandler<global::Com.Pribevo.Slidingmenu.Lib.SlidingMenu.IOnCloseListener, global::Com.Pribevo.Slidingmenu.Lib.SlidingMenu.IOnCloseListenerImplementor>(
						ref weak_implementor_SetOnCloseListener,
						__Create_Com_Pribevo_Slidingmenu_Lib_SlidingMenu_IOnCloseListener,
						SetOnCloseListener,
						(global::Com.Pribevo.Slidingmenu.Lib.SlidingMenu.IOnCloseListenerImplementor __h) => __h.Handler += value);
			}
			remove {
				// On remove, EventHelper subtracts value from Handler and, when __IsEmpty reports
				// no handlers left, calls the lambda that sets the Java listener to null. Removing
				// a handler that was never added leaves Handler as it was.
				global::Java.Interop.EventHelper.RemoveEventHandler<global::Com.Pribevo.Slidingmenu.Lib.SlidingMenu.IOnCloseListener, global::Com.Pribevo.Slidingmenu.Lib.SlidingMenu.IOnCloseListenerImplementor>(
						ref weak_implementor_SetOnCloseListener,
						global::Com.Pribevo.Slidingmenu.Lib.SlidingMenu.IOnCloseListenerImplementor.__IsEmpty,
						(__v) => SetOnCloseListener (null),
						(global::Com.Pribevo.Slidingmenu.Lib.SlidingMenu.IOnCloseListenerImplementor __h) => __h.Handler -= value);
			}
		}

		/// <summary>
		/// Factory EventHelper calls when no live implementor exists. It passes this view as the
		/// sender that every Close notification reports.
		/// </summary>
		global::Com.Pribevo.Slidingmenu.Lib.SlidingMenu.IOnCloseListenerImplementor __Create_Com_Pribevo_Slidingmenu_Lib_SlidingMenu_IOnCloseListener ()
		{
			return new global::Com.Pribevo.Slidingmenu.Lib.SlidingMenu.IOnCloseListenerImplementor (this);
		}
		/// <summary>
		/// Weak reference for the Closed event's implementor, independent of the Close event's.
		/// </summary>
		WeakReference weak_implementor_SetOnClosedListener;

		public event EventHandler Closed {
			add {
				// Add path for Closed: reuse or create the implementor, register it with
				// SetOnClosedListener, then add the handler.
				global::Java.Interop.EventHelper.AddEventHandler<global::Com.Pribevo.Slidingmenu.Lib.SlidingMenu.IOnClosedListener, global::Com.Pribevo.Slidingmenu.Lib.SlidingMenu.IOnClosedListenerImplementor>(
						ref weak_implementor_SetOnClosedListener,
						__Create_Com_Pribevo_Slidingmenu_Lib_SlidingMenu_IOnClosedListener,
						SetOnClosedListener,
						(global::Com.Pribevo.Slidingmenu.Lib.SlidingMenu.IOnClosedListenerImplementor __h) => __h.Handler += value);
			}
			remove {
				// Remove path for Closed: drop the handler and, once none remain, clear the Java
				// listener by passing null.
				global::Java.Interop.EventHelper.RemoveEventHandler<global::Com.Pribevo.Slidingmenu.Lib.SlidingMenu.IOnClosedListener, global::Com.Pribevo.Slidingmenu.Lib.SlidingMenu.IOnClosedListenerImplementor>(
						ref weak_implementor_SetOnClosedListener,
						global::Com.Pribevo.Slidingmenu.Lib.SlidingMenu.IOnClosedListenerImplementor.__IsEmpty,
						(__v) => SetOnClosedListener (null),
						(global::Com.Pribevo.Slidingmenu.Lib.SlidingMenu.IOnClosedListenerImplementor __h) => __h.Handler -= value);
			}
		}

		/// <summary>
		/// Creates the Closed implementor with this view as its sender.
		/// </summary>
		global::Com.Pribevo.Slidingmenu.Lib.SlidingMenu.IOnClosedListenerImplementor __Create_Com_Pribevo_Slidingmenu_Lib_SlidingMenu_IOnClosedListener ()
		{
			return new global::Com.Pribevo.Slidingmenu.Lib.SlidingMenu.IOnClosedListenerImplementor (this);
		}
		/// <summary>
		/// Weak reference for the Open event's implementor.
		/// </summary>
		WeakReference weak_implementor_SetOnOpenListener;

		public event EventHandler Open {
			add {
				// Add path for Open, which registers through SetOnOpenListener.
				global::Java.Interop.EventHelper.AddEventHandler<global::Com.Pribevo.Slidingmenu.Lib.SlidingMenu.IOnOpenListener, global::Com.Pribevo.Slidingmenu.Lib.SlidingMenu.IOnOpenListenerImplementor>(
						ref weak_implementor_SetOnOpenListener,
						__Create_Com_Pribevo_Slidingmenu_Lib_SlidingMenu_IOnOpenListener,
						SetOnOpenListener,
						(global::Com.Pribevo.Slidingmenu.Lib.SlidingMenu.IOnOpenListenerImplementor __h) => __h.Handler += value);
			}
			remove {
				// Remove path for Open. The Java listener is set to null only after the last
				// handler is gone.
				global::Java.Interop.EventHelper.RemoveEventHandler<global::Com.Pribevo.Slidingmenu.Lib.SlidingMenu.IOnOpenListener, global::Com.Pribevo.Slidingmenu.Lib.SlidingMenu.IOnOpenListenerImplementor>(
						ref weak_implementor_SetOnOpenListener,
						global::Com.Pribevo.Slidingmenu.Lib.SlidingMenu.IOnOpenListenerImplementor.__IsEmpty,
						(__v) => SetOnOpenListener (null),
						(global::Com.Pribevo.Slidingmenu.Lib.SlidingMenu.IOnOpenListenerImplementor __h) => __h.Handler -= value);
			}
		}

		/// <summary>
		/// Separate weak reference for SecondaryOnOpenListner, so it and Open can each hold their
		/// own implementor.
		/// </summary>
		WeakReference weak_implementor_SetSecondaryOnOpenListner;

		public event EventHandler SecondaryOnOpenListner {
			add {
				// Uses the same implementor type and factory as Open but registers through
				// SetSecondaryOnOpenListner. Handlers added here never reach Open's implementor,
				// and the reverse is also true.
				global::Java.Interop.EventHelper.AddEventHandler<global::Com.Pribevo.Slidingmenu.Lib.SlidingMenu.IOnOpenListener, global::Com.Pribevo.Slidingmenu.Lib.SlidingMenu.IOnOpenListenerImplementor>(
						ref weak_implementor_SetSecondaryOnOpenListner,
						__Create_Com_Pribevo_Slidingmenu_Lib_SlidingMenu_IOnOpenListener,
						SetSecondaryOnOpenListner,
						(global::Com.Pribevo.Slidingmenu.Lib.SlidingMenu.IOnOpenListenerImplementor __h) => __h.Handler += value);
			}
			remove {
				// Removing the last handler here clears only the secondary Java listener. The Open
				// event's listener is untouched.
				global::Java.Interop.EventHelper.RemoveEventHandler<global::Com.Pribevo.Slidingmenu.Lib.SlidingMenu.IOnOpenListener, global::Com.Pribevo.Slidingmenu.Lib.SlidingMenu.IOnOpenListenerImplementor>(
						ref weak_implementor_SetSecondaryOnOpenListner,
						global::Com.Pribevo.Slidingmenu.Lib.SlidingMenu.IOnOpenListenerImplementor.__IsEmpty,
						(__v) => SetSecondaryOnOpenListner (null),
						(global::Com.Pribevo.Slidingmenu.Lib.SlidingMenu.IOnOpenListenerImplementor __h) => __h.Handler -= value);
			}
		}

		/// <summary>
		/// Factory shared by Open and SecondaryOnOpenListner. Each call returns a new implementor
		/// with this view as sender.
		/// </summary>
		global::Com.Pribevo.Slidingmenu.Lib.SlidingMenu.IOnOpenListenerImplementor __Create_Com_Pribevo_Slidingmenu_Lib_SlidingMenu_IOnOpenListener ()
		{
			return new global::Com.Pribevo.Slidingmenu.Lib.SlidingMenu.IOnOpenListenerImplementor (this);
		}
		/// <summary>
		/// Weak reference for the Opened event's implementor.
		/// </summary>
		WeakReference weak_implementor_SetOnOpenedListener;

		public event EventHandler Opened {
			add {
				// Add path for Opened through SetOnOpenedListener.
				global::Java.Interop.EventHelper.AddEventHandler<global::Com.Pribevo.Slidingmenu.Lib.SlidingMenu.IOnOpenedListener, global::Com.Pribevo.Slidingmenu.Lib.SlidingMenu.IOnOpenedListenerImplementor>(
						ref weak_implementor_SetOnOpenedListener,
						__Create_Com_Pribevo_Slidingmenu_Lib_SlidingMenu_IOnOpenedListener,
						SetOnOpenedListener,
						(global::Com.Pribevo.Slidingmenu.Lib.SlidingMenu.IOnOpenedListenerImplementor __h) => __h.Handler += value);
			}
			remove {
				// Remove path for Opened. It clears the Java listener when no handlers remain.
				global::Java.Interop.EventHelper.RemoveEventHandler<global::Com.Pribevo.Slidingmenu.Lib.SlidingMenu.IOnOpenedListener, global::Com.Pribevo.Slidingmenu.Lib.SlidingMenu.IOnOpenedListenerImplementor>(
						ref weak_implementor_SetOnOpenedListener,
						global::Com.Pribevo.Slidingmenu.Lib.SlidingMenu.IOnOpenedListenerImplementor.__IsEmpty,
						(__v) => SetOnOpenedListener (null),
						(global::Com.Pribevo.Slidingmenu.Lib.SlidingMenu.IOnOpenedListenerImplementor __h) => __h.Handler -= value);
			}
		}

		/// <summary>
		/// Creates the Opened implementor with this view as sender.
		/// </summary>
		global::Com.Pribevo.Slidingmenu.Lib.SlidingMenu.IOnOpenedListenerImplementor __Create_Com_Pribevo_Slidingmenu_Lib_SlidingMenu_IOnOpenedListener ()
		{
			return new global::Com.Pribevo.Slidingmenu.Lib.SlidingMenu.IOnOpenedListenerImplementor (this);
		}

		/// <summary>
		/// Wraps a Java object that implements CanvasTransformer but has no managed peer, so C# can
		/// call TransformCanvas on it. The interface's Register attribute names this type for that
		/// role, and DoNotGenerateAcw means no Java class is made for it.
		/// </summary>
		[global::Android.Runtime.Register ("com/pribevo/slidingmenu/lib/SlidingMenu$CanvasTransformer", DoNotGenerateAcw=true)]
		internal class ICanvasTransformerInvoker : global::Java.Lang.Object, global::Com.Pribevo.Slidingmenu.Lib.SlidingMenu.ICanvasTransformer {

			/// <summary>
			/// Per-instance global reference to the wrapped object's actual Java class, not to the
			/// interface. Method IDs for this instance are looked up against it.
			/// </summary>
			IntPtr class_ref;

			/// <summary>
			/// Hides the inherited GetObject so callers get the interface type. It returns the
			/// existing managed object for handle when one is registered, otherwise an instance of
			/// this invoker.
			/// </summary>
			public static new global::Com.Pribevo.Slidingmenu.Lib.SlidingMenu.ICanvasTransformer GetObject (IntPtr handle, JniHandleOwnership transfer)
			{
				return global::Java.Lang.Object.GetObject<global::Com.Pribevo.Slidingmenu.Lib.SlidingMenu.ICanvasTransformer> (handle, transfer);
			}

			static IntPtr Validate (IntPtr handle)
			{
				// Runs as the base constructor argument, before the handle is stored. A Java
				// object that is not a CanvasTransformer fails here with an InvalidCastException
				// naming both types.
				if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
					throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
								JNIEnv.GetClassNameFromInstance (handle), "com.pribevo.slidingmenu.lib.SlidingMenu.CanvasTransformer"));
				return handle;
			}

			protected override void Dispose (bool disposing)
			{
				// Releases the class global reference before the base dispose releases the object
				// handle. Zeroing it makes a second Dispose skip the delete.
				if (this.class_ref != IntPtr.Zero)
					JNIEnv.DeleteGlobalRef (this.class_ref);
				this.class_ref = IntPtr.Zero;
				base.Dispose (disposing);
			}

			public ICanvasTransformerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
			{
				// GetObjectClass returns a local reference. It is promoted to a global one so it
				// outlives the current native frame, and the local is then freed at once.
				IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
				this.class_ref = JNIEnv.NewGlobalRef (local_ref);
				JNIEnv.DeleteLocalRef (local_ref);
			}

			protected override IntPtr ThresholdClass {
				// Returns the wrapped object's own class, so any base-class dispatch decisions use
				// the real Java implementation class.
				get { return class_ref; }
			}

			protected override global::System.Type ThresholdType {
				// Fixed to the invoker type. Nothing derives from it, so the base's type check
				// always matches.
				get { return typeof (ICanvasTransformerInvoker); }
			}

			/// <summary>
			/// Delegate cache used when a Java wrapper of a C# ICanvasTransformer implementation
			/// calls transformCanvas.
			/// </summary>
			static Delegate cb_transformCanvas_Landroid_graphics_Canvas_F;
#pragma warning disable 0169
			/// <summary>
			/// Connector named in the interface method's Register attribute. The runtime resolves
			/// it on this invoker type, even for C# implementations of the interface.
			/// </summary>
			static Delegate GetTransformCanvas_Landroid_graphics_Canvas_FHandler ()
			{
				if (cb_transformCanvas_Landroid_graphics_Canvas_F == null)
					cb_transformCanvas_Landroid_graphics_Canvas_F = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, float>) n_TransformCanvas_Landroid_graphics_Canvas_F);
				return cb_transformCanvas_Landroid_graphics_Canvas_F;
			}

			/// <summary>
			/// Resolves the managed implementation for native__this and wraps the borrowed Canvas
			/// reference, then calls TransformCanvas with the float unchanged.
			/// </summary>
			static void n_TransformCanvas_Landroid_graphics_Canvas_F (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, float p1)
			{
				global::Com.Pribevo.Slidingmenu.Lib.SlidingMenu.ICanvasTransformer __this = global::Java.Lang.Object.GetObject<global::Com.Pribevo.Slidingmenu.Lib.SlidingMenu.ICanvasTransformer> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				global::Android.Graphics.Canvas p0 = global::Java.Lang.Object.GetObject<global::Android.Graphics.Canvas> (native_p0, JniHandleOwnership.DoNotTransfer);
				__this.TransformCanvas (p0, p1);
			}
#pragma warning restore 0169

			/// <summary>
			/// An instance field, not static, because it is looked up against this instance's
			/// class_ref.
			/// </summary>
			IntPtr id_transformCanvas_Landroid_graphics_Canvas_F;
			/// <summary>
			/// Always a virtual call. An invoker wraps a Java implementation, so there is no C#
			/// override to avoid and no non-virtual branch.
			/// </summary>
			public unsafe void TransformCanvas (global::Android.Graphics.Canvas p0, float p1)
			{
				if (id_transformCanvas_Landroid_graphics_Canvas_F == IntPtr.Zero)
					id_transformCanvas_Landroid_graphics_Canvas_F = JNIEnv.GetMethodID (class_ref, "transformCanvas", "(Landroid/graphics/Canvas;F)V");
				// Two slots in signature order, the Canvas handle and then the float.
				JValue* __args = stackalloc JValue [2];
				__args [0] = new JValue (p0);
				__args [1] = new JValue (p1);
				JNIEnv.CallVoidMethod  (Handle, id_transformCanvas_Landroid_graphics_Canvas_F, __args);
			}

			/// <summary>
			/// Static reference to the interface class, used only by Validate. It is loaded when
			/// the invoker type is first initialised.
			/// </summary>
			static IntPtr java_class_ref = JNIEnv.FindClass ("com/pribevo/slidingmenu/lib/SlidingMenu$CanvasTransformer");
		}
		/// <summary>
		/// Invoker for Java OnClosedListener objects that have no managed peer. The structure is
		/// the same as the canvas transformer invoker, but with a single no-argument callback.
		/// </summary>
		[global::Android.Runtime.Register ("com/pribevo/slidingmenu/lib/SlidingMenu$OnClosedListener", DoNotGenerateAcw=true)]
		internal class IOnClosedListenerInvoker : global::Java.Lang.Object, global::Com.Pribevo.Slidingmenu.Lib.SlidingMenu.IOnClosedListener {

			/// <summary>
			/// Global reference to the wrapped listener's concrete class, released in Dispose.
			/// </summary>
			IntPtr class_ref;

			/// <summary>
			/// Typed GetObject that returns IOnClosedListener, reusing an existing peer when there
			/// is one.
			/// </summary>
			public static new global::Com.Pribevo.Slidingmenu.Lib.SlidingMenu.IOnClosedListener GetObject (IntPtr handle, JniHandleOwnership transfer)
			{
				return global::Java.Lang.Object.GetObject<global::Com.Pribevo.Slidingmenu.Lib.SlidingMenu.IOnClosedListener> (handle, transfer);
			}

			static IntPtr Validate (IntPtr handle)
			{
				// Rejects any handle that is not an OnClosedListener before it is stored.
				if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
					throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
								JNIEnv.GetClassNameFromInstance (handle), "com.pribevo.slidingmenu.lib.SlidingMenu.OnClosedListener"));
				return handle;
			}

			protected override void Dispose (bool disposing)
			{
				// Deletes the class global reference once. Later calls see zero and skip.
				if (this.class_ref != IntPtr.Zero)
					JNIEnv.DeleteGlobalRef (this.class_ref);
				this.class_ref = IntPtr.Zero;
				base.Dispose (disposing);
			}

			public IOnClosedListenerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
			{
				// Takes the object's class as a local reference, keeps a global copy, and frees
				// the local.
				IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
				this.class_ref = JNIEnv.NewGlobalRef (local_ref);
				JNIEnv.DeleteLocalRef (local_ref);
			}

			protected override IntPtr ThresholdClass {
				// ThresholdClass is the wrapped listener's own class.
				get { return class_ref; }
			}

			protected override global::System.Type ThresholdType {
				// ThresholdType is this invoker type.
				get { return typeof (IOnClosedListenerInvoker); }
			}

			/// <summary>
			/// Delegate cache for Java calls to onClosed on a C# implementation.
			/// </summary>
			static Delegate cb_onClosed;
#pragma warning disable 0169
			/// <summary>
			/// Connector named by the interface method's Register attribute.
			/// </summary>
			static Delegate GetOnClosedHandler ()
			{
				if (cb_onClosed == null)
					cb_onClosed = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_OnClosed);
				return cb_onClosed;
			}

			/// <summary>
			/// Resolves the managed listener and calls OnClosed. For an
			/// IOnClosedListenerImplementor that raises the Closed event's handlers.
			/// </summary>
			static void n_OnClosed (IntPtr jnienv, IntPtr native__this)
			{
				global::Com.Pribevo.Slidingmenu.Lib.SlidingMenu.IOnClosedListener __this = global::Java.Lang.Object.GetObject<global::Com.Pribevo.Slidingmenu.Lib.SlidingMenu.IOnClosedListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				__this.OnClosed ();
			}
#pragma warning restore 0169

			/// <summary>
			/// onClosed ID, cached per instance against class_ref.
			/// </summary>
			IntPtr id_onClosed;
			/// <summary>
			/// Calls onClosed on the wrapped Java listener virtually, with no arguments.
			/// </summary>
			public void OnClosed ()
			{
				if (id_onClosed == IntPtr.Zero)
					id_onClosed = JNIEnv.GetMethodID (class_ref, "onClosed", "()V");
				JNIEnv.CallVoidMethod  (Handle, id_onClosed);
			}

			/// <summary>
			/// Interface class reference used only for the instance check in Validate.
			/// </summary>
			static IntPtr java_class_ref = JNIEnv.FindClass ("com/pribevo/slidingmenu/lib/SlidingMenu$OnClosedListener");
		}

		/// <summary>
		/// Managed half of a Java listener object. Constructing it creates an instance of the Java
		/// class registered under the mono package name, and Java calls OnClosed through that
		/// class, which is then handed to SetOnClosedListener.
		/// </summary>
		[global::Android.Runtime.Register ("mono/com/pribevo/slidingmenu/lib/SlidingMenu_OnClosedListenerImplementor")]
		internal sealed class IOnClosedListenerImplementor : global::Java.Lang.Object, IOnClosedListener {
			/// <summary>
			/// The SlidingMenu passed in by the event factory. It is reported as the sender of
			/// every Closed notification.
			/// </summary>
			object sender;
			/// <summary>
			/// Multicast delegate that the event's add and remove paths change with += and -=. It
			/// is null once the last handler is removed.
			/// </summary>
			public EventHandler Handler;

			/// <summary>
			/// The Java object is created with its no-argument constructor through the start/finish
			/// pair, and sender is stored after the Java object exists.
			/// </summary>
			public IOnClosedListenerImplementor (object sender)
				: base (
					global::Android.Runtime.JNIEnv.StartCreateInstance ("mono/com/pribevo/slidingmenu/lib/SlidingMenu_OnClosedListenerImplementor", "()V"),
					JniHandleOwnership.TransferLocalRef)
			{
				global::Android.Runtime.JNIEnv.FinishCreateInstance (Handle, "()V");
				this.sender = sender;
			}

			public void OnClosed ()
			{
				// Copies Handler to a local first, so a concurrent removal that sets it to null
				// between the check and the call cannot cause a null dereference. Each call
				// creates a new, empty EventArgs.
				var __h = Handler;
				if (__h != null)
					__h (sender, new EventArgs ());
			}

			/// <summary>
			/// EventHelper calls this after a handler is removed. true means no handlers remain,
			/// and the Java listener is then cleared.
			/// </summary>
			internal static bool __IsEmpty (IOnClosedListenerImplementor value)
			{
				return value.Handler == null;
			}
		}
		/// <summary>
		/// Invoker for Java OnCloseListener objects, distinct from OnClosedListener: it binds
		/// onClose rather than onClosed.
		/// </summary>
		[global::Android.Runtime.Register ("com/pribevo/slidingmenu/lib/SlidingMenu$OnCloseListener", DoNotGenerateAcw=true)]
		internal class IOnCloseListenerInvoker : global::Java.Lang.Object, global::Com.Pribevo.Slidingmenu.Lib.SlidingMenu.IOnCloseListener {

			/// <summary>
			/// Global reference to the wrapped listener's class, released in Dispose.
			/// </summary>
			IntPtr class_ref;

			/// <summary>
			/// Typed GetObject returning IOnCloseListener.
			/// </summary>
			public static new global::Com.Pribevo.Slidingmenu.Lib.SlidingMenu.IOnCloseListener GetObject (IntPtr handle, JniHandleOwnership transfer)
			{
				return global::Java.Lang.Object.GetObject<global::Com.Pribevo.Slidingmenu.Lib.SlidingMenu.IOnCloseListener> (handle, transfer);
			}

			static IntPtr Validate (IntPtr handle)
			{
				// Instance check against OnCloseListener. A mismatch throws before the handle is
				// kept.
				if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
					throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
								JNIEnv.GetClassNameFromInstance (handle), "com.pribevo.slidingmenu.lib.SlidingMenu.OnCloseListener"));
				return handle;
			}

			protected override void Dispose (bool disposing)
			{
				// Deletes the class global reference once, then zeroes the field.
				if (this.class_ref != IntPtr.Zero)
					JNIEnv.DeleteGlobalRef (this.class_ref);
				this.class_ref = IntPtr.Zero;
				base.Dispose (disposing);
			}

			public IOnCloseListenerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
			{
				// Promotes the object's class to a global reference and frees the local one.
				IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
				this.class_ref = JNIEnv.NewGlobalRef (local_ref);
				JNIEnv.DeleteLocalRef (local_ref);
			}

			protected override IntPtr ThresholdClass {
				// Dispatch class is the wrapped object's concrete class.
				get { return class_ref; }
			}

			protected override global::System.Type ThresholdType {
				// Dispatch type is this invoker.
				get { return typeof (IOnCloseListenerInvoker); }
			}

			/// <summary>
			/// Delegate cache for Java calls to onClose on a C# implementation.
			/// </summary>
			static Delegate cb_onClose;
#pragma warning disable 0169
			/// <summary>
			/// Connector named in IOnCloseListener's Register attribute.
			/// </summary>
			static Delegate GetOnCloseHandler ()
			{
				if (cb_onClose == null)
					cb_onClose = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_OnClose);
				return cb_onClose;
			}

			/// <summary>
			/// Resolves the managed listener and calls OnClose, which for the implementor raises
			/// the Close event.
			/// </summary>
			static void n_OnClose (IntPtr jnienv, IntPtr native__this)
			{
				global::Com.Pribevo.Slidingmenu.Lib.SlidingMenu.IOnCloseListener __this = global::Java.Lang.Object.GetObject<global::Com.Pribevo.Slidingmenu.Lib.SlidingMenu.IOnCloseListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				__this.OnClose ();
			}
#pragma warning restore 0169

			/// <summary>
			/// onClose ID, cached per instance.
			/// </summary>
			IntPtr id_onClose;
			/// <summary>
			/// Calls onClose virtually on the wrapped Java listener.
			/// </summary>
			public void OnClose ()
			{
				if (id_onClose == IntPtr.Zero)
					id_onClose = JNIEnv.GetMethodID (class_ref, "onClose", "()V");
				JNIEnv.CallVoidMethod  (Handle, id_onClose);
			}

			/// <summary>
			/// Interface class reference for Validate.
			/// </summary>
			static IntPtr java_class_ref = JNIEnv.FindClass ("com/pribevo/slidingmenu/lib/SlidingMenu$OnCloseListener");
		}

		/// <summary>
		/// Backs the Close event. Its Java counterpart, registered under the mono package name,
		/// forwards onClose into OnClose below.
		/// </summary>
		[global::Android.Runtime.Register ("mono/com/pribevo/slidingmenu/lib/SlidingMenu_OnCloseListenerImplementor")]
		internal sealed class IOnCloseListenerImplementor : global::Java.Lang.Object, IOnCloseListener {
			/// <summary>
			/// Sender reported to Close handlers, supplied by the event factory.
			/// </summary>
			object sender;
			/// <summary>
			/// Close handlers combined into one delegate. It is null when empty.
			/// </summary>
			public EventHandler Handler;

			/// <summary>
			/// Creates the Java counterpart with its no-argument constructor, then records the
			/// sender.
			/// </summary>
			public IOnCloseListenerImplementor (object sender)
				: base (
					global::Android.Runtime.JNIEnv.StartCreateInstance ("mono/com/pribevo/slidingmenu/lib/SlidingMenu_OnCloseListenerImplementor", "()V"),
					JniHandleOwnership.TransferLocalRef)
			{
				global::Android.Runtime.JNIEnv.FinishCreateInstance (Handle, "()V");
				this.sender = sender;
			}

			public void OnClose ()
			{
				// Local copy guards against Handler becoming null between the check and the call.
				var __h = Handler;
				if (__h != null)
					__h (sender, new EventArgs ());
			}

			/// <summary>
			/// Reports whether the Close event has any handlers left after a removal.
			/// </summary>
			internal static bool __IsEmpty (IOnCloseListenerImplementor value)
			{
				return value.Handler == null;
			}
		}
		/// <summary>
		/// Invoker for Java OnOpenedListener objects with no managed peer.
		/// </summary>
		[global::Android.Runtime.Register ("com/pribevo/slidingmenu/lib/SlidingMenu$OnOpenedListener", DoNotGenerateAcw=true)]
		internal class IOnOpenedListenerInvoker : global::Java.Lang.Object, global::Com.Pribevo.Slidingmenu.Lib.SlidingMenu.IOnOpenedListener {

			/// <summary>
			/// Global reference to the wrapped listener's class.
			/// </summary>
			IntPtr class_ref;

			/// <summary>
			/// Typed GetObject returning IOnOpenedListener.
			/// </summary>
			public static new global::Com.Pribevo.Slidingmenu.Lib.SlidingMenu.IOnOpenedListener GetObject (IntPtr handle, JniHandleOwnership transfer)
			{
				return global::Java.Lang.Object.GetObject<global::Com.Pribevo.Slidingmenu.Lib.SlidingMenu.IOnOpenedListener> (handle, transfer);
			}

			static IntPtr Validate (IntPtr handle)
			{
				// Instance check against OnOpenedListener, throwing InvalidCastException on
				// mismatch.
				if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
					throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
								JNIEnv.GetClassNameFromInstance (handle), "com.pribevo.slidingmenu.lib.SlidingMenu.OnOpenedListener"));
				return handle;
			}

			protected override void Dispose (bool disposing)
			{
				// Releases the class reference once and zeroes the field.
				if (this.class_ref != IntPtr.Zero)
					JNIEnv.DeleteGlobalRef (this.class_ref);
				this.class_ref = IntPtr.Zero;
				base.Dispose (disposing);
			}

			public IOnOpenedListenerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
			{
				// Keeps a global copy of the object's class and frees the local.
				IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
				this.class_ref = JNIEnv.NewGlobalRef (local_ref);
				JNIEnv.DeleteLocalRef (local_ref);
			}

			protected override IntPtr ThresholdClass {
				// Dispatch class is the wrapped listener's class.
				get { return class_ref; }
			}

			protected override global::System.Type ThresholdType {
				// Dispatch type is this invoker.
				get { return typeof (IOnOpenedListenerInvoker); }
			}

			/// <summary>
			/// Delegate cache for Java calls to onOpened on a C# implementation.
			/// </summary>
			static Delegate cb_onOpened;
#pragma warning disable 0169
			/// <summary>
			/// Connector for onOpened.
			/// </summary>
			static Delegate GetOnOpenedHandler ()
			{
				if (cb_onOpened == null)
					cb_onOpened = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_OnOpened);
				return cb_onOpened;
			}

			/// <summary>
			/// Resolves the managed listener and calls OnOpened, raising the Opened event for the
			/// implementor.
			/// </summary>
			static void n_OnOpened (IntPtr jnienv, IntPtr native__this)
			{
				global::Com.Pribevo.Slidingmenu.Lib.SlidingMenu.IOnOpenedListener __this = global::Java.Lang.Object.GetObject<global::Com.Pribevo.Slidingmenu.Lib.SlidingMenu.IOnOpenedListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				__this.OnOpened ();
			}
#pragma warning restore 0169

			/// <summary>
			/// onOpened ID, cached per instance.
			/// </summary>
			IntPtr id_onOpened;
			/// <summary>
			/// Calls onOpened virtually on the wrapped Java listener.
			/// </summary>
			public void OnOpened ()
			{
				if (id_onOpened == IntPtr.Zero)
					id_onOpened = JNIEnv.GetMethodID (class_ref, "onOpened", "()V");
				JNIEnv.CallVoidMethod  (Handle, id_onOpened);
			}

			/// <summary>
			/// Interface class reference for Validate.
			/// </summary>
			static IntPtr java_class_ref = JNIEnv.FindClass ("com/pribevo/slidingmenu/lib/SlidingMenu$OnOpenedListener");
		}

		/// <summary>
		/// Backs the Opened event through a Java counterpart registered under the mono package
		/// name.
		/// </summary>
		[global::Android.Runtime.Register ("mono/com/pribevo/slidingmenu/lib/SlidingMenu_OnOpenedListenerImplementor")]
		internal sealed class IOnOpenedListenerImplementor : global::Java.Lang.Object, IOnOpenedListener {
			/// <summary>
			/// Sender reported to Opened handlers.
			/// </summary>
			object sender;
			/// <summary>
			/// Opened handlers combined into one delegate. It is null when empty.
			/// </summary>
			public EventHandler Handler;

			/// <summary>
			/// Creates the Java counterpart with its no-argument constructor, then stores the
			/// sender.
			/// </summary>
			public IOnOpenedListenerImplementor (object sender)
				: base (
					global::Android.Runtime.JNIEnv.StartCreateInstance ("mono/com/pribevo/slidingmenu/lib/SlidingMenu_OnOpenedListenerImplementor", "()V"),
					JniHandleOwnership.TransferLocalRef)
			{
				global::Android.Runtime.JNIEnv.FinishCreateInstance (Handle, "()V");
				this.sender = sender;
			}

			public void OnOpened ()
			{
				// Reads Handler once into a local before the null check and the call.
				var __h = Handler;
				if (__h != null)
					__h (sender, new EventArgs ());
			}

			/// <summary>
			/// true when no Opened handlers remain, which lets EventHelper clear the Java listener.
			/// </summary>
			internal static bool __IsEmpty (IOnOpenedListenerImplementor value)
			{
				return value.Handler == null;
			}
		}
		/// <summary>
		/// Invoker for Java OnOpenListener objects. The same listener type serves both
		/// SetOnOpenListener and SetSecondaryOnOpenListner.
		/// </summary>
		[global::Android.Runtime.Register ("com/pribevo/slidingmenu/lib/SlidingMenu$OnOpenListener", DoNotGenerateAcw=true)]
		internal class IOnOpenListenerInvoker : global::Java.Lang.Object, global::Com.Pribevo.Slidingmenu.Lib.SlidingMenu.IOnOpenListener {

			/// <summary>
			/// Global reference to the wrapped listener's class.
			/// </summary>
			IntPtr class_ref;

			/// <summary>
			/// Typed GetObject returning IOnOpenListener.
			/// </summary>
			public static new global::Com.Pribevo.Slidingmenu.Lib.SlidingMenu.IOnOpenListener GetObject (IntPtr handle, JniHandleOwnership transfer)
			{
				return global::Java.Lang.Object.GetObject<global::Com.Pribevo.Slidingmenu.Lib.SlidingMenu.IOnOpenListener> (handle, transfer);
			}

			static IntPtr Validate (IntPtr handle)
			{
				// Instance check against OnOpenListener before the handle is stored.
				if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
					throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
								JNIEnv.GetClassNameFromInstance (handle), "com.pribevo.slidingmenu.lib.SlidingMenu.OnOpenListener"));
				return handle;
			}

			protected override void Dispose (bool disposing)
			{
				// Releases the class reference once and zeroes the field.
				if (this.class_ref != IntPtr.Zero)
					JNIEnv.DeleteGlobalRef (this.class_ref);
				this.class_ref = IntPtr.Zero;
				base.Dispose (disposing);
			}

			public IOnOpenListenerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
			{
				// Keeps a global copy of the object's class and frees the local.
				IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
				this.class_ref = JNIEnv.NewGlobalRef (local_ref);
				JNIEnv.DeleteLocalRef (local_ref);
			}

			protected override IntPtr ThresholdClass {
				// Dispatch class is the wrapped listener's class.
				get { return class_ref; }
			}

			protected override global::System.Type ThresholdType {
				// Dispatch type is this invoker.
				get { return typeof (IOnOpenListenerInvoker); }
			}

			/// <summary>
			/// Delegate cache for Java calls to onOpen on a C# implementation.
			/// </summary>
			static Delegate cb_onOpen;
#pragma warning disable 0169
			/// <summary>
			/// Connector for onOpen.
			/// </summary>
			static Delegate GetOnOpenHandler ()
			{
				if (cb_onOpen == null)
					cb_onOpen = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_OnOpen);
				return cb_onOpen;
			}

			/// <summary>
			/// Resolves the managed listener and calls OnOpen, which for the implementor raises
			/// either Open or SecondaryOnOpenListner, depending on which event created it.
			/// </summary>
			static void n_OnOpen (IntPtr jnienv, IntPtr native__this)
			{
				global::Com.Pribevo.Slidingmenu.Lib.SlidingMenu.IOnOpenListener __this = global::Java.Lang.Object.GetObject<global::Com.Pribevo.Slidingmenu.Lib.SlidingMenu.IOnOpenListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				__this.OnOpen ();
			}
#pragma warning restore 0169

			/// <summary>
			/// onOpen ID, cached per instance.
			/// </summary>
			IntPtr id_onOpen;
			/// <summary>
			/// Calls onOpen virtually on the wrapped Java listener.
			/// </summary>
			public void OnOpen ()
			{
				if (id_onOpen == IntPtr.Zero)
					id_onOpen = JNIEnv.GetMethodID (class_ref, "onOpen", "()V");
				JNIEnv.CallVoidMethod  (Handle, id_onOpen);
			}

			/// <summary>
			/// Interface class reference for Validate.
			/// </summary>
			static IntPtr java_class_ref = JNIEnv.FindClass ("com/pribevo/slidingmenu/lib/SlidingMenu$OnOpenListener");
		}

		/// <summary>
		/// Backs both the Open and SecondaryOnOpenListner events. Each event keeps its own
		/// instance, so their handler lists never mix.
		/// </summary>
		[global::Android.Runtime.Register ("mono/com/pribevo/slidingmenu/lib/SlidingMenu_OnOpenListenerImplementor")]
		internal sealed class IOnOpenListenerImplementor : global::Java.Lang.Object, IOnOpenListener {
			/// <summary>
			/// Sender reported to handlers, the SlidingMenu that created this implementor.
			/// </summary>
			object sender;
			/// <summary>
			/// Handlers of whichever event owns this instance. It is null when empty.
			/// </summary>
			public EventHandler Handler;

			/// <summary>
			/// Creates the Java counterpart with its no-argument constructor, then stores the
			/// sender.
			/// </summary>
			public IOnOpenListenerImplementor (object sender)
				: base (
					global::Android.Runtime.JNIEnv.StartCreateInstance ("mono/com/pribevo/slidingmenu/lib/SlidingMenu_OnOpenListenerImplementor", "()V"),
					JniHandleOwnership.TransferLocalRef)
			{
				global::Android.Runtime.JNIEnv.FinishCreateInstance (Handle, "()V");
				this.sender = sender;
			}

			public void OnOpen ()
			{
				// Local copy of Handler prevents a null call if it is cleared concurrently.
				var __h = Handler;
				if (__h != null)
					__h (sender, new EventArgs ());
			}

			/// <summary>
			/// true when the owning event has no handlers left.
			/// </summary>
			internal static bool __IsEmpty (IOnOpenListenerImplementor value)
			{
				return value.Handler == null;
			}
		}
		/// <summary>
		/// Wraps the layout's Java saved-state class, which extends BaseSavedState. Only the
		/// Creator field, the (Parcelable, int) constructor and Item are bound.
		/// </summary>
		[global::Android.Runtime.Register ("com/pribevo/slidingmenu/lib/SlidingMenu$SavedState", DoNotGenerateAcw=true)]
		public class SavedState : global::Android.Views.View.BaseSavedState {

			/// <summary>
			/// Class handle cache for SavedState, separate from the outer class's.
			/// </summary>
			internal static IntPtr java_class_handle;

			internal static IntPtr class_ref {
				get {
					// FindClass looks up the nested class once and returns the stored handle after
					// that.
					return JNIEnv.FindClass ("com/pribevo/slidingmenu/lib/SlidingMenu$SavedState", ref java_class_handle);
				}
			}

			protected override IntPtr ThresholdClass {
				// Dispatch class for SavedState members is the nested Java class.
				get { return class_ref; }
			}

			protected override global::System.Type ThresholdType {
				// A C# subclass of SavedState differs from this type and takes the non-virtual
				// branch in Item.
				get { return typeof (SavedState); }
			}

			/// <summary>
			/// Used by the runtime to wrap an existing Java SavedState.
			/// </summary>
			protected SavedState (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

			/// <summary>
			/// Field ID of the static CREATOR field, zero until Creator is first read.
			/// </summary>
			static IntPtr CREATOR_jfieldId;

			[Register ("CREATOR")]
			public static unsafe global::Android.OS.IParcelableCreator Creator {
				get {
					// The field ID is looked up once with the Parcelable$Creator type descriptor.
					if (CREATOR_jfieldId == IntPtr.Zero)
						CREATOR_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "CREATOR", "Landroid/os/Parcelable$Creator;");
					// Reads the static field again on every access. The field ID is cached, but
					// the value is not.
					IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, CREATOR_jfieldId);
					// Takes over the local reference returned by the field read and returns the
					// existing wrapper or a new one; a null field gives null.
					return global::Java.Lang.Object.GetObject<global::Android.OS.IParcelableCreator> (__ret, JniHandleOwnership.TransferLocalRef);
				}
			}

			/// <summary>
			/// Cached ID of the Java (Parcelable, int) constructor.
			/// </summary>
			static IntPtr id_ctor_Landroid_os_Parcelable_I;
			// Metadata.xml XPath constructor reference: path="/api/package[@name='com.pribevo.slidingmenu.lib']/class[@name='SlidingMenu.SavedState']/constructor[@name='SlidingMenu.SavedState' and count(parameter)=2 and parameter[1][@type='android.os.Parcelable'] and parameter[2][@type='int']]"
			[Register (".ctor", "(Landroid/os/Parcelable;I)V", "")]
			public SavedState (global::Android.OS.IParcelable superState, int item) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// An activated peer arrives with Handle set and skips construction.
				if (Handle != IntPtr.Zero)
					return;

				try {
					unsafe {
						// Two slots in signature order: superState's handle, then item. A null
						// superState is sent as a null reference.
						JValue* __args = stackalloc JValue [2];
					__args [0] = new JValue (superState);
					__args [1] = new JValue (item);
						// Subclasses of SavedState are built from their own Java wrapper class by
						// signature.
						if (GetType () != typeof (SavedState)) {
							SetHandle (
									global::Android.Runtime.JNIEnv.StartCreateInstance (GetType (), "(Landroid/os/Parcelable;I)V", __args),
									JniHandleOwnership.TransferLocalRef);
							global::Android.Runtime.JNIEnv.FinishCreateInstance (Handle, "(Landroid/os/Parcelable;I)V", __args);
							return;
						}

						// For exactly SavedState, the constructor ID is fetched once against the
						// nested class.
						if (id_ctor_Landroid_os_Parcelable_I == IntPtr.Zero)
							id_ctor_Landroid_os_Parcelable_I = JNIEnv.GetMethodID (class_ref, "<init>", "(Landroid/os/Parcelable;I)V");
						// Allocation and binding come before the Java constructor runs, as in the
						// outer class.
						SetHandle (
								global::Android.Runtime.JNIEnv.StartCreateInstance (class_ref, id_ctor_Landroid_os_Parcelable_I, __args),
								JniHandleOwnership.TransferLocalRef);
						JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor_Landroid_os_Parcelable_I, __args);
					}
				} finally {
				}
			}


			// Metadata.xml XPath method reference: path="/api/package[@name='com.pribevo.slidingmenu.lib']/class[@name='SlidingMenu.SavedState']/method[@name='getItem' and count(parameter)=0]"
			public virtual unsafe int Item {
				// Read-only int bound to getItem. It holds the value passed as item when the state
				// was built, as far as the Java getter returns it.
				[Register ("getItem", "()I", "GetGetItemHandler")]
				get {
				// getItem ID, looked up once.
				if (id_getItem == IntPtr.Zero)
					id_getItem = JNIEnv.GetMethodID (class_ref, "getItem", "()I");
				try {

					// Exact type: virtual call. Subclass: base Java getter on ThresholdClass.
					if (GetType () == ThresholdType)
						return JNIEnv.CallIntMethod  (Handle, id_getItem);
					else
						return JNIEnv.CallNonvirtualIntMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getItem", "()I"));
				} finally {
				}
			}
			}
			/// <summary>
			/// Delegate cache for Java calls to getItem on a subclass.
			/// </summary>
			static Delegate cb_getItem;
#pragma warning disable 0169
			/// <summary>
			/// Connector for getItem.
			/// </summary>
			static Delegate GetGetItemHandler ()
			{
				if (cb_getItem == null)
					cb_getItem = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetItem);
				return cb_getItem;
			}

			/// <summary>
			/// Resolves the SavedState peer and returns its Item, which an override can supply.
			/// </summary>
			static int n_GetItem (IntPtr jnienv, IntPtr native__this)
			{
				global::Com.Pribevo.Slidingmenu.Lib.SlidingMenu.SavedState __this = global::Java.Lang.Object.GetObject<global::Com.Pribevo.Slidingmenu.Lib.SlidingMenu.SavedState> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				return __this.Item;
			}
#pragma warning restore 0169

			/// <summary>
			/// getItem ID cache.
			/// </summary>
			static IntPtr id_getItem;
		}

		/// <summary>
		/// The third argument of Register names the invoker used when a Java object of this
		/// interface type must be handed to C# without a managed peer.
		/// </summary>
		[Register ("com/pribevo/slidingmenu/lib/SlidingMenu$CanvasTransformer", "", "Com.Pribevo.Slidingmenu.Lib.SlidingMenu/ICanvasTransformerInvoker")]
		public interface ICanvasTransformer : IJavaObject {

			/// <summary>
			/// The connector string names the static handler method and the type that holds it, so
			/// native registration for a C# implementation finds the handler on
			/// ICanvasTransformerInvoker.
			/// </summary>
			[Register ("transformCanvas", "(Landroid/graphics/Canvas;F)V", "GetTransformCanvas_Landroid_graphics_Canvas_FHandler:Com.Pribevo.Slidingmenu.Lib.SlidingMenu/ICanvasTransformerInvoker, SlidingMenuLib")]
			void TransformCanvas (global::Android.Graphics.Canvas p0, float p1);
		}

		/// <summary>
		/// Listener interface for the close notification. Its invoker is IOnCloseListenerInvoker,
		/// and the Close event uses IOnCloseListenerImplementor.
		/// </summary>
		[Register ("com/pribevo/slidingmenu/lib/SlidingMenu$OnCloseListener", "", "Com.Pribevo.Slidingmenu.Lib.SlidingMenu/IOnCloseListenerInvoker")]
		public interface IOnCloseListener : IJavaObject {

			/// <summary>
			/// The connector string points to GetOnCloseHandler on the invoker type.
			/// </summary>
			[Register ("onClose", "()V", "GetOnCloseHandler:Com.Pribevo.Slidingmenu.Lib.SlidingMenu/IOnCloseListenerInvoker, SlidingMenuLib")]
			void OnClose ();
		}

		/// <summary>
		/// Listener interface for the closed notification. It is kept separate from
		/// IOnCloseListener, with its own invoker and implementor.
		/// </summary>
		[Register ("com/pribevo/slidingmenu/lib/SlidingMenu$OnClosedListener", "", "Com.Pribevo.Slidingmenu.Lib.SlidingMenu/IOnClosedListenerInvoker")]
		public interface IOnClosedListener : IJavaObject {

			/// <summary>
			/// The connector string points to GetOnClosedHandler on the invoker type.
			/// </summary>
			[Register ("onClosed", "()V", "GetOnClosedHandler:Com.Pribevo.Slidingmenu.Lib.SlidingMenu/IOnClosedListenerInvoker, SlidingMenuLib")]
			void OnClosed ();
		}

		/// <summary>
		/// Listener interface shared by the Open and SecondaryOnOpenListner events.
		/// </summary>
		[Register ("com/pribevo/slidingmenu/lib/SlidingMenu$OnOpenListener", "", "Com.Pribevo.Slidingmenu.Lib.SlidingMenu/IOnOpenListenerInvoker")]
		public interface IOnOpenListener : IJavaObject {

			/// <summary>
			/// The connector string points to GetOnOpenHandler on the invoker type.
			/// </summary>
			[Register ("onOpen", "()V", "GetOnOpenHandler:Com.Pribevo.Slidingmenu.Lib.SlidingMenu/IOnOpenListenerInvoker, SlidingMenuLib")]
			void OnOpen ();
		}

		/// <summary>
		/// Listener interface for the opened notification, used by the Opened event.
		/// </summary>
		[Register ("com/pribevo/slidingmenu/lib/SlidingMenu$OnOpenedListener", "", "Com.Pribevo.Slidingmenu.Lib.SlidingMenu/IOnOpenedListenerInvoker")]
		public interface IOnOpenedListener : IJavaObject {

			/// <summary>
			/// The connector string points to GetOnOpenedHandler on the invoker type.
			/// </summary>
			[Register ("onOpened", "()V", "GetOnOpenedHandler:Com.Pribevo.Slidingmenu.Lib.SlidingMenu/IOnOpenedListenerInvoker, SlidingMenuLib")]
			void OnOpened ();
		}
	}
}
