/*
 * Keeps up to the five newest horn messages for HornPanel. On the SYSTEM_NOTICE event raised on
 * HornManager it looks up the notice template by id. It then replaces the placeholders #1, #2 and
 * so on with the notice parameters in order and appends the result. Listening starts in OnRegister
 * and stops in OnRemove.
 */
using System.Collections.Generic;
using Basic.Managers;
using PureMVC.Patterns;

public class HornProxy : Proxy
{
    
    public static string NAME = "HornProxy";
    public string txtHorn;
    public List<string> txtSave = new List<string>();
    private int i = 4;
    private bool switched = true;

    public HornProxy() : base(NAME)
    {
        
    }

    public override void OnRegister()
    {
        // This is an EventManager subscription on HornManager.instance, not a facade notification
        // interest.
        EventManager.AddListener<System.Action>(HornManager.instance, HornNotes.SYSTEM_NOTICE, _OnHornUpdates);
    }

  
    private void UpdateHornTxt(string txt)
    {
        if (txt != null)
        {
            // When five are already held, the oldest is removed first, so the count stays at five;
            // null text is ignored entirely.
            if (txtSave != null && txtSave.Count >= 5)
            {
                txtSave.RemoveAt(0);
            }
            txtSave.Add(txt);
        }
        
    }

    private void _OnHornUpdates()
    {
        var t = HornManager.instance.GetHorn(HornManager.instance.horn.notice_id);
        string txt = null;
        txt = t.content;
        for (int index = 0; index < HornManager.instance.horn.notice_params.Length; index++)
        {
            // Placeholder n maps to parameter n-1: content "#1 got #2" with parameters [A, B]
            // becomes "A got B".
            txt = txt.Replace("#" + (index + 1), HornManager.instance.horn.notice_params[index].ToString());
        }
        UpdateHornTxt(txt);
    }

    public override void OnRemove()
    {

        EventManager.RemoveListener<System.Action>(HornManager.instance, HornNotes.SYSTEM_NOTICE, _OnHornUpdates);
    }
}
