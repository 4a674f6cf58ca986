using System.Collections.Generic;
using Basic.Managers;
using NetProtocol;
using PureMVC.Patterns;

// The activity copies: asks the server for a copy's times (27000); BookManager keeps the replies.
public class ActivityProxy : Proxy
{
    public new static string NAME = "ActivityProxy";

    public ActivityProxy() : base(NAME)
    {
    }

    /// <summary>
    /// type goes to the server as type_id.
    /// </summary>
    public void SendToGetActivityLevelData(byte type)
    {
        ProtocolManager.Send(PackageType.GET_COPY_ACTIVE_DATA, new Get_copy_active_dataUp { type_id = type });
    }

    // The goods that the activity chapter of that name drops.
    public List<int> GetActivityReward(string levelName)
    {
        // This takes the first chapter whose name matches. When nothing matches, an empty list
        // comes back.
        Config.BookChapter chapter = BookManager.instance.chapter.Find(c => c.chapter.name == levelName);
        return chapter != null ? chapter.chapter.dropGoods : new List<int>();
    }
}
