/*
 * Animation event handler built on SimpleAnimationEvents that holds a doom wall reference.
 */
using UnityEngine;

public class DoomAnimationEvents : SimpleAnimationEvents{
	public GameObject doomWall;
	
	
	private void DeactivateDoomWall(){
		
	}
}
