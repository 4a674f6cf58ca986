// Stand-in for the platform sign-in SDK (a vendor library, which can't be had here): a guest sign-in on this device, no network.
using System;
using UnityEngine;

public class SignInSdk
{
    // Signs in as the device's guest: onOk(userId, userName), the same id on every run on this device.
    public void Login(Action<string, string> onOk, Action<string> onFail)
    {
        string device = SystemInfo.deviceUniqueIdentifier;
        if (string.IsNullOrEmpty(device))
        {
            if (onFail != null) onFail("no device id");
            return;
        }
        if (onOk != null) onOk("guest_" + device, "Guest");
    }
}
