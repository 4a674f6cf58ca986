/*
 * Server select panel layout with a button, server and state labels, a PhalanxTeam and a scroll
 * view.
 */
using UnityEngine;

public class Layout_ServerSelectPanel : Layout_Panel
{
	public UIButton btntext;
    public UILabel server;
    public UILabel state;
    public PhalanxTeam ph;
    public UIScrollView uiScrollView;
}
