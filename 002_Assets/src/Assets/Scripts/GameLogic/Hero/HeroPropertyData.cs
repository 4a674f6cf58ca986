/*
 * Serializable record pairing a hero property and its effect object and position with a base value
 * and a per-level increment.
 */
using UnityEngine;

[System.Serializable]
public class HeroPropertyData
{
	public EffectPos fxPos;
	public GameObject fx;
	public HeroProperty property;
	public int baseValue;
	public int deltaByLv;
}
