/*
 * Tracks which QTE skills the server has unlocked and which one is in use. Their chances and
 * damage are read from QTE table rows by index, with 0 for any index outside the arrays. The skill
 * list arrives through GET_QTE_SKILL and UPDATE_QTE_SKILL. A successful SET_QTE_SKILL only
 * triggers a fresh GET, so the in-use id changes when that reply lands. Flash-card data is kept
 * too: the day number from its own push, and the bought card, whose set time is stamped so
 * HasFashCard can age its remaining time. Skill updates notify through the PureMVC facade, and
 * flash-card days through EventManager.
 */
using System;
using System.Collections.Generic;
using Basic.Managers;
using Basic.Net.Protocol;
using NetProtocol;
using PureMVC.Patterns;

// The QTE skills: which are unlocked and which is in use (14000, 14002), their chances and damage from the QTE table; the flash card days (36000) and the card bought.
public class QTEManager : IManager
{
    public const string UPDATE_FLASHCARD_ICON = "UPDATE_FLASHCARD_ICON";

    private static QTEManager _instance = new QTEManager();
    public static QTEManager Instance
    {
        get { return _instance; }
    }

    /// <summary>
    /// Unlocked ids, widened to int from the byte ids in the push.
    /// </summary>
    private List<int> _qteIds = new List<int>();
    private int _usingQteID;
    private GetFlashCardDaysDown _getFlashCardDaysDown = new GetFlashCardDaysDown();
    private GetFlashCardInfoDown _getFlashCardInfoDown;
    /// <summary>
    /// Server time at which GetFlashCardInfoDown was last set; HasFashCard measures elapsed time
    /// from it.
    /// </summary>
    private int _flashCardAt;

    // QTE界面正在拖动
    public bool IsDrag;

    public int usingQteID
    {
        get { return _usingQteID; }
    }

    // 开服 (闪卡活动) 第几天
    public GetFlashCardDaysDown getFlashCardDaysDown
    {
        get { return _getFlashCardDaysDown; }
    }

    // 买到的闪卡, 由闪卡界面的代理在收到 36001 时设置
    public GetFlashCardInfoDown GetFlashCardInfoDown
    {
        get { return _getFlashCardInfoDown; }
        set
        {
            _getFlashCardInfoDown = value;
            // Stamped on every set, null included, so the remaining time counts from when the card
            // data was handed over.
            _flashCardAt = (int)TimeManager.instance.GetTimeInterval(0);
        }
    }

    public void Init()
    {
        _qteIds = new List<int>();
        _usingQteID = 0;
        _getFlashCardDaysDown = new GetFlashCardDaysDown();
        _getFlashCardInfoDown = null;
        IsDrag = false;
        ProtocolManager.AddListener<PtAction<QteSkillDown>>(PackageType.GET_QTE_SKILL, _OnQteSkill);
        ProtocolManager.AddListener<PtAction<QteSkillDown>>(PackageType.UPDATE_QTE_SKILL, _OnQteSkill);
        ProtocolManager.AddListener(PackageType.SET_QTE_SKILL, _OnSetQteSkill);
        ProtocolManager.AddListener<PtAction<GetFlashCardDaysDown>>(PackageType.GET_FLASH_CARD_DAYS, _OnFlashCardDays);
    }

    public void Clear()
    {
        ProtocolManager.RemoveListener<PtAction<QteSkillDown>>(PackageType.GET_QTE_SKILL, _OnQteSkill);
        ProtocolManager.RemoveListener<PtAction<QteSkillDown>>(PackageType.UPDATE_QTE_SKILL, _OnQteSkill);
        ProtocolManager.RemoveListener(PackageType.SET_QTE_SKILL, _OnSetQteSkill);
        ProtocolManager.RemoveListener<PtAction<GetFlashCardDaysDown>>(PackageType.GET_FLASH_CARD_DAYS, _OnFlashCardDays);
        _qteIds.Clear();
    }

