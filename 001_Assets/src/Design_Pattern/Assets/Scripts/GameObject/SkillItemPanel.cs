/*
 * Shows the skill point count and refill countdown, and lays out four SkillInfo rows for one hero.
 * _Init starts a coroutine that polls every half second and subscribes to player updates. _Dispose
 * unsubscribes and calls proxy.UploadPushSkills. Updatetent stores the hero ID, so player updates
 * and the poll can later redraw the same hero.
 */
using UnityEngine;
using PureMVC.Patterns;
using System.Collections;
using System;
using Basic.Managers;

public class SkillItemPanel : Panel
{
	private Layout_SkillItemPanel _mLayout;
	private Layout_SkillItemPanel _layout
	{
		get
		{
			if (_mLayout == null)
			{
				_mLayout = GetComponent<Layout_SkillItemPanel>();
			}
			return _mLayout;
		}
	}

	public PhalanxTeam phalanx { get { return _layout.phalanx; } }
	public UILabel ableAdd { get { return _layout.ableAdd; } }
	public UILabel surplusTime { get { return _layout.surplusTime; } }

	/// <summary>
	/// SkillInfo reads this before each upgrade; the poll and UpdatePoint keep it current.
	/// </summary>
	public int point;
	int _difftime;
	int _heroid;

	public HeroProxy proxy
	{
		get
		{
			return Facade.Instance.RetrieveProxy(HeroProxy.NAME) as HeroProxy;
		}
	}

	protected override void _Init()
	{
		_heroid = 0;
		GetComponent<TweenAlpha>().ResetToBeginning();
		GetComponent<TweenPosition>().ResetToBeginning();
		GetComponent<TweenPosition>().PlayForward();
		GetComponent<TweenAlpha>().PlayForward();		
		StartCoroutine(Surpuls());
		EventManager.AddListener<Action>(PlayerManager.instance, "UPDATE_PLAYER", _OnPlayerInfoUpdate);
	}

	internal void UpdatePoint()
	{
		point = SkillTimeManager.instance.skill.point;
	}

	IEnumerator Surpuls()
	{
		// At the VIP level's max_skill_pots the timer shows the "full" text. Below it, the seconds
		// are shown as a TimeSpan, so 125 shows 00:02:05.
		while (true)
		{
			_difftime = SkillTimeManager.instance.GetTime();
			point = SkillTimeManager.instance.skillPoint;
			ableAdd.text = point.ToString();
			if (point == TPLManager.instance.vipTplItems[(int)PlayerManager.me.playerVipLevel].max_skill_pots)
			{
				_difftime = 0;
				surplusTime.text = Basic.Managers.OTManager.Get("Hero_skill_point_full");
			}
			else
			{
				surplusTime.text = System.TimeSpan.FromSeconds(_difftime).ToString();
			}
			if (point < TPLManager.instance.vipTplItems[(int)PlayerManager.me.playerVipLevel].max_skill_pots)
			{
				// At exactly one point, the rows are redrawn for the stored hero.
				if (point == 1)
				{
					Updatetent(_heroid);
				}
				if (_difftime <= 0)
				{
					_difftime = TPLManager.instance.vipTplItems[(int)PlayerManager.me.playerVipLevel].max_skill_pots;
				}
			}
			yield return new WaitForSeconds(0.5f);
		}
	}

	public void Updatetent(int id)
	{
		_heroid = id;
		HeroData HD = HeroManager.instance.GetHeroByPetid(id);
		if (HD != null)
		{
			phalanx.Reset(4, 1, 4);
			bool isOpen = false;
			// Slots unlock by grade: slot 0 at grade 0, slot 1 at 1, slot 2 at 3 and slot 3 at 6.
			// For example, grade 3 opens slots 0 to 2.
			for (int i = 0; i < 4; i++)
			{
				if (i == 0 && HD.dynamicData.gradeIndex >= 0)
				{
					isOpen = true;
				}
				if (i == 1 && HD.dynamicData.gradeIndex >= 1)
				{
					isOpen = true;
				}
				if (i == 2 && HD.dynamicData.gradeIndex >= 3)
				{
					isOpen = true;
				}
				if (i == 3 && HD.dynamicData.gradeIndex >= 6)
				{
					isOpen = true;
				}
				Pool.GetComponent<SkillInfo>(phalanx.items[i]).UpdateItem(HD.skills[i], HD, isOpen, i);
				// Reset so each slot is judged only against its own threshold.
				isOpen = false;
			}
		}	
	}

	protected override void _Dispose()
	{
		_heroid = 0;
		EventManager.RemoveListener<Action>(PlayerManager.instance, "UPDATE_PLAYER", _OnPlayerInfoUpdate);
		proxy.UploadPushSkills();
	}

	private void _OnPlayerInfoUpdate()
	{
		// Zero means no hero has been chosen yet, so nothing is redrawn.
		if (_heroid != 0)
		{
			Updatetent(_heroid);
		}
	}
}
