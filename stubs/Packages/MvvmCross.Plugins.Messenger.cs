// Stand-in for the MvvmCross Messenger plugin, which no registry here serves: subscribers receive the messages
// of their type, dispatched on each message's runtime type; a weak subscription lives as long as its token.
using System;
using System.Collections.Generic;
using MvvmCross.Platform;
using MvvmCross.Platform.Core;

namespace MvvmCross.Plugins.Messenger
{
    public abstract class MvxMessage
    {
        protected MvxMessage(object sender)
        {
            Sender = sender;
        }

        public object Sender { get; private set; }
    }

    public enum MvxReference
    {
        Weak,
        Strong
    }

    /// <summary>
    /// Unlike the real MvxSubscriptionToken, which is IDisposable and unsubscribes when disposed,
    /// this token has no Dispose, so only Unsubscribe or, for a weak subscription, the token being
    /// collected ends delivery.
    /// </summary>
    public sealed class MvxSubscriptionToken
    {
        internal MvxSubscriptionToken(Type messageType, object action)
        {
            MessageType = messageType;
            Action = action;
        }

        internal Type MessageType { get; private set; }

        // Holds the subscriber's action alive while the token is kept.
        internal object Action { get; private set; }
    }

    /// <summary>
    /// The real IMvxMessenger also has thread-pool subscriptions, subscription tags, subscription
    /// counts and purge requests; this stub offers only these four members.
    /// </summary>
    public interface IMvxMessenger
    {
        MvxSubscriptionToken Subscribe<TMessage>(Action<TMessage> deliveryAction, MvxReference reference = MvxReference.Weak) where TMessage : MvxMessage;
        MvxSubscriptionToken SubscribeOnMainThread<TMessage>(Action<TMessage> deliveryAction, MvxReference reference = MvxReference.Weak) where TMessage : MvxMessage;
        void Unsubscribe<TMessage>(MvxSubscriptionToken token) where TMessage : MvxMessage;
        void Publish<TMessage>(TMessage message) where TMessage : MvxMessage;
    }

    public class MvxMessengerHub : IMvxMessenger
    {
        private class Subscription
        {
            public MvxSubscriptionToken Token;
            public WeakReference<MvxSubscriptionToken> WeakToken;
        }

        private readonly Dictionary<Type, List<Subscription>> _subscriptions = new Dictionary<Type, List<Subscription>>();

        public MvxSubscriptionToken Subscribe<TMessage>(Action<TMessage> deliveryAction, MvxReference reference = MvxReference.Weak) where TMessage : MvxMessage
        {
            return Add<TMessage>(reference, message => deliveryAction((TMessage)message));
        }

        public MvxSubscriptionToken SubscribeOnMainThread<TMessage>(Action<TMessage> deliveryAction, MvxReference reference = MvxReference.Weak) where TMessage : MvxMessage
        {
            return Add<TMessage>(reference, message => Mvx.Resolve<IMvxMainThreadDispatcher>().RequestMainThreadAction(() => deliveryAction((TMessage)message)));
        }

        private MvxSubscriptionToken Add<TMessage>(MvxReference reference, Action<MvxMessage> deliver)
        {
            var token = new MvxSubscriptionToken(typeof(TMessage), deliver);
            var subscription = new Subscription
            {
                Token = reference == MvxReference.Strong ? token : null,
                WeakToken = new WeakReference<MvxSubscriptionToken>(token)
            };
            lock (_subscriptions)
            {
                if (!_subscriptions.ContainsKey(typeof(TMessage)))
                    _subscriptions[typeof(TMessage)] = new List<Subscription>();
                _subscriptions[typeof(TMessage)].Add(subscription);
            }
            return token;
        }

        public void Unsubscribe<TMessage>(MvxSubscriptionToken token) where TMessage : MvxMessage
        {
            lock (_subscriptions)
            {
                if (_subscriptions.ContainsKey(typeof(TMessage)))
                    _subscriptions[typeof(TMessage)].RemoveAll(s => { MvxSubscriptionToken t; return s.WeakToken.TryGetTarget(out t) && t == token; });
            }
        }

        public void Publish<TMessage>(TMessage message) where TMessage : MvxMessage
        {
            var deliveries = new List<Action<MvxMessage>>();
            lock (_subscriptions)
            {
                List<Subscription> list;
                if (!_subscriptions.TryGetValue(message.GetType(), out list))
                    return;
                list.RemoveAll(s => { MvxSubscriptionToken t; return !s.WeakToken.TryGetTarget(out t); });
                foreach (var s in list)
                {
                    MvxSubscriptionToken t;
                    if (s.WeakToken.TryGetTarget(out t))
                        deliveries.Add((Action<MvxMessage>)t.Action);
                }
            }
            foreach (var deliver in deliveries)
                deliver(message);
        }
    }
}
