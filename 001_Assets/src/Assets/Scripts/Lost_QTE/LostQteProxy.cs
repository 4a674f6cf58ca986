/*
 * Holds flash card state from the server and wraps the card protocol messages. It listens for
 * replies 36001 (card info), 36002 (receive or buy) and 36003 (pray), and sends those ids plus
 * 14001 and 14002 for QTE skills. Card info is stored here and in QTEManager. If the holly skill
 * panel is open, the mediator is then told which card to show: the server's id if set, otherwise
 * the first card of the current day before day 7, or card 6 from day 7 on. The day always comes
 * from QTEManager.Instance.getFlashCardDaysDown and is compared with targetDay by three helpers.
 */
using PureMVC.Patterns;
using UnityEngine;
using NetProtocol;
using Basic.Managers;
using Basic.Net.Protocol;

internal class LostQteProxy : Proxy
{

    public static string NAME = "LostQteProxy";
    public static string QUERY_LOST_QTE = "QUERY_LOST_QTE";
    public int FlashCardLeftTime = -1;
    private const int targetDay = 7;
    private GetFlashCardInfoDown _getFlashCardInfoDown;
    private int[] _allCardsId;
    private bool _isStartCoroutine;
    /// <summary>
    /// Set once the 5 has been subtracted from the card ids, so repeated GetShowCardIds calls do
    /// not subtract again.
    /// </summary>
    bool isCalculated;
    public LostQteProxy() : base(NAME)
    {
    }

    //获取flashcard表
    public FlashCardTplItem[] FlashCardTplItems
    {
        get { return TPLManager.instance.flashCardTplItems; }
    }

    public GetFlashCardInfoDown getFlashCardInfoDown{
        get { return _getFlashCardInfoDown; }
    } //上线Items初始化数据

    public int[] allCardsId
    {
        get { return _allCardsId; }
    } //所有卡牌ID

    public bool isStartCoroutine
    {
        get { return _isStartCoroutine; }
        set { _isStartCoroutine = value; }
    }

    public override void OnRegister()
    {
        // Each reply id is paired with its handler here and unregistered with the same pairs in
        // OnRemove.
        ProtocolManager.AddListener<PtAction<GetFlashCardInfoDown>>(36001, new PtAction<GetFlashCardInfoDown>(_OnDealFlashCardInfo));
        ProtocolManager.AddListener<PtAction<RecvFlashCardMsgDown>>(36002, new PtAction<RecvFlashCardMsgDown>(_OnDealBuyFlashCard));
        ProtocolManager.AddListener(36003, _OnDealPray);
    }

    private void _OnDealBuyFlashCard(int errCode, RecvFlashCardMsgDown args = null)
    {
        if (errCode == 0 && args != null)
        {
            // Together the two checks mean day >= 7, so a successful buy before day 7 sends no
            // effect notification.
            if (IsEqualToTargetDays() || IsLargerThanTargetDays())
            {
                SendNotification(LostQteNotes.SHOW_FX_AFTER_BUY_SUCCESS, args.id);
            }
           
        }
    }

    public void GetShowCardIds()
    {
        int daysLength = TPLManager.instance.sevenDaysTplItems.Length;
        // The ids come from the last row of the seven-day table, and an empty table or a null last
        // row leaves _allCardsId unchanged.
        if (daysLength>0&&TPLManager.instance.sevenDaysTplItems[daysLength-1]!=null)
        {
            _allCardsId = TPLManager.instance.sevenDaysTplItems[daysLength - 1].flashCardIds;

            if (IsLessThanTargetDays()&&!isCalculated)
            {
                for (int i = 0; i < _allCardsId.Length; i++)
                {
                    // Before day 7 every id is lowered by 5: ids {6, 7, 8} become {1, 2, 3}. The
                    // flag is set inside the loop, so an empty id array leaves it false.
                    _allCardsId[i] -= 5;
                    isCalculated = true;  //防止循环计算
                }
            }
        }
        
       

    }

