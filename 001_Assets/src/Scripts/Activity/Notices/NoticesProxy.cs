/*
 * Placeholder proxy registered under InnerNoticesProxy; it holds no data, and OnRegister does
 * nothing.
 */
using UnityEngine;
using PureMVC.Interfaces;

public class NoticesProxy : PureMVC.Patterns.Proxy
{
    public static string NAME = "InnerNoticesProxy";

    public NoticesProxy()
        : base(NAME)
    {
    }

    override public void OnRegister()
    {
    }
}
