/*
 * Pause panel layout with exit, continue and sound buttons plus the sound sprite and label.
 */
using UnityEngine;

public class Layout_PauseControl : Layout_Panel 
{
    public UIButton m_btnExit;
    public UIButton m_btnKeepOn;
    public UIButton m_btnSound;
    public UISprite m_spSound;
    public UILabel m_labSound;
}
