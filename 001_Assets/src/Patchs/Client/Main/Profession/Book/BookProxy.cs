/*
 * Holds the book's navigation state and turns navigation requests into notifications. It keeps the
 * current chapter, the BookItem page being viewed, and the isShowAgain and isShowLast flags,
 * together with the previous-turn snapshot that BookMediator writes into lastTurnId, lastArrowType
 * and lastDotaType. Most methods first update this state through BookManager and then send a note
 * that the mediator or other listeners react to. When registered it starts at BookManager's first
 * chapter and subscribes to BookManager's UPDATE_CHAPTER event; when removed it unsubscribes.
 */
using System;
using System.Linq;
using Config;
using PureMVC.Patterns;
using JsonFx.Json;
using UnityEngine;
public class BookProxy : Proxy
{
    public const int CHAPTER_PAGE_COUNT = 12;
    public static string NAME = "BookProxy";
    /// <summary>
    /// 当前查看的页面信息
    /// </summary>
    private BookItem _page;
    /// <summary>
    /// 要查看页面的ID
    /// </summary>
    public int lastTurnId;
    /// <summary>
    /// 要查看页面的类型
    /// </summary>
    public DotaType lastDotaType;
    /// <summary>
    /// 要查看页面的箭头显示类型
    /// </summary>
    public BattleChapterPanel.ArrowType lastArrowType;

    /// <summary>
    /// 是否是再次显示模式
    /// </summary>
    public bool isShowAgain = false;

    /// <summary>
    /// 是否显示上一次的战斗状态---战斗界面装备总览中使用
    /// </summary>
    public bool isShowLast = false;

    /// <summary>
    /// 存储翻到的当前chapter
    /// </summary>
    private Config.BookChapter _currentChapter;

    public DotaType type;


    public BookProxy() : base(NAME)
    {

    }

    public BookItem page
    {
        get { return _page; }
    }
    public Config.BookChapter currentChapter
    {
        get
        {
            return _currentChapter;
        }

        // The setter only assigns and sends no notification, so setting it does not refresh any
        // panel.
        set
        {
            if (value != _currentChapter)
            {
                _currentChapter = value;
            }
        }
    }

    public override void OnRegister()
    {
        _currentChapter = BookManager.instance.chapter[0];
        // Subscribes with the same handler that OnRemove unsubscribes, so the listener does not
        // outlive this proxy.
        Basic.Managers.EventManager.instance.AddEventListener<Action>(BookManager.instance, "UPDATE_CHAPTER", _OnUpdateChapter, false, false);
    }

    public override void OnRemove()
    {
        Basic.Managers.EventManager.instance.RemoveEventListener<Action>(BookManager.instance, "UPDATE_CHAPTER", _OnUpdateChapter);
    }

    /// <summary>
    /// 通知界面更新
    /// </summary>
    /// <param name="args"></param>
    private void _OnUpdateActivityChapter(params object[] args)
    {
        SendNotification(BookNotes.BOOK_UPDATE);
    }

    /// <summary>
    /// 跳转到指定章节
    /// 来自协议
    /// </summary>
    /// <param name="chapter"></param>
    /// <param name="isShowNext"></param>
    public void GoToPage(Config.BookChapter chapter, bool isShowNext)
    {
        // 检测有效性
        if (chapter != null)
        {
            _currentChapter = chapter;

            if (isShowNext)
            {
                SendNotification(BookNotes.SHOW_NEXT_CHAPTER);
            }
            else
            {
                SendNotification(BookNotes.SHOW_PRE_CHAPTER);
            }
        }

    }

    /// <summary>
    /// 跳转到指定章节
    /// 来自非协议
    /// </summary>
    /// <param name="chapter"></param>
    public void GoToPage(Config.BookChapter chapter)
    {
        // 检测有效性
        if (chapter != null)
        {
            _currentChapter = chapter;

            // The mediator handles GOTO_APPOINT_CHAPTER by reverting its battle panel.
            SendNotification(BookNotes.GOTO_APPOINT_CHAPTER, _currentChapter);
        }
    }

    /// <summary>
    /// 翻向下一章
    /// </summary>
    public void PageNext()
    {
        // If BookManager yields null at the end of the book, GoToPage ignores it and nothing
        // changes.
        Config.BookChapter chapter = GetNextPage();
        GoToPage(chapter, true);
    }

    /// <summary>
    /// 获取当前类型章节
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public Config.BookChapter GetCurrentChapter(DotaType type)
    {
        // Besides returning the chapter, this call makes it the current chapter.
        _currentChapter = BookManager.instance.GetCurrentChapter(type);
        return _currentChapter;
    }

    /// <summary>
    /// 当前章节的下一章
    /// </summary>
    /// <returns></returns>
    public Config.BookChapter GetNextPage()
    {
        return BookManager.instance.GetNextPage(_currentChapter);
    }

    /// <summary>
    /// 翻向上一章
    /// </summary>
    public void PagePre()
    {
        Config.BookChapter chapter = GetPrePage();
        GoToPage(chapter, false);
    }