    #region QTE
    // 已解锁
    public bool JudgeQTEId(byte id)
    {
        // The byte id widens to int for the lookup, giving the same answer as IsQTECanUse.
        return _qteIds.Contains(id);
    }

    public bool IsQTECanUse(int id)
    {
        return _qteIds.Contains(id);
    }

    // 正在使用 (锁定) 的QTE
    public bool IsLockedQTEId(int id)
    {
        // Id 0, the value after Init before any skill push, never counts as locked.
        return id != 0 && id == _usingQteID;
    }

    // 在该战斗类型中触发的概率
    public int GetQteProbability(QteTplItem qte, DotaType type)
    {
        // The battle type's enum value is the array index. E.g. a type with value 2 reads
        // probability[2], and a shorter array gives 0.
        return _At(qte.probability, (int)type);
    }

    // 在该关卡另加的概率
    public int GetQteProbability(QteTplItem qte, int turnId)
    {
        // The stage's position in turn_ids picks the matching turn_probability entry. A stage not
        // listed gives index -1 and so 0.
        int index = qte.turn_ids == null ? -1 : Array.IndexOf(qte.turn_ids, turnId);
        return _At(qte.turn_probability, index);
    }

    // 按开服天数, 正在使用的QTE另加的概率
    public int GetServerDayQteProbablity()
    {
        QteTplItem qte = Array.Find(TPLManager.instance.qteTplItems ?? new QteTplItem[0], it => it.id == _usingQteID);
        // Day 1 reads index 0. Day 0 or less, a day past the array's end, or no table row for the
        // in-use id gives 0.
        return qte == null ? 0 : _At(qte.day_probability, _getFlashCardDaysDown.day - 1);
    }

    public int GetQteHurt(QteTplItem qte, DotaType type)
    {
        return _At(qte.hurt, (int)type);
    }

    public int GetQteSuperHurt(QteTplItem qte, DotaType type)
    {
        return _At(qte.super_hurt, (int)type);
    }

    private static int _At(int[] values, int index)
    {
        // Shared bounds guard: a null array or an index outside 0..Length-1 yields 0 instead of
        // throwing.
        return values != null && index >= 0 && index < values.Length ? values[index] : 0;
    }
    #endregion

    // 有还没过期的闪卡
    public bool HasFashCard()
    {
        // A card id of 0 counts as no card bought.
        if (_getFlashCardInfoDown == null || _getFlashCardInfoDown.id == 0)
        {
            return false;
        }
        int passed = (int)TimeManager.instance.GetTimeInterval(_flashCardAt);
        // Remaining time is LeftTime minus the time since the card was set. E.g. LeftTime 3600
        // with 600 passed gives 3000 > 0, true; with 3600 passed it is false.
        return _getFlashCardInfoDown.LeftTime - passed > 0;
    }

    private void _OnQteSkill(int errCode, QteSkillDown down = null)
    {
        if (errCode != 0 || down == null)
        {
            return;
        }
        // A null id array means nothing is unlocked; otherwise the ids are copied and widened,
        // replacing the old list.
        _qteIds = down.qteIds == null ? new List<int>() : new List<byte>(down.qteIds).ConvertAll(id => (int)id);
        _usingQteID = down.usingQte;
        Facade.Instance.SendNotification(LostQteNotes.UPDATE_LOST_QTE_PANEL);
    }

    // 设置成功后重新拉取
    private void _OnSetQteSkill(int errCode)
    {
        if (errCode == 0)
        {
            // The bodiless GET_QTE_SKILL brings back a QteSkillDown that _OnQteSkill applies, so
            // state changes only after that reply.
            ProtocolManager.Send(PackageType.GET_QTE_SKILL, null);
        }
    }

    private void _OnFlashCardDays(int errCode, GetFlashCardDaysDown down = null)
    {
        if (errCode == 0 && down != null)
        {
            _getFlashCardDaysDown = down;
            EventManager.Dispatch(this, UPDATE_FLASHCARD_ICON);
        }
    }
}
