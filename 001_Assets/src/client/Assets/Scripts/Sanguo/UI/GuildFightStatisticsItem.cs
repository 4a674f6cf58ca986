/*
 * One row of the guild fight statistics list: attacker, defender, a colored win or lose result,
 * the plundered resources and a watch button. Assigning data fills the labels and stores the
 * replay timestamp, and the button sends that timestamp in a GET_GUILD_FIGHT_VIDEO notification.
 */
using UnityEngine;
using NetProtocol;
using PureMVC.Patterns;
using Basic.Managers;
using Basic;

public class GuildFightStatisticsItem : MonoBehaviour, IAsynPhalanxItem<Guild_fight_statistics>
{
    Layout_GuildFightStatisticsItem _mLayout;
    
    Layout_GuildFightStatisticsItem _layout
    {
        get 
        {
            if ( _mLayout == null ) {
                _mLayout = GetComponent<Layout_GuildFightStatisticsItem>();
            }
            return _mLayout;
        }
    }
    
        
    public UILabel offensiveName
    {
        get
        {
            return _layout.offensiveName;
        }
    }
    public UILabel defendName
    {
        get
        {
            return _layout.defendName;
        }
    }
    public UILabel result
    {
        get
        {
            return _layout.result;
        }
    }
    public UILabel plunderRes
    {
        get
        {
            return _layout.plunderRes;
        }
    }
    public UIButton watchBtn
    {
        get
        {
            return _layout.watchBtn;
        }
    }
    
    /// <summary>
    /// Replay key sent by the watch button; stays 0 until data is set.
    /// </summary>
    private long _videoTimeStamp = 0;
    
    private Guild_fight_statistics _data;

    /// <summary>
    /// The setter renders again even when the same object is assigned; assigning null leaves the
    /// old labels in place.
    /// </summary>
    public Guild_fight_statistics data 
    {
        get { return _data; }
        set 
        {
            if (value != _data)
            {
                _data = value;
            }
            if (_data != null)
            {
                ItemData( _data);
            }
        }
    }

    /// <summary>
    /// Hooks the watch button; OnDestroy unhooks it and drops the data reference.
    /// </summary>
    void Start()
    {
        Pool.GetComponent<UIEventListener>(watchBtn).onClick += _OnClickWatchBtn;
    }

    void OnDestroy()
    {
        Pool.GetComponent<UIEventListener>(watchBtn).onClick -= _OnClickWatchBtn;
        _data = null;
    }

    public void ItemData(Guild_fight_statistics data)
    {
        offensiveName.text = data.offensiveName.ToString(); 
        defendName.text = data.defendName.ToString(); 
        result.text = data.result == 1?OTManager.Get("win"): OTManager.Get("lose"); // 1是win，2是lose.
        // Every result other than 1 shows the lose text and red; only 1 is drawn green.
        var color = data.result == 1 ? "[72ff00]" : "[ff2c2c]";
        plunderRes.text = color + data.plunderRes.ToString(); 
         
        // Kept so the watch button can ask for this fight's replay later.
        _videoTimeStamp = data.video_time_stamp;
    }
    #region UI
    void _OnClickWatchBtn(GameObject go)
    {
        Audio.PlayClickOk();
        // Sends whatever timestamp the last ItemData stored, so a click before any data sends 0.
        Facade.Instance.SendNotification("GET_GUILD_FIGHT_VIDEO", _videoTimeStamp);
    }
    #endregion
}
