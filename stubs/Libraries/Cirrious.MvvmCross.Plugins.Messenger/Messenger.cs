// Stand-in for MvvmCross 3's messenger plugin (Cirrious.MvvmCross.Plugins.Messenger): messages published
// to subscribers by type, delivered at once, on the main thread or on the thread pool, held by weak or
// strong reference, with purge of dead subscriptions.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading.Tasks;

namespace Cirrious.MvvmCross.Plugins.Messenger
{
    public abstract class MvxMessage
    {
        protected MvxMessage(object sender)
        {
            if (sender == null)
                throw new ArgumentNullException(nameof(sender));
            Sender = sender;
        }

        public object Sender { get; private set; }
    }

    public enum MvxReference
    {
        Weak,
        Strong
    }

    public sealed class MvxSubscriptionToken : IDisposable
    {
        readonly Action dispose;
        readonly object[] dependentObjects;

        public MvxSubscriptionToken(Guid id, Action dispose, params object[] dependentObjects)
        {
            Id = id;
            this.dispose = dispose;
            this.dependentObjects = dependentObjects;
        }

        public Guid Id { get; private set; }

        public void Dispose()
        {
            dispose?.Invoke();
        }
    }

    public interface IMvxMessenger
    {
        MvxSubscriptionToken Subscribe<TMessage>(Action<TMessage> deliveryAction, MvxReference reference = MvxReference.Weak, string tag = null) where TMessage : MvxMessage;
        MvxSubscriptionToken SubscribeOnMainThread<TMessage>(Action<TMessage> deliveryAction, MvxReference reference = MvxReference.Weak, string tag = null) where TMessage : MvxMessage;
        MvxSubscriptionToken SubscribeOnThreadPoolThread<TMessage>(Action<TMessage> deliveryAction, MvxReference reference = MvxReference.Weak, string tag = null) where TMessage : MvxMessage;
        void Unsubscribe<TMessage>(MvxSubscriptionToken mvxSubscriptionId) where TMessage : MvxMessage;
        bool HasSubscriptionsFor<TMessage>() where TMessage : MvxMessage;
        int CountSubscriptionsFor<TMessage>() where TMessage : MvxMessage;
        bool HasSubscriptionsForTag<TMessage>(string tag) where TMessage : MvxMessage;
        int CountSubscriptionsForTag<TMessage>(string tag) where TMessage : MvxMessage;
        IList<string> GetSubscriptionTagsFor<TMessage>() where TMessage : MvxMessage;
        void Publish<TMessage>(TMessage message) where TMessage : MvxMessage;
        void Publish(MvxMessage message);
        void Publish(MvxMessage message, Type messageType);
        void RequestPurge(Type messageType);
        void RequestPurgeAll();
    }

    public class MvxMessengerHub : IMvxMessenger
    {
        /// <summary>
        /// Runs main-thread deliveries. The Android stand-in sets it to post to its UI thread; by default
        /// the delivery runs directly on the publishing thread.
        /// </summary>
        public static Action<Action> MainThreadDispatcher { get; set; } = action => action();

        sealed class Subscription
        {
            public Guid Id;
            public string Tag;
            public object StrongAction;
            public WeakReference WeakAction;
            public Action<Action> Deliver;

            public Delegate Action => (Delegate)(StrongAction ?? WeakAction.Target);
        }

        readonly object gate = new object();
        readonly Dictionary<Type, Dictionary<Guid, Subscription>> subscriptions = new Dictionary<Type, Dictionary<Guid, Subscription>>();

        public MvxSubscriptionToken Subscribe<TMessage>(Action<TMessage> deliveryAction, MvxReference reference = MvxReference.Weak, string tag = null) where TMessage : MvxMessage
        {
            return Add(deliveryAction, reference, tag, action => action());
        }

        public MvxSubscriptionToken SubscribeOnMainThread<TMessage>(Action<TMessage> deliveryAction, MvxReference reference = MvxReference.Weak, string tag = null) where TMessage : MvxMessage
        {
            return Add(deliveryAction, reference, tag, action => MainThreadDispatcher(action));
        }

        public MvxSubscriptionToken SubscribeOnThreadPoolThread<TMessage>(Action<TMessage> deliveryAction, MvxReference reference = MvxReference.Weak, string tag = null) where TMessage : MvxMessage
        {
            return Add(deliveryAction, reference, tag, action => Task.Run(action));
        }

