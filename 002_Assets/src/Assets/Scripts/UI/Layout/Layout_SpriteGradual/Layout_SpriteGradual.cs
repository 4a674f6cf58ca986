/*
 * Holds a single UISprite reference, m_Sp.
 */
using UnityEngine;

public class Layout_SpriteGradual : MonoBehaviour
{
	public UISprite			m_Sp;
}
