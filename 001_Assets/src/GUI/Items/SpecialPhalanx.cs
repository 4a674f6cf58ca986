/*
 * A Phalanx subclass whose Start and Update methods hold no statements.
 */
using UnityEngine;

public class SpecialPhalanx : Phalanx {


	void Start () {
       
	}
	
	void Update () {
	
	}
}
