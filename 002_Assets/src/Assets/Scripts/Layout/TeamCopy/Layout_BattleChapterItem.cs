/*
 * Declares no fields or methods, so it adds nothing to MonoBehaviour.
 */
using UnityEngine;

public class Layout_BattleChapterItem : MonoBehaviour {	
}
