/*
 * Allows an action by damage type: magic damage needs isMagicLegal and physical damage needs
 * isPhyLegal. Actions without a Damage component pass this check.
 */
using UnityEngine;

public class ActionByDamageType :ActionAIExtension 
{
	public bool isMagicLegal;	
	public bool isPhyLegal;

	public override bool CanExcute(HeroAction action)
	{
		bool isThisActionDamageLegal = true;
		Damage d = action.GetComponent<Damage>();
		if(d != null)
		{
			isThisActionDamageLegal = (d.isMagic && isMagicLegal) || (!d.isMagic && isPhyLegal);
		}
		return isThisActionDamageLegal && base.CanExcute(action);
	}
}
