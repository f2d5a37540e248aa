/*
 * Turns each inventory button into a gun selector. Pressing one highlights its first child and
 * hides the previous button's highlight. It then writes that gun's picture, name, stat bars and
 * upgrade cost into the shared UIController panel. UIController.previousInventoryGunPressed holds
 * the current selection across all buttons. The first sibling selects itself at Start so the panel
 * starts filled.
 */
using UnityEngine;
using UnityEngine.UI;

public class InventoryGunSelection : MonoBehaviour {

	public AudioClip gunSelectionSoundClip;
	public InventoryGun inventoryGun;
	Button inventoryGunSelectionButton;

	void Awake(){
		inventoryGunSelectionButton = GetComponent<Button>();
	}


	void Start(){


		if(transform.GetSiblingIndex() == 0){
			OnInventoryGunPressed();
		}
	
		inventoryGunSelectionButton.onClick.AddListener(OnInventoryGunPressed);
		inventoryGunSelectionButton.onClick.AddListener(PlayGunSelectionSound);
	}

	public void OnInventoryGunPressed(){

		// Pressing the gun that is already selected returns here, so its sound listener still
		// plays but nothing else changes.
		if(UIController.Instance.previousInventoryGunPressed == gameObject){
			return;
		}


		if(UIController.Instance.previousInventoryGunPressed != null){
			UIController.Instance.previousInventoryGunPressed.transform.GetChild(0).gameObject.SetActive(false);
		}

		transform.GetChild(0).gameObject.SetActive(true);
		
		UIController.Instance.inventoryPreviewGun.sprite = inventoryGun.gunImage;
		UIController.Instance.inventoryPreviewGunText.text = inventoryGun.gunName;
		UIController.Instance.previousInventoryGunPressed = gameObject;

		UIController.Instance.fireRateSliderImage.fillAmount = inventoryGun.fireRate;
		UIController.Instance.damageSliderImage.fillAmount = inventoryGun.ReturnFillAmount(inventoryGun.damage,inventoryGun.maxDamage);
		UIController.Instance.capacitySliderImage.fillAmount = inventoryGun.ReturnFillAmount(inventoryGun.magCapacity,inventoryGun.maxCapacity);

		// Listeners are cleared first so the shared upgrade button only upgrades the gun shown,
		// not every gun selected earlier.
		UIController.Instance.upgradeGunButton.onClick.RemoveAllListeners();
		UIController.Instance.upgradeGunButton.onClick.AddListener(inventoryGun.UpgradeGun);

		// An index at or past the end of upgradeCosts means no upgrades remain. With three costs,
		// index 3 disables the button and blanks its price.
		if(inventoryGun.upgradeCostIndex >= inventoryGun.upgradeCosts.Length){
			UIController.Instance.upgradeGunButton.interactable = false;
			UIController.Instance.upgradeGunCost.text = string.Empty;
			Debug.Log("Sparda");
		}
		else{
			UIController.Instance.upgradeGunButton.interactable = true;
			UIController.Instance.upgradeGunCost.text = inventoryGun.upgradeCosts[inventoryGun.upgradeCostIndex].ToString();
		}

	}

	public void PlayGunSelectionSound(){
		UIController.Instance.buttonSoundSource.clip = gunSelectionSoundClip;
		UIController.Instance.buttonSoundSource.Play();
	}
	
}
