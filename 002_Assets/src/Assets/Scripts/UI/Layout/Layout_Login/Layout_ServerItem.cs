/*
 * Server list row with a server label and a state label.
 */
using UnityEngine;

public class Layout_ServerItem : MonoBehaviour
{
    public UILabel servers;
    public UILabel state;
}
