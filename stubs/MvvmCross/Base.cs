// Stands in for MvvmCross main-thread dispatching, logging and the messenger plugin.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace MvvmCross.Base
{
    /// <summary>
    /// Unlike MvvmCross, whose platform dispatchers hand work to the UI thread, the dispatcher
    /// below runs each action on the calling thread under a lock, so SubscribeOnMainThread delivery
    /// happens inside Publish.
    /// </summary>
    public interface IMvxMainThreadDispatcher
    {
        bool RequestMainThreadAction(Action action, bool maskExceptions = true);
    }

    public interface IMvxMainThreadAsyncDispatcher
    {
        Task ExecuteOnMainThreadAsync(Action action, bool maskExceptions = true);
        Task ExecuteOnMainThreadAsync(Func<Task> action, bool maskExceptions = true);
    }

    /// <summary>Without a UI loop the caller's thread is the main thread: actions run at once, one at a time (as on the one main thread).</summary>
    public class MvxMainThreadAsyncDispatcher : IMvxMainThreadDispatcher, IMvxMainThreadAsyncDispatcher
    {
        private readonly object _mainThread = new object();

        public bool RequestMainThreadAction(Action action, bool maskExceptions = true)
        {
            try
            {
                lock (_mainThread)
                    action();
            }
            catch (Exception) when (maskExceptions)
            {
                return false;
            }
            return true;
        }

        public Task ExecuteOnMainThreadAsync(Action action, bool maskExceptions = true)
        {
            RequestMainThreadAction(action, maskExceptions);
            return Task.CompletedTask;
        }

        public async Task ExecuteOnMainThreadAsync(Func<Task> action, bool maskExceptions = true)
        {
            try
            {
                Task task;
                lock (_mainThread)
                    task = action();
                await task;
            }
            catch (Exception) when (maskExceptions)
            {
            }
        }

        public void BeginInvokeOnMainThread(Action action) => RequestMainThreadAction(action);
    }

    public static class MvxMainThread
    {
        public static MvxMainThreadAsyncDispatcher Dispatcher { get; set; } = new MvxMainThreadAsyncDispatcher();
    }
}

namespace MvvmCross.ViewModels
{
    using MvvmCross.Base;

    internal static class MvxMainThread
    {
        public static MvxMainThreadAsyncDispatcher Dispatcher => MvvmCross.Base.MvxMainThread.Dispatcher;
    }
}

namespace MvvmCross.Logging
{
    public enum MvxLogLevel { Trace, Debug, Info, Warn, Error, Fatal }

    public interface IMvxLog
    {
        bool Log(MvxLogLevel logLevel, Func<string> messageFunc, Exception exception = null, params object[] formatParameters);
    }

    public interface IMvxLogProvider
    {
        IMvxLog GetLogFor(Type type);
        IMvxLog GetLogFor(string name);
    }

    public class MvxConsoleLogProvider : IMvxLogProvider, IMvxLog
    {
        public IMvxLog GetLogFor(Type type) => this;
        public IMvxLog GetLogFor(string name) => this;

        public bool Log(MvxLogLevel logLevel, Func<string> messageFunc, Exception exception = null, params object[] formatParameters)
        {
            if (messageFunc != null)
                Console.Error.WriteLine("[" + logLevel + "] " + string.Format(messageFunc(), formatParameters) + (exception != null ? " " + exception : ""));
            return true;
        }
    }
}

namespace MvvmCross.Plugin.Messenger
{
    public abstract class MvxMessage
    {
        protected MvxMessage(object sender)
        {
            Sender = sender ?? throw new ArgumentNullException(nameof(sender));
        }

        public object Sender { get; }
    }

    public enum MvxReference { Weak, Strong }

    public sealed class MvxSubscriptionToken : IDisposable
    {
        private readonly Action _dispose;
        public MvxSubscriptionToken(Guid id, Action dispose) { Id = id; _dispose = dispose; }
        public Guid Id { get; }
        public void Dispose() => _dispose();
    }

    public interface IMvxMessenger
    {
        MvxSubscriptionToken Subscribe<TMessage>(Action<TMessage> deliveryAction, MvxReference reference = MvxReference.Weak, string tag = null) where TMessage : MvxMessage;
        MvxSubscriptionToken SubscribeOnMainThread<TMessage>(Action<TMessage> deliveryAction, MvxReference reference = MvxReference.Weak, string tag = null) where TMessage : MvxMessage;
        void Unsubscribe<TMessage>(MvxSubscriptionToken token) where TMessage : MvxMessage;
        void Publish<TMessage>(TMessage message) where TMessage : MvxMessage;
    }

    /// <summary>Delivers each published message to the subscribers of its type (and base types).</summary>
    public class MvxMessengerHub : IMvxMessenger
    {
        private readonly Dictionary<Guid, (Type Type, Action<object> Action)> _subscriptions = new Dictionary<Guid, (Type, Action<object>)>();

        /// <summary>
        /// The reference argument is ignored, so every subscription is held strongly until its
        /// token is disposed, whereas MvvmCross keeps an MvxReference.Weak subscriber only through
        /// a weak reference.
        /// </summary>
        public MvxSubscriptionToken Subscribe<TMessage>(Action<TMessage> deliveryAction, MvxReference reference = MvxReference.Weak, string tag = null) where TMessage : MvxMessage
        {
            var id = Guid.NewGuid();
            lock (_subscriptions)
                _subscriptions[id] = (typeof(TMessage), m => deliveryAction((TMessage)m));
            return new MvxSubscriptionToken(id, () => { lock (_subscriptions) _subscriptions.Remove(id); });
        }

        public MvxSubscriptionToken SubscribeOnMainThread<TMessage>(Action<TMessage> deliveryAction, MvxReference reference = MvxReference.Weak, string tag = null) where TMessage : MvxMessage
            => Subscribe<TMessage>(m => MvvmCross.Base.MvxMainThread.Dispatcher.BeginInvokeOnMainThread(() => deliveryAction(m)), reference, tag);

        public void Unsubscribe<TMessage>(MvxSubscriptionToken token) where TMessage : MvxMessage => token.Dispose();

        public void Publish<TMessage>(TMessage message) where TMessage : MvxMessage
        {
            List<Action<object>> actions;
            lock (_subscriptions)
                actions = _subscriptions.Values.Where(s => s.Type.IsInstanceOfType(message)).Select(s => s.Action).ToList();
            foreach (var action in actions)
                action(message);
        }
    }
}
