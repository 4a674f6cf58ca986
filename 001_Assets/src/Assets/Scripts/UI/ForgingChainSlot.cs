/*
 * Shows one item of a forging chain as a clickable icon slot and reports clicks by index.
 * UpdateContent stores the index and paints the icon, background and part sprites from a
 * GoodsEntity. A click sends STRENGTHEN_POP_FORGING_ITEM with that index through the global
 * facade.
 */
using UnityEngine;

public class ForgingChainSlot : MonoBehaviour {

    private Layout_ForgingChainSlot _mLayout;
    /// <summary>
    /// Fetches Layout_ForgingChainSlot on first use and caches it; the sprite properties read
    /// through it.
    /// </summary>
    private Layout_ForgingChainSlot _layout {
        get {
            if (_mLayout == null) {
                _mLayout = GetComponent<Layout_ForgingChainSlot>();
            }
            return _mLayout;
        }
    }

    public UISprite spriteForeground {
        get {
            return _layout.spriteForeground;
        }
    }
    public UISprite spriteIcon {
        get {
            return _layout.spriteIcon;
        }
    }
    public UISprite spritePart {
        get {
            return _layout.spritePart;
        }
    }
    public UISprite spriteSelectingIcon {
        get {
            return _layout.spriteSelectingIcon;
        }
    }

    private int _index;

    void Start() {
        Pool.GetComponent<UIEventListener>(this).onClick += _OnClickSelf;
    }

    void OnDestroy() {
        Log.Debug("Forging Chain Slot Destroyed!");
        // Unsubscribes the click handler that Start added.
        Pool.GetComponent<UIEventListener>(this).onClick -= _OnClickSelf;
    }

    public void UpdateContent(int idx, GoodsEntity entity) {
        _index = idx;
        // Entities with a part use the chip sprite helper; the others get a simple BG01 background
        // tinted by quality.
        if(!string.IsNullOrEmpty(entity.part)) {
            UIUtil.SetChipSprite(spriteIcon, spriteForeground, entity.icon , entity.quality);
        } else {
            spriteIcon.spriteName = entity.icon;
            spriteForeground.type = UISprite.Type.Simple;
            spriteForeground.spriteName = "BG01";
            spriteForeground.color = ItemManager.instance.GetGradeColor(entity.quality);
        }
        
        spritePart.spriteName = entity.part;
    }

    public void MakeSelected() {

    }

    public void CancelSelecting() {

    }

    private void _OnClickSelf(GameObject go) {
        Log.Debug("clicked forging chain item: " + _index);
        PureMVC.Patterns.Facade.Instance.SendNotification("STRENGTHEN_POP_FORGING_ITEM", _index);
    }
}
