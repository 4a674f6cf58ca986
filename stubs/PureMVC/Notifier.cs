// Stand-in for PureMVC (the C# Standard port, which can't be had here): base of mediators, proxies and commands.
namespace PureMVC.Patterns
{
    public class Notifier
    {
        protected Facade Facade
        {
            get { return Facade.Instance; }
        }

        public virtual void SendNotification(string notificationName, object body = null, string type = null)
        {
            Facade.Instance.SendNotification(notificationName, body, type);
        }
    }
}
