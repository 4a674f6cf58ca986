/*
 * Item icon layout with an icon, a count label, and grade and part sprites.
 */
using UnityEngine;

public class Layout_ImageIcon : MonoBehaviour
{
	public UISprite			imgIcon;
    public UILabel txtCount;
    public UISprite imgGrade;
    public UISprite imgPart;
}
