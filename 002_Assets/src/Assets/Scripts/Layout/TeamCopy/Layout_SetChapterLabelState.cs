/*
 * Holds a single UILabel reference that is assigned in the Inspector.
 */
using UnityEngine;

public class Layout_SetChapterLabelState : MonoBehaviour {

	public UILabel txtTitle;
}
