/*
 * Shows the player's physical strength as current/max on the txt_vit label. A coroutine started in
 * OnEnable refreshes it once per second, estimating regeneration since the server's last update.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PhyStrengthUpdateControl : MonoBehaviour {

	private const int UPDATE_TIME_SPACING = 360;
	UILabel _labPhyStrengthNum;
	void Awake(){
		_labPhyStrengthNum = UIUtil.GetChildByName<UILabel>(gameObject,"txt_vit");
	}

	void OnEnable(){
		StartCoroutine(StartCalculatePs());
	}
	
	IEnumerator StartCalculatePs(){
		while(true){
			UpdatePs();
			yield return new WaitForSeconds(1);
		}
	}
	
	/// <summary>
	/// Adds one point per 360 units of elapsed interval, counted in whole steps, and clamps the
	/// result to max. For example, server 10, max 50 and interval 1000 give 10 + 2 = 12, shown as
	/// 12/50.
	/// </summary>
	public void UpdatePs(){
		int nowServerPhyStrength = PlayerPhysicalStrengthManager.Instance.NowServerPlayerPhyStrength;
		int maxPhyStrength = PlayerManager.me.playerMaxPhysicalStrength;
		int lastUpdateTime = PlayerPhysicalStrengthManager.Instance.LastUpdatePhyStrengthTime; 
		int nowUpdateTime =  (int)TimeManager.instance.GetTimeInterval(lastUpdateTime);
		if(nowServerPhyStrength < maxPhyStrength){
			nowServerPhyStrength += nowUpdateTime / UPDATE_TIME_SPACING;
			if(nowServerPhyStrength >= maxPhyStrength){
				nowServerPhyStrength = maxPhyStrength;
			}
			_labPhyStrengthNum.text = nowServerPhyStrength.ToString() + "/" + maxPhyStrength.ToString();
		}else if(nowServerPhyStrength > maxPhyStrength){
			_labPhyStrengthNum.text = "[03e2fc]" + nowServerPhyStrength + "[-]/" + maxPhyStrength;
		}else{
			_labPhyStrengthNum.text =nowServerPhyStrength.ToString() + "/" + maxPhyStrength.ToString();
		}
		// The estimate is written back to the player only when the server has given an update time
		// above zero.
		if(lastUpdateTime>0)
			PlayerManager.me.playerPhysicalStrength = nowServerPhyStrength;
	}
}
