/*
 * Base panel for a battle level. Given a BookTurn, it shows the stamina cost, name, description,
 * item and diamond rewards, and the non-boss enemies. The boss appears as a live model that a
 * HeroAnimationCamera renders into imgHero. UpdateLevelPanel stores the turn and runs the virtual
 * refresh steps. Subclasses can override these steps along with the empty fight and close click
 * hooks. Controls come from the Layout_BaseBattleLevelPanel on the same object, which is fetched
 * once and cached.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Basic.Managers;
using Basic.Unity.UI;
using Config;
using DG.Tweening;
using UnityEngine;

public class BaseBattleLevelPanel : Panel
{
    protected Config.BookTurn _bookTurn;
    bool _isInit;
    Layout_BaseBattleLevelPanel _mTheLayout = null;
    Layout_BaseBattleLevelPanel _theLayout
    {
        get
        {
            if (_mTheLayout == null)
            {
                _mTheLayout = GetComponent<Layout_BaseBattleLevelPanel>();
            }
            return _mTheLayout;
        }
    }

    public UILabel txtLevelName
    {
        get
        {
            return _theLayout.txtLevelName;
        }
    }

    public UITextList txtLevelDes
    {
        get
        {
            return _theLayout.txtLevelDes;
        }
    }

    public Phalanx rewardPhalanx
    {
        get
        {
            return _theLayout.rewardPhalanx;
        }
    }

    public Phalanx enemyPhalanx
    {
        get
        {
            return _theLayout.enemyPhalanx;
        }
    }

    public UIButton btnFight
    {
        get
        {
            return _theLayout.btnFight;
        }
    }

    public UIButton btnClose
    {
        get
        {
            return _theLayout.btnClose;
        }
    }

    public UITexture imgHero
    {
        get
        {
            return _theLayout.imgHero;
        }
    }

    public UILabel txtPhyNeed
    {
        get
        {
            return _theLayout.txtPhyNeed;
        }
    }
    protected Vector3 _rewardHomePos;
    protected Vector3 _enemyHomePos;
    private HeroAnimationCamera _heroWatcher;

    private void Awake()
    {
        // Home positions are recorded before any refresh, so every later arrange of rewards and
        // enemies is passed the layout's original spots.
        _rewardHomePos = rewardPhalanx.transform.localPosition;
        _enemyHomePos = enemyPhalanx.transform.localPosition;
        _isInit = false;
        base.Awake();
    }
    protected override void _Init()
    {
        Pool.GetComponent<UIEventListener>(btnFight).onClick += _OnFightClick;
        Pool.GetComponent<UIEventListener>(btnClose).onClick += _OnCloseClick;
        Pool.GetComponent<UIEventListener>(imgHero).onClick += _OnHeroClick;

        // The boss image stays hidden until _UpdateBoss first assigns the render texture.
        imgHero.enabled = false;
        _heroWatcher = Pool.GetComponent<HeroAnimationCamera>(UIUtil.GetChildByName<Transform>(imgHero.gameObject, "HeroAnimation"));


    }
    protected override void _Dispose()
    {
        Pool.GetComponent<UIEventListener>(btnFight).onClick -= _OnFightClick;
        Pool.GetComponent<UIEventListener>(btnClose).onClick -= _OnCloseClick;
        Pool.GetComponent<UIEventListener>(imgHero).onClick -= _OnHeroClick;
    }

    void _OnHeroClick(GameObject go)
    {
        StartCoroutine(_SetAnimationClickEnable());
    }

    IEnumerator _SetAnimationClickEnable()
    {
        // The collider is off while a random animation plays, so the hero can't be clicked again
        // until it ends.
        imgHero.collider.enabled = false;
        yield return _heroWatcher.PlayRandAnimation();
        imgHero.collider.enabled = true;
    }

    protected virtual void _OnCloseClick(GameObject go)
    {
    }
    protected virtual void _OnFightClick(GameObject go)
    {
    }
    protected virtual void FightDelegate()
    {

    }

    public void UpdateLevelPanel(Config.BookTurn bookturn)
    {
        // A null turn leaves the panel and the stored turn as they were.
        if (bookturn == null)
            return;
        _bookTurn = bookturn;
        _UpdateLevelPanel();
    }
    protected virtual void _UpdateRewards()
    {
        List<TurnReward> rewards = new List<TurnReward>();
        for (int i = 0; i < _bookTurn.turn.itemRewards.Count; i++)
        {
            // Only diamond and item rewards are shown, and each itemId only once. Rewards Item 5,
            // Diamond 1, Item 5 show as 5 and 1.
            if (_bookTurn.turn.itemRewards[i].itemType == TurnReward.Type.Diamond || _bookTurn.turn.itemRewards[i].itemType == TurnReward.Type.Item)
            {
                if (!rewards.Exists(item => item.itemId == _bookTurn.turn.itemRewards[i].itemId))
                {
                    rewards.Add(_bookTurn.turn.itemRewards[i]);
                }
            }

        }

        int count = rewards.Count;
        rewardPhalanx.Reset(1, count, count);
        rewardPhalanx.SpecialArrange(_rewardHomePos);
        for (int i = 0; i < count; i++)
        {
            rewardPhalanx.Get<ImageIcon>(i).UpdateContent(rewards[i].itemId);
        }
    }
    protected virtual void _UpdateOther()
    {
        txtPhyNeed.text = _bookTurn.turn.vit.ToString();
        txtLevelName.text = _bookTurn.turn.sname.ToString();
        txtLevelDes.Clear();
        txtLevelDes.Add(_bookTurn.turn.desc.ToString());
    }
    protected virtual void _UpdateEnemies()
    {
        List<HeroDynamicData> enemyData = new List<HeroDynamicData>();
        for (int i = 0; i < _bookTurn.turn.order2.Count; i++)
        {
            enemyData.Add(_bookTurn.turn.order2[i]);
        }
        // Bosses are removed here because _UpdateBoss draws the boss separately.
        enemyData.RemoveAll(item => item.isBoss);

        enemyPhalanx.Reset(1, enemyData.Count, enemyData.Count);
        enemyPhalanx.SpecialArrange(_enemyHomePos);
        for (int i = 0; i < enemyData.Count; i++)
        {
            Pool.GetComponent<HeroPhoto>(enemyPhalanx.items[i]).UpdateContent(enemyData[i]);
        }
    }
    protected virtual void _UpdateBoss()
    {
        // The first boss in order2 is used, or null when the turn has none.
        _UpdateBoss(_bookTurn.turn.order2.Find(item => item.isBoss));
    }
    protected void _UpdateBoss(HeroDynamicData bossData)
    {
        // With no boss, a hint appears, and whatever model the camera already holds is still
        // animated and shown.
        if (bossData != null)
        {
            // The model is rebuilt only when the boss template changes, so refreshing the same
            // turn reuses it.
            if (_heroWatcher.GetCurrentHeroId() != bossData.tplID)
            {
                _heroWatcher.CreateAnimationHero(bossData.tplID);
            }
        }
        else
        {
            //必须滚屏提示
            Hint.Show("Missing Boss!");
        }

        _heroWatcher.PlayAppointAnimation();

        imgHero.mainTexture = _heroWatcher.heroCamera.targetTexture;

        if (!imgHero.enabled)
        {
            imgHero.enabled = true;
        }
    }
    protected virtual void _UpdateLevelPanel()
    {
        // The steps run as rewards, enemies, boss, then text; _isInit is set only after all four
        // have run.
        _UpdateRewards();
        _UpdateEnemies();
        _UpdateBoss();
        _UpdateOther();
        _isInit = true;
    }
}
