/*
 * One fight record row with attacker and defender names, result, plundered resources and a watch
 * button.
 */
using UnityEngine;

public class Layout_GuildFightStatisticsItem : MonoBehaviour
{

    public UILabel offensiveName;
    public UILabel defendName;
    public UILabel result;
	public UILabel plunderRes;
    public UIButton watchBtn;
}
