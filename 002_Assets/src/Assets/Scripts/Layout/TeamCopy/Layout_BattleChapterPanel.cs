/*
 * Holds serialized chapter-panel settings: a button list, large and small size pairs, three sprite
 * name strings and two object references.
 */
using UnityEngine;
using System.Collections.Generic;
public class Layout_BattleChapterPanel : MonoBehaviour {

	public List<UIButton> btnTurn;

	public int bigHeight;

	public int bigWidth;

	public int smallHeight;

	public int smallWidth;

	public string smallTurnPassedSprite;

	public string smallTurnUnpassedSprite;

	public string smallTurnNowSprite;

	public GameObject goArrow;

	public GameObject goFinger;
}
