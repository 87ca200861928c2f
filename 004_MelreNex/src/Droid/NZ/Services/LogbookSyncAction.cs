/*
 * Names three logbook sync modes, pull, push and both, as enum values 0, 1 and 2 in declaration
 * order.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using MelreNex.Droid.NZ.Sync;
using Android.Graphics;
using MelreNex.Core.Shared;
using MelreNex.Droid.NZ.BroadcastReceivers;
using Cirrious.CrossCore;

namespace MelreNex.Droid.NZ.Services
{
    public enum LogbookSyncAction
    {
        LogbookSyncPull, LogbookSyncPush, LogbookSyncPullPush
    }
}
