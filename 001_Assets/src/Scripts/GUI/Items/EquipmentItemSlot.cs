/*
 * Shows a GoodsEntity in an equipment slot. Replace stores the entity, sets the icon sprite and
 * tints the foreground with the quality colour. A null entity clears both sprite names and the
 * stored entity. observedItem returns whatever Replace last received.
 */
using UnityEngine;

public class EquipmentItemSlot : MonoBehaviour {
    Layout_EquipmentItemSlot _mLayout;

    private Layout_EquipmentItemSlot _layout {
        get {
            if (_mLayout == null) {
                _mLayout = GetComponent<Layout_EquipmentItemSlot>();
            }
            return _mLayout;
        }
    }

    public UISprite imgIcon {
        get {
            return _layout.imgIcon;
        }
    }

    public UISprite foreGround {
        get {
            return _layout.foreGround;
        }
    }

    private GoodsEntity _entity;

    public GoodsEntity observedItem {
        get {
            return _entity;
        }
    }

    public void Replace(GoodsEntity entity) {
        _Attach(entity);
    }

    private void _Attach(GoodsEntity entity) {
        if (entity != null) {
            _entity = entity;
            imgIcon.spriteName = entity.icon.ToString();
            ItemManager itmManager = ItemManager.instance;
            foreGround.color = itmManager.GetGradeColor(entity.quality);
        }
        else {
            // The foreground colour is left as it was in this branch; only its sprite name is
            // cleared.
            Log.Debug("item is null");
            _entity = null;
            imgIcon.spriteName = string.Empty;
            foreGround.spriteName = string.Empty;
        }
    }

    private void OnClick() {
    }
}
