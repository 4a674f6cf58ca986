/*
 * Holds the enchanting state: the equipment being enchanted, its experience, and the pending
 * materials with their counts. AddMaterials and SubMaterials change the material list and the
 * experience together and notify the panel with Select_Material. SendEnchantingEquip sends the
 * list to the server as message 15537, and a reply with error code 0 clears the list and reports
 * Enchanting_Success. SetCurrentEquipInfo must be called before the methods that read the current
 * equipment.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;
using System.Collections.Generic;
using System.Linq;
using Basic.Net.Protocol;
using Basic.Manager;
using NetProtocol;
using Basic.Managers;
using Basic.TPLEntity;
using Basic.Server;

public class EnchantingProxy : Proxy
{
    public static string NAME = "EnchantingProxy";

    private List<EnchantingMaterialInfo> _materials;
    private EnchantingTplItem _currentEnchatingEquip;
    private int _currentEquipMaxExp = 0;
    public EnchantingTplItem currentEnchatingEquip
    {
        get
        {
            return _currentEnchatingEquip;
        }
    }
    /// <summary>
    /// Base experience from SetCurrentEquipInfo, plus the exp of every material added since then,
    /// minus the exp of each one removed.
    /// </summary>
    private int _currentEquipExp = 0;
    public int currentEquipExp
    {
        get
        {
            return _currentEquipExp;
        }
        set
        {
            _currentEquipExp = value;
        }
    }

    private ItemGoods _currentSelectMaterial;
    public ItemGoods currentSelectMaterial
    {
        get
        {
            return _currentSelectMaterial;
        }
    }

    public EnchantingProxy():base(NAME)
    {
    }

    public override void OnRegister()
    {
        _materials = new List<EnchantingMaterialInfo>();
        _currentEquipMaxExp = 0;
        _currentEquipExp = 0;
        ProtocolManager.AddListener<PtAction>(15537, _OnEnchangtingDown);
    }
    public override void OnRemove()
    {
        ClearAllMaterials();
        _materials = null;
        _currentEquipMaxExp = 0;
        _currentEquipExp = 0;
        ProtocolManager.RemoveListener<PtAction>(15537, _OnEnchangtingDown);
    }

    private void _OnEnchangtingDown(int errCode)
    {
        UnityEngine.Debug.Log(errCode);
        if(errCode == 0)
        {
            ClearAllMaterials();
            SendNotification(EnchantingNote.UPDATE_ENCHANTING_PANEL, new object[] { EnchantingPanel.EnchantState.Enchanting_Success, 0 });
        }
    }

    public void AddMaterials(int id,int exp,ItemGoods SelectMaterial)
    {
        // Entries are merged by item id, and the exp per unit is stored from the first add of that
        // id.
        if(_materials.Exists((EnchantingMaterialInfo item)=>
        {
            return item.Id == id;
        }))
        {
            _materials.Find((EnchantingMaterialInfo item)=>
            {
                return item.Id == id;
            }).count++;
        }
        else
        {
            EnchantingMaterialInfo info = new EnchantingMaterialInfo()
            {
                count = 1,
                enchantingExp = exp,
                Id = id,
            };
            _materials.Add(info);
        }
        _currentSelectMaterial = SelectMaterial;
        currentEquipExp += exp;
        SendNotification(EnchantingNote.UPDATE_ENCHANTING_PANEL, new object[] { EnchantingPanel.EnchantState.Select_Material,0});
    }

    public void SubMaterials(int id)
    {
        if (_materials.Exists((EnchantingMaterialInfo item) =>
        {
            return item.Id == id;
        }))
        {
            EnchantingMaterialInfo info = _materials.Find((EnchantingMaterialInfo item) =>
            {
                return item.Id == id;
            });
            // Subtracts the stored exp per unit, so adding and then removing the same id leaves
            // currentEquipExp unchanged. An unknown id changes nothing but still clears the
            // selected material and notifies the panel.
            currentEquipExp -= info.enchantingExp;
            info.count--;
            if (info.count <= 0)
            {
                _materials.Remove(info);
            }
        }
        _currentSelectMaterial = null;

        SendNotification(EnchantingNote.UPDATE_ENCHANTING_PANEL, new object[] { EnchantingPanel.EnchantState.Select_Material, 0 });
    }

    public int GetAllMaterialsExp()
    {
        int exp = 0;
        _materials.ForEach((EnchantingMaterialInfo item)=>
        {
            // Two entries, { exp 10, count 3 } and { exp 50, count 1 }, give 80.
            exp += item.enchantingExp * item.count;
        });
        return exp;
    }

    public void ClearAllMaterials()
    {
        _materials.Clear();
    }

    public void SetCurrentEquipInfo(EnchantingTplItem equip , int currentExp)
    {
        _currentEnchatingEquip = equip;
        _currentEquipExp = currentExp;
    }

    public int GetCurrentEquipAllEnchantingExp()
    {
        // Also caches the total in _currentEquipMaxExp. It throws if no equipment has been set.
        _currentEquipMaxExp = _currentEnchatingEquip.GetAllExp();
        return _currentEquipMaxExp;
    }

    public int GetCurrentLevelExp()
    {
        int[] levelNeedExp = _currentEnchatingEquip.GetNeedEnchantingExp();
        int exp = _currentEquipExp;
        // Subtracts each level requirement that the remaining exp still covers. With needs [100,
        // 200, 300] and 350 exp, the value becomes 250, then 50, and 300 is skipped, so the result
        // is 50.
        for(int i = 0;i<levelNeedExp.Length;i++)
        {
            if(exp - levelNeedExp[i] >= 0)
            {
                exp -= levelNeedExp[i];
            }
        }
        return exp;
    }

    public void SendEnchantingEquip(byte type,int heroId,byte equipPos)
    {
        // Materials are sent as id and count pairs in list order. The list is not cleared here; it
        // is cleared only on a success reply.
        ProtocolManager.instance.SendMessage(15537,new EnchantingEquipUp() { 
            type = type,
            equipPos = equipPos,
            heroTplId = heroId,
            materials = _materials.ConvertAll<EnchantingMaterial>(
            delegate (EnchantingMaterialInfo item) {
                return new EnchantingMaterial(){ 
                    itemId = item.Id,
                    itemCount = item.count
                };
        }).ToArray()});
    }

    public class EnchantingMaterialInfo
    {
        public int Id;
        public int count;
        public int enchantingExp;
    }
}
