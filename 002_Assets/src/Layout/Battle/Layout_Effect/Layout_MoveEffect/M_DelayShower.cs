/*
 * Delayer is marked Serializable so Unity can show and store the array of GameObject and delay
 * pairs. Each delay defaults to 0.5.
 */
using UnityEngine;

public class M_DelayShower : M_MoveEffect {
	
	public Delayer[] delayers;
	
	[System.Serializable]
	public class Delayer {

		public GameObject go;
		
		public float delay = 0.5f;
		
	}
}
