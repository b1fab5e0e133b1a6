// Stands in for the MvvmCross Messenger plug-in (Cirrious.MvvmCross.Plugins.Messenger): strong subscriptions, synchronous publish.
using System;
using System.Collections.Generic;
using System.Linq;
using Cirrious.CrossCore;
using Cirrious.CrossCore.Plugins;

namespace Cirrious.MvvmCross.Plugins.Messenger
{
    public abstract class MvxMessage
    {
        /// <summary>
        /// A null sender is stored as it is here, while the plug-in's MvxMessage throws
        /// ArgumentNullException.
        /// </summary>
        protected MvxMessage(object sender)
        {
            Sender = sender;
        }

        public object Sender { get; private set; }
    }

    /// <summary>
    /// The plug-in's token is IDisposable, and disposing it unsubscribes. This one is only a key,
    /// so a subscription ends only through Unsubscribe.
    /// </summary>
    public class MvxSubscriptionToken
    {
        internal MvxSubscriptionToken(Type messageType)
        {
            MessageType = messageType;
        }

        internal Type MessageType { get; private set; }
    }

    public interface IMvxMessenger
    {
        /// <summary>
        /// The plug-in's Subscribe also takes a reference kind, weak by default, and a tag. This
        /// stub has neither.
        /// </summary>
        MvxSubscriptionToken Subscribe<TMessage>(Action<TMessage> deliveryAction) where TMessage : MvxMessage;
        void Unsubscribe<TMessage>(MvxSubscriptionToken token) where TMessage : MvxMessage;
        void Publish<TMessage>(TMessage message) where TMessage : MvxMessage;
    }

    public class MvxMessengerHub : IMvxMessenger
    {
        readonly object _lock = new object();
        readonly Dictionary<Type, Dictionary<MvxSubscriptionToken, Action<object>>> _subscriptions =
            new Dictionary<Type, Dictionary<MvxSubscriptionToken, Action<object>>>();

        public MvxSubscriptionToken Subscribe<TMessage>(Action<TMessage> deliveryAction) where TMessage : MvxMessage
        {
            var token = new MvxSubscriptionToken(typeof(TMessage));
            lock (_lock)
            {
                if (!_subscriptions.TryGetValue(typeof(TMessage), out var list))
                    _subscriptions[typeof(TMessage)] = list = new Dictionary<MvxSubscriptionToken, Action<object>>();
                list[token] = message => deliveryAction((TMessage)message);
            }
            return token;
        }

        public void Unsubscribe<TMessage>(MvxSubscriptionToken token) where TMessage : MvxMessage
        {
            lock (_lock)
            {
                if (token != null && _subscriptions.TryGetValue(typeof(TMessage), out var list))
                    list.Remove(token);
            }
        }

        public void Publish<TMessage>(TMessage message) where TMessage : MvxMessage
        {
            List<Action<object>> actions;
            lock (_lock)
            {
                actions = _subscriptions.TryGetValue(typeof(TMessage), out var list)
                    ? list.Values.ToList() : new List<Action<object>>();
            }
            foreach (var action in actions)
                action(message);
        }
    }

    public class PluginLoader : IMvxPluginLoader
    {
        public void EnsureLoaded()
        {
            if (!Mvx.CanResolve<IMvxMessenger>())
                Mvx.RegisterSingleton<IMvxMessenger>(new MvxMessengerHub());
        }
    }
}
