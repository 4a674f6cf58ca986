/*
 * Holds the enemy pages of the guild fight panel inside a draggable centering view. UpdateContent
 * shows or hides the first two pages depending on whether enemies exist, records each entry's
 * total power in GuildProxy.maxEnemyPower by promoting type, and sends HEALTH and POWER entries to
 * pages[0] and COMMON entries to pages[1]. When centering finishes, the index of the centered page
 * goes out as a notification.
 */
using System;
using UnityEngine;
using PureMVC.Patterns;

public class GuildFightPanelPages : MonoBehaviour
{
    UICenterOnChild _centerOnChild;
    GuildFightEnemyPage[] _pages;

    /// <summary>
    /// Built on first access from children named "promting" and "common", in the order
    /// GetChildrenByName returns; UpdateContent expects at least two.
    /// </summary>
    public GuildFightEnemyPage[] pages
    {
        get
        {
            if (_pages == null)
            {
                var transList = UIUtil.GetChildrenByName<Transform>(gameObject, true, "promting", "common");
                _pages = new GuildFightEnemyPage[transList.Count];
                for (int i = 0; i < transList.Count; i++)
                {
                    _pages[i] = Pool.GetComponent<GuildFightEnemyPage>(transList[i]);
                }
            }

            return _pages;
        }
    }
	
	/// <summary>
	/// Hooks the centering callback; OnDestroy removes it, which needs Start to have run.
	/// </summary>
	void Start ()
    {
        _centerOnChild = UIUtil.GetChildByName<UICenterOnChild>(gameObject, "Draggable", true);

        _centerOnChild.onFinished += _OnCenterFinished;
	}

    void OnDestroy()
    {
        _centerOnChild.onFinished -= _OnCenterFinished;
    }
    /// <summary>
    /// Updates the content.
    /// </summary>
    /// <param name="data">Data.</param>
    public void UpdateContent(NetProtocol.Guild_fight_infoDown data)
	{
		var list = data.enemyPlayerInfo;

		if (list == null || list.Length <= 0) {

            pages[0].gameObject.SetActive(false);
            pages[1].gameObject.SetActive(false);
		} else {
            pages[0].gameObject.SetActive(true);
            pages[1].gameObject.SetActive(true);
              
            var proxy = Facade.Instance.RetrieveProxy(GuildProxy.NAME) as GuildProxy;
            foreach (var info in data.enemyPlayerInfo)
            {
                // Keyed by promoting type, so a later entry of the same type overwrites the
                // earlier power.
                if (proxy.maxEnemyPower.ContainsKey((GuildManager.GuildFightPromotingType) info.type))
                {
                    proxy.maxEnemyPower[(GuildManager.GuildFightPromotingType) info.type] =
                        GuildManager.instance.CalculateTotalPower(info);
                }
                else
                {
                    proxy.maxEnemyPower.Add((GuildManager.GuildFightPromotingType) info.type,
                        GuildManager.instance.CalculateTotalPower(info));
                }
                // Types other than these three still get their power recorded but update no page.
                switch ((GuildManager.GuildFightPromotingType) info.type)
                {
                    
                    case GuildManager.GuildFightPromotingType.GUILD_FIGHT_PROMOTING_TYPE_HEALTH:
                        pages[0].UpdateContent((GuildManager.GuildFightPromotingType) info.type, info.enemyPlayerInfo);
                        break;
                    case GuildManager.GuildFightPromotingType.GUILD_FIGHT_PROMOTING_TYPE_POWER:
                        pages[0].UpdateContent((GuildManager.GuildFightPromotingType) info.type, info.enemyPlayerInfo);
                        break;
                    case GuildManager.GuildFightPromotingType.GUILD_FIGHT_PROMOTING_TYPE_COMMON:
                        pages[1].UpdateContent((GuildManager.GuildFightPromotingType) info.type, info.enemyPlayerInfo);
                        break;
                        
                }
            }

		}
	}

    void _OnCenterFinished()
    {
        // FindIndex gives -1 when the centered object is not a page, and Math.Max turns that into
        // page 0.
        int index = (byte)Math.Max(0, Array.FindIndex(pages, (a) => a.gameObject == _centerOnChild.centeredObject.gameObject));
        Facade.Instance.SendNotification("UPDATE_GUILD_FIGHT_PANEL_PAGES_INDEX", index);
    }
}