    //返回参拜成功，重置参拜次数，刷新面板
    private void _OnDealPray(params object[] args)
    {
        // args[0] is the result code, and any non-zero value is ignored.
        if((int)args[0] == 0)
        {
            Hint.Show(OTManager.Get("praySuccess"));
            if (_getFlashCardInfoDown != null)
            {
                // isPrayed is reset locally, and the panel is refreshed with the stored card id
                // without requesting card info again.
                _getFlashCardInfoDown.isPrayed = 0;
                SendNotification(LostQteNotes.UPDATE_FLASH_CARD_PANEL, _getFlashCardInfoDown.id);
            }
        }
    }

    //初始化卡牌面板
    private void _OnDealFlashCardInfo(int errCode, GetFlashCardInfoDown args = null)
    {
        // On a non-zero error code the stored info and QTEManager are left untouched.
        if (errCode == 0)
        {
            _getFlashCardInfoDown = args;
            // QTEManager gets the same object, and the UPDATE_FLASHCARD_ICON event lets listeners
            // outside this proxy refresh.
            QTEManager.Instance.GetFlashCardInfoDown = _getFlashCardInfoDown;
            EventManager.Dispatch(QTEManager.Instance, "UPDATE_FLASHCARD_ICON");

            //当没有卡牌面板的时候不用刷新卡牌
            if (UIUtil.GetPanel<HollySkillPanel>() == null) return;

            // An id of 0 means no card is held. In that case the card to show is derived from the
            // day, and -1 from CardIdWithOutBuy sends nothing.
            if (_getFlashCardInfoDown.id != 0)
            {
                SendNotification(LostQteNotes.INIT_FLASH_CARD_PANEL, _getFlashCardInfoDown.id);
            }
            else if (_getFlashCardInfoDown.id == 0 && CardIdWithOutBuy() != -1)
            {
                SendNotification(LostQteNotes.INIT_FLASH_CARD_PANEL, CardIdWithOutBuy());
            }
        }
    }

    //根据当前天数，获取未购买卡牌ID
    private int CardIdWithOutBuy()
    {
        // Same day rules as InitCardId below, but without the null check on the stored info.
        int currentDay = QTEManager.Instance.getFlashCardDaysDown.day;
        if (IsLessThanTargetDays())
        {
            if (GetSevenDaysMsgFromTPL(currentDay) != null)
            {
                // GetSevenDaysMsgFromTPL falls back to the row with id 8, so this branch is taken
                // only when neither the day's row nor row 8 exists.
                return GetSevenDaysMsgFromTPL(currentDay).flashCardIds[0];
            }
            else
            {
                Debug.LogError("proxy 七天表中没有相对应的数据");
                return -1;
            }
        }
        else if (IsEqualToTargetDays() || IsLargerThanTargetDays())
        {
            return 6;
        }
        return -1;
    }

    /// <summary>
    /// Returns the card's position in _allCardsId, or -1 if absent. GetShowCardIds must have filled
    /// the array first, because Array.Exists throws ArgumentNullException on a null array.
    /// </summary>
    public int GetIndexById(int cardId)
    {
        if (System.Array.Exists(_allCardsId, x => x == cardId))
        { 
            return System.Array.FindIndex(_allCardsId, x => x == cardId);
        }
        return -1;
    }

    public FlashCardTplItem GetFlashCardMsgFromTPL(int Id)
    {
        // Array.Find returns null when no template matches, so this returns the match or null.
        if (System.Array.Find(TPLManager.instance.flashCardTplItems, x => x.id == Id) != null)
        {
            return System.Array.Find(TPLManager.instance.flashCardTplItems, x => x.id == Id);
        }
        return null;
    }

    public SevenDaysTplItem GetSevenDaysMsgFromTPL(int DayNum)
    {
        if (System.Array.Find(TPLManager.instance.sevenDaysTplItems, x => x.id == DayNum) != null)
        {
            return System.Array.Find(TPLManager.instance.sevenDaysTplItems, x => x.id == DayNum);
        }
        // An unknown day number falls back to the row whose id is 8, and null is returned only if
        // that row is missing too.
        return System.Array.Find(TPLManager.instance.sevenDaysTplItems, x => x.id == 8); ;
    }


