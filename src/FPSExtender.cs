using UnityEngine;
using UnityStandardAssets.Characters.FirstPerson;

// The player: starts the run, counts the distance run and the hits taken.
public class FPSExtender : MonoBehaviour {

	public static FPSExtender Instance;

	public FirstPersonController fpc;
	public Camera playerCamera;
	public bool isPlayerDead;

	int hitsTaken;
	Vector3 startPosition;

	void Awake(){
		if(Instance == null){
			Instance = this;
		}
	}

	void Start(){
		startPosition = transform.position;
		StaticClass.distanceCovered = 0;
		StaticClass.zombieDeathCount = 0;
		StaticClass.countDownDistanceCovered = UtilityTools.instance.targetDistance;
		HUDController.Instance.UpdateZombieDeathCount();
	}

	void Update(){
		if(isPlayerDead){
			return;
		}

		// Whole metres run forward since the start; sideways steering does not count.
		StaticClass.distanceCovered = Mathf.FloorToInt(Vector3.Dot(transform.position - startPosition, transform.forward));
		StaticClass.countDownDistanceCovered = UtilityTools.instance.targetDistance - StaticClass.distanceCovered;
		HUDController.Instance.UpdateDistanceCovered();
	}

	// A zombie reached the player; the last of HUDController's health divisions ends the run.
	public void TakeHit(){
		if(isPlayerDead){
			return;
		}

		hitsTaken++;
		HUDController.Instance.DecreaseHealthBar();

		if(hitsTaken >= HUDController.Instance.healthDivisions){
			isPlayerDead = true;
			fpc.enabled = false;

			if(StaticClass.distanceCovered > PrefsManager.distanceCoveredScore){
				PrefsManager.distanceCoveredScore = StaticClass.distanceCovered;
			}
			if(StaticClass.zombieDeathCount > PrefsManager.zombiesKilledScore){
				PrefsManager.zombiesKilledScore = StaticClass.zombieDeathCount;
			}

			HUDController.Instance.OnPlayerDeath();
		}
	}
}
