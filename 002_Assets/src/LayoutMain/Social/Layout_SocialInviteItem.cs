/*
 * Holds the icon texture and name label for one invite entry.
 */
using UnityEngine;
using SocialInfo;

public class Layout_SocialInviteItem : MonoBehaviour
{
	public UITexture Icon;
	public UILabel name;
}
