/*
 * Fits BaseBattleLevelPanel to activity turns. Close and fight both go out as notifications.
 * Fighting first checks stamina, then opens FormationModule, whose confirm callback sends
 * ENTER_ACTIVITY_FIGHT. For DotaType.Prediction turns, the chapter config supplies the boss (the
 * isBoss entry of order0), recommended heroes in place of enemies, and dropGoods as rewards. Other
 * types use the base panel's versions.
 */
using Basic.Managers;
using Config;
using NetProtocol;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using System.Collections.Generic;
using UnityEngine;
using HeroIdListLite = Config.NestedTypes.HeroIdListLite;


public class ActivityLevelPanel : BaseBattleLevelPanel
{
    private Layout_ActivityLevelPanel _mLayout;
    private Layout_ActivityLevelPanel _layout
    {
        get 
        {
            if (_mLayout == null)
            {
                _mLayout = GetComponent<Layout_ActivityLevelPanel>();
            }
            return _mLayout;
        }
    }

    /// <summary>
    /// The label is found by child name on every access, not cached.
    /// </summary>
    private UILabel _txtEnemy
    {
        get
        {
            return UIUtil.GetChildByName<UILabel>(gameObject, "txtEnemy");
        }
    }

    protected override void _OnCloseClick(GameObject go)
    {
        Facade.Instance.SendNotification(NotificationName.HIDE_ACTIVITY_LEVEL_PANEL);
    }

    protected override void FightDelegate()
    {
        Facade.Instance.SendNotification(NotificationName.ENTER_ACTIVITY_FIGHT, _bookTurn);
    }

    protected override void _OnFightClick(GameObject go)
    {
        // If stamina is below the turn's vit cost, a stamina alert is shown and the formation
        // module is not opened.
        if (PlayerManager.me.playerPhysicalStrength < _bookTurn.turn.vit)
        {
            if (PlayerManager.me.playerPhysicalStrength < _bookTurn.turn.vit)
            {
                Pool.GetUI<Alert>("GUI_Alert", true).ShowPsNotEnough(string.Empty);
                return;
            }
            return;
        }
        // The fight only starts once the player confirms the formation, through onConfirm calling
        // FightDelegate.
        ModuleManager.instance.AddAdditionalModule(typeof(FormationModule), new MutualFormation()
        {
            type = 100,
            id = (int)_bookTurn.chapter.chapter.activityType,
            onConfirm = FightDelegate
        });
    }

    protected override void _UpdateBoss()
    {
        if (_bookTurn.type == DotaType.Prediction)
        {
            _UpdateBoss(_bookTurn.turn.order0.Find((item) => item.isBoss));
        }
        else
        {
            base._UpdateBoss();
        }
    }

    protected override void _UpdateEnemies()
    {
        if (_bookTurn.type == DotaType.Prediction)
        {
            // Prediction turns relabel the enemy area with the recommend_hero text and fill it
            // with the chapter's referHeros.
            _txtEnemy.text = OTManager.Get("recommend_hero");
            List<int> heros = _bookTurn.chapter.chapter.referHeros;
            // The phalanx is reset to one slot per hero before it is arranged at _enemyHomePos.
            enemyPhalanx.Reset(1, heros.Count, heros.Count);
            enemyPhalanx.SpecialArrange(_enemyHomePos);
            for (int i = 0; i < heros.Count; i++)
            {
                HeroTplItem heroTplItem = HeroManager.instance.GetHeroTplItem(heros[i]);
                // A hero id with no template leaves its slot without new content.
                if (heroTplItem != null)
                {
                    HeroPhoto heroPhoto = Pool.GetComponent<HeroPhoto>(enemyPhalanx.items[i]);
                    heroPhoto.UpdateContent(heroTplItem.icon.ToString());
                    if (heroPhoto.txtGrade != null)
                    {
                        // Grade and star displays are hidden for these recommended heroes.
                        heroPhoto.txtGrade.gameObject.SetActive(false);
                    }
                    if (heroPhoto.phxStar != null)
                    {
                        heroPhoto.phxStar.gameObject.SetActive(false);
                    }
                }
            }
        }
        else
        {
            _txtEnemy.text = OTManager.Get("enemies");
            base._UpdateEnemies();
        }
    }

    protected override void _UpdateRewards()
    {
        if (_bookTurn.type == DotaType.Prediction)
        {
            // Prediction rewards come from the chapter's dropGoods ids, one ImageIcon per id.
            List<int> rewards = _bookTurn.chapter.chapter.dropGoods;
            rewardPhalanx.Reset(1, rewards.Count, rewards.Count);
            rewardPhalanx.SpecialArrange(_rewardHomePos);
            for (int i = 0; i < rewards.Count; i++)
            {
                rewardPhalanx.Get<ImageIcon>(i).UpdateContent(rewards[i]);
            }
        }
        else
        {
            base._UpdateRewards();
        }
    }
}
