/*
 * Applies a LegalTargetType rule set to a candidate hero. It rejects the hero itself when
 * selfLegal is off, any state not listed in heroStates, any template ID outside a non-empty
 * heroIDs, and a side mismatch. The two methods differ only in how they judge side.
 */
using System;

[Serializable]
public class LegalTargetTypeAdjust
{
    private LegalTargetType _legal;

    public LegalTargetTypeAdjust(LegalTargetType legal)
    {
        this._legal = legal;
    }

    public bool IsLegalByPreferredTarget(Hero mHero, Hero preferredTarget, Hero target)
    {
        if (!this._legal.selfLegal && mHero == target)
        {
            return false;
        }
        // An empty heroStates list rejects every target.
        if (!this._legal.heroStates.Exists(ps => ps == target.state))
        {
            return false;
        }
        if ((this._legal.heroIDs.Count > 0) && !this._legal.heroIDs.Contains(target.baseData.tplID))
        {
            return false;
        }
        // Any side other than Both requires the target to share the preferred target's realTeamID.
        if ((this._legal.side != LegalTargetType.Side.Both) && (preferredTarget.realTeamID != target.realTeamID))
        {
            return false;
        }
        return true;
    }

    public bool IsLegal(Hero mHero, Hero target)
    {
        if (!this._legal.selfLegal && mHero == target)
        {
            return false;
        }
        if (!this._legal.heroStates.Exists(ps => ps == target.state))
        {
            return false;
        }
        if ((this._legal.heroIDs.Count > 0) && !this._legal.heroIDs.Contains(target.baseData.tplID))
        {
            return false;
        }
        // Side Enemy rejects a target whose realTeamID differs from the attacker's teamID, and
        // Partner rejects one whose realTeamID equals it; any other side skips this check.
        if (((this._legal.side == LegalTargetType.Side.Enemy) && (mHero.teamID != target.realTeamID)) || ((this._legal.side == LegalTargetType.Side.Partner) && (mHero.teamID == target.realTeamID)))
        {
            return false;
        }
        return true;
    }
}
