/*
 * Guild entry panel layout covering search input and buttons, a creation button, an AsynPhalanx
 * list with its scroll view, and a label for failed searches.
 */
using UnityEngine;

public class Layout_GuildEnterPanel : Layout_Panel
{
    /// <summary>
    /// Set in the inspector; despite the constant-style name it is an ordinary mutable int.
    /// </summary>
    public int CREATE_GUILD_COST;
    public UIButton closeBtn;
    public UIButton webBtnClose;
    public UIButton createGuildBtn;
    public UIInput inputSearch;
    public AsynPhalanx content;
    public UIButton searchBtn;
	public UIScrollView dragPanel;
	public UILabel tipsForFailedSearching;
}
