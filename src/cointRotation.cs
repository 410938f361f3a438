/*
 * Spins a coin about its x axis at a random rate and, while the player's magnet is on, pulls it
 * toward the player within 30 units. The player transform is only found two seconds after Start,
 * so the pull waits until then. Touching the player restores the coin's starting local position.
 */
using UnityEngine;
using System.Collections;


public class cointRotation : MonoBehaviour {
 float  rotVal;
 public static  bool  magnetEnabled;
 Transform player;// the player's transform
 float  range;
Vector3 oldPos;
int magDelay;
public AudioClip ac;
void  Start (){
	  StartCoroutine( wait("start"));
	    rotVal=Random.Range(1.2f,1.6f);   
	   oldPos= this.transform.localPosition;
}
void  Update (){
    this.transform.Rotate(rotVal,0,0);
    
    if(PlyerMStright.magnetEnabled &&  player )
    {
    	SmoothFollowCs.mee.magnetIcon.transform.position=  player.position+new Vector3(0,6,0);
	    range = Vector3.Distance( player.position, this.transform.position );
		if(range<30)
		{
			this.transform.position = Vector3.MoveTowards ( this.transform.position, player.position, Time.deltaTime * 200 );
		}
    }
    
}

void OnEnable()  {
}

void  OnTriggerEnter ( Collider other  ){
	if(other.tag=="Player")
	{
		this.transform.localPosition=oldPos;
	}
}
IEnumerator  wait ( string str   ){
 yield return new WaitForSeconds (2);
 if(str=="start")
 {
 player= SmoothFollowCs.mee.target.transform;
 }
 if(str=="resetPos")
 {
 Debug.Log("restor coin Pos");
  this.transform.position=oldPos;
 }
if(str=="magnetDelay")
 {
 Debug.Log("magnetDisable");
 }
}
}
