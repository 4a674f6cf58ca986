/*
 * Mirrors the damage fields of Layout_Damage but derives straight from MonoBehaviour, and gives
 * three of them nonzero defaults.
 */
using UnityEngine;

public class Layout_QteEffect : MonoBehaviour {
	
	public bool isMagic;
	
	public int baseAttachAttack;
	
	public int attachAttackByLv;
	
	public int modulusByLv;

	public int baseModulus = 10000;
	
	public int killEnergyInc = 300;

	public int animationPossible = 10;
}
