/*
 * Failure panel for a Dota battle. _Init wires the menu and data buttons and a guild update
 * listener whose handler is empty. If the proxy reports an unprocessed fight, _Init also starts a
 * five-second countdown in a GUI_Hint popup, after which the panel recycles itself and starts the
 * next fight if the module prepares one. The menu button either goes to the next guild fight or
 * leaves Dota entirely. _Dispose undoes each hookup from _Init and recycles the hint.
 */
using UnityEngine;
using System.Collections;

using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using Basic.Managers;
using JsonFx.Json;

public class CopyDotaFail : Panel {
    /// <summary>
    /// Resolved when the panel component is constructed.
    /// </summary>
    DotaProxy proxy = Facade.Instance.RetrieveProxy(DotaProxy.NAME) as DotaProxy;
    private Layout_CopyDotaFail _mLayout;
    private Layout_CopyDotaFail _layout {
        get {
            if (_mLayout == null) {
                _mLayout = GetComponent<Layout_CopyDotaFail>();
            }
            return _mLayout;
        }
    }


    public UIButton btnMenu { get { return _layout.btnMenu; } }

    public UIButton btnData { get { return _layout.btnData; } }

    private GameObject _hint;

    protected override void _Init() {
        Pool.GetComponent<UIEventListener>(btnMenu).onClick += _OnClickBtnMenu;
        Pool.GetComponent<UIEventListener>(btnData).onClick += _OnClickBtnData;
        EventManager.instance.AddEventListener(GuildManager.instance, "GUILD_UPDATE_ONESELF_INFO", UpdatePanel, false, false);
        if (proxy.ExistUnProcessFight()) {
            StartCoroutine(_Countdown());
        }
    }
    IEnumerator _Countdown() {
        _hint = Pool.GetUI("GUI_Hint");
        UILabel txtHint = UIUtil.GetChildByName<UILabel>(_hint, "Label");
        // Shows 5, 4, 3, 2, 1, one second each, before acting.
        int left = 5;
        while (left > 0) {
            txtHint.text = OTManager.Get("guild_fight_left_time", left.ToString());
            left--;
            yield return new WaitForSeconds(1);
        }
        Pool.Recycle(gameObject);
        var module = ModuleManager.instance.FindAdditionalModule<DotaModule>();
        if (module.PrepareFight()) {
            module.Fight();
        }
    }
    void UpdatePanel(params object[] args) {
    }

    void _OnClickBtnData(GameObject go) {
        Pool.GetUI("GUI_DotaDataUI");
    }

    void _OnClickBtnMenu(GameObject go) {
        Pool.Recycle(gameObject);
        // In guild Dota the menu button moves on to the next fight when one can be prepared, and
        // exits only otherwise.
        if (proxy.type == DotaType.GuildDota) {
            var module = ModuleManager.instance.FindAdditionalModule<DotaModule>();
            if (module.PrepareFight()) {
                module.Fight();
                return;
            }
        }
        // The data is read before the module is removed and sent with the exit notification
        // together with false.
        var tdata = proxy.data;
        ModuleManager.instance.RemoveAdditionalModule(typeof(DotaModule));
        Facade.Instance.SendNotification("EXTERNAL_EXIT_DOTA", new object[]{tdata,false});
    }

    protected override void _Dispose() {
        if (_hint != null) {
            Pool.Recycle(_hint);
            _hint = null;
        }
        Pool.GetComponent<UIEventListener>(btnMenu).onClick -= _OnClickBtnMenu;
        Pool.GetComponent<UIEventListener>(btnData).onClick -= _OnClickBtnData;
        EventManager.instance.RemoveEventListener(GuildManager.instance, "GUILD_UPDATE_ONESELF_INFO", UpdatePanel);
        base._Dispose();
    }

}
