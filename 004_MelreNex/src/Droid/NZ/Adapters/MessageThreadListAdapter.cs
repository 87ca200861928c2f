/*
 * Shows the local message thread, drawing messages the server sent as incoming rows and all others
 * as outgoing rows. RefreshData, which the constructor also runs, replaces the list with every
 * local message from the message manager and asks the list to redraw. For an unread incoming
 * message, tapping its text, address or reply button starts MessagingSyncService with an intent
 * carrying the depot message ID and the Read status. The address button also opens a map, and
 * reply opens the new-message screen. GetPendingMessages selects pending messages still under the
 * retry limit, and GetStatusString supplies the status line for every row.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Views;
using Android.Widget;
using MelreNex.Core.Shared.Utils.Interfaces;
using Cirrious.CrossCore;
using MelreNex.Core.Shared.Models.Interfaces;
using MelreNex.Core.Shared.Models;
using MelreNex.Core.Shared.Enums;
using Android.Content;
using MelreNex.Core.Shared.Managers.Interfaces;
using MelreNex.Core.Shared;
using Android.Net;
using MelreNex.Droid.NZ.Controls;
using MelreNex.Droid.NZ.Activities;
using MelreNex.Droid.NZ.Services;
using Android.Support.V4.Widget;

namespace MelreNex.Droid.NZ.Adapters
{
    public class MessageThreadListAdapter : BaseAdapter<IMessageModel>
    {
        Activity context;
        ICommonFunctions _commonFunctions;
        /// <summary>
        /// Holds the list exactly as the manager returned it; GetPendingMessages casts it back to
        /// List&lt;MessageModel&gt;.
        /// </summary>
        IList<MessageModel> messages = new List<MessageModel>();

        public MessageThreadListAdapter(Activity context) : base()
        {
            this.context = context;

            this._commonFunctions = Mvx.Resolve<ICommonFunctions>();
            RefreshData();
        }

        public void RefreshData()
        {
            this.messages = Mvx.Resolve<IMessageManager>().GetAllLocalMessages();

            NotifyDataSetChanged();
        }

        public List<MessageModel> GetPendingMessages()
        {
            // This screen retries pending messages only while they have fewer than the retry
            // limit of failed attempts.
            // GetPendingMessages assumes the manager returns a List<MessageModel>.
            return (messages as List<MessageModel>).FindAll((i) => { return i.Status == MessageStatus.Pending && i.AttemptsAtUpdatingServer < CoreConstants.MaxUpdateRetries; });
        }

        public override int Count
        {
            get { return messages.Count; }
        }

        public override IMessageModel this[int position]
        {
            get { return messages[position]; }
        }

        public override long GetItemId(int position)
        {
            return position;
        }

        public override bool IsEnabled(int position)
        {
            return false;
        }

        /// <summary>
        /// A new row view is inflated on every call and convertView is not reused. Click handlers
        /// are therefore always attached to a fresh view, and no earlier styling needs resetting.
        /// </summary>
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            View view;
            var message = messages[position];

            if (message.ServerOriginated)
            {
                view = context.LayoutInflater.Inflate(Resource.Layout.messaging_thread_incoming_layout, parent, false);

                // The intent is built for every incoming row, but it gets the message ID and Read
                // status extras only when the message is not yet Read. A Read message never starts
                // the service, because every handler checks the status first.
                var serviceStart = new Intent(context, typeof(MessagingSyncService));
                serviceStart.SetAction(MessageAction.UpdateMessageStatusServiceIntent.ToString());
                serviceStart.SetPackage(context.PackageName);

                var messageText = view.FindViewById<Button>(Resource.Id.txt_thread_message);
                messageText.Text = message.Text;

                // Broadcast messages get a speaker icon on the left of the text. Further down,
                // they also get the broadcast prefix in place of the from prefix.
                if (message.Broadcast)
                {
                    messageText.SetCompoundDrawablesWithIntrinsicBounds(context.Resources.GetDrawable(Resource.Drawable.icon_speaker_details), null, null, null);
                }

                var addressButton = view.FindViewById<Button>(Resource.Id.txt_thread_address);
                // The address button is shown only for a non-blank address, so its click handler
                // can only run then.
                if (!string.IsNullOrWhiteSpace(message.Address))
                {
                    addressButton.Visibility = ViewStates.Visible;
                    addressButton.Text = message.Address;
                }
                else
                {
                    addressButton.Visibility = ViewStates.Gone;
                }

                // Read messages get the light background with dark text, and unread ones get the
                // selected background with light text. The click handlers later switch unread
                // messages to the light background.
                if (message.Status == MessageStatus.Read)
                {
                    messageText.SetBackgroundResource(Resource.Drawable.message_light_background_selector);
                    addressButton.SetBackgroundResource(Resource.Drawable.message_light_background_selector_address);
                    TextViewCompat.SetTextAppearance(messageText, Resource.Style.login_button_dark_text);
                    TextViewCompat.SetTextAppearance(addressButton, Resource.Style.login_button_dark_text);
                }
                else
                {
                    messageText.SetBackgroundResource(Resource.Drawable.message_selected_background_selector);
                    addressButton.SetBackgroundResource(Resource.Drawable.message_selected_background_selector_address);
                    TextViewCompat.SetTextAppearance(messageText, Resource.Style.login_button_light_text);
                    TextViewCompat.SetTextAppearance(addressButton, Resource.Style.login_button_light_text);

                    serviceStart.PutExtra("GARROTODriver.MessageStatusUpdateID", message.DepotMessageID.Value);
                    serviceStart.PutExtra("GARROTODriver.MessageStatusUpdateString", _commonFunctions.ConvertToString(MessageStatus.Read));
                }

            

                var fromView = view.FindViewById<TextView>(Resource.Id.txt_thread_from);
                // The chosen string resource is a format string whose first argument is the sender
                // alias.
                fromView.Text = string.Format(context.GetString((message.Broadcast ? Resource.String.messaging_broadcast_prefix : Resource.String.messaging_from_prefix)), message.FromAlias);

                // The handler captures this row's message, view and intent. It redraws the status
                // line from the model and starts the service before any map opens.
                addressButton.Click += (sender, e) =>
                {
                    if (message.Status != MessageStatus.Read)
                    {
                        var statusText = view.FindViewById<TextView>(Resource.Id.txt_thread_status);
                        statusText.Text = GetStatusString(message);

                        messageText.SetBackgroundResource(Resource.Drawable.message_light_background_selector);
                        addressButton.SetBackgroundResource(Resource.Drawable.message_light_background_selector);

                        context.StartService(serviceStart);
                    }

                    // With both coordinates and an address, the map URI is
                    // "geo:<lat>,<long>?q=<address>"; for example, latitude -36.8 and longitude
                    // 174.7 give "geo:-36.8,174.7?q=<address>". The return stops a second intent
                    // from opening. Without both coordinates, the address alone is sent as
                    // "geo:0,0?q=<address>".
                    if (message.Latitude.HasValue)
                    {
                        if (message.Longitude.HasValue && !string.IsNullOrWhiteSpace(message.Address))
                        {
                            var geoUri = Android.Net.Uri.Parse(string.Format("geo:{0},{1}?q={2}", message.Latitude, message.Longitude, message.Address));
                            var mapIntent = new Intent(Intent.ActionView, geoUri);
                            context.StartActivity(mapIntent);
                            return;
                        }
                    }

                    if (!string.IsNullOrWhiteSpace(message.Address))
                    {
                        var geoUri = Android.Net.Uri.Parse(string.Format("geo:0,0?q={0}", message.Address));
                        var mapIntent = new Intent(Intent.ActionView, geoUri);
                        context.StartActivity(mapIntent);
                    }
                };

                // Handles the read state the same way as the address button, but also switches
                // both texts to the header text appearance; it opens no map.
                messageText.Click += (sender, e) =>
                {
                    if (message.Status != MessageStatus.Read)
                    {
                        var statusText = view.FindViewById<TextView>(Resource.Id.txt_thread_status);
                        statusText.Text = GetStatusString(message);

                        messageText.SetBackgroundResource(Resource.Drawable.message_light_background_selector);
                        addressButton.SetBackgroundResource(Resource.Drawable.message_light_background_selector);

                        TextViewCompat.SetTextAppearance(messageText, Resource.Style.logbook_header_text);
                        TextViewCompat.SetTextAppearance(addressButton, Resource.Style.logbook_header_text);

                        context.StartService(serviceStart);
                    }
                };

                var replayButton = view.FindViewById<Button>(Resource.Id.btn_thread_reply);
                // Starts the status update if the message is unread, then always opens the
                // new-message screen.
                replayButton.Click += (sender, e) =>
                {
                    if (message.Status != MessageStatus.Read)
                    {
                        var statusText = view.FindViewById<TextView>(Resource.Id.txt_thread_status);
                        statusText.Text = GetStatusString(message);

                        context.StartService(serviceStart);
                    }

                    var newMessageIntent = new Intent(context, typeof(NewMessageScreenActivity));
                    // ClearTop means that if NewMessageScreenActivity is already in the task, the
                    // activities above it are closed rather than a second copy being stacked.
                    newMessageIntent.AddFlags(ActivityFlags.ClearTop);

                    if (message != null)
                    {
                        // Reply extras are added only when the depot ID is known and the sender
                        // alias is not blank; otherwise the screen opens without them.
                        if (message.DepotMessageID != null && message.DepotMessageID.HasValue && !string.IsNullOrWhiteSpace(message.FromAlias))
                        {
                            newMessageIntent.PutExtra("GARROTODriver.ReplyToMessageOriginalID", message.DepotMessageID.Value);

                            newMessageIntent.PutExtra("GARROTODriver.ReplyToMessageOriginalFrom", message.FromAlias);
                        }
                    }

                    context.StartActivity(newMessageIntent);
                };

                // Padding for inner content
                var addressButtonContainer = (int)ViewHelper.GetDIPValue(context, 15f);
                addressButton.SetPadding(addressButtonContainer, addressButtonContainer, addressButtonContainer, addressButtonContainer);

                // Padding is given in density-independent units and converted to pixels through
                // GetDIPValue: 32 left, 10 top, 20 right and 20 bottom.
                messageText.SetPadding((int)ViewHelper.GetDIPValue(context, 32f),
                    (int)ViewHelper.GetDIPValue(context, 10f),
                    (int)ViewHelper.GetDIPValue(context, 20f),
                    (int)ViewHelper.GetDIPValue(context, 20f));
            }
            else
            {
                view = context.LayoutInflater.Inflate(Resource.Layout.messaging_thread_outgoing_layout, parent, false);

                var messageText = view.FindViewById<TextView>(Resource.Id.txt_thread_message);

                messageText.Text = message.Text;

                view.FindViewById<TextView>(Resource.Id.txt_thread_to).Text = string.Format(context.GetString(Resource.String.messaging_to_prefix), message.ToAlias);

                // Pending outgoing messages get orange "to" and status text and the pending
                // background; messages with other statuses keep the layout's own styling.
                if (message.Status == MessageStatus.Pending)
                {
                    view.FindViewById<TextView>(Resource.Id.txt_thread_to).SetTextColor(context.Resources.GetColor(Resource.Color.ero_orange));
                    view.FindViewById<TextView>(Resource.Id.txt_thread_status).SetTextColor(context.Resources.GetColor(Resource.Color.ero_orange));
                    messageText.SetBackgroundResource(Resource.Drawable.message_outgoing_pending_background);

                    // More than the retry limit: the sync still sends a message with exactly that many
                    // attempts, and MessageManager marks one past the limit with one more.
                    if (message.AttemptsAtUpdatingServer > CoreConstants.MaxUpdateRetries)
                    {
                        view.FindViewById<ImageView>(Resource.Id.img_thread_warning).Visibility = ViewStates.Visible;
                    }
                }

                messageText.SetPadding((int)ViewHelper.GetDIPValue(context, 18f),
                    (int)ViewHelper.GetDIPValue(context, 10f),
                    (int)ViewHelper.GetDIPValue(context, 30f),
                    (int)ViewHelper.GetDIPValue(context, 18f));
            }


            // Set after both branches so that every row, incoming or outgoing, shows the status
            // from GetStatusString.
            view.FindViewById<TextView>(Resource.Id.txt_thread_status).Text = GetStatusString(message);

            return view;
        }

        /// <summary>
        /// Returns an empty string for any status not listed in the switch. Pending and the enum's
        /// default value share one branch: once attempts exceed MaxUpdateRetries the text becomes
        /// "&lt;unable to send&gt; at &lt;created time&gt;", and otherwise it is the pending
        /// string. Sent, Unread and Read format the sent-status string with SentTimeStamp for
        /// incoming messages and CreatedTimeStamp for outgoing ones. Under verbose logging, "
        /// Device Status: " and the raw status are appended, so a Read message ends in " Device
        /// Status: Read".
        /// </summary>
        public string GetStatusString(MessageModel model)
        {
            var message = string.Empty;

            switch (model.Status)
            {
                case default(MessageStatus):
                case MessageStatus.Pending:

                    if (model.AttemptsAtUpdatingServer > CoreConstants.MaxUpdateRetries)
                    {
                        message = string.Format("{0} at {1}", context.GetString(Resource.String.message_unable_to_send), model.CreatedTimeStamp);
                    }
                    else
                    {
                        message = context.GetString(Resource.String.messaging_status_pending);
                    }

                    break;

                case MessageStatus.Sent:
                case MessageStatus.Unread:
                case MessageStatus.Read:
                    message = string.Format(context.GetString(Resource.String.messaging_status_sent), model.ServerOriginated ? model.SentTimeStamp : model.CreatedTimeStamp);
                    break;
            }

            if (CoreConstants.CurrentLoggingLevel == Driver.Core.LogLevel.Verbose)
            {
                message = message + " Device Status: " + model.Status;
            }

            return message;
        }
    }
}
