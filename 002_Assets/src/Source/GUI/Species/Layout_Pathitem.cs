/*
 * MonoBehaviour holding one row's desc, name and sum labels and an icon sprite.
 */
using UnityEngine;

public class Layout_Pathitem : MonoBehaviour
{
    public UILabel desc;
    public UILabel name;
    public UILabel sum;
    public UISprite imgItem;
}
