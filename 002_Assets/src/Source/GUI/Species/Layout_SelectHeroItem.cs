/*
 * MonoBehaviour holding a hero icon object and a Layout_HeroPhoto for one entry.
 */
using UnityEngine;

public class Layout_SelectHeroItem : MonoBehaviour
{
    public GameObject goHeroIcon;
    public Layout_HeroPhoto heroPhoto;
}
