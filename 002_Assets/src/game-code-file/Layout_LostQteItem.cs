/*
 * Holds one Qte's icon, effect object and a HasQteSkill flag.
 */
using UnityEngine;

public class Layout_LostQteItem : MonoBehaviour
{
	public UISprite QteIcon;
	
	public GameObject QteFX;
	
	public  bool HasQteSkill;
}
