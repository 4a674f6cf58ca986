/*
 * Lists the still-open tasks of one type that can be jumped to. The type may arrive before the
 * panel is initialised. In that case UpdateTask only stores it, and _Init replays it once the
 * panel is ready. _Init also hooks the close button and pushes a town UI state, which _Dispose
 * pops. Closing sends HIDE_TASK_PANEL so TaskMediator recycles the panel.
 */
using UnityEngine;
using NetProtocol;
using PureMVC.Patterns;
using Basic.Managers;

/// <summary>
/// 任务
/// </summary>
public class TaskPanel : Panel {

    private Layout_TaskPanel _mLayout;
    /// <summary>
    /// -1 means no type has been given yet; _Init replays only positive types.
    /// </summary>
    private int _type = -1;
    /// <summary>
    /// 是否已初始化
    /// </summary>
    private bool _isInit;
    Layout_TaskPanel _layout {
        get {
            if (_mLayout == null) {
                _mLayout = GetComponent<Layout_TaskPanel>();
            }
            return _mLayout;
        }
    }
	public AsynPhalanx phalanx{
		get{return _layout.phalanx;}
	}

	public UIButton CancelBtn{
		get{return _layout.CancelBtn;}
	}

	public UILabel titil{
		get{return _layout.titil;}
	}

	public UIScrollView scrollView{
		get{return _layout.scrollView;}
	}
	protected override void _Init()
    {
		_isInit = true;
        if (_type > 0) {
            UpdateTask(_type);
        }

		Pool.GetComponent<UIEventListener>(CancelBtn).onClick += _OnClickClosebtn;

		scrollView.ResetPosition();

		Facade.Instance.SendNotification("PUSH_TOWNUI_STATE", TownUIBase.State.Bar_Menu_DisableTask);
	}

	public void OnClickAllGet(GameObject go) {
		for (int i = 0; i < phalanx.items.Count; i++) {
			Facade.Instance.SendNotification("GET_ALL_TASK", TaskManager.instance.updateTask[i].id);
		}
	}

	/// <summary>
	/// 更新任务(type:1：日常任务，2：冒险任务)
	/// </summary>
	public void UpdateTask(int type) {
        _type = type;
        // Before _Init has run, the call only remembers the type.
        if (!_isInit) {
            return;
        }
		// Type 1 gets the daily title; any other type gets the general task title.
		titil.text = type == 1 ? OTManager.Get("task_daily_activity") : OTManager.Get("task_task");
		//已完成的不显示
		var tasks = TaskManager.instance.GetTaskByType(type).FindAll(e => e.status != 3);
		//只显示能跳转的，按状态降序，同状态按任务ID升序
		var finish = tasks.FindAll(e => TaskManager.instance.CanGoto(e));
		// For (status 1, id 7), (2, 9) and (2, 4), the order becomes (2, 4), (2, 9), (1, 7).
		// SortSuperTask is applied afterwards.
		finish.Sort((a, b) => { return _CompareTo(a, b); });
		//按任务优先级排序
		TaskManager.instance.SortSuperTask(finish);
		// Builds one cell per remaining task, each bound to its own entry.
		phalanx.Build<Taskitems, Update_achievementDown>(finish.Count, 1, finish.ToArray());
	}
	int _CompareTo(Update_achievementDown a, Update_achievementDown b) {
		if (a.status == b.status) {
			return a.id.CompareTo(b.id);
		}
		return -a.status.CompareTo(b.status);
	}

	/// <summary>
	/// 关闭当前界面
	/// </summary>
	/// <param name="go">Go.</param>
	void _OnClickClosebtn(GameObject go) {
		Facade.Instance.SendNotification("HIDE_TASK_PANEL");
		Audio.PlayClickClose();
	}

	protected override void _Dispose()
    {
		Pool.GetComponent<UIEventListener>(CancelBtn).onClick -= _OnClickClosebtn;
		// Pops the same state that _Init pushed, keeping the two calls paired.
		Facade.Instance.SendNotification("POP_TOWNUI_STATE", TownUIBase.State.Bar_Menu_DisableTask);
    }
}
