/*
 * Empty MonoBehaviour component; it declares no fields or methods of its own.
 */
using UnityEngine;

public class Layout_HeroRightAndLeftPanel : MonoBehaviour
{


}
