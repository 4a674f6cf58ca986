/*
 * Team editor panel layout with close, change and edit buttons and an AsynPhalanx.
 */
using UnityEngine;

public class Layout_GuildTeamEditorPanel : Layout_Panel
{
	public UIButton btnClose;
	public UIButton btnChange;
    public UIButton btnEditor;
	public AsynPhalanx asynPhalanx;
}
