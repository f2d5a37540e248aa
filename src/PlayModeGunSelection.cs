/*
 * Makes each play-mode gun button pass its gunIndex and gunType to UIController and play a
 * selection sound. Guns 4 and 5 stay locked until PrefsManager.achievementCompletedTimes reaches 1
 * and 2 respectively. HUDController raises that counter each time the game-complete Continue is
 * pressed.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayModeGunSelection : MonoBehaviour {

	public int gunIndex;
	public AudioClip gunSelectionAudioClip;
	public GunTypeEnum gunType;
	public GameObject gunPrefab;
	Button gunSelectionButton;

	
	void Awake(){
		gunSelectionButton = GetComponent<Button>();
	}

	void Start () {
		
		if(gunIndex == 4){
			if(PrefsManager.achievementCompletedTimes >= 1){
				gunSelectionButton.interactable = true;
			}
			else{
				gunSelectionButton.interactable = false;
			}
		}
		else if(gunIndex == 5){
			if(PrefsManager.achievementCompletedTimes >= 2){
				GetComponent<Button>().interactable = true;
			}
			else{
				GetComponent<Button>().interactable = false;
			}
		}


		
		gunSelectionButton.onClick.AddListener(OnPressedGunPlayMode);
		gunSelectionButton.onClick.AddListener(PlayGunSelectionSound);
	}
	
	void Update(){
		
	}

	void OnPressedGunPlayMode(){
		UIController.Instance.SetGunSelectionPlayMode(gunIndex,gunType);
	}

	void PlayGunSelectionSound(){
		UIController.Instance.buttonSoundSource.clip = gunSelectionAudioClip;
		UIController.Instance.buttonSoundSource.Play();
	}

	/// <summary>
	/// Shows child 0 as the marker that this gun is selected; DeactivateGunSelection hides it.
	/// </summary>
	public void ActivateGunSelection(){
		transform.GetChild(0).gameObject.SetActive(true);
	}

	public void DeactivateGunSelection(){
		transform.GetChild(0).gameObject.SetActive(false);
	}

}