    /// <summary>
    /// 当前章节的上一章
    /// </summary>
    /// <returns></returns>
    public Config.BookChapter GetPrePage()
    {
        return BookManager.instance.GetPrePage(_currentChapter);
    }

    /// <summary>
    /// 点击页面的一个区域，跳转到开始浏览
    /// </summary>
    /// <param name="type"></param>
    public void GotoCopy(DotaType type, bool gotoCurrentChapter = false)
    {
        if (gotoCurrentChapter)
        {
            SeriesData seriesData = BookManager.instance.GetSeriesData(type);
            if (seriesData != null)
            {
                int chapterCount = BookManager.instance.chapters.FindAll(c => c.type == type).Count;
                if (type == DotaType.Normal)
                {
                    // The chapter index comes from the number of finished turn records, by integer
                    // division: 24 per chapter for Normal and 8 for Elite, clamped to the last
                    // chapter of that type. Example: 50 records of Normal type give 50 / 24 = 2,
                    // and with two Normal chapters the clamp to 1 selects the second one.
                    _page = BookManager.instance.chapters.FindAll(c => c.type == type)[Mathf.Clamp(seriesData.turn_data.Count / 24, 0, chapterCount - 1)];
                }
                else if (type == DotaType.Elite)
                {
                    _page = BookManager.instance.chapters.FindAll(c => c.type == type)[Mathf.Clamp(seriesData.turn_data.Count / 8, 0, chapterCount - 1)];
                }

            }
            else
            {
                _page = BookManager.instance.chapters.Find(c => c.type == type);
            }
        }
        else
        {
            _page = BookManager.instance.chapters.Find(c => c.type == type);
        }

        // SHOW_BATTLE_PANEL is sent on every path, including when no page was chosen because the
        // type is neither Normal nor Elite.
        SendNotification(BookNotes.SHOW_BATTLE_PANEL, type);
    }

    /// <summary>
    /// 客户端点击去往pk按钮
    /// </summary>
    /// <param name="type"></param>
    /// <param name="chapter"></param>
    public void GotoCopy(DotaType type, Config.BookChapter chapter)
    {
        // Picks the first entry of the given type whose chapters contain the given chapter; if
        // none matches, _page becomes null.
        _page = BookManager.instance.chapters.Find(item => item.chapters.Contains(chapter) && item.type == type);

        SendNotification(BookNotes.BOOK_UPDATE);
    }

    /// <summary>
    /// 跳转到指定章节第一个回合
    /// </summary>
    /// <param name="chapter"></param>
    public void GotoChapterFirstTurn(Config.BookChapter chapter)
    {
        // A null chapter or an empty turn list leaves _page unchanged, but BOOK_UPDATE is still
        // sent.
        if (chapter != null && chapter.turns.Count > 0)
        {
            _page = chapter.turns[0];
        }

        SendNotification(BookNotes.BOOK_UPDATE);
    }

    /// <summary>
    /// 跳转到指定章节当前进度回合
    /// </summary>
    /// <param name="chapter"></param>
    public void GotoChapterCurrentTurn(Config.BookChapter chapter)
    {
        Config.BookTurn turn = BookManager.instance.GetChapterCurrentTurn(chapter);
        if (turn != null)
        {
            _page = turn;
            SendNotification(BookNotes.BOOK_UPDATE);
        }
    }

    /// <summary>
    /// 提供外部使用的接口
    /// </summary>
    public void GotoTurn(int turnId, bool ifShowAgain = false, bool ifShowLast = false, BattlePanel.IsShowAgain isShowAgainCallback = null)
    {
        // Both flags are set before the note is sent, because BookMediator._GotoTurn reads them
        // while it handles GOTO_TURN.
        isShowAgain = ifShowAgain;
        isShowLast = ifShowLast;

        SendNotification(BookNotes.GOTO_TURN, new object[] { turnId, isShowAgainCallback });
    }

    /// <summary>
    /// 保存客户端数据用，不做流程处理
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public Config.BookTurn GetBookTurn(int id)
    {
        // Makes the turn's chapter the current chapter, so later paging starts from it.
        _currentChapter = BookManager.instance.GetBookTurn(id).chapter;

        return BookManager.instance.GetBookTurn(id);
    }

    /// <summary>
    /// 跳转到指定回合
    /// </summary>
    /// <param name="turn"></param>
    public void GotoTurn(Config.BookTurn turn)
    {
        // A null turn is ignored and sends nothing.
        if (turn != null)
        {
            _page = turn;
            SendNotification(BookNotes.BOOK_UPDATE);
        }
    }

    #region 客户端向服务器发送协议
    /// <summary>
    /// 客户端向服务器获取今日新章节通知
    /// </summary>
    public void SendToGetToday()
    {
        Basic.Managers.ProtocolManager.Send(27004, null);
    }
    #endregion

    private void _OnUpdateChapter()
    {
        // Forwards BookManager's event to the mediator, which then refreshes any open battle level
        // panel.
        SendNotification(BookNotes.UPDATE_CHAPTER);
    }
}
