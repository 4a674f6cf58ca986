/*
 * Opens, closes and places the two forging panels, forwards pushes and pops of forging items to
 * the second panel, and sends the wear and forge requests. The first panel is kept and
 * re-initialized on each show. The second is created only when none is open, and hiding either
 * panel recycles it. The forge reply becomes a success or failure event, sent with ItemManager's
 * instance as sender.
 */
using System.Collections.Generic;
using Basic.Managers;
using Basic.Net.Protocol;
using NetProtocol;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;

// 装备锻造的通知: 打开关闭两个面板, 锻造链压入弹出, 穿装备 (15536) 和锻造 (15535)
public class EquipmentStrengthenMediator : Mediator
{
    public new const string NAME = "EquipmentStrengthenMediator";

    private ForgingPanel _forgingPanel;
    private ForgingPanelReal _forgingPanelReal;

    public EquipmentStrengthenMediator() : base(NAME)
    {
    }

    public override void OnRegister()
    {
        ProtocolManager.AddListener<PtAction>(PackageType.STRENGTHEN_EQUIPMENT, _OnForgeDown);
    }

    public override void OnRemove()
    {
        ProtocolManager.RemoveListener<PtAction>(PackageType.STRENGTHEN_EQUIPMENT, _OnForgeDown);
    }

    public override IList<string> ListNotificationInterests()
    {
        return new List<string>
        {
            "STRENGTHEN_SHOW_FORGING_PANEL",
            "STRENGTHEN_HIDE_FORGING_PANEL",
            "STRENGTHEN_SHOW_FORGING_PANEL_REAL",
            "STRENGTHEN_HIDE_FORGING_PANEL_REAL",
            "STRENGTHEN_PUSH_FORGING_ITEM",
            "STRENGTHEN_POP_FORGING_ITEM",
            "STRENGTHEN_EQUIP",
            "STRENGTHEN_FORGE",
        };
    }

    public override void HandleNotification(INotification notification)
    {
        // This is null when the body is not an object array; the push, pop and forge notes carry a
        // bare int and read notification.Body instead.
        object[] args = notification.Body as object[];
        switch (notification.Name)
        {
            case "STRENGTHEN_SHOW_FORGING_PANEL":
                if (_forgingPanel == null)
                {
                    _forgingPanel = Pool.GetUI<ForgingPanel>("GUI_ForgingPanel");
                }
                // The panel is re-initialized with the new arguments even when it was already
                // open.
                _forgingPanel.Init(args);
                break;
            case "STRENGTHEN_HIDE_FORGING_PANEL":
                // Closing the equipment panel also closes the forging panel beside it.
                _HideReal();
                if (_forgingPanel != null)
                {
                    Pool.Recycle(_forgingPanel.gameObject);
                    _forgingPanel = null;
                }
                break;
            case "STRENGTHEN_SHOW_FORGING_PANEL_REAL":
                // A second show while this panel is open is ignored, arguments included.
                if (_forgingPanelReal == null)
                {
                    _forgingPanelReal = Pool.GetUI<ForgingPanelReal>("GUI_ForgingPanelReal");
                    _forgingPanelReal.Push((int)args[0], (int)args[1]);
                    // 两个面板并排: 装备面板往左, 锻造面板在右
                    if (_forgingPanel != null)
                    {
                        // Each panel shifts by half the other's width over 0.3 seconds; widths 400
                        // and 600 give -300 and +200.
                        _forgingPanel.Move(0.3f, new Vector3(-_forgingPanelReal.width / 2f, 0f, 0f));
                        _forgingPanelReal.Move(0.3f, new Vector3(_forgingPanel.width / 2f, 0f, 0f));
                    }
                }
                break;
            case "STRENGTHEN_HIDE_FORGING_PANEL_REAL":
                _HideReal();
                if (_forgingPanel != null)
                {
                    _forgingPanel.MoveBack();
                    // The equipment panel returns to its place and is re-initialized without
                    // arguments once the forging panel is gone.
                    _forgingPanel.Init();
                }
                break;
            case "STRENGTHEN_PUSH_FORGING_ITEM":
                if (_forgingPanelReal != null)
                {
                    _forgingPanelReal.Push((int)notification.Body);
                }
                break;
            case "STRENGTHEN_POP_FORGING_ITEM":
                if (_forgingPanelReal != null)
                {
                    _forgingPanelReal.Pop((int)notification.Body);
                }
                break;
            case "STRENGTHEN_EQUIP":
                // Unboxing needs exact types: args[0] must be a boxed int and args[1] a boxed
                // byte, or the cast throws.
                ProtocolManager.Send(PackageType.WEAR_EQUIP, new Wear_equipUp { heroTplId = (int)args[0], equipPos = (byte)args[1] });
                break;
            case "STRENGTHEN_FORGE":
                ProtocolManager.Send(PackageType.STRENGTHEN_EQUIPMENT, new Strengthen_equipmentUp { goodsId = (int)notification.Body });
                break;
        }
    }

    private void _HideReal()
    {
        if (_forgingPanelReal != null)
        {
            Pool.Recycle(_forgingPanelReal.gameObject);
            _forgingPanelReal = null;
        }
    }

    private void _OnForgeDown(int errCode)
    {
        // Any non-zero code counts as a failure.
        string evt = errCode == 0 ? "STRENGTHEN_EQUIPMENT_FORGING_SUCCESS" : "STRENGTHEN_EQUIPMENT_FORGING_FAILED";
        EventManager.instance.DispatchEvent(ItemManager.instance, evt);
    }
}
