// Stand-in for the Resource class of the App Center Distribute for Android library: the resource ids that the
// app's Resource.UpdateIdValues assigns, as plain static fields.
namespace Microsoft.AppCenter.Distribute
{
    /// <summary>
    /// Fields read 0 until the app's Resource.UpdateIdValues sets them, whereas the library's
    /// generated fields start out holding ids of their own.
    /// </summary>
    public class Resource
    {
        public class String
        {
            public static int appcenter_distribute_dialog_actioned_on_disabled_toast;
            public static int appcenter_distribute_download_progress_number_format;
            public static int appcenter_distribute_downloading_mandatory_update;
            public static int appcenter_distribute_install;
            public static int appcenter_distribute_install_ready_message;
            public static int appcenter_distribute_install_ready_title;
            public static int appcenter_distribute_notification_category;
            public static int appcenter_distribute_unknown_sources_dialog_message;
            public static int appcenter_distribute_unknown_sources_dialog_settings;
            public static int appcenter_distribute_update_dialog_download;
            public static int appcenter_distribute_update_dialog_message_mandatory;
            public static int appcenter_distribute_update_dialog_message_optional;
            public static int appcenter_distribute_update_dialog_postpone;
            public static int appcenter_distribute_update_dialog_title;
            public static int appcenter_distribute_update_dialog_view_release_notes;
            public static int appcenter_distribute_update_failed_dialog_ignore;
            public static int appcenter_distribute_update_failed_dialog_message;
            public static int appcenter_distribute_update_failed_dialog_reinstall;
            public static int appcenter_distribute_update_failed_dialog_title;
        }
    }
}
