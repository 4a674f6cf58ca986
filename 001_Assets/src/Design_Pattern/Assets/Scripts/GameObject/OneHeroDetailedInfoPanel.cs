/*
 * Fills a hero detail panel, which is neither a popup nor masked, with the hero's description and
 * a stat list; on init it replays its slide and fade tweens from the start. Child widgets are
 * found by name on the first UpdateOneHeroDetailedInfo call and reused after that. The stat list
 * begins with three growth values for the hero's current star, then adds one line per property
 * whose base plus equipment value is positive, with any bonus shown in green.
 */
using UnityEngine;
using System.Collections.Generic;
using Basic.Managers;

public class OneHeroDetailedInfoPanel : Panel
{
	/// <summary>
	/// NGUI colour tags: a hex code starts a colour, and [-] returns to the previous colour.
	/// </summary>
	private const string COLORRED = "[FF0000]";
	private const string COLORGREEN = "[00FF00]";
	private const string COLOREND = "[-]";

	private UITextList _txtHeroIntroduce;
	private UITextList _txtHeroProperty;
	private UILabel _txtHeroPropertyTitle; 

	protected override void _PreStart()
	{
		isPopup = false;
		hasMask = false;
	}

	protected override void _Init()
	{
		GetComponent<TweenPosition>().ResetToBeginning();
		GetComponent<TweenPosition>().PlayForward();

		GetComponent<TweenAlpha>().ResetToBeginning();
		GetComponent<TweenAlpha>().PlayForward();
	}

	private bool _isReferenceInited;
	/// <summary>
	/// Guarded by _isReferenceInited, so later updates skip the name searches.
	/// </summary>
	private void _InitReferences()
	{
		if (_isReferenceInited) return;

		_txtHeroIntroduce = UIUtil.GetChildByName<UITextList>(gameObject, "txtHeroIntroduce");
		_txtHeroProperty = UIUtil.GetChildByName<UITextList>(gameObject, "txtHeroProperty");
		_txtHeroPropertyTitle = UIUtil.GetChildByName<UILabel>(gameObject, "txtHeroPropertyTitle");

		_isReferenceInited = true;
	}

	public void UpdateOneHeroDetailedInfo(HeroData heroData)
	{
		_InitReferences();

		_txtHeroIntroduce.Clear();
		// The description holds line breaks as the literal characters backslash r backslash n;
		// they become real line breaks here.
		_txtHeroIntroduce.Add(heroData.desc.Replace("\\r\\n", "\r\n"));		
		_txtHeroProperty.Clear();
		// Growth arrays are indexed by the current star and stored in tenths, so a stored 25 shows
		// as 2.5.
		_txtHeroProperty.Add(COLORRED + Basic.Managers.OTManager.Get("Hero_strength_growup") + "：" + COLOREND + ((float)heroData.strengthGrowup[heroData.dynamicData.starIndex] / 10).ToString());
		_txtHeroProperty.Add(COLORRED + Basic.Managers.OTManager.Get("Hero_intelligence_growup") + "：" + COLOREND + ((float)heroData.intelligenceGrowup[heroData.dynamicData.starIndex] / 10).ToString());
		_txtHeroProperty.Add(COLORRED + Basic.Managers.OTManager.Get("Hero_agility_growup") + "：" + COLOREND + ((float)heroData.agilityGrowup[heroData.dynamicData.starIndex] / 10).ToString());
		Dictionary<int, AllProperty> heroAllProperty = HeroManager.instance.GetHeroAllPropertyData(heroData);
		// A property is skipped when heroProperty plus equipsProperty is zero or less, even if
		// skillProperty is positive.
		foreach (var item in heroAllProperty.Keys)
		{
			if (heroAllProperty[item].heroProperty + heroAllProperty[item].equipsProperty > 0)
			{
				// Keys 20 and 18 are shown as percentages. For example, base 5, equipment 3 and
				// skill 2 give "name: 5%  + 10%", with the bonus in green.
				if (item == 20 || item == 18)
				{
					if (heroAllProperty[item].equipsProperty > 0 || heroAllProperty[item].skillProperty > 0)
					{
						_txtHeroProperty.Add(heroAllProperty[item].heroPropertyName + ": " + heroAllProperty[item].heroProperty + "%" + "  + " + COLORGREEN + (heroAllProperty[item].equipsProperty + heroAllProperty[item].skillProperty) + "%" + COLOREND);
					}
					else
					{
						_txtHeroProperty.Add(heroAllProperty[item].heroPropertyName + ": " + heroAllProperty[item].heroProperty + "%");
					}
				}
				else
				{
					// The same split for plain values: the green part appears only when equipment
					// or skill adds something, for example "name: 120 + 30".
					if (heroAllProperty[item].equipsProperty > 0 || heroAllProperty[item].skillProperty > 0)
					{
						_txtHeroProperty.Add(heroAllProperty[item].heroPropertyName + ": " + heroAllProperty[item].heroProperty + " + " + COLORGREEN + (heroAllProperty[item].equipsProperty + heroAllProperty[item].skillProperty) + COLOREND);
					}
					else
					{
						_txtHeroProperty.Add(heroAllProperty[item].heroPropertyName + ": " + heroAllProperty[item].heroProperty);
					}
				}
			}
		}
	}
}
