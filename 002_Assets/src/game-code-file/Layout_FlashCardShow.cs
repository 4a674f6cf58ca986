/*
 * Holds the shown card GameObjects as an Inspector-filled list.
 */
using UnityEngine;
using System.Collections.Generic;

public class Layout_FlashCardShow : MonoBehaviour {

	public List<GameObject> cardList;

}
