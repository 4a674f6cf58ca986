/*
 * Merges achievement pushes into updateTask by id, replacing an existing entry or appending a new
 * one; entries are never removed. Queries join each task with its row in TPLManager's task table,
 * found by task_id on every call. Tasks without a row are left out of type filters and fail
 * CanGoto. SortSuperTask reorders a caller's list in place.
 */
using System;
using System.Collections.Generic;
using Basic.Managers;
using Basic.Net.Protocol;
using NetProtocol;

// The player's tasks and achievements (31001): their state by id, their rows in the table data_achievements.
public class TaskManager : IManager
{
    // Tasklist.unshow_type / event_type 的取值
    public enum TYPE
    {
        GO_TO = 1,          //可以跳转去做
        DALIU = 2,          //到时间领取
        COUNTDOWN = 3,      //倒计时
    }

    public const string UPDATE_TASK = "UPDATE_TASK";
    public const int TYPE_ACTIVITY = 1;     //日常任务
    public const int TYPE_TASK = 2;         //冒险任务
    public const int DOWN_GIFT_TASK = 10000;
    public const int STATUS_FINISHED = 2;   //完成未领取
    public const int STATUS_CLAIMED = 3;

    private static TaskManager _instance = new TaskManager();
    public static TaskManager instance { get { return _instance; } }

    public List<Update_achievementDown> updateTask = new List<Update_achievementDown>();

    public void Init()
    {
        ProtocolManager.AddListener<PtAction<Update_achievementDown[]>>(PackageType.UPDATE_ACHIEVEMENT, _OnUpdateAchievement);
    }

    public void Clear()
    {
        ProtocolManager.RemoveListener<PtAction<Update_achievementDown[]>>(PackageType.UPDATE_ACHIEVEMENT, _OnUpdateAchievement);
        updateTask.Clear();
    }

    public Tasklist GetTaskEntity(int id)
    {
        return Array.Find(TPLManager.instance.taskTplItems ?? new Tasklist[0], it => it.task_id == id);
    }

    public List<Update_achievementDown> GetTaskByType(int type)
    {
        // Each task costs a scan of the table, so this grows with tasks times table rows.
        return updateTask.FindAll(t => { Tasklist e = GetTaskEntity(t.id); return e != null && e.type == type; });
    }

    // 跳转类的任务要有跳转的去处
    public bool CanGoto(Update_achievementDown task)
    {
        Tasklist e = GetTaskEntity(task.id);
        // Any non-GO_TO task passes, while a GO_TO task needs a non-empty goto_type; a task with
        // no table row fails.
        return e != null && (e.unshow_type != (int)TYPE.GO_TO || (e.goto_type != null && e.goto_type.Length > 0));
    }

    // 完成未领取的在前, 其余按任务表中的顺序
    public void SortSuperTask(List<Update_achievementDown> tasks)
    {
        List<Tasklist> table = new List<Tasklist>(TPLManager.instance.taskTplItems ?? new Tasklist[0]);
        // Snapshot of the incoming order, used as the last tie-breaker so equal tasks keep their
        // relative order, since List.Sort is not stable.
        List<Update_achievementDown> order = new List<Update_achievementDown>(tasks);
        tasks.Sort((a, b) =>
        {
            // Comparing b against a puts true first, so a finished-unclaimed task sorts before any
            // other.
            int c = (b.status == STATUS_FINISHED).CompareTo(a.status == STATUS_FINISHED);
            // Table position decides next; a task missing from the table gets -1 and sorts ahead
            // of listed ones in its group.
            if (c == 0) c = table.FindIndex(e => e.task_id == a.id).CompareTo(table.FindIndex(e => e.task_id == b.id));
            return c != 0 ? c : order.IndexOf(a).CompareTo(order.IndexOf(b));
        });
    }

    public bool CanActivityOperate()
    {
        return GetTaskByType(TYPE_ACTIVITY).Exists(t => t.status == STATUS_FINISHED);
    }

    public bool CanTaskOperate()
    {
        return GetTaskByType(TYPE_TASK).Exists(t => t.status == STATUS_FINISHED);
    }

    // 下载礼包的任务已领取 (或已不在任务中)
    public bool isDownGiftTaskDone
    {
        // Also true when the task was never pushed, because only a present, unclaimed entry makes
        // it false.
        get { return !updateTask.Exists(t => t.id == DOWN_GIFT_TASK && t.status != STATUS_CLAIMED); }
    }

    private void _OnUpdateAchievement(int errCode, Update_achievementDown[] down)
    {
        if (errCode != 0 || down == null)
        {
            return;
        }
        foreach (Update_achievementDown task in down)
        {
            int index = updateTask.FindIndex(t => t.id == task.id);
            if (index >= 0)
            {
                // The stored object is replaced, so references to the old entry taken before this
                // push go stale.
                updateTask[index] = task;
            }
            else
            {
                updateTask.Add(task);
            }
        }
        EventManager.Dispatch(this, UPDATE_TASK);
    }
}
