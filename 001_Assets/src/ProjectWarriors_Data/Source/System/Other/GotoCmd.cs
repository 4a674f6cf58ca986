/*
 * Opens the game screen that a task points to, then records which kind of jump was made. Execute
 * expects the notification body to be an object array. Its first element is an int array whose
 * first value is the jump type. For common and elite stage jumps, the second element is a stage id
 * as a string and the third is a BattlePanel.IsShowAgain flag. Every jump first closes the other
 * panels, then stores the jump type on TaskProxy, and then either opens the target or shows a hint
 * explaining why it cannot open.
 */
using UnityEngine;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using Basic.Managers;
using Basic.Managers.Helper;
using Basic.Net.Protocol;
using NetProtocol;
using Object = UnityEngine.Object;
/// <summary>
/// 任务跳转
/// </summary>
public class GotoCmd : SimpleCommand {
	public enum Type {
		Turn = 1,//活动副本
		CommonPve = 2,//普通副本
		Guild = 3,//公会
		ElitePve = 4,//精英副本
		Hero = 5,//英雄侍卫
		Expedition = 6,//远征
		Gold = 7,//购买金币
		Sports = 8,//竞技场
		Activity = 9,//宝藏探险
		Box = 10,//宝箱
		Enchanting = 11,//附魔
		GuildExpedition = 12,//预言
    }
	public override void Execute(INotification notification) {
		var proxy = Facade.RetrieveProxy(TaskProxy.NAME) as TaskProxy;
		object[] arrayBody = notification.Body as object[];
		// The int array holds more than one value only in the sense that its first entry is read
		// here; the cast throws if element 0 is not an int array.
		var arrayType = arrayBody[0] as int[];
		_CloseAllPanels((GotoCmd.Type)arrayType[0]);
		// 记录任务跳转清除跳转类型
		_SetGotoType(proxy, (GotoCmd.Type)arrayType[0]);
		switch ((GotoCmd.Type)arrayType[0]) {
		case GotoCmd.Type.Turn:
			BookModule.EnterIn(false);
			SendNotification("GOTO_TURN_CONTENT", null);
			break;
		case GotoCmd.Type.CommonPve: 
			// The stage id string is parsed on every path of this case, so a non-numeric string
			// throws before any lookup.
			Config.BookTurn bookTurn = BookManager.instance.GetBookTurn(int.Parse(arrayBody[1] as string));

			// The stage is opened only if the previous stage is passed and the player meets the
			// chapter level. With a chapter limit of 15 and level 12, the hint shows "15". If no
			// stage matches the id, the player goes to the normal stage list instead.
			if (bookTurn != null) {
				if(BookManager.instance.IsPreTurnPassed(bookTurn))
				{
					if(PlayerManager.me.playerLevel < bookTurn.chapter.chapter.levelLimit)
					{
						Hint.Show(OTManager.Get("open_limit",bookTurn.chapter.chapter.levelLimit.ToString()));
					}
					else
					{
						SendNotification(TaskNotes.HIDE_TASK_PANEL);
						BookModule.EnterIn(false);
						SendNotification("GOTO_TURN_CONTENT", new object[]{int.Parse(arrayBody[1] as string), (BattlePanel.IsShowAgain)arrayBody[2]});
					}
				}
				else
				{
					Hint.Show(OTManager.Get("hint_copy_not_activated"));
				}
			}
			else{

				SendNotification(TaskNotes.HIDE_TASK_PANEL);
				BookModule.EnterIn(false);
				SendNotification(TaskNotes.TASK_GOTO_PVE, DotaType.Normal);
			}
			break;
		case GotoCmd.Type.Guild:
			SendNotification(TaskNotes.HIDE_TASK_PANEL);
			ModuleManager.instance.AddAdditionalModule(typeof(GuildModule));
			break;
		case GotoCmd.Type.ElitePve:
			Config.BookTurn bookTurn1 = BookManager.instance.GetBookTurn(int.Parse(arrayBody[1] as string));

			if (bookTurn1 != null) {
				// Elite stages also require this stage itself to be passed, not just the one
				// before it. The break inside this branch keeps a found stage from falling into
				// the chapter checks below.
				if(BookManager.instance.IsTurnPassed(bookTurn1) && BookManager.instance.IsPreTurnPassed(bookTurn1))
				{
					if(PlayerManager.me.playerLevel < bookTurn1.chapter.chapter.levelLimit)
					{
						Hint.Show(OTManager.Get("open_limit",bookTurn1.chapter.chapter.levelLimit.ToString()));
					}
					else
					{
						SendNotification(TaskNotes.HIDE_TASK_PANEL);
						BookModule.EnterIn(false);
						SendNotification("GOTO_TURN_CONTENT", new object[]{int.Parse(arrayBody[1] as string), (BattlePanel.IsShowAgain)arrayBody[2]});
					}
				}
				else
				{
					Hint.Show(OTManager.Get("hint_copy_not_activated"));
				}
				break;
			}
			// This runs only when no stage matched. The level check uses chapter 0 of the Elite
			// book. The unlock check then requires a star on the last turn of chapter 0 of the
			// Normal book. Failing either check shows a hint and returns.
			Config.BookChapter nChapter = BookManager.instance.GetChapter(DotaType.Elite, 0);
            Config.BookChapter eChapter = BookManager.instance.GetChapter(DotaType.Normal, 0);
			if(nChapter.chapter.levelLimit > PlayerManager.me.playerLevel)
			{
				Hint.Show(OTManager.Get("copy_open_limit", nChapter.chapter.levelLimit.ToString()));
				return;
			}
            Turn_data turn = BookManager.instance.GetTurnData(eChapter.turns[eChapter.turns.Count - 1]);
            if (turn == null || turn.star <= 0)
            {
				Hint.Show(OTManager.Get("copy_elite_not_open"));
				return;
			}
			SendNotification(TaskNotes.HIDE_TASK_PANEL);
			BookModule.EnterIn(false);
			SendNotification(TaskNotes.TASK_GOTO_PVE, DotaType.Elite);
			break;

		case GotoCmd.Type.Hero:
			SendNotification(TaskNotes.HIDE_TASK_PANEL);
			SendNotification("SHOW_HERO_PANEL");
			break;
		case GotoCmd.Type.Expedition:
			SendNotification(TaskNotes.HIDE_TASK_PANEL);
			SendNotification("SHOW_EXPEDITION_PANEL");
			break;
		// Gold only adds the coin exchange UI on top; the task panel and the other panels stay
		// open.
		case GotoCmd.Type.Gold:
			Pool.GetUI("GUI_ExchangeCoin");
			break;
		case GotoCmd.Type.Sports:
			SendNotification(TaskNotes.HIDE_TASK_PANEL);
			SendNotification("SHOW_PVP_PANEL");
			break;
		case GotoCmd.Type.Activity:
			SendNotification(TaskNotes.HIDE_TASK_PANEL);
			SendNotification("SHOW_ACTIVITY_BATTLE_PANEL");
			break;
		case GotoCmd.Type.Box:
			SendNotification(TaskNotes.HIDE_TASK_PANEL);
			SendNotification("SHOW_LOTTERY");
			break;
		case GotoCmd.Type.Enchanting:
			SendNotification(TaskNotes.HIDE_TASK_PANEL);
			SendNotification("SHOW_ENCHANTING_PANEL");
			break;
		case GotoCmd.Type.GuildExpedition:
			// GuildExpedition does not hide the task panel before opening.
			if (PlayerManager.me.playerLevel >= PlayerManager.instance.showGuildExpeditionLevel)
				Facade.SendNotification("SHOW_GUILD_EXPEDITION");
			else
				Hint.Show(OTManager.Get("prophesy_level_enter_limit", PlayerManager.instance.showGuildExpeditionLevel.ToString()));
			break;
		// A value outside the enum lands here; the panels were already closed and startType
		// already set.
		default:
			break;
		}
	}
	/// <summary>
	/// 关闭所有其它面板
	/// </summary>
	/// <param name="type"></param>
	void _CloseAllPanels(GotoCmd.Type type) {
        // Gold is excluded so that buying coins keeps the current screens underneath.
        if (type != Type.Gold)
        {
            SendNotification("HIDE_BATTLE_PANEL");
            SendNotification("HIDE_EXPEDITION_PANEL");
            SendNotification("HIDE_PVP_PANEL");
            SendNotification("HIDE_ACTIVITY_BATTLE_PANEL");
            SendNotification("HIDE_LOTTERY");
        }
		
	}
	/// <summary>
	/// 设置任务直接跳转类型
	/// </summary>
	/// <param name="proxy"></param>
	/// <param name="type"></param>
	void _SetGotoType(TaskProxy proxy, GotoCmd.Type type) {
		//副本类型匹配
		if (type == GotoCmd.Type.Turn ||
			type == GotoCmd.Type.CommonPve ||
			type == GotoCmd.Type.ElitePve) {
			// All three stage jump kinds are stored as Turn, so startType tells only stages apart
			// from the other screens.
			proxy.startType = GotoCmd.Type.Turn;
		} else {
			proxy.startType = type;
		}
	}
}
