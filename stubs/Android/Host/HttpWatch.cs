// Stand-in device runtime: counts the app's HTTP requests in flight (through .NET's HttpClient
// diagnostics) as work the UI waits for, so the device's idle wait covers server calls.
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace StandIn.Host
{
    sealed class HttpWatch : IObserver<DiagnosticListener>, IObserver<KeyValuePair<string, object>>
    {
        static bool started;

        public static void Start()
        {
            if (started)
                return;
            started = true;
            DiagnosticListener.AllListeners.Subscribe(new HttpWatch());
        }

        public void OnNext(DiagnosticListener listener)
        {
            if (listener.Name == "HttpHandlerDiagnosticListener")
                listener.Subscribe(this, name => name.StartsWith("System.Net.Http.HttpRequestOut"));
        }

        public void OnNext(KeyValuePair<string, object> value)
        {
            if (value.Key == "System.Net.Http.HttpRequestOut.Start")
                UiThread.BeginWork();
            else if (value.Key == "System.Net.Http.HttpRequestOut.Stop")
                UiThread.EndWork();
        }

        public void OnCompleted() { }
        public void OnError(Exception error) { }
    }
}
