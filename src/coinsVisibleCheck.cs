/*
 * Re-enables every child coin of this object once the player is more than 150 units past it along
 * z; each frame beyond that line has an even chance of doing so.
 */
using UnityEngine;

public class coinsVisibleCheck : MonoBehaviour {
	private GameObject coinSet;	// coins groped in this game ob
	
	private float refillLineZ;	
	
	void  Start (){
		
		coinSet=this.gameObject;
		
	}

	void  Update (){
		if(LoopTrackCs.looptrackCs.Player)
		{		
			refillLineZ=LoopTrackCs.looptrackCs.Player.transform.position.z-150;
			if(refillLineZ>this.transform.position.z)
			{
				if(Random.Range(0,2)==1)
				{
					restoreCoins ();
				}
			}
		}
	}
	
	
	void restoreCoins()
	{

		for (int i = 0; i < coinSet.transform.GetChildCount (); i++) {
			
			coinSet.transform.GetChild (i).gameObject.SetActive (true);
		}

	}

}
