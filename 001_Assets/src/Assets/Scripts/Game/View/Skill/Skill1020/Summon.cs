/*
 * Summons a new hero from a dead target. It counts the summon in the target's `LimitTimes`, builds
 * fresh dynamic data from the layout's template, star, grade and level, and clones the template's
 * `HeroData`. It then creates the hero under the caster's side and marks it `Summoned` before it
 * enters the BORN state.
 */
using UnityEngine;

public class Summon : HitEffect
{

    Layout_Summon _mLayout;
    Layout_Summon _layout
    {
        get
        {
            if (_mLayout == null)
            {
                _mLayout = layout as Layout_Summon;
            }
            return _mLayout;
        }
    }
	
    public int tplID { get { return _layout.tplID; } }
    public int star { get { return _layout.star; } }
    public int grade { get { return _layout.grade; } }
    public int level { get { return _layout.level; } }
	
    protected override void _Apply(Hero attacker, Hero target, int discount)
    {
        // The count lives on the dead target, so repeated summons from the same target add up; the
        // component is created on first use.
        LimitTimes limit = target.GetComponent<LimitTimes>();
        if (limit == null)
        {
            limit = target.matchObject.AddComponent<LimitTimes>();
        }
        limit.count++;

        // 添加敌人Summoned标识 简化显示对象等
        int idOffset = 10000;
        // For example, id 5 gives 10005 and id -5 gives -10005, so the sign of the id is kept.
        if (target.dynamicData.id < 0)
        { // 使得被召唤目标必是另一方
            idOffset *= -1;
        }

        HeroDynamicData summonedData = new HeroDynamicData();
        // The cast to short wraps sums outside its range, e.g. 25000 + 10000 becomes -30536.
        summonedData.id = (short)(target.dynamicData.id + idOffset);  // 配置召唤的目标英雄ID
        summonedData.tplID = tplID;
        summonedData.star = star;
        summonedData.grade = grade;
        summonedData.level = level;
        summonedData.other = new HeroDynamicData.OtherDotaData()
        {
            teamID = target.dynamicData.other.teamID
        };

		HeroData summonedHeroData = (HeroData)HeroManager.instance.GetHeroDataClone(tplID);
		summonedHeroData.dynamicData = summonedData;

		// The pooled prefab is looked up by the template id as a string, matching the data cloned
		// above.
		MatchObject newHeroMatchObject = new MatchObject(Pool.GetPrefab(_layout.tplID.ToString()));

		// The new hero joins the caster's side, chosen from `mHero`, not from the target's team.
		if (mHero.isRealMine)
		{
			MatchManager.instance.myTeamMO.AddChild(newHeroMatchObject);
		}
		else
		{
			MatchManager.instance.oppTeamMO.AddChild(newHeroMatchObject);
		}

		Hero summonedHero = HeroUtil.BulidHero(newHeroMatchObject, summonedHeroData);
		summonedHero.baseData = summonedHeroData;
		summonedHero.AddEffect<Summoned>();		// 召唤物状态标识 需要在显示新武将之前完成创建

        // BORN is forced only after `Summoned` has been attached.
        summonedHero.SetState(HeroState.BORN, true);

        if (!MatchManager.instance.isQuickly)
        {
            MatchManager.instance.PushFrameData(new FFloatText(mHero, FloatTextType.BUFF, "floating_text_summon"));
        }
    }

    public override bool IsApplicable(Hero attacker, Hero target)
    {
        // Only dead targets can be summoned from.
        return target.state == HeroState.DEAD;
    }

}
