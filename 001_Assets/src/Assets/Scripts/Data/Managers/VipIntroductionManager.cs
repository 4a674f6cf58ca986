/*
 * Holds the VIP introduction entries as a list rebuilt from TPLManager's vipIntroductionTplItems.
 * Init fills it, Clear empties it, and the single static instance is created when the class is
 * first used.
 */
using System.Collections.Generic;
using Basic.Managers;

// The VIP introduction pages, from the table client_data_vip_hint.
public class VipIntroductionManager : IManager
{
    private static VipIntroductionManager _instance = new VipIntroductionManager();
    public static VipIntroductionManager Instance { get { return _instance; } }

    private List<VIPIntroduction> _vipIntroductionList = new List<VIPIntroduction>();

    public List<VIPIntroduction> VipIntroductionList
    {
        get { return _vipIntroductionList; }
    }

    public void Init()
    {
        // Init swaps in a new list object rather than refilling the old one. A caller still
        // holding the list taken from VipIntroductionList before Init keeps the old contents. A
        // null template array gives an empty list instead of a null one.
        _vipIntroductionList = new List<VIPIntroduction>(TPLManager.instance.vipIntroductionTplItems ?? new VIPIntroduction[0]);
    }

    public void Clear()
    {
        // Clear empties the current list object in place, so every holder of that reference sees
        // it empty.
        _vipIntroductionList.Clear();
    }
}
