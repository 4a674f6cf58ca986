// Stand-in for PureMVC (the C# Standard port, which can't be had here): a command run once per notification.
using PureMVC.Interfaces;

namespace PureMVC.Patterns
{
    public class SimpleCommand : Notifier, ICommand
    {
        public virtual void Execute(INotification notification)
        {
        }
    }
}
