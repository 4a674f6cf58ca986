/*
 * A MonoBehaviour with an empty Start, so attaching it adds no behavior.
 */
using UnityEngine;
using Helper;
using Helper.Components;
using Network;
using FacebookCS;
using Basic.Managers;
using Building;
using Basic;



public class GameStatistics : MonoBehaviour {



    void Start () {

    }
}
