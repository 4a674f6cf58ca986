/*
 * ScriptableObject asset holding the achievement and task table as Tasklist rows.
 */
using UnityEngine;

public class TaskTpl : ScriptableObject
{
    public Tasklist[] tpls;
}
