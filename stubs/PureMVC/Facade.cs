// Stand-in for PureMVC (the C# Standard port, which can't be had here): the one facade holding mediators, proxies and commands.
using System;
using System.Collections.Generic;
using PureMVC.Core;
using PureMVC.Interfaces;

namespace PureMVC.Patterns
{
    public class Facade
    {
        private static Facade _instance;

        private readonly Dictionary<string, IMediator> _mediators = new Dictionary<string, IMediator>();
        private readonly Dictionary<string, IProxy> _proxies = new Dictionary<string, IProxy>();
        private readonly Dictionary<string, Type> _commands = new Dictionary<string, Type>();
        private readonly Dictionary<string, List<Observer>> _observers = new Dictionary<string, List<Observer>>();

        /// <summary>
        /// The constructor builds no Model, View or Controller: the maps live on the facade itself,
        /// whereas PureMVC's Facade hands these calls on to those three singletons.
        /// </summary>
        protected Facade()
        {
        }

        public static Facade Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new Facade();
                }
                return _instance;
            }
        }

        public void RegisterMediator(IMediator mediator)
        {
            if (_mediators.ContainsKey(mediator.MediatorName))
            {
                return;
            }
            _mediators[mediator.MediatorName] = mediator;
            IList<string> interests = mediator.ListNotificationInterests();
            if (interests != null)
            {
                foreach (string name in interests)
                {
                    _AddObserver(name, new Observer(mediator, mediator.HandleNotification));
                }
            }
            mediator.OnRegister();
        }

        public IMediator RetrieveMediator(string mediatorName)
        {
            IMediator mediator;
            return mediatorName != null && _mediators.TryGetValue(mediatorName, out mediator) ? mediator : null;
        }

        public IMediator RemoveMediator(string mediatorName)
        {
            IMediator mediator = RetrieveMediator(mediatorName);
            if (mediator == null)
            {
                return null;
            }
            _mediators.Remove(mediatorName);
            foreach (List<Observer> list in _observers.Values)
            {
                list.RemoveAll(o => o.context == mediator);
            }
            mediator.OnRemove();
            return mediator;
        }

        public void RegisterProxy(IProxy proxy)
        {
            _proxies[proxy.ProxyName] = proxy;
            proxy.OnRegister();
        }

        public IProxy RetrieveProxy(string proxyName)
        {
            IProxy proxy;
            return proxyName != null && _proxies.TryGetValue(proxyName, out proxy) ? proxy : null;
        }

        public IProxy RemoveProxy(string proxyName)
        {
            IProxy proxy = RetrieveProxy(proxyName);
            if (proxy != null)
            {
                _proxies.Remove(proxyName);
                proxy.OnRemove();
            }
            return proxy;
        }

        public void RegisterCommand(string notificationName, Type commandType)
        {
            if (!_commands.ContainsKey(notificationName))
            {
                _AddObserver(notificationName, new Observer(this, _ExecuteCommand));
            }
            _commands[notificationName] = commandType;
        }

        public void RemoveCommand(string notificationName)
        {
            if (!_commands.Remove(notificationName))
            {
                return;
            }
            List<Observer> list;
            if (_observers.TryGetValue(notificationName, out list))
            {
                list.RemoveAll(o => o.context == this);
            }
        }

        public void SendNotification(string notificationName, object body = null, string type = null)
        {
            NotifyObservers(new Notification(notificationName, body, type));
        }

        public void NotifyObservers(INotification notification)
        {
            List<Observer> list;
            if (notification.Name == null || !_observers.TryGetValue(notification.Name, out list))
            {
                return;
            }
            // a snapshot: handlers may register or remove while it is delivered
            foreach (Observer observer in list.ToArray())
            {
                observer.method(notification);
            }
        }

        private void _AddObserver(string notificationName, Observer observer)
        {
            List<Observer> list;
            if (!_observers.TryGetValue(notificationName, out list))
            {
                list = new List<Observer>();
                _observers[notificationName] = list;
            }
            list.Add(observer);
        }

        private void _ExecuteCommand(INotification notification)
        {
            Type commandType;
            if (_commands.TryGetValue(notification.Name, out commandType))
            {
                ((ICommand)Activator.CreateInstance(commandType)).Execute(notification);
            }
        }
    }
}
