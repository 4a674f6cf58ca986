/*
 * MonoBehaviour holding one entry's icon sprites, a level label, Phalanx ph and a
 * Layout_HeroPhoto.
 */
using UnityEngine;

public class Layout_AgainItem : MonoBehaviour
{
	public UISprite imgItem;
	public UILabel level;
	public UISprite icon;
	public Phalanx ph;	
	public Layout_HeroPhoto heroPhoto;
}
