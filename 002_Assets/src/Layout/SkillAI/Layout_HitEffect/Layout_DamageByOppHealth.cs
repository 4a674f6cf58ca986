/*
 * Extends Layout_Damage with a list of HealthDamage entries. Each entry holds lower and upper
 * percentage bounds, a ratio and a float text. HealthDamage is Serializable so the list shows in
 * the Inspector.
 */
using UnityEngine;
using System.Collections.Generic;

public class Layout_DamageByOppHealth : Layout_Damage {
	
	public List<HealthDamage> healthDamages;
}

[System.Serializable]
public class HealthDamage {
	
	public int lowerHealthPercentage;
	
	public int upperHealthPercentage;
	
	public int ratio;
	
	public string floatText = string.Empty;
}
