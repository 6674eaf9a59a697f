/*
 * Each click swaps the Spine skeleton between two skins and resets slots to the setup pose.
 */
using UnityEngine;
using Spine;

public class Goblins : MonoBehaviour {
	bool girlSkin;
	
	void OnMouseDown () {
		SkeletonAnimation goblins = GetComponent<SkeletonAnimation>();
		
		goblins.skeleton.SetSkin(girlSkin ? "goblin" : "goblingirl");		
		goblins.skeleton.SetSlotsToSetupPose();
		// After the flip, true means the "goblingirl" skin was just applied, so the attachments
		// below match it.
		girlSkin = !girlSkin;
		
		if (girlSkin) {
			goblins.skeleton.SetAttachment("right hand item", null);
			goblins.skeleton.SetAttachment("left hand item", "spear");
		} else {
			goblins.skeleton.SetAttachment("left hand item", "dagger");
		}
	}
}
