using UnityEngine;
using PureMVC.Patterns;

namespace Basic.Message
{
    // Lets a widget send a notification to the game's facade as a mediator would.
    public static class MessageExtensions
    {
        public static void SendNotification(this MonoBehaviour sender, string name, object body = null)
        {
            Facade.Instance.SendNotification(name, body);
        }
    }
}
