/*
 * Displays a goods entry as an icon, a name and a grade frame, using widgets from its
 * Layout_GoodsItem. UpdateContent treats type 1 as a graded item, with the given icon, a BG01
 * frame and the grade colour. Any other type hides the frame and shows the Attack01 sprite instead
 * of the passed icon.
 */
using UnityEngine;

public class GoodsItem : MonoBehaviour {
    Layout_GoodsItem _mLayout;

    private Layout_GoodsItem _layout {
        get {
            if (_mLayout == null) {
                _mLayout = GetComponent<Layout_GoodsItem>();
            }
            return _mLayout;
        }
    }

    public UISprite iconSprite {
        get {
            return _layout.iconSprite;
        }
    }

    public UILabel nameLabel {
        get {
            return _layout.nameLabel;
        }
    }

    public UISprite foregroundSprite {
        get {
            return _layout.foregroundSprite;
        }
    }

    private void Awake() {
        Vector3 pos = nameLabel.transform.localPosition;
    }

    public void UpdateContent(string icon, string name,int grade,int type) {
        if (type == 1) {
            this.iconSprite.spriteName = icon;
            nameLabel.text = name;
            foregroundSprite.spriteName = "BG01";
            foregroundSprite.color = ItemManager.instance.GetGradeColor(grade);
        }
        else
        {
            foregroundSprite.gameObject.SetActive(false);
            iconSprite.spriteName = "Attack01";
            nameLabel.text = name; 
         }
    }
}
