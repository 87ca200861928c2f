/*
 * Wraps an MvvmCross messenger hub so that every subscriber callback is logged and failures are
 * reported. Queries, publishing, purging and unsubscribing go straight to the inner hub. Only the
 * three Subscribe methods change behaviour: they wrap the delivery action with RunDeliveryAction
 * before handing it on. The logger and report utility are resolved lazily from the Mvx container,
 * so they must be registered before the first message is delivered, not before construction.
 */
using Cirrious.MvvmCross.Plugins.Messenger;
using Driver.Core;
using Microsoft.AppCenter.Crashes;
using System;
using System.Collections.Generic;
using Cirrious.CrossCore;
using MelreNex.Core.Shared.Insights;


namespace MelreNex.Core.Shared
{
    public class TrackedMessenger : IMvxMessenger
    {
        /// <summary>
        /// This is a private hub owned by this instance, so subscribers here never see messages
        /// published through a different messenger instance.
        /// </summary>
        private readonly IMvxMessenger _messenger = new MvxMessengerHub();
        /// <summary>
        /// Mvx.Resolve runs once, at the first .Value, and the result is cached for every later
        /// delivery. Lazy&lt;T&gt; is thread-safe by default.
        /// </summary>
        private readonly Lazy<IAppCenterUtils> _appCenterUtils = new Lazy<IAppCenterUtils>(Mvx.Resolve<IAppCenterUtils>);
        private readonly Lazy<ILogger> _logger = new Lazy<ILogger>(Mvx.Resolve<ILogger>);

        public int CountSubscriptionsFor<TMessage>() where TMessage : MvxMessage
        {
            return _messenger.CountSubscriptionsFor<TMessage>();
        }

        public int CountSubscriptionsForTag<TMessage>(string tag) where TMessage : MvxMessage
        {
            return _messenger.CountSubscriptionsForTag<TMessage>(tag);
        }

        public IList<string> GetSubscriptionTagsFor<TMessage>() where TMessage : MvxMessage
        {
            return _messenger.GetSubscriptionTagsFor<TMessage>();
        }

        public bool HasSubscriptionsFor<TMessage>() where TMessage : MvxMessage
        {
            return _messenger.HasSubscriptionsFor<TMessage>();
        }

        public bool HasSubscriptionsForTag<TMessage>(string tag) where TMessage : MvxMessage
        {
            return _messenger.HasSubscriptionsForTag<TMessage>(tag);
        }

        /// <summary>
        /// Publish passes through untouched. Tracking happens on delivery, once per subscriber
        /// rather than once per publish.
        /// </summary>
        public void Publish(MvxMessage message)
        {
            _messenger.Publish(message);
        }

        public void Publish(MvxMessage message, Type messageType)
        {
            _messenger.Publish(message, messageType);
        }

        public void Publish<TMessage>(TMessage message) where TMessage : MvxMessage
        {
            _messenger.Publish(message);
        }

        public void RequestPurge(Type messageType)
        {
            _messenger.RequestPurge(messageType);
        }

        public void RequestPurgeAll()
        {
            _messenger.RequestPurgeAll();
        }

        /// <summary>
        /// Builds a closure per subscription that logs the message, runs the original action, then
        /// logs completion. A failure in the opening log lines is sent to Crashes and swallowed, so
        /// delivery still runs. A failure in the action or in the closing log line is logged,
        /// reported through IAppCenterUtils, and rethrown with its original stack by the bare
        /// throw.
        /// </summary>
        private Action<TMessage> RunDeliveryAction<TMessage>(Action<TMessage> deliveryAction)
        {
            return m =>
            {
                try
                {
                    // Messages implementing IDontTrackMessage skip both log points but still go
                    // through the error handling below.
                    if (!(m is IDontTrackMessage))
                    {
                        try
                        {
                            _logger.Value.LogMessage($"Message {m?.GetType().Name} publishing...", LogLevel.Info, "TrackedMessenger");
                            // The message's own ToString decides what data is written here.
                            _logger.Value.LogMessage($"Message data:\n{m?.ToString()}", LogLevel.Info, "TrackedMessenger");
                        }
                        catch (Exception ex)
                        {
                            Crashes.TrackError(ex, new Dictionary<string, string>
                            {
                                { "Method", nameof(RunDeliveryAction) },
                                { "MessageType", m.GetType().Name }
                            });
                        }
                    }

                    deliveryAction(m);

                    if (!(m is IDontTrackMessage))
                    {
                        _logger.Value.LogMessage($"Message {m?.GetType().Name} published!", LogLevel.Info, "TrackedMessenger");
                    }
                }
                catch (Exception ex)
                {
                    _logger.Value.LogMessage($"Error in publishing message {m?.GetType().Name}", LogLevel.Error, "TrackedMessenger");

                    // Only the inner chain is walked here. The outer exception goes whole to
                    // Report on the next line.
                    LogException(ex.InnerException);

                    _appCenterUtils.Value.Report(ex, null, ReportSeverity.Error);
                    throw;
                }
            };
        }

        /// <summary>
        /// Walks an exception tree from the top down, stopping at null. It logs this node, recurses
        /// into each entry of InnerExceptions for an AggregateException, then recurses into
        /// InnerException.
        /// </summary>
        private void LogException(Exception ex)
        {
            if (ex == null) return;

            _logger.Value.LogMessage($"{ex.Message}\n{ex.StackTrace}", LogLevel.Error, "TrackedMessenger");

            if (ex is AggregateException aggregateException)
            {
                foreach (var innerException in aggregateException.InnerExceptions)
                {
                    LogException(innerException);
                }
            }

            LogException(ex.InnerException);
        }

        private void LogInnerException(Exception ex)
        {
            if (ex == null) return;

            _logger.Value.LogMessage($"Inner exception: {ex.Message}\n{ex.StackTrace}", LogLevel.Error, "TrackedMessenger");

            LogInnerException(ex.InnerException);
        }

        /// <summary>
        /// Each call wraps the action afresh, so subscribing the same action twice gives two
        /// independent callbacks and tokens.
        /// </summary>
        public MvxSubscriptionToken Subscribe<TMessage>(Action<TMessage> deliveryAction, MvxReference reference = MvxReference.Weak, string tag = null) where TMessage : MvxMessage
        {
            return _messenger.Subscribe(RunDeliveryAction(deliveryAction), reference, tag);
        }

        public MvxSubscriptionToken SubscribeOnMainThread<TMessage>(Action<TMessage> deliveryAction, MvxReference reference = MvxReference.Weak, string tag = null) where TMessage : MvxMessage
        {
            return _messenger.SubscribeOnMainThread(RunDeliveryAction(deliveryAction), reference, tag);
        }

        public MvxSubscriptionToken SubscribeOnThreadPoolThread<TMessage>(Action<TMessage> deliveryAction, MvxReference reference = MvxReference.Weak, string tag = null) where TMessage : MvxMessage
        {
            return _messenger.SubscribeOnThreadPoolThread(RunDeliveryAction(deliveryAction), reference, tag);
        }

        public void Unsubscribe<TMessage>(MvxSubscriptionToken mvxSubscriptionId) where TMessage : MvxMessage
        {
            _messenger.Unsubscribe<TMessage>(mvxSubscriptionId);
        }
    }
}
