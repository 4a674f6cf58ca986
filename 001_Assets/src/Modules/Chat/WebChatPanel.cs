using UnityEngine;

// The web chat panel that ChatMediator keeps a place for.
public class WebChatPanel : MonoBehaviour
{
}
