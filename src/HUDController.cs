/*
 * Runs the in-game HUD through a static Instance that other scripts call into. It shows kill and
 * distance progress from StaticClass, animates the health bar, and drives the pause, tutorial,
 * death and completion states. Pausing, the first-run tutorial and the completion panel each stop
 * the game by setting Time.timeScale to 0. Resume and the tutorial skip handlers set it back to 1.
 * Update checks every frame whether both UtilityTools goals are met and, if so, raises the
 * completion panel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class HUDController : MonoBehaviour {

	public Text zombieDeathCountText,distanceCoveredText;

	public Button fireButton,reloadButton;

	public Transform crossHairPoint;

	public Image healthBar;

	public float healthDivisions = 3;

	float healthReduceFactor;

	public Animator closedEyesPanel;

	public GameObject HUDElements,pauseScreen,pauseButton;

	public bool isPaused,activeAd;
	
	public GameObject tutorialPanelTap,tutorialPanelTilt;

	public int count;

	public GameObject gameCompletionPanel,sniperActivationPanel,shotGunActivationPanel;
	public bool isGameComplete;

	/// <summary>
	/// Only the first HUDController to wake is stored here; any later one still runs but is not the
	/// one other scripts reach.
	/// </summary>
	public static HUDController Instance;


	void Awake(){
		if(Instance == null){
			Instance = this;
		}

		// Each hit or heal moves the bar by this fraction. With the default 3 divisions it is 1/3,
		// so three hits take a full bar to empty.
		healthReduceFactor = 1 / healthDivisions;

	}

	void Start(){

		if(!PrefsManager.hasPlayedTutorial){
			Time.timeScale = 0;
			StartCoroutine(HideCursorForTutorial());
		}


	}

	IEnumerator HideCursorForTutorial(){

		// yield return null resumes on the next frame even while timeScale is 0, because frame
		// steps are not scaled by time.
		yield return null;

		Cursor.visible = true;
		Cursor.lockState = CursorLockMode.None;

		if(PrefsManager.shootMode.Equals("Tap")){

			tutorialPanelTap.SetActive(true);

		}
		else if(PrefsManager.shootMode.Equals("Tilt")){

			tutorialPanelTilt.SetActive(true);

		}

	}

	void Update(){

		// Escape first skips whichever tutorial panel is open. It only pauses when no tutorial is
		// shown and the completion panel is not up.
		if(Input.GetKeyDown(KeyCode.Escape) && !FPSExtender.Instance.isPlayerDead){
			if(tutorialPanelTap.activeInHierarchy){
				OnPressedSkipTutorialForTap();
			}
			else if(tutorialPanelTilt.activeInHierarchy){
				OnPressedSkipTutorialForTilt();
			}
			else{
				if(Instance.gameCompletionPanel.activeInHierarchy){
					return;
				}
				PauseGame();
			}
		}

		// Completion needs both goals: the distance countdown at or below zero and the kill count
		// at or above the target.
		if(StaticClass.countDownDistanceCovered <= 0 && StaticClass.zombieDeathCount >= UtilityTools.instance.targetZombieDeathCount){
			Instance.OnGameComplete();
			AudioManager.Instance.Stop();
		}

		
	}

	public void UpdateZombieDeathCount(){
		if(StaticClass.zombieDeathCount < UtilityTools.instance.targetZombieDeathCount){
			zombieDeathCountText.text = StaticClass.zombieDeathCount.ToString();
		}
		else{

			if(!PrefsManager.languageMode){
				zombieDeathCountText.text = "KILLS ACHIEVED";
			}
			else{
				zombieDeathCountText.text = "MATANÇAS ALCANÇADAS";
			}

		}
	}

	public void UpdateDistanceCovered(){
		if(StaticClass.countDownDistanceCovered > 0){
			distanceCoveredText.text = StaticClass.countDownDistanceCovered.ToString() + "m";
		}
		else{
			if(!PrefsManager.languageMode){

				distanceCoveredText.text = "DISTANCE COVERED";
			}
			else{
				distanceCoveredText.text = "DISTÂNCIA PERCORRIDA";
			}
		}
	}

	public void DecreaseHealthBar(){
		StartCoroutine(ReduceBar());
	}

	IEnumerator ReduceBar(){
		float initialValue = healthBar.fillAmount;
		// Example: with a factor of 1/3 and a full bar, the bar slides from 1 to about 0.67 over
		// roughly 1.25 seconds at 0.8 per second. Because it uses scaled time, it halts while
		// paused.
		float reductionValue = (healthBar.fillAmount - healthReduceFactor);
		float t = 0;
		while(t < 1){
			t += Time.deltaTime * 0.8f;
			healthBar.fillAmount = Mathf.Lerp(initialValue,reductionValue,t);
			yield return null;
		}
	}

	public void IncreaseHealthBar(){
		StartCoroutine(IncreaseBar());
	}

	IEnumerator IncreaseBar(){
		float initialValue = healthBar.fillAmount;
		float increasedValue = (healthBar.fillAmount + healthReduceFactor);
		float t = 0;
		while(t < 1){
			t += Time.deltaTime * 0.8f;
			healthBar.fillAmount = Mathf.Lerp(initialValue,increasedValue,t);
			yield return null;
		}
	}

	public void OnPlayerDeath(){
		closedEyesPanel.Play("closed eyes");
		pauseButton.SetActive(false);
		
		StartCoroutine(FadeOutHUDElements());
		// The scene switch waits 4 seconds of scaled time, so the closed-eyes animation and the
		// 2-second HUD fade play first.
		StartCoroutine(LoadGameOverScene());
	}

	IEnumerator LoadGameOverScene(){
		yield return new WaitForSeconds(4);
		SceneManager.LoadScene("GameOver");
	}

	IEnumerator FadeOutHUDElements(){

		CanvasGroup HUDCanvasGroup = HUDElements.GetComponent<CanvasGroup>();

		float currentAlpha = HUDCanvasGroup.alpha;

	    float t = 0.0f;

		while (t < 1.0f){
			t += Time.deltaTime * 0.5f;

			HUDCanvasGroup.alpha = Mathf.Lerp(currentAlpha, 0, t);

			yield return null;

		}
	}


	public void PauseGame(){
		isPaused = true;
		pauseScreen.SetActive(true);
		Time.timeScale = 0;
	}

	public void ResumeGame(){
		isPaused = false;
		pauseScreen.SetActive(false);
		Time.timeScale = 1;
	}

	public void OnPressedSkipTutorialForTap(){
		Time.timeScale = 1;
		tutorialPanelTap.SetActive(false);
		PrefsManager.hasPlayedTutorial = true;
		Cursor.visible = false;
		Cursor.lockState = CursorLockMode.Locked;
	}

	public void OnPressedSkipTutorialForTilt(){
		Time.timeScale = 1;
		tutorialPanelTilt.SetActive(false);
		PrefsManager.hasPlayedTutorial = true;
		Cursor.visible = false;
		Cursor.lockState = CursorLockMode.Locked;
	}

	public void OnGameComplete(){
		isGameComplete = true;
		Time.timeScale = 0;
		gameCompletionPanel.SetActive(true);
		Cursor.visible = true;
		Cursor.lockState = CursorLockMode.None;
	}

	public void OnClickedGameCompleteContinue(){
		PrefsManager.achievementCompletedTimes += 1;

		// The counter is kept in PrefsManager, so the first completion shows the sniper panel and
		// the second the shotgun panel. Later completions show neither.
		if(PrefsManager.achievementCompletedTimes == 1){
			sniperActivationPanel.SetActive(true);
		}
		else if(PrefsManager.achievementCompletedTimes == 2){
			shotGunActivationPanel.SetActive(true);
		}

		// Refills the countdown for the next run, since a value at or below zero counts as the
		// distance goal met.
		StaticClass.countDownDistanceCovered = UtilityTools.instance.targetDistance;
		gameCompletionPanel.SetActive(false);
		StartCoroutine(MenuSceneLoader());

	}

	IEnumerator MenuSceneLoader(){
		Application.LoadLevel("Menu");
		yield return null;
		Debug.Log("Scene");
	}

}
