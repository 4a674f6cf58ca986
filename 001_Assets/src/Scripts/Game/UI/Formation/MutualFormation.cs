/*
 * Options a caller passes as module data to open the formation screen; FormationProxy reads them
 * in its constructor.
 */
using System;

public class MutualFormation
{
    public byte type = 0;
    public int id = 0;
    public int maxTeamCount = 1;
    public Action onConfirm;
    public Action onCancel;
    public bool quitWithoutTeamSetting = false;
    public Object otherInfo = null;
}
