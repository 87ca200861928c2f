/*
 * Contract that acts on a GCM message payload given as string key-value pairs.
 */
using System.Collections.Generic;
using Android.Content;

namespace MelreNex.Droid.NZ.GCM
{
    public interface IGCMMessageInterpreter
    {
        void Interpret (IDictionary <string, string> data);
    }
}
