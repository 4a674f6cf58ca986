/*
 * Pause panel for a battle. It freezes Time.timeScale while open and restores it in _Dispose. It
 * lets the player toggle sound or leave the battle. The sound toggle starts from the PlayerPrefs
 * "music_active" flag. Leaving collects the battle data, tears down the Dota module, notifies the
 * exit and, for Elite and Normal battles, sends a reward request to the server.
 */
using UnityEngine;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using Basic.Managers;
using NetProtocol;

public class PauseControl : Panel
{
    private const string SOUND_ON = "sound_on";
    private const string SOUND_OFF = "sound_off";
    private Layout_PauseControl _mLayout;
    private bool m_bOpenSound;
    // methods
    private Layout_PauseControl _layout
    {
        get
        {
            if (_mLayout == null)
            {
                _mLayout = GetComponent<Layout_PauseControl>();
            }
            return _mLayout;
        }
    }
    public UIButton m_btnExit { get { return _layout.m_btnExit; } }
    public UIButton m_btnKeepOn { get { return _layout.m_btnKeepOn; } }
    public UIButton m_btnSound { get { return _layout.m_btnSound; } }
    public UISprite m_spSound { get { return _layout.m_spSound; } }
    public UILabel m_labSound { get { return _layout.m_labSound; } }
    public DotaProxy proxy { get { return Facade.Instance.RetrieveProxy(DotaProxy.NAME) as DotaProxy; } }
    protected override void _Init()
    {
        // A time scale of 0 halts time-scaled updates and WaitForSeconds while the panel is open.
        Time.timeScale = 0;
        m_btnExit.GetComponent<UIEventListener>().onClick += _OnClickExit;
        m_btnKeepOn.GetComponent<UIEventListener>().onClick += _OnClickGoOn;
        m_btnSound.GetComponent<UIEventListener>().onClick += _OnClickSound;

        // A missing key is treated the same as sound off.
        if (PlayerPrefs.HasKey("music_active"))
        {
            if (PlayerPrefs.GetInt("music_active") == 1)
            {
                m_spSound.spriteName = SOUND_ON;
                m_bOpenSound = true;
                m_labSound.text = OTManager.Get("sound_open");
            }
            else
            {
                m_spSound.spriteName = SOUND_OFF;
                m_bOpenSound = false;
                m_labSound.text = OTManager.Get("sound_close");
            }
        }
        else
        {
            m_spSound.spriteName = SOUND_OFF;
            m_bOpenSound = false;
            m_labSound.text = OTManager.Get("sound_close");
        }        
    }
    
    private void _OnClickGoOn(GameObject go)
    {
        // Only returns the panel to the pool; the battle itself is left untouched here.
        Pool.Recycle(gameObject);
	}

	private void _OnClickSound(GameObject go)
    {
        // Music and sound effects are always switched together.
        m_bOpenSound = !m_bOpenSound;
        if(m_bOpenSound)
        {
            m_spSound.spriteName = SOUND_ON;
            Audio.musicActive = true;
            Audio.sfxActive = true;
            m_labSound.text = OTManager.Get("sound_open");
        }
        else
        {
            m_spSound.spriteName = SOUND_OFF;
            Audio.musicActive = false;
            Audio.sfxActive = false;
            m_labSound.text = OTManager.Get("sound_close");
        }
    }

    private void _OnClickExit(GameObject go)
    {
        Pool.Recycle(gameObject);
       	Facade.Instance.SendNotification("DOTA_CLEAR_UI");
        
        // 取数据
        MutualDotaData data = proxy.data;
        short result = proxy.BuildResult(0);
        
        ModuleManager.instance.RemoveAdditionalModule(typeof(DotaModule));
        Facade.Instance.SendNotification("EXTERNAL_EXIT_DOTA", new object[] { data, false });
        // Only Elite and Normal battles send message 12903, with the built result as star, the
        // battle id as turn_id and empty mine and opp lists.
        if (data.type == DotaType.Elite || data.type == DotaType.Normal)
        {
            ProtocolManager.Send(12903, new Get_copy_rewardUp
            {
                star = result, 
                turn_id = data.id,
                process = new SpecialData
                {
                    mine = new SpecialData.Single[0],
                    opp = new SpecialData.Single[0],
                },
            });
        }
    }

    protected override void _Dispose()
    {
        // Restores normal time and detaches all three click handlers added in _Init.
        Time.timeScale = 1;
        m_btnExit.GetComponent<UIEventListener>().onClick -= _OnClickExit;
        m_btnKeepOn.GetComponent<UIEventListener>().onClick -= _OnClickGoOn;
        m_btnSound.GetComponent<UIEventListener>().onClick -= _OnClickSound;
    }
}