    //初始化，确定ID，限制未领取的卡id只能是第一个
    public int InitCardId()
    {
        // Returns -1 until card info has arrived from 36001.
        if (_getFlashCardInfoDown!=null)
        {
         int cardId = _getFlashCardInfoDown.id;
          int currentDay = QTEManager.Instance.getFlashCardDaysDown.day;

          // A non-zero server id always wins over the day-based choice.
          if (cardId != 0)
          {
              return cardId;
          }
          else if (IsLessThanTargetDays())
          {
              if (GetSevenDaysMsgFromTPL(currentDay) != null)
              {
                  return GetSevenDaysMsgFromTPL(currentDay).flashCardIds[0];
              }
              else
              {
                  Debug.LogError("proxy 七天表中没有相对应的数据");
                  return -1;
              }
          }
          else if (IsEqualToTargetDays() || IsLargerThanTargetDays())
          {
              return 6;
          }
        }
        return -1;
    }

    /// <summary>
    /// With targetDay 7, day 6 is less, day 7 is equal and day 8 is larger; callers combine the
    /// last two to mean day &gt;= 7.
    /// </summary>
    public bool IsLessThanTargetDays()
    {
        if (QTEManager.Instance.getFlashCardDaysDown.day < targetDay)
        {
            return true;
        }
        return false;
    }
    public bool IsEqualToTargetDays()
    {
        if (QTEManager.Instance.getFlashCardDaysDown.day == targetDay)
        {
            return true;
        }
        return false;
    }
    public bool IsLargerThanTargetDays()
    {
        if (QTEManager.Instance.getFlashCardDaysDown.day > targetDay)
        {
            return true;
        }
        return false;
    }

    public bool CanRecvCard(int cardId)
    {  //关服页面能够领取的卡
        // True when the current day's row, or the row 8 fallback, lists the card.
        if (System.Array.Exists(GetSevenDaysMsgFromTPL(QTEManager.Instance.getFlashCardDaysDown.day).flashCardIds,x=>x==cardId))
        {
            return true;
        }
        return false;
    }

    public string GetCardNameByCardId(int cardId)
    {
        // Returns the matching template's iconId, and dereferences the result without a null
        // check.
        return System.Array.Find(TPLManager.instance.flashCardTplItems, x => x.id == cardId).iconId;
    }

    public void RecvOrBuyFlashCard(int cardId, byte buyType)
    {
        RecvFlashCardMsgUp obj = new RecvFlashCardMsgUp();
        obj.id = cardId;
        // The byte is forwarded unchanged, and its meaning is set by the server protocol.
        obj.type = buyType;
        ProtocolManager.Send(36002, obj);
    }

    public void GetFlashCardInfo()
    {
        // A request with no body; the reply arrives in _OnDealFlashCardInfo.
        ProtocolManager.Send(36001, null);
    }

    public void SentPrayMsg(int cardId)
    {
        PrayFlashCardUp obj = new PrayFlashCardUp();
        obj.id = cardId;
        ProtocolManager.Send(36003, obj);
    }

    public void SetQTESkill(byte id)
    {
        SetQteSkillUp obj = new SetQteSkillUp();
        obj.usingQte = id;
        // 14001 sets the QTE skill in use and 14002 asks for an update. This proxy registers no
        // handlers for those replies.
        ProtocolManager.Send(14001, obj);
    }
    public void UpdateQTESkill()
    {
        ProtocolManager.Send(14002, null);
    }

    public override void OnRemove()
    {
        // Removes the same three listeners that OnRegister added.
        ProtocolManager.RemoveListener<PtAction<GetFlashCardInfoDown>>(36001, new PtAction<GetFlashCardInfoDown>(_OnDealFlashCardInfo));
        ProtocolManager.RemoveListener<PtAction<RecvFlashCardMsgDown>>(36002, new PtAction<RecvFlashCardMsgDown>(_OnDealBuyFlashCard));
        ProtocolManager.RemoveListener(36003, _OnDealPray);

    }
}
