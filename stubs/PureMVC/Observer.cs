// Stand-in for PureMVC (the C# Standard port, which can't be had here): one listener of a notification name.
using System;
using PureMVC.Interfaces;

namespace PureMVC.Core
{
    internal class Observer
    {
        public readonly object context;
        public readonly Action<INotification> method;

        public Observer(object context, Action<INotification> method)
        {
            this.context = context;
            this.method = method;
        }
    }
}
