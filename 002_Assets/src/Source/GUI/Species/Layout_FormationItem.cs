/*
 * MonoBehaviour holding one formation entry: a dark color, HP and MP sprites, dead label, state
 * bar, and checker and team-number sprites.
 */
using UnityEngine;

public class Layout_FormationItem : MonoBehaviour
{
    public Color darkColor;
    public UISprite imgHP;
    public UISprite imgMP;
    public UILabel txtDead;
    public GameObject barState;
    public UISprite imgChcker;
    public UISprite imgTeamNum;
}
