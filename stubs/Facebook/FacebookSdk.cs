// Stand-in for the Facebook Unity SDK (which can't be had here): the platform loader's base, the SDK interface and
// the factory that finds or adds the SDK's component on its GameObject.
using UnityEngine;

namespace Facebook
{
    public interface IFacebook
    {
    }

    public abstract class CompiledFacebookLoader : MonoBehaviour
    {
        protected abstract IFacebook fb { get; }
    }
}

namespace FB
{
    public enum IfNotExist
    {
        AddNew
    }

    public class IOSFacebook : MonoBehaviour, Facebook.IFacebook
    {
    }

    public static class FBComponentFactory
    {
        public const string gameObjectName = "UnityFacebookSDKPlugin";

        public static T GetComponent<T>(IfNotExist ifNotExist) where T : MonoBehaviour
        {
            GameObject go = GameObject.Find(gameObjectName) ?? new GameObject(gameObjectName);
            T component = go.GetComponent<T>();
            if (component == null && ifNotExist == IfNotExist.AddNew)
            {
                component = go.AddComponent<T>();
            }
            return component;
        }
    }
}
