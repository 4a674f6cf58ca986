/*
 * Fills one guild row of a robbed-resources ranking from a GuildRobbedResourcesRankItemInfo: badge
 * or rank number, guild name, icon, the robbedRes value and a proportional slider. Awake resolves
 * the widgets by name, and assigning data redraws the row through UpdataData. The slider is scaled
 * by a maximum shared on GuildManager. A click listener is attached in Start and removed in
 * OnDestroy.
 */
using UnityEngine;
using NetProtocol;
using PureMVC.Patterns;
using Basic.Managers;

public class AllRankPanel4GuildRankItem : MonoBehaviour,IAsynPhalanxItem<GuildRobbedResourcesRankItemInfo>
{
	#region 变量
	private UILabel _txtHurt;
	private UILabel _txtRank;
	private UILabel _txtName;
	private UISprite _imgSpBest;
	private UISprite _imgBg;
	private UISprite _imgPlayerIco;
	private UISlider _slider;
	private GuildProxy _proxy;
	private GuildRobbedResourcesRankItemInfo _data;
	#endregion
	#region 生命周期
	void Awake()
	{
		_InitReference();
	}
	
	void _OnClick(GameObject go)
	{
	}
	
	void Start()
	{
		Pool.GetComponent<UIEventListener>(this.gameObject).onClick += _OnClick;
	}
	
	void OnDestroy()
	{
		Pool.GetComponent<UIEventListener>(this.gameObject).onClick -= _OnClick;
	}
	
	#endregion
	
	#region 初始化界面
	void _InitReference()
	{
		// Passing true includes inactive children, so labels hidden in the prefab are still
		// located.
		UILabel[] txts = this.GetComponentsInChildren<UILabel>(true);
		_txtHurt = UIUtil.GetComponentByName<UILabel>(txts,"txtHurt");
		_txtRank = UIUtil.GetComponentByName<UILabel>(txts,"txtRank");
		
		_txtName = UIUtil.GetComponentByName<UILabel>(txts,"txtName");
		_imgSpBest = UIUtil.GetChildByName<UISprite>(this.gameObject,"imgSpBest");
		_imgBg = UIUtil.GetChildByName<UISprite>(this.gameObject,"imgBg");
		_imgPlayerIco = UIUtil.GetChildByName<UISprite>(this.gameObject,"imgPlayerIco");
		UISlider[] sliders = this.GetComponentsInChildren<UISlider>(true);
		_slider = UIUtil.GetComponentByName<UISlider>(sliders,"slider");
		
		_proxy = Facade.Instance.RetrieveProxy(GuildProxy.NAME) as GuildProxy;
		
		
	}
		public GuildRobbedResourcesRankItemInfo data
	{
		get
		{
			return _data;
		}
		set
		{
			// A non-null assignment redraws even if the reference is unchanged. A null assignment
			// only clears _data.
			if(value!=_data)
			{
				_data = value;
			}
			
			if(_data!=null)
			{
				UpdataData(_data);
			}
		}
	}
	#endregion
	
	public void UpdataData(GuildRobbedResourcesRankItemInfo data,bool ifHighLightBackground = true)
	{
		// Ranks 1 to 3 show the badge and hide the number label. Any other rank, including 0 or
		// below, shows the label.
		if(data.rankIndex > 3 || data.rankIndex < 1)
		{
			_txtRank.gameObject.SetActive(true);
			_imgSpBest.gameObject.SetActive(false);
		}
		else
		{
			_txtRank.gameObject.SetActive(false);
			_imgSpBest.gameObject.SetActive(true);
		}
		switch(data.rankIndex)
		{
		case 1:
			_imgSpBest.spriteName = "gh02";
			_imgBg.spriteName = "gh25";
			break;
		case 2:
			_imgSpBest.spriteName = "gh03";
			_imgBg.spriteName = "gh24";
			break;
		case 3:
			_imgSpBest.spriteName = "gh04";
			_imgBg.spriteName = "gh23";
			break;
		default :
			_imgBg.spriteName = "gh22";
			//此处不清管理_txtRank
			break;
		}
		// Ranks of 0 or below show the text under key guild_no rather than a number. For example,
		// rank 0 shows that text and rank 12 shows "12".
		_txtRank.text = data.rankIndex<= 0?OTManager.Get("guild_no"):data.rankIndex.ToString();
		_txtName.text = data.guildName;
		_txtHurt.text = data.robbedRes.ToString();
		_imgPlayerIco.spriteName = data.icon;
		// When the shared maximum is 0 it is set to 100 on GuildManager before dividing, which
		// prevents a division by zero. That change persists for later rows.
		if(GuildManager.instance.guildRankMaxRobbedRes == 0)
		{
			GuildManager.instance.guildRankMaxRobbedRes = 100;
		}
		// For example, robbedRes 150 against a maximum of 600 fills the slider to 0.25.
		_slider.value = (float)data.robbedRes/(float)GuildManager.instance.guildRankMaxRobbedRes;
		
		if(GuildManager.instance.oneselfData!=null &&ifHighLightBackground  && data.guildId == GuildManager.instance.oneselfData.guildId  )
		{
			
		}
	}
}
