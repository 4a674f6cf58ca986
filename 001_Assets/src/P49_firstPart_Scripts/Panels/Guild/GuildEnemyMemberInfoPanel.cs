/*
 * Popup showing an enemy player's profile and up to four teams of five heroes. UpdateContent fills
 * the labels and icon from an EnemyPlayerInfo, then for each team slot shows or hides the
 * GuildFightHeroItem entries in the matching Phalanx. A click on the Mask recycles the panel's
 * GameObject straight back to the pool.
 */
using UnityEngine;
using NetProtocol;
using System.Collections.Generic;

public class GuildEnemyMemberInfoPanel : Panel 
{
    private Layout_GuildEnemyMemberInfoPanel _mLayout;

    public GuildEnemyMemberInfoPanel() 
    {
    }

    private Layout_GuildEnemyMemberInfoPanel _layout
    {
        get
        {
            if (_mLayout == null)
            {
                _mLayout = GetComponent<Layout_GuildEnemyMemberInfoPanel>();
            }

            return _mLayout;
        }
    }

    public UILabel name
    {
        get
        {
            return _layout.name;
        }
    }

    public UISprite iconSprite
    {
        get
        {
            return _layout.iconSprite;
        }
    }

    public UILabel powerLabel
    {
        get
        {
            return _layout.powerLabel;
        }
    }

    public UILabel pointLabel
    {
        get
        {
            return _layout.pointLabel;
        }
    }

    public UILabel levelLabel
    {
        get
        {
            return _layout.levelLabel;
        }
    }

    public UILabel guildNameLabel
    {
        get
        {
            return _layout.guildNameLabel;
        }
    }

    public List<Phalanx> teams
    {
        get
        {
            return _layout.teams;
        }
    }

    protected override void _Init()
    {
        base._Init();
        Pool.GetComponent<UIEventListener>(Mask).onClick += _OnClickMask;
    }
    
    protected override void _Dispose()
    {
        base._Dispose();
        Pool.GetComponent<UIEventListener>(Mask).onClick -= _OnClickMask;
    }
    
    private void _OnClickMask(UnityEngine.GameObject go)
    {
        Audio.PlayClickClose();
        Pool.Recycle(this.gameObject);
    }

    /// <summary>
    /// Team slots are matched by teamId, with slot i holding the team whose teamId is i+1, so
    /// data.teams may arrive in any order; Array.Find requires data.teams to be non-null.
    /// </summary>
    public void UpdateContent(EnemyPlayerInfo data, string enemyGuildName = "")
    {
        name.text = data.nickname;
        // The icon value's ToString text is used directly as the sprite name.
        iconSprite.spriteName = data.icon.ToString();
        powerLabel.text = data.power.ToString();
        pointLabel.text = data.point.ToString();
        levelLabel.text = data.level.ToString();
        guildNameLabel.text = data.guildName;

        for (int i = 0; i < 4; i++)
        {
            PlayerTeams item = System.Array.Find<PlayerTeams>(data.teams, (a) => a.teamId == i+1);

            teams[i].Reset(1, 5, 5);
            // A missing team, or one with no heroes, hides the content of every item in that slot.
            if (item == null || item.heros.Length <= 0)
            {
                foreach (GameObject phx in teams[i].items)
                {
                    phx.GetComponent<GuildFightHeroItem>().content.gameObject.SetActive(false);
                }
                continue;
            }
            GuildFightHeroItem hero = null;
            // Five item positions are filled in order: with three heroes, positions 0 to 2 show
            // heroes and positions 3 and 4 are hidden; heroes past the fifth are not shown.
            for (int j = 0; j < 5; ++j)
            {
                hero = teams[i].items[j].GetComponent<GuildFightHeroItem>();
                if (j < item.heros.Length)
                {
                    hero.UpdateContent(item.heros[j]);
                    hero.content.gameObject.SetActive(true);
                }
                else
                {
                    hero.content.gameObject.SetActive(false);
                }
            }
        }
    }
}
