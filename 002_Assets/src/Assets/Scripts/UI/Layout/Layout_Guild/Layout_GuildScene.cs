/*
 * Guild scene component exposing a single birthPos transform.
 */
using UnityEngine;

public class Layout_GuildScene : MonoBehaviour
{
	public Transform birthPos;
}
