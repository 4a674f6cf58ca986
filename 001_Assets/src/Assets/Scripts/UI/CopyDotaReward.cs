/*
 * Shows the victory and reward screen after a battle won, and sends the player onward.
 * UpdateContent sets which buttons and victory art are shown for the battle type, then starts
 * _IntervalShow, which reveals stars, exp, coins, item icons and hero cards in timed steps.
 * _ShowNumChange and _ShowImageIcon run as side coroutines during that sequence. Button listeners
 * added in _Init are removed in _Dispose, because the panel goes back to a pool and is shown again
 * later. The exit buttons save the battle record, drop DotaModule and send EXTERNAL_EXIT_DOTA.
 * When a fight is still waiting, a five-second hint instead leads straight into the next fight.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using Basic.Utils;
using Basic.Managers;
using Config;

public class CopyDotaReward : Panel
{
	/// <summary>
	/// Vertical drop of the outer stars in the three-star layout.
	/// </summary>
	private const float verticalSpace = 20f;
	/// <summary>
	/// Horizontal distance between the centres of neighbouring stars.
	/// </summary>
	private const float horizontalSpace = 137.5f;
	private Layout_CopyDotaReward _mLayout;
	/// <summary>
	/// Position of the middle star, the point the star layouts are built around. _Init sets it
	/// again each time the panel opens.
	/// </summary>
	private Vector3 midStarPos = new Vector3(12.5f, 195f, 0f);
	private int _leaveSeconds = 10;
	private GameObject _hint;

	private Layout_CopyDotaReward _layout
	{
		get
		{
			if(_mLayout == null)
			{
				_mLayout = GetComponent<Layout_CopyDotaReward>();
			}
			return _mLayout;
		}
	}

	public UISprite[] imgStars {get {return _layout.imgStars;}}
	public UISprite imgVictory {get {return _layout.imgVictory;}}
	public UILabel txtLv {get {return _layout.txtLv;}}
	public UILabel txtExp {get {return _layout.txtExp;}}
	public UILabel txtCoin {get {return _layout.txtCoin;}}
	public Phalanx phalanxHero {get {return _layout.phalanxHero;}}
	public Phalanx phalanxItem {get {return _layout.phalanxItem;}}
	public UIButton btnAgain {get {return _layout.btnAgain;}}
	public UIButton btnNext {get {return _layout.btnNext;}}
	public UIButton btnData {get {return _layout.btnData;}}
	public UIButton btnExpeditionNext {get {return _layout.btnExpeditionNext;}}
	public UILabel countDown {get {return _layout.countDown;}}
	public GameObject goLight {get {return _layout.goLight;}}
	public List<GameObject> goParent {get {return _layout.goParent;}}

	DotaProxy proxy
	{
		get 
		{
			DotaProxy dotaProxy = PureMVC.Patterns.Facade.Instance.RetrieveProxy(DotaProxy.NAME) as DotaProxy;
			return dotaProxy;
		}
	}

	public float showInterval{ get { return _layout.showInterval; } }

	public float starShowInterval{ get { return _layout.starShowInterval; } }

	/// <summary>
	/// Counts _leaveSeconds down once per second and writes the remaining time to countDown. When
	/// it reaches zero it calls OnClickBtnNext. Starting from 10, that call comes after ten
	/// seconds.
	/// </summary>
	IEnumerator _DoCountDown()
	{
		while (_leaveSeconds > 0)
		{
			yield return new WaitForSeconds(1f);
			_leaveSeconds--;
			countDown.text = OTManager.Get("copy_auto_exit_notice", new string[]{_leaveSeconds.ToString()});
			if(_leaveSeconds == 0)
			{
				OnClickBtnNext();
			}
		}
	}

	protected override void _Init()
	{
		// When a fight is still waiting to be processed, _Countdown closes this panel on its own
		// and starts that fight.
		if (proxy.ExistUnProcessFight())
		{
			StartCoroutine(_Countdown());
		}

		Audio.StopMusic();
		Audio.Play("FightVictory", false);
		midStarPos = new Vector3(12.5f, 195f, 0f);
		// Both the expedition button and the again button call _OnClickBtnAgain. Each += here
		// needs a matching -= in _Dispose, or handlers pile up each time the pooled panel is
		// reused.
		Pool.GetComponent<UIEventListener> (btnAgain).onClick += _OnClickBtnAgain;
		Pool.GetComponent<UIEventListener> (btnNext).onClick += _OnClickBtnNext;
		Pool.GetComponent<UIEventListener> (btnData).onClick += _OnClickBtnData;
		Pool.GetComponent<UIEventListener> (btnExpeditionNext).onClick += _OnClickBtnAgain;
		base._Init ();
	}

	/// <summary>
	/// Shows a hint counting 5, 4, 3, 2, 1, one second each, then recycles this panel. After that
	/// it starts the next fight, but only if PrepareFight returns true. _Dispose recycles the hint.
	/// </summary>
	IEnumerator _Countdown()
	{
		_hint = Pool.GetUI("GUI_Hint");
		UILabel txtHint = UIUtil.GetChildByName<UILabel>(_hint, "Label");
		int left = 5;
		while(left > 0)
		{
			txtHint.text = OTManager.Get("guild_fight_left_time", new string[]{left.ToString()});
			left--;
			yield return new WaitForSeconds(1f);
		}
		Pool.Recycle(this.gameObject);
		DotaModule module = ModuleManager.instance.FindAdditionalModule<DotaModule>();
		if(module.PrepareFight())
		{
			module.Fight();
		}
	}

	protected override void _Dispose()
	{
		if(_hint != null)
		{
			Pool.Recycle(_hint);
			_hint = null;
		}
		// Hides every reveal section and empties both grids, so the next showing starts hidden and
		// _IntervalShow can reveal it again.
		goParent.ForEach(item => item.SetActive(false));
		phalanxHero.Reset(0, 0 ,0); 
		phalanxItem.Reset(0, 0 ,0); 
		Pool.GetComponent<UIEventListener> (btnAgain).onClick -= _OnClickBtnAgain;
		Pool.GetComponent<UIEventListener> (btnNext).onClick -= _OnClickBtnNext;
		Pool.GetComponent<UIEventListener> (btnData).onClick -= _OnClickBtnData;
		Pool.GetComponent<UIEventListener> (btnExpeditionNext).onClick -= _OnClickBtnAgain;
		base._Dispose ();
	}

	void _OnClickBtnData(GameObject go)
	{
		Pool.GetUI ("GUI_DotaDataUI");
	}

	public void OnClickBtnNext()
	{
		_OnClickBtnNext(gameObject);
	}

	/// <summary>
	/// Saves the record, closes the wipe-reward and statistics panels if they are open, and closes
	/// this panel. It then removes DotaModule and sends the exit notification with true as the
	/// second value.
	/// </summary>
	void _OnClickBtnNext(GameObject go)
	{
		DotaProxy proxy = PureMVC.Patterns.Facade.Instance.RetrieveProxy(DotaProxy.NAME) as DotaProxy;
		SaveBattleRecord(proxy);
		BookProxy bookProxy = PureMVC.Patterns.Facade.Instance.RetrieveProxy(BookProxy.NAME) as BookProxy;

		MutualDotaData data = proxy.data;
		if(UIUtil.GetPanel<WipeRewardInfo>() != null)
		{
			Pool.Recycle(UIUtil.GetPanel<WipeRewardInfo>().gameObject);
		}
		if(UIUtil.GetPanel<DotaStatistics>() != null)
		{
			Pool.Recycle(UIUtil.GetPanel<DotaStatistics>().gameObject);
		}

		Pool.Recycle(this.gameObject);

		ModuleManager.instance.RemoveAdditionalModule(typeof(DotaModule));
		PureMVC.Patterns.Facade.Instance.SendNotification("EXTERNAL_EXIT_DOTA", new object[]{data,true});
	}

	void _OnClickBtnAgain(GameObject go)
	{
		// For GuildDota, when PrepareFight succeeds, the next fight starts without leaving.
		// Otherwise, and for every other type, control falls to the block below, which exits with
		// false.
		Pool.Recycle(this.gameObject);
		//连续布阵
		DotaProxy proxy = PureMVC.Patterns.Facade.Instance.RetrieveProxy(DotaProxy.NAME) as DotaProxy;
		if (proxy.type == DotaType.GuildDota) 
		{
			DotaModule module = ModuleManager.instance.FindAdditionalModule<DotaModule>();
			if(module.PrepareFight())
			{
				module.Fight();
				return;
			}
		}
		{
			SaveBattleRecord (proxy);
			MutualDotaData data = proxy.data;
			ModuleManager.instance.RemoveAdditionalModule (typeof(DotaModule));
			PureMVC.Patterns.Facade.Instance.SendNotification ("EXTERNAL_EXIT_DOTA", new object[]{ data, false });
		}
	}

	/// <summary>
	/// Writes to PlayerPrefs only for a win with a non-empty key and a non-empty record. Save then
	/// flushes the value to disk.
	/// </summary>
	static void SaveBattleRecord(DotaProxy proxy)
	{
		if (proxy.isWin && !string.IsNullOrEmpty (proxy.battleRecordKey) && !string.IsNullOrEmpty (proxy.battleRecord)) {
			PlayerPrefs.SetString (proxy.battleRecordKey, proxy.battleRecord);
			PlayerPrefs.Save ();
		}
	}

	/// <summary>
	/// Expedition, GuildDota and PVP show only the expedition button, which also calls
	/// _OnClickBtnAgain, plus a delayed victory image instead of stars. Normal shows the again
	/// button only when the book turn allows repeats.
	/// </summary>
	public void UpdateContent(int star, MutualDotaData data, int heroExpReward = 0)
	{
		btnExpeditionNext.gameObject.SetActive(false);
		switch (proxy.type)
		{
			case DotaType.Activity:
				btnNext.gameObject.SetActive(false);
				imgVictory.gameObject.SetActive(false);
				btnAgain.gameObject.SetActive(true);
				SetStarDisable();
				StartCoroutine(SetImgVivtoryTrue());
				break;
			case DotaType.Expedition:
			case DotaType.GuildDota:
			case DotaType.PVP:
				goParent[0].SetActive(true);
				btnNext.gameObject.SetActive(false);
				btnAgain.gameObject.SetActive(false);
				btnExpeditionNext.gameObject.SetActive(true);
				SetStarDisable();
				StartCoroutine(SetImgVivtoryTrue());
				break;
			case DotaType.Elite:
				btnExpeditionNext.gameObject.SetActive(false);
				btnNext.gameObject.SetActive(true);
				btnAgain.gameObject.SetActive(true);
				imgVictory.gameObject.SetActive(false);
				break;
			case DotaType.Normal:
				btnExpeditionNext.gameObject.SetActive(false);
				btnNext.gameObject.SetActive(true);
				btnAgain.gameObject.SetActive(BookManager.instance.GetBookTurn(data.id).turn.canRepeate);
				imgVictory.gameObject.SetActive(false);
				break;
			default: break;
		}

		StartCoroutine(_IntervalShow(star, data, heroExpReward));
	}

	/// <summary>
	/// The tutorial notifications only fire for Normal battles with the listed ids. Stars are used
	/// for every type except PVP, GuildDota and Expedition.
	/// </summary>
	IEnumerator _IntervalShow(int star, MutualDotaData data, int heroExpReward)
	{
        if (proxy.data.type == DotaType.Normal)
        {
            Config.BookTurn turn = BookManager.instance.GetBookTurn(data.id);
            if (proxy.data.id == 100001001)
            {
                PureMVC.Patterns.Facade.Instance.SendNotification ("SHOW_TOTURIAL", new object[]{ToturialType.U_201_2, 1});
            }
            else if (turn.id == 100001002){
                PureMVC.Patterns.Facade.Instance.SendNotification ("SHOW_TOTURIAL", new object[]{ToturialType.U_202_2, 1});
            }
            else if (turn.id == 100001003){
                PureMVC.Patterns.Facade.Instance.SendNotification ("SHOW_TOTURIAL", new object[]{ToturialType.U_203_2, 1});
            }
            else if (turn.id == 100001004){
                PureMVC.Patterns.Facade.Instance.SendNotification ("SHOW_TOTURIAL", new object[]{ToturialType.U_204_2, 1});
            }
            else if (turn.id == 100001005){
                PureMVC.Patterns.Facade.Instance.SendNotification ("SHOW_TOTURIAL", new object[]{ToturialType.U_205_2, 1});
            }
        }

        print("_IntervalShow");
		List<MutualDotaData.DotaReward> rewards = data.rewards;
		int i = 0;

		yield return new WaitForSeconds(showInterval);
		goParent[0].SetActive(true);

		if(proxy.type != DotaType.PVP && proxy.type != DotaType.GuildDota && proxy.type != DotaType.Expedition)
		{
			if (star == 1)
			{
				// Example with midStarPos (12.5, 195): one star sits at (12.5, 195). Two stars go
				// at (-56.25, 195) and (81.25, 195). For three, the outer stars go at (-125, 175)
				// and (150, 175).
				imgStars[0].transform.localPosition = midStarPos;
			}
			else if (star == 2)
			{
				imgStars[0].transform.localPosition = midStarPos - 0.5f * horizontalSpace * Vector3.right;
				imgStars[1].transform.localPosition = midStarPos + 0.5f * horizontalSpace * Vector3.right;
			}
			else if(star == 3)
			{
				imgStars[0].transform.localPosition = midStarPos - horizontalSpace * Vector3.right - verticalSpace * Vector3.up;
				imgStars[1].transform.localPosition = midStarPos;
				imgStars[2].transform.localPosition = midStarPos + horizontalSpace * Vector3.right - verticalSpace * Vector3.up;
			}
			
			i = 0;
			// Stars appear one after another, starShowInterval apart. Those at index star or
			// higher are hidden, but their animation is still played. A value of 3 needs at least
			// three sprites in imgStars.
			while(i < imgStars.Length)
			{ 
				if( i > 0 )
				{
					yield return new WaitForSeconds(starShowInterval);
				}
				
				imgStars[i].enabled = i < star;
				imgStars[i].gameObject.SetActive(i < star);
				imgStars[i].transform.GetComponent<Animation>().Play();
				i++;
			}
			
			yield return new WaitForSeconds(showInterval);
		}else{
			imgVictory.gameObject.SetActive(true);	
		}


		goLight.gameObject.SetActive(true);

		txtLv.text = "LV: " + PlayerManager.me.playerLevel;

		// Exp rewards have type 2 and coin rewards type 1. Find takes only the first match of each
		// type.
		MutualDotaData.DotaReward expReward = rewards.Find (r => r.type == 2);
		MutualDotaData.DotaReward coinReward = rewards.Find (r => r.type == 1);

		goParent[1].SetActive(true);
        goParent [1].GetComponent<TweenScale> ().PlayForward ();
		if (expReward != null) {

			// PVP battles and players at level 90 show 0 exp, even when an exp reward exists.
			if(proxy.data.type != DotaType.PVP && PlayerManager.me.playerLevel != 90)
			{
				StartCoroutine (_ShowNumChange (txtExp, expReward.count));
			}
			else
			{
				txtExp.text = "0";
			}
		} else {
			txtExp.text = "0";
		}

		if (coinReward != null) {
			StartCoroutine(_ShowNumChange (txtCoin, coinReward.count));
		} else {
			txtCoin.text = "0";
		}

		StartCoroutine(_ShowImageIcon(rewards));

		goParent[2].SetActive(true);
        goParent [2].GetComponent<TweenScale> ().PlayForward ();
		phalanxHero.Reset(1, data.dotaMyData.Count, data.dotaMyData.Count); 
		// Asks for every hero card first, then fills the cards in a second loop.
		for(i = 0; i < data.dotaMyData.Count; i++)
		{
            phalanxHero.Get<HeroReward>(i);
		}


        for (i = 0; i < data.dotaMyData.Count; i++)
        {
            // Goes through the list backwards, so card 0 gets the last hero. Each card shows its
            // hero, then after popOutTime its exp gain, then waits popOutTime again.
            var hero = data.dotaMyData[data.dotaMyData.Count-i-1];
            phalanxHero.Get<HeroReward>(i).UpdateContent(hero);
            yield return new WaitForSeconds(popOutTime);
            phalanxHero.Get<HeroReward>(i).UpdateExp(hero, heroExpReward);
            yield return new WaitForSeconds(popOutTime);
        }
    }

	IEnumerator _ShowImageIcon(List<MutualDotaData.DotaReward> rewards)
	{
		// Only rewards of type 3 become icons.
		List<MutualDotaData.DotaReward> itemRewards = rewards.FindAll(r => r.type == 3);
		//物品叠加
		List<MutualDotaData.DotaReward> rewardsCopy = new List<MutualDotaData.DotaReward>();
		for(int i = 0; i < itemRewards.Count; i ++)
		{
			if(rewardsCopy.Exists(item => item.item_id == itemRewards[i].item_id))
			{
				// Entries with the same item_id are merged into the first one found. For example,
				// counts 2 and 3 for one item give a single icon showing 5. The sum is written
				// into that reward object itself, which is also held in data.rewards.
				rewardsCopy.Find(item => item.item_id == itemRewards[i].item_id).count += itemRewards[i].count;
			}
			else
			{
				rewardsCopy.Add(itemRewards[i]);
			}
		}
		phalanxItem.Reset(1, rewardsCopy.Count, rewardsCopy.Count); 
		for(int i = 0; i < rewardsCopy.Count; i ++)
		{
			phalanxItem.Get<ImageIcon>(i).UpdateContent(rewardsCopy[i].item_id, rewardsCopy[i].count);
		}

        goParent[3].SetActive(true);
        goParent[3].GetComponent<TweenScale>().PlayForward();
        yield return new WaitForSeconds(showInterval);
		goParent[4].SetActive(true);
        goParent[4].GetComponent<TweenScale>().PlayForward();
    }

	/// <summary>
	/// Counts the label up from zero in steps of a tenth of the difference, at least 1, with one
	/// step every 0.01 s. The last step is clamped to finalNum. Example: 250 shows +25, +50 … +250,
	/// and 7 counts up by 1. A finalNum of 0 or less shows at once.
	/// </summary>
	IEnumerator _ShowNumChange(UILabel txtNum, int finalNum, int originalNum = 0)
	{
		int num = 0; 
		// The counter starts at 0 even when originalNum is not zero. originalNum only changes the
		// step size.
		int step = Math.Max((finalNum - originalNum) / 10, 1);
		while(true)
		{
			if(num < finalNum)
			{
				num += step;
				num = num > finalNum ? finalNum : num;
				txtNum.text = "+" + num;
				yield return new WaitForSeconds(0.01f);
			}
			else
			{
				txtNum.text = "+" + finalNum;
				yield break;
			}
		}

	}

	void SetStarDisable()
	{
		for(int i = 0; i < imgStars.Length; ++i)
		{
			imgStars[i].enabled = false;
		}
		goLight.gameObject.SetActive(false);
	}

	/// <summary>
	/// Shows the victory image after popOutTime, then the light after another popOutTime.
	/// </summary>
	IEnumerator SetImgVivtoryTrue()
	{
		yield return new WaitForSeconds(popOutTime);
		imgVictory.gameObject.SetActive(true);
		yield return new WaitForSeconds(popOutTime);
		goLight.gameObject.SetActive(true);
	}
}
