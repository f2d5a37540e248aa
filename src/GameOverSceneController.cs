/*
 * Shows the results screen after a run. Start fades the background sprite in and copies the run's
 * distance and kill totals from StaticClass into text fields, along with the targets from
 * UtilityTools. It then frees the cursor and requests an interstitial ad. Both button handlers
 * zero the shared StaticClass counters before loading the next scene, so the next run starts from
 * nothing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using TalveRiaCore;
using SmartIAPLib;

public class GameOverSceneController : MonoBehaviour {

	public GameObject mainBG;
	public Text distanceRanScore,killScore,targetDistanceCoveredText,targetZombieDeathCountText;


	private void Start(){


		StartCoroutine(FadeInBG());

		UpdateKillScore();
		UpdateDistanceCovered();
		targetDistanceCoveredText.text = UtilityTools.instance.targetDistance.ToString();
		targetZombieDeathCountText.text = UtilityTools.instance.targetZombieDeathCount.ToString();

		Cursor.visible = true;
		Cursor.lockState = CursorLockMode.None;
		
		AdManager.SharedManager.ShowInterstitial((e) => {
			Debug.Log("LevelCompleteScreen: InterstitialEvent: " + e);
		});

	}

	
	public void OnPressesRetry(){
		StaticClass.distanceCovered = 0;
		StaticClass.zombieDeathCount = 0;
		// Retry also refills the countdown to the target distance, because HUDController treats a
		// countdown at or below zero as the distance goal already met.
		StaticClass.countDownDistanceCovered = UtilityTools.instance.targetDistance;
		SceneLoader.Instance.LoadSceneByName("Gameplay");
	}

	public void OnPressedGoToMenu(){
		StaticClass.distanceCovered = 0;
		StaticClass.zombieDeathCount = 0;
		SceneLoader.Instance.LoadSceneByName("Menu");

	}

	IEnumerator FadeInBG(){

		float t = 0;

		SpriteRenderer mainBGsprite = mainBG.GetComponent<SpriteRenderer>();

		mainBGsprite.color = Color.clear;

		Color initialColor = mainBGsprite.color;
		Color targetColor = Color.white;

		// t grows by 1.2 per second of scaled time, so the sprite goes from clear to white in
		// about 0.83 seconds.
		while (t < 1){
			t += Time.deltaTime * 1.2f;
			mainBGsprite.color = Color.Lerp(initialColor,targetColor,t);
			yield return null;
		}

	}

	void UpdateKillScore(){
		killScore.text = StaticClass.zombieDeathCount.ToString();
	}

	void UpdateDistanceCovered(){
		distanceRanScore.text = StaticClass.distanceCovered.ToString();
	}

	
}
