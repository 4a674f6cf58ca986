/*
 * A row in a soul-stone source list, standing for one stage looked up by id through BookManager.
 * UpdateItem writes the chapter number and a normal/elite label, the stage name, and for elite
 * stages the attempts left today. It also sets isOk when the stage's unlock conditions hold. On
 * click, an unlocked stage whose chapter level limit the player meets enters the book module and
 * sends GOTO_TURN_CONTENT with the stage id; otherwise a hint is shown.
 */
using Basic;
using Basic.Managers;
using NetProtocol;
using UnityEngine;
using PureMVC.Patterns;
using Config;

public class GetSoulStoneItem : MonoBehaviour
{
    Turn_data td;
    BookTurn bt;
    private Layout_GetSoulStoneItem _mLayout = null;

    private Layout_GetSoulStoneItem _layout
    {
        get
        {
            if(_mLayout == null)
            {
                _mLayout = GetComponent<Layout_GetSoulStoneItem>();
            }

            return _mLayout;
        }
    }
    public UILabel desc { get { return _layout.desc; } }
    public UISprite imgItem { get { return _layout.imgItem; } }
    public UILabel name { get { return _layout.name; } }
    public UILabel sum { get { return _layout.sum; } }

    public HeroProxy proxy { get { return Facade.Instance.RetrieveProxy(HeroProxy.NAME) as HeroProxy; } }

    /// <summary>
    /// Subscribed in Start and removed in OnDestroy, so it holds once for the object's lifetime
    /// whether or not the object is disabled in between.
    /// </summary>
    void Start() 
    {
          Pool.GetComponent<UIEventListener>(gameObject).onClick += _OnBtnGotobornClick;  
    }
    void OnDestroy()
    {
         Pool.GetComponent<UIEventListener>(gameObject).onClick -= _OnBtnGotobornClick;
    }
    /// <summary>
    /// Written only by UpdateItem, and left unchanged when the id does not resolve to a stage.
    /// </summary>
    bool isOk = false;
    void _OnBtnGotobornClick(GameObject go)
    {
        if (isOk)
        {
            // The level limit is checked again at click time, as the player's level may have
            // changed since the row was drawn.
            if (PlayerManager.me.playerLevel < bt.chapter.chapter.levelLimit)
            {
                Hint.Show(OTManager.Get("Hero_open_limit", bt.chapter.chapter.levelLimit.ToString()));
            }
            else
            {
                BookModule.EnterIn(false);
                // The payload is an object array of the stage id and null.
                Facade.Instance.SendNotification("GOTO_TURN_CONTENT", new object[] { bt.id, null });
                Audio.PlayClickOk();
            }
            
        }
        else
        {
            Hint.Show(OTManager.Get("Hero_level_not_open"));
        }
    }
    public void UpdateItem(int p)
    {
        //根据洞府中得碎顺信息 来
        bt = BookManager.instance.GetBookTurn(p);
        // An unknown id updates nothing, so the row keeps its previous text.
        if (bt != null)
        {
            // The chapter number shown is the chapter template id modulo 100, e.g. 1203 shows as
            // 3.
            desc.text =OTManager.Get("Hero_goods_des",(bt.chapter.chapter.tplID % 100).ToString(),(bt.type == DotaType.Normal?OTManager.Get("Hero_normal"): OTManager.Get("Hero_elite")));
            name.text = bt.turn.sname;
            if (bt.type == DotaType.Elite)
            {
                // Elite stages need four conditions: previous chapter, previous stage, the related
                // normal chapter and the level limit.
                if(BookManager.instance.IsPreChapterPassed(bt.chapter) && BookManager.instance.IsPreTurnPassed(bt) && BookManager.instance.IsRelatedNormalChapterPassed(bt.chapter) && PlayerManager.me.playerLevel >= bt.chapter.chapter.levelLimit)
                {
                    Turn_data td = BookManager.instance.GetTurnData(bt);
                    // Attempts left are maxTimes minus today's wipes, capped at maxTimes; with no
                    // turn data all attempts count as left. For example, maxTimes 3 and 1 wipe
                    // give "2/3".
                    int leftTimes = td != null ? (Mathf.Min(bt.turn.maxTimes - td.wipe_times_today,bt.turn.maxTimes)) : bt.turn.maxTimes;
                    if (leftTimes > 0)
                    {
                        sum.text = OTManager.Get("Hero_has_item_count_des_common", leftTimes.ToString(), bt.turn.maxTimes.ToString());
                    }
                    else
                    {
                        sum.text = OTManager.Get("Hero_has_item_count_des", "0", bt.turn.maxTimes.ToString());
                    }
                    isOk = true;
                }
                else
                {
                    sum.text = OTManager.Get("Hero_not_open");
                    isOk = false;
                }
            }
            else
            {
                // Normal stages need the same checks as elite stages except the related normal
                // chapter.
                if (BookManager.instance.IsPreChapterPassed(bt.chapter) && BookManager.instance.IsPreTurnPassed(bt) && PlayerManager.me.playerLevel >= bt.chapter.chapter.levelLimit)
                {
                    sum.text = string.Empty;
                    isOk = true;
                }
                else 
                {
                    sum.text = OTManager.Get("Hero_not_open");
                    isOk = false;
                }
            }
        }
    }
}
