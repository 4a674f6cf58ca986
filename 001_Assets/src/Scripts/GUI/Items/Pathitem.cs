/*
 * A list entry with description, name, count and icon widgets that attaches _OnClickBtnRead to its
 * UIEventListener click in Awake and detaches it in OnDestroy.
 */
using UnityEngine;
using com.BelleNix.Game;

public class Pathitem : MonoBehaviour {
    public UILabel desc;
    public UILabel name;
    public UILabel sum;
    public UISprite imgItem;

    private void Awake() {
        Pool.GetComponent<UIEventListener>(this.gameObject).onClick += _OnClickBtnRead;

    }

    void _OnClickBtnRead(GameObject go) {

    }

    private void OnDestroy() {
        Pool.GetComponent<UIEventListener>(this.gameObject).onClick -= _OnClickBtnRead;

    }

    internal void UpdateItem(int p) {
        
    }
}
