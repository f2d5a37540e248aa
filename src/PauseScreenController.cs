/*
 * Runs the pause screen. Each time it is enabled, it frees the cursor and loads the volume sliders
 * and tap or tilt choice from PrefsManager. It also mirrors the mode into StaticClass and shows
 * the run's progress against the UtilityTools targets. Settings changes are written to both
 * PrefsManager and StaticClass, and the gameplay scripts read the latter. Disabling the screen
 * hides and locks the cursor again for play.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Characters.FirstPerson;

public class PauseScreenController : MonoBehaviour {
	
	public Slider settingMusicSlider,settingSoundSlider;

	public GameObject tiltButton,tapButton;

	public Text distanceCoveredText,killsText,zTagsCountText,targetDistanceCoveredText,targetZombieDeathCountText;

	public FirstPersonController fpsController;
	
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	void OnEnable(){
		Cursor.visible = true;
		Cursor.lockState = CursorLockMode.None;

		settingMusicSlider.value = PrefsManager.musicVolume;
		settingSoundSlider.value = PrefsManager.soundVolume;


		// Child 0 of each mode button is its selected marker. A stored mode other than "Tap" or
		// "Tilt" leaves both markers and StaticClass.shootMode unchanged.
		if(PrefsManager.shootMode.Equals("Tilt")){
			tiltButton.transform.GetChild(0).gameObject.SetActive(true);
			tapButton.transform.GetChild(0).gameObject.SetActive(false);
			StaticClass.shootMode = "Tilt";
		}
		else if(PrefsManager.shootMode.Equals("Tap")){
			tapButton.transform.GetChild(0).gameObject.SetActive(true);
			tiltButton.transform.GetChild(0).gameObject.SetActive(false);
			StaticClass.shootMode = "Tap";
		}

		distanceCoveredText.text = StaticClass.distanceCovered.ToString();
		killsText.text = StaticClass.zombieDeathCount.ToString();
		zTagsCountText.text = PrefsManager.zTagsAmount.ToString();
		targetDistanceCoveredText.text = UtilityTools.instance.targetDistance.ToString();
		targetZombieDeathCountText.text = UtilityTools.instance.targetZombieDeathCount.ToString();


	}

	public void SetMusicVolume(){

		PrefsManager.musicVolume = settingMusicSlider.value;
		StaticClass.musicVolume = settingMusicSlider.value;
	}

	public void SetSoundVolume(){

		// Every object in UtilityTools.weapons needs an AudioSource, since each one receives the
		// new sound volume directly.
		foreach(GameObject weapon in UtilityTools.instance.weapons){
			weapon.GetComponent<AudioSource>().volume = settingSoundSlider.value;
		}

		fpsController.M_AudioSourceVolume = settingSoundSlider.value;
		
		PrefsManager.soundVolume = settingSoundSlider.value;		
		StaticClass.soundVolume = settingSoundSlider.value;

	}

	/// <summary>
	/// Does the same work as HUDController.ResumeGame: it hides the screen, restores timeScale and
	/// clears isPaused.
	/// </summary>
	public void OnPressedResume(){
		HUDController.Instance.pauseScreen.SetActive(false);
		Time.timeScale = 1;
		HUDController.Instance.isPaused = false;
	}

	public void OnPressedMenu(){
		StaticClass.distanceCovered = 0;
		StaticClass.zombieDeathCount = 0;
		StaticClass.countDownDistanceCovered = UtilityTools.instance.targetDistance;
		// Time scale returns to 1 before loading, because pausing left it at 0 and timeScale
		// carries over into the next scene.
		Time.timeScale = 1;
		SceneLoader.Instance.LoadSceneByName("Menu");
	}

	public void OnPressedTap(){
		
		PrefsManager.shootMode = "Tap";
		tapButton.transform.GetChild(0).gameObject.SetActive(true);
		tiltButton.transform.GetChild(0).gameObject.SetActive(false);
		StaticClass.shootMode = "Tap";
		
	}

	public void OnPressedTilt(){
		
		PrefsManager.shootMode = "Tilt";
		tiltButton.transform.GetChild(0).gameObject.SetActive(true);
		tapButton.transform.GetChild(0).gameObject.SetActive(false);
		StaticClass.shootMode = "Tilt";

	}

	void OnDisable(){
		Cursor.visible = false;
		Cursor.lockState = CursorLockMode.Locked;
	}
}
