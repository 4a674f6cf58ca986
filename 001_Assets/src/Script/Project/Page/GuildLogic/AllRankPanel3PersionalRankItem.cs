/*
 * Fills one player row of a guild ranking list from a GuildPlayerRankItemInfo: rank, nickname,
 * level, icon, the snatch_res value and a slider. The slider is scaled against a shared maximum
 * held by GuildManager. Awake resolves the widgets, and the data setter redraws the row through
 * UpdataData. A click listener is attached in Start and removed in OnDestroy.
 */
using UnityEngine;
using NetProtocol;
using PureMVC.Patterns;

public class AllRankPanel3PersionalRankItem : MonoBehaviour,IAsynPhalanxItem<GuildPlayerRankItemInfo>
{
	#region 变量
	private UILabel _txtHurt;
	private UILabel _txtRank;
	private UILabel _txtLevel;
	private UILabel _txtName;
	private UISprite _imgSpBest;
	private UISprite _imgBg;
	private UISprite _imgPlayerIco;
	private UISlider _slider;
	private GuildProxy _proxy;
	private GuildPlayerRankItemInfo _data;
	
	public GuildPlayerRankItemInfo data
	{
		get
		{
			return _data;
		}
		set
		{
			// A non-null assignment always redraws, even when the value is the same reference. A
			// null assignment clears _data without touching the widgets.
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
		// Passing true also collects inactive children, so labels that start hidden in the prefab
		// are still found by name.
		UILabel[] txts = this.GetComponentsInChildren<UILabel>(true);
		_txtHurt = UIUtil.GetComponentByName<UILabel>(txts,"txtHurt");
		_txtRank = UIUtil.GetComponentByName<UILabel>(txts,"txtRank");
		_txtLevel = UIUtil.GetComponentByName<UILabel>(txts,"txtLevel");
		_txtName = UIUtil.GetComponentByName<UILabel>(txts,"txtName");
		_imgSpBest = UIUtil.GetChildByName<UISprite>(this.gameObject,"imgSpBest");
		_imgBg = UIUtil.GetChildByName<UISprite>(this.gameObject,"imgBg");
		_imgPlayerIco = UIUtil.GetChildByName<UISprite>(this.gameObject,"imgPlayerIco");
		UISlider[] sliders = this.GetComponentsInChildren<UISlider>(true);
		_slider = UIUtil.GetComponentByName<UISlider>(sliders,"slider");
		
		_proxy = Facade.Instance.RetrieveProxy(GuildProxy.NAME) as GuildProxy;
		
		
	}
	
	#endregion
	
	
	public void UpdataData(GuildPlayerRankItemInfo down)
	{
		_txtRank.text = down.rank_index.ToString();
		_txtName.text = down.nickname.ToString();
		_txtLevel.text = down.player_level.ToString();
		_txtHurt.text = down.snatch_res.ToString();
		_imgPlayerIco.spriteName = down.icon;
		// Ranks 1 to 3 swap the number label for a badge sprite. Every other rank keeps the number
		// visible.
		if(data.rank_index > 3 || data.rank_index < 1)
		{
			_txtRank.gameObject.SetActive(true);
			_imgSpBest.gameObject.SetActive(false);
		}
		else
		{
			_txtRank.gameObject.SetActive(false);
			_imgSpBest.gameObject.SetActive(true);
		}
		switch(data.rank_index)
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
			break;
		}
		// A zero maximum is replaced with 100 directly on GuildManager, so the division below
		// never divides by zero. The replaced value stays in place for every later row.
		if(GuildManager.instance.playerRankMaxRobbedRes == 0)
		{
			GuildManager.instance.playerRankMaxRobbedRes = 100;
		}
		// The fill is the player's share of the maximum. For example, snatch_res 40 against a
		// maximum of 200 gives 0.2.
		_slider.value = (float)down.snatch_res/(float)GuildManager.instance.playerRankMaxRobbedRes;
	}
}
