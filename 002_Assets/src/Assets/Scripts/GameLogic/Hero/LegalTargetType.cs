/*
 * Serializable target filter: a side, allowed hero types and states, specific hero IDs, and
 * whether the acting hero itself may be chosen.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class LegalTargetType
{
	public enum Side
	{
		Team,
		Opp,
		All,
		/// <summary>
		/// These aliases share values with the names above, so Enemy equals Team, Partner equals
		/// Opp and Both equals All, and a comparison cannot tell them apart.
		/// </summary>
		Enemy = Team, Partner = Opp, Both = All,
	}

	/// <summary>
	/// Defaults select the Opp side with the three listed types and four listed states, no specific
	/// IDs, and self excluded.
	/// </summary>
	public Side side = Side.Opp;
	public List<HeroType> heroTypes = new List<HeroType>
	{
		HeroType.Intelligence,
		HeroType.Strength,
		HeroType.Agility,
	};
	public List<HeroState> heroStates = new List<HeroState>
	{
		HeroState.Idle,
		HeroState.InAction,
		HeroState.Ready,
		HeroState.Disabled,
	};
	public List<int> heroIDs = new List<int>();
	public bool selfLegal;
}
