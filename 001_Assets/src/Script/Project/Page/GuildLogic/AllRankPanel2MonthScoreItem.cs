/*
 * Fills one guild ranking row from a GuildRankItemInfo: a top-three badge or a rank number, the
 * guild name and an icon. Awake resolves the child widgets by name and fetches the GuildProxy.
 * Assigning data then redraws the row through UpdataData. A click listener is attached in Start
 * and removed in OnDestroy.
 */
using UnityEngine;
using NetProtocol;
using PureMVC.Patterns;
using Basic.Managers;


public class AllRankPanel2MonthScoreItem : MonoBehaviour, IAsynPhalanxItem<GuildRankItemInfo>
{
	#region 变量
	private UILabel _txtRank;
	private UILabel _txtName;
	private UISprite _imgSpBest;
	private UISprite _imgBg;
	private UISprite _imgPlayerIco;
	private GuildProxy _proxy;
	private GuildRankItemInfo _data;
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
		_txtRank = UIUtil.GetChildByName<UILabel>(this.gameObject,"txtRank");
		_txtName = UIUtil.GetChildByName<UILabel>(this.gameObject,"txtName");
		_imgSpBest = UIUtil.GetChildByName<UISprite>(this.gameObject,"imgSpBest");
		_imgBg = UIUtil.GetChildByName<UISprite>(this.gameObject,"imgBg");
		_imgPlayerIco = UIUtil.GetChildByName<UISprite>(this.gameObject,"imgPlayerIco");
		_proxy = Facade.Instance.RetrieveProxy(GuildProxy.NAME) as GuildProxy;
		
		
	}
	
	#endregion
	public GuildRankItemInfo data
	{
		get
		{
			return _data;
		}
		set
		{
			// Only a different reference is stored, but any non-null value triggers a redraw, so
			// reassigning the same object refreshes the row. Assigning null clears _data and
			// leaves the old content on screen.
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
	public void UpdataData(GuildRankItemInfo data,bool ifHighLightBackground = true)
	{
		// Ranks 1 to 3 show the badge and hide the number label. Every other rank, including 0 and
		// negatives, does the reverse.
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
		// The badge sprite is left unchanged here because the badge was already hidden above; only
		// the background changes.
		default :
			_imgBg.spriteName = "gh22";
			//此处不清管理_txtRank
			break;
		}
		// A rank of 0 or below shows the text stored under key guild_no instead of a number. For
		// example, rank 0 shows that text and rank 7 shows "7".
		_txtRank.text = data.rank_index<= 0?OTManager.Get("guild_no"):data.rank_index.ToString();
		_txtName.text = data.guild_name;
		_imgPlayerIco.spriteName = data.icon;
		if(GuildManager.instance.oneselfData!=null &&ifHighLightBackground  && data.guildId == GuildManager.instance.oneselfData.guildId  )
		{
			
		}
	}
}
