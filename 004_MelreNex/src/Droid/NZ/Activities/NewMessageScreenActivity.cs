/*
 * Lets the driver write a free-text message, either new or as a reply, and queue it for sending.
 * Quick messages from settings are listed under the editor and appended on tap. They are reloaded
 * on resume and whenever the static settings-changed event fires. Send stores the message through
 * the message manager on a background thread, starts the messaging sync service to push all
 * pending messages, and closes the screen. OnResume and OnPause keep a flag on Main set only while
 * this screen is in the foreground.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Android.App;
using Android.Content;
using Android.Media;
using Android.OS;
using Android.Text;
using Android.Views;
using Android.Widget;
using Android.InputMethodServices;
using Cirrious.CrossCore;
using Driver.Core;
using MelreNex.Core.NZ.Managers;
using MelreNex.Core.Shared;
using MelreNex.Core.Shared.Managers.Interfaces;
using MelreNex.Core.Shared.Models;
using MelreNex.Droid.NZ.Adapters;
using MelreNex.Droid.NZ.Dialogs;
using MelreNex.Droid.NZ.Services;
using Object = Java.Lang.Object;
using Math = System.Math;
using Android.Provider;
using QuickMessageModel = MelreNex.Core.Shared.Models.QuickMessageModel;

namespace MelreNex.Droid.NZ.Activities
{
    [Activity(Label = "New Message", Icon = "@drawable/ic_launcher_garroto", NoHistory = true)]
    public class NewMessageScreenActivity : BaseActivity
    {
        private ILogger _logger;
        private ListView quickMessagesListView;
        private IList<QuickMessageModel> quickMessages;
        /// <summary>
        /// Holds the last toast shown, so a new toast can cancel it first instead of queueing
        /// behind it. It is also cancelled in OnPause.
        /// </summary>
        private Toast toastMessage;
        private MediaPlayer mediaPlayer;
        private EditText messageEditText;
        /// <summary>
        /// Holds -1 when the launching intent carries no reply ID, meaning this is a new message
        /// rather than a reply.
        /// </summary>
        private int originalMessageID;
        private string fromAlias;

        public override bool OnMenuItemSelected(int featureId, IMenuItem item)
        {
            var id = item.ItemId;
            // The action bar's Home/up button just closes the screen.
            if (id == Android.Resource.Id.Home)
            {
                this.Finish();
                return true;
            }

            return base.OnMenuItemSelected(featureId, item);
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            base.OnCreateOptionsMenu(menu);

            MenuInflater.Inflate(Resource.Menu.new_message_menu, menu);
            return true;
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            switch (item.ItemId)
            {
                case Resource.Id.clear_draft_message_menu_item:
                    messageEditText.Text = string.Empty;
                    return true;
                case Resource.Id.send_message_menu_item:
                    // Text that is only whitespace counts as empty and gets the error toast
                    // instead of being sent.
                    if (!string.IsNullOrWhiteSpace(messageEditText.Text))
                    {
                        if (mediaPlayer != null)
                        {
                            mediaPlayer.Start();
                            // The player is released once the send sound finishes, and the field
                            // is nulled so later code sees no player.
                            mediaPlayer.Completion += (m_sender, m_e) =>
                            {
                                if (mediaPlayer != null)
                                {
                                    mediaPlayer.Release();
                                    mediaPlayer = null;
                                }
                            };
                        }

                        // Creating the message and starting the service run off the UI thread, and
                        // Finish below does not wait for them.
                        new Thread(new ThreadStart(() =>
                        {
                            Mvx.Resolve<IMessageManager>().CreateNewMessage(messageEditText.Text, originalMessageID, fromAlias);

                            var sendMessage = new Intent(this, typeof(MessagingSyncService));
                            // The action is the enum member's name as a string, so the service
                            // must compare against the same ToString() value.
                            sendMessage.SetAction(MessageAction.SendAllMessagesServiceIntent.ToString());
                            sendMessage.SetPackage(PackageName);
                            sendMessage.PutExtra("GARROTODriver.ResetBackoff", true);
                            StartService(sendMessage);
                        })).Start();

                        Finish();
                    }
                    else
                    {
                        if (toastMessage != null)
                        {
                            toastMessage.Cancel();
                        }
                        toastMessage = Toast.MakeText(this, GetString(Resource.String.new_message_screen_error_toast), ToastLength.Long);
                        toastMessage.Show();
                    }
                    return true;
                // Any other menu item is consumed without doing anything.
                default:
                    return true;
            }
        }

        protected override void OnCreate(Android.OS.Bundle bundle)
        {
            base.OnCreate(bundle);

            _logger = Mvx.Resolve<ILogger>();
            _logger.LogMessage("Starting GARROTO New Message Screen - OnCreate.", LogLevel.Debug, "GARROTODriver.NewMessageScreen");

            SetContentView (Resource.Layout.NewMessageScreen);

            // The send sound is prepared on a background thread, and an existing player is reset
            // instead of being recreated.
            new Thread(new ThreadStart(() =>
            {
                if (mediaPlayer == null)
                {
                    mediaPlayer = MediaPlayer.Create(this, Resource.Raw.slide);
                }
                else
                {
                    mediaPlayer.Reset();
                }
            })).Start();

            // The handler is added to a static event, so OnDestroy must remove it, or the event
            // keeps this activity reachable and keeps refreshing it.
            SettingsManager.OnSettingsChanged += OnSettingsChanged;

            originalMessageID = Intent.GetIntExtra("GARROTODriver.ReplyToMessageOriginalID", -1);
            fromAlias = Intent.GetStringExtra("GARROTODriver.ReplyToMessageOriginalFrom");
            _logger.LogMessage($"Replying to message with ID {originalMessageID.ToString()} and fromAlias {fromAlias}", LogLevel.Debug, "GARROTODriver.NewMessageScreen");

            // Keeps the soft keyboard open whenever the window gets focus.
            Window.SetSoftInputMode(SoftInput.StateAlwaysVisible);

            messageEditText = FindViewById<EditText>(Resource.Id.new_message_edit_text);
            messageEditText.TextChanged += (object sender, TextChangedEventArgs e) =>
            {
                // Reaching 500 characters only shows a warning toast; the text is neither cut nor
                // blocked here.
                if (messageEditText.Text.Length >= 500)
                {
                    if (toastMessage != null)
                    {
                        toastMessage.Cancel();
                    }
                    toastMessage = Toast.MakeText(this, GetString(Resource.String.new_message_screen_max_message_length_exceeded_toast), ToastLength.Short);
                    toastMessage.Show();
                }
            };

            quickMessagesListView = FindViewById<ListView>(Resource.Id.quick_messages_list_view);
            quickMessagesListView.ItemClick += (sender, e) =>
            {
                // Appended text is padded with spaces: an empty field plus "On my way" gives "On
                // my way ", while "Hi" gives "Hi On my way ".
                if (string.IsNullOrEmpty(messageEditText.Text))
                {
                    messageEditText.Append(quickMessages[e.Position].Text + " ");
                }
                else
                {
                    messageEditText.Append(" " + quickMessages[e.Position].Text + " ");
                }

                if (messageEditText.Text.Length >= 500)
                {
                    if (toastMessage != null)
                    {
                        toastMessage.Cancel();
                    }
                    toastMessage = Toast.MakeText(this, GetString(Resource.String.new_message_screen_max_message_length_exceeded_toast), ToastLength.Short);
                    toastMessage.Show();
                }
            };
        }

        protected override void OnResume()
        {
            base.OnResume ();

            _logger.LogMessage("Resuming GARROTO new Message Screen - OnResume.", LogLevel.Debug, "GARROTODriver.NewMessageScreen");

            SetQuickMessagesDisplay();

            // Set while this screen is in the foreground and cleared again in OnPause.
            Main.CurrentActivityIsNewMessage = true;
        }

        protected override void OnPause ()
        {
            base.OnPause ();

            _logger.LogMessage("Pausing GARROTO New Message Screen - OnPause.", LogLevel.Debug, "GARROTODriver.NewMessageScreen");

            // Cancels any visible toast so it does not linger over the next screen.
            if (toastMessage != null)
            {
                toastMessage.Cancel();
            }

            Main.CurrentActivityIsNewMessage = false;
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();

            _logger.LogMessage("Destroying GARROTO New Message Screen - OnDestroy.", LogLevel.Debug, "GARROTODriver.NewMessageScreen");

            // Unsubscribe from event
            SettingsManager.OnSettingsChanged -= OnSettingsChanged;
        }

        protected void OnSettingsChanged(object sender, EventArgs e)
        {
            SetQuickMessagesDisplay();
        }

        private void SetQuickMessagesDisplay()
        {
            // The list is fetched on the calling thread, and only the view changes are posted to
            // the UI thread. This lets the method serve both OnResume and the settings event
            // handler.
            quickMessages = Mvx.Resolve<ISettingsManager>().GetAllQuickMessages();
            RunOnUiThread (() =>
                {
                    // The empty-list label is only ever hidden here, while the adapter is replaced
                    // with the fresh list on every call.
                    if (quickMessages.Count > 0)
                    {
                        TextView noQuickMessageLabel = FindViewById<TextView>(Resource.Id.no_quick_message_label);
                        noQuickMessageLabel.Visibility = ViewStates.Gone;
                    }

                    quickMessagesListView.Adapter = new QuickMessageListAdapter(this, quickMessages);
                });
        }
    }
}
