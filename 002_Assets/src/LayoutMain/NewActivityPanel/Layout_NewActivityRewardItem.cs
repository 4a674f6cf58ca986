/*
 * Holds the foreground, icon and part sprites and the count label for one reward icon.
 */
using UnityEngine;

#region Layout_NewActivityRewardItem
public class Layout_NewActivityRewardItem : MonoBehaviour
{
	public UISprite foreGroundSprite;
	
	public UISprite iconSprite;

	public UISprite iconPart;

	public UILabel numLabel;
}
#endregion
