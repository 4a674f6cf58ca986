// Stand-in for PureMVC (the C# Standard port, which can't be had here): a named message with a body and a type.
using PureMVC.Interfaces;

namespace PureMVC.Patterns
{
    public class Notification : INotification
    {
        public Notification(string name, object body = null, string type = null)
        {
            Name = name;
            Body = body;
            Type = type;
        }

        public string Name { get; private set; }
        public object Body { get; set; }
        public string Type { get; set; }

        public override string ToString()
        {
            // Gives the name only, while PureMVC's own text also lists the body and the type.
            return "Notification " + Name;
        }
    }
}
