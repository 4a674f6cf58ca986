using System.Collections.Generic;
using Basic.Managers;

// The VIP privileges' descriptions, one page for each VIP level, from the VIP introduction table.
public class VipIntroductionManager : IManager
{
    private static VipIntroductionManager _instance = new VipIntroductionManager();
    public static VipIntroductionManager Instance
    {
        get { return _instance; }
    }

    private List<VIPIntroduction> _vipIntroductionList = new List<VIPIntroduction>();

    public List<VIPIntroduction> VipIntroductionList
    {
        get { return _vipIntroductionList; }
    }

    public void Init()
    {
        VIPIntroduction[] items = TPLManager.instance.vipIntroductionTplItems;
        _vipIntroductionList = items == null ? new List<VIPIntroduction>() : new List<VIPIntroduction>(items);
    }

    public void Clear()
    {
        _vipIntroductionList.Clear();
    }
}
