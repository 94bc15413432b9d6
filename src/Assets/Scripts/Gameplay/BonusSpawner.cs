/*
 * Spawns one BonusPers at a random z between -6.35 and 6.35, higher outside the bonus-character
 * tutorial stage, ignoring collisions with the "Bonus" object. Outside the tutorial, the first
 * spawn comes ten seconds after Start.
 */
using UnityEngine;

public  class BonusSpawner : MonoBehaviour
{
	
		public GameObject bonusPers;
		private GameObject bonusPersInst;
		public float spawnInterval = 60;
	
	 void Start ()
		{	
			if (TutorialManager.instance.enabledNow) {
				return;	
			}
		
			Invoke ("spawn", 10);
		}
	
		public void spawnDelayed (float time)
		{
			// Cancelling first leaves one pending spawn, so repeated calls restart the delay.
			CancelInvoke ("spawn");
			Invoke ("spawn", time);
		}
	
		public void spawn ()
		{
			bonusPersInst = Instantiate (bonusPers, Vector3.zero, Quaternion.identity)as GameObject;
			if (TutorialManager.instance.currentStage == TutorialStage.BONUS_CHARACTER_STAGE) {
				bonusPersInst.transform.position = new Vector3 (1, 12, Random.Range (-6.35f, 6.35f));
			}
			else {
				bonusPersInst.transform.position = new Vector3 (1, 18, Random.Range (-6.35f, 6.35f));
			}
			bonusPersInst.GetComponent<BonusPers> ().isMove = true;
			if(GameObject.FindGameObjectWithTag("Bonus")){
			Physics.IgnoreCollision(bonusPersInst.collider,GameObject.FindGameObjectWithTag("Bonus").collider);
		}
	}
}
