/*
 * Moves a pickup down 0.02 units per frame until its first collision, which stops it, disables its
 * collider and plays a fall or shot animation. A hit by an object tagged "bullet" grants a random
 * bonus and destroys the bullet; either way BonusSpawner is asked for a replacement.
 */
using UnityEngine;

public  class BonusPers : MonoBehaviour{
	public GameObject selfRenderer;
	public bool isMove = true;
	
	
	 void  Start (){
		gameObject.tag = "Parashut";
	}
	
	 void  OnCollisionEnter (Collision collision){
		if(!isMove){
			return;
		}
		
		// Clearing isMove before anything else makes later collisions return early, so each
		// instance is handled once.
		isMove = false;
		gameObject.collider.enabled = false;
		if(collision.gameObject.tag != "bullet"){
			gameObject.GetComponent<Animation>().Play("fall");
		}
		else{
			Logger.Log("Parashut killed");
			gameObject.GetComponent<Animation>().Play("shot");		
			if(!TutorialManager.instance.enabledNow){
				AchievmentsManager.instance.parashutCount++;
			}
			if(TutorialManager.instance.currentStage < TutorialStage.USE_BONUS_STAGE){
				TutorialManager.instance.setStage(TutorialStage.USE_BONUS_STAGE);
			}
			BonusManager.instance.addRandomBonus();
			Destroy(collision.gameObject);
		}
		if(TutorialManager.instance.currentStage < TutorialStage.USE_BONUS_STAGE){
			GameObject.Find("BonusSpawner").GetComponent<BonusSpawner>().spawn();
		}
		else{
			GameObject.Find("BonusSpawner").GetComponent<BonusSpawner>().spawnDelayed(10);
		}
		Destroy (gameObject,1.5f);
	}
	
	 void  Update (){
		if(isMove){
			gameObject.transform.Translate(0, -0.02f, 0);
		}
	}
}