        public void Unsubscribe<TMessage>(MvxSubscriptionToken mvxSubscriptionId) where TMessage : MvxMessage
        {
            if (mvxSubscriptionId != null)
                Remove(typeof(TMessage), mvxSubscriptionId.Id);
        }

        public bool HasSubscriptionsFor<TMessage>() where TMessage : MvxMessage
        {
            return CountSubscriptionsFor<TMessage>() > 0;
        }

        public int CountSubscriptionsFor<TMessage>() where TMessage : MvxMessage
        {
            return Live(typeof(TMessage)).Count;
        }

        public bool HasSubscriptionsForTag<TMessage>(string tag) where TMessage : MvxMessage
        {
            return CountSubscriptionsForTag<TMessage>(tag) > 0;
        }

        public int CountSubscriptionsForTag<TMessage>(string tag) where TMessage : MvxMessage
        {
            return Live(typeof(TMessage)).Count(s => s.Tag == tag);
        }

        public IList<string> GetSubscriptionTagsFor<TMessage>() where TMessage : MvxMessage
        {
            return Live(typeof(TMessage)).Select(s => s.Tag).ToList();
        }

        /// <summary>Published as its declared type; a message declared only as MvxMessage goes out as its own type.</summary>
        public void Publish<TMessage>(TMessage message) where TMessage : MvxMessage
        {
            // MvvmCross only logs a warning and drops a message published as plain MvxMessage;
            // here it still reaches subscribers of its own type.
            Publish(message, typeof(TMessage) == typeof(MvxMessage) ? message.GetType() : typeof(TMessage));
        }

        public void Publish(MvxMessage message)
        {
            Publish(message, message.GetType());
        }

        public void Publish(MvxMessage message, Type messageType)
        {
            foreach (var subscription in Live(messageType))
            {
                var action = subscription.Action;
                if (action != null)
                    subscription.Deliver(() =>
                    {
                        try
                        {
                            action.DynamicInvoke(message);
                        }
                        catch (TargetInvocationException e)
                        {
                            ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                        }
                    });
            }
        }

        public void RequestPurge(Type messageType)
        {
            // Purges at once on the calling thread; MvvmCross schedules the purge for later.
            Live(messageType);
        }

        public void RequestPurgeAll()
        {
            List<Type> types;
            lock (gate)
                types = subscriptions.Keys.ToList();
            foreach (var type in types)
                Live(type);
        }

        /// <summary>
        /// Neither subscribing, removing nor purging publishes an MvxSubscriberChangeMessage here,
        /// which MvvmCross sends as the subscriber count changes.
        /// </summary>
        MvxSubscriptionToken Add<TMessage>(Action<TMessage> deliveryAction, MvxReference reference, string tag, Action<Action> deliver)
        {
            if (deliveryAction == null)
                throw new ArgumentNullException(nameof(deliveryAction));
            var subscription = new Subscription
            {
                Id = Guid.NewGuid(),
                Tag = tag,
                StrongAction = reference == MvxReference.Strong ? deliveryAction : null,
                WeakAction = reference == MvxReference.Weak ? new WeakReference(deliveryAction) : null,
                Deliver = deliver
            };
            lock (gate)
            {
                Dictionary<Guid, Subscription> forType;
                if (!subscriptions.TryGetValue(typeof(TMessage), out forType))
                    subscriptions[typeof(TMessage)] = forType = new Dictionary<Guid, Subscription>();
                forType[subscription.Id] = subscription;
            }
            // The token holds the action, so a weak subscription lives as long as its token is kept.
            return new MvxSubscriptionToken(subscription.Id, () => Remove(typeof(TMessage), subscription.Id), deliveryAction);
        }

        void Remove(Type messageType, Guid id)
        {
            lock (gate)
            {
                Dictionary<Guid, Subscription> forType;
                if (subscriptions.TryGetValue(messageType, out forType))
                    forType.Remove(id);
            }
        }

        /// <summary>The subscriptions of a type whose action is still alive; dead weak ones are purged.</summary>
        List<Subscription> Live(Type messageType)
        {
            lock (gate)
            {
                Dictionary<Guid, Subscription> forType;
                if (!subscriptions.TryGetValue(messageType, out forType))
                    return new List<Subscription>();
                foreach (var dead in forType.Values.Where(s => s.Action == null).ToList())
                    forType.Remove(dead.Id);
                return forType.Values.ToList();
            }
        }
    }
}
