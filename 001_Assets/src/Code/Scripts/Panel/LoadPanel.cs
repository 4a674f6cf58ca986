/*
 * Loading panel with a progress slider and a message label. Init puts its UIPanel at depth 0, and
 * callers push progress values and text into the two controls.
 */
using UnityEngine;

using Helper;
using Helper.Components;
using Basic.Socials;
using Basic.Managers;

public class LoadPanel : Panel
{
    public UISlider barLoad;
    public UILabel txtMessage;

    // Use this for initialization
    protected override void _Init()
    {
        SetDepth(0);
    }


    public void UpdateLoad(float progress = 0)
    {
        barLoad.value = progress;
    }

    public void SetText(string message)
    {
        txtMessage.text = message;
    }

    public void SetDepth(int depth)
    {
        gameObject.GetComponent<UIPanel>().depth = depth;
    }
}
