/*
 * Holds the base passive-ability settings, spawnGrade and SkillPos, which every Layout_Spawn class
 * shown inherits.
 */
using UnityEngine;

public class Layout_SpawnPassiveAbility : MonoBehaviour {
	
	public int spawnGrade;
	
	public SkillPos skillPos;
	
}
