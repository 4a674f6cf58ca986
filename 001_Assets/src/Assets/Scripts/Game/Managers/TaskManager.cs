using System;
using System.Collections.Generic;
using Basic.Managers;
using Basic.Net.Protocol;
using NetProtocol;

// Tasks and daily activities: their progress from the server (31001) and the task table.
public class TaskManager : IManager
{
    public const string UPDATE_TASK = "UPDATE_TASK";
    public const string GET_TASK = "GET_TASK";

    // 任务类型 (表的 type 列)
    public const int TASK_TYPE_ACTIVITY = 1;
    public const int TASK_TYPE_TASK = 2;

    // 任务状态: 进行中, 可领取, 已领取
    public const int STATUS_PROGRESS = 1;
    public const int STATUS_UNREAD = 2;
    public const int STATUS_READ = 3;

    // 下载礼包任务
    public const int DOWN_GIFT_TASK_ID = 10000;

    // unshow_type / event_type 列的取值
    public enum TYPE
    {
        GO_TO = 1,      // 可跳转到玩法
        COUNTDOWN = 2,  // 倒计时后可领取
        DALIU = 3,      // 到时间点可领取
    }

    private static TaskManager _instance = new TaskManager();
    public static TaskManager instance
    {
        get { return _instance; }
    }

    private List<Update_achievementDown> _updateTask = new List<Update_achievementDown>();

    public List<Update_achievementDown> updateTask
    {
        get { return _updateTask; }
    }

    // 下载礼包已领取 (或服务器不再给出该任务)
    public bool isDownGiftTaskDone
    {
        get
        {
            Update_achievementDown task = _updateTask.Find(t => t.id == DOWN_GIFT_TASK_ID);
            return task == null || task.status == STATUS_READ;
        }
    }

    public void Init()
    {
        _updateTask = new List<Update_achievementDown>();
        ProtocolManager.AddListener<PtAction<Update_achievementDown[]>>(PackageType.UPDATE_ACHIEVEMENT, _OnUpdateAchievement);
        ProtocolManager.AddListener<PtAction<Ling_achievementDown[]>>(PackageType.LING_ACHIEVEMENT, _OnLingAchievement);
    }

    public void Clear()
    {
        ProtocolManager.RemoveListener<PtAction<Update_achievementDown[]>>(PackageType.UPDATE_ACHIEVEMENT, _OnUpdateAchievement);
        ProtocolManager.RemoveListener<PtAction<Ling_achievementDown[]>>(PackageType.LING_ACHIEVEMENT, _OnLingAchievement);
        _updateTask.Clear();
    }

    public Tasklist GetTaskEntity(int taskId)
    {
        return Array.Find(TPLManager.instance.taskTplItems, t => t.task_id == taskId);
    }

    public List<Update_achievementDown> GetTaskByType(int type)
    {
        return _updateTask.FindAll(t =>
        {
            Tasklist entity = GetTaskEntity(t.id);
            return entity != null && entity.type == type;
        });
    }

    // 可以显示: 可领取, 或能跳转去完成
    public bool CanGoto(Update_achievementDown task)
    {
        Tasklist entity = GetTaskEntity(task.id);
        return entity != null && (task.status == STATUS_UNREAD || entity.unshow_type == (int)TYPE.GO_TO);
    }

    // 限时任务 (倒计时, 到点领取) 放在最前, 其余保持原顺序
    public void SortSuperTask(List<Update_achievementDown> tasks)
    {
        List<Update_achievementDown> super = tasks.FindAll(t => _IsSuperTask(t));
        tasks.RemoveAll(t => super.Contains(t));
        tasks.InsertRange(0, super);
    }

    public bool CanTaskOperate()
    {
        return _HasReward(TASK_TYPE_TASK);
    }

    public bool CanActivityOperate()
    {
        return _HasReward(TASK_TYPE_ACTIVITY);
    }

    private bool _IsSuperTask(Update_achievementDown task)
    {
        Tasklist entity = GetTaskEntity(task.id);
        return entity != null && (entity.event_type == (int)TYPE.COUNTDOWN || entity.event_type == (int)TYPE.DALIU);
    }

    private bool _HasReward(int type)
    {
        return GetTaskByType(type).Exists(t => t.status == STATUS_UNREAD);
    }

    private void _OnUpdateAchievement(int errCode, Update_achievementDown[] down = null)
    {
        if (errCode != 0 || down == null)
        {
            return;
        }
        foreach (Update_achievementDown d in down)
        {
            int index = _updateTask.FindIndex(t => t.id == d.id);
            if (index >= 0)
            {
                _updateTask[index] = d;
            }
            else
            {
                _updateTask.Add(d);
            }
        }
        EventManager.Dispatch(this, UPDATE_TASK);
    }

    private void _OnLingAchievement(int errCode, Ling_achievementDown[] down = null)
    {
        if (errCode == 0)
        {
            EventManager.Dispatch(this, GET_TASK);
        }
    }
}
