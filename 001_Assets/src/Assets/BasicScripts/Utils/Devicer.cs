/*
 * Lazily creates one Devicer component on its own GameObject and forwards messages to listeners as
 * ON_MESSAGE events through EventManager; LoadFromDevice forwards the key itself as the message.
 */
using UnityEngine;

using Basic.Managers;

public class Devicer : MonoBehaviour {
	
	private static Devicer _instance;
	private static GameObject container;
	
	public static string ON_MESSAGE = "ON_MESSAGE";
	
	public static Devicer instance {
		get {
			// Unity's bool test is also false for a destroyed component, so a destroyed instance
			// is replaced by a new container.
			if(!_instance) {
                container = new GameObject();
                container.name = "Devicer";
                _instance = container.AddComponent(typeof(Devicer)) as Devicer;
            }

			return _instance;
		}
	}
	
	public void SaveToDevice(string key, string value) {
        
	}

    public void LoadFromDevice(string key) {
        OnMessage(key);
    }

    public void OnMessage(string msg) {
        EventManager.instance.DispatchEvent(instance, ON_MESSAGE, msg);
    }
}
