using UnityEngine;

// A gun's stats and upgrade costs, shared by the inventory screen and the weapon prefab.
public class InventoryGun : ScriptableObject
{
    public Sprite gunImage;
    public string gunName;
    public float fireRate; // 0..1, shown as it is
    public int damage;
    public int maxDamage;
    public int magCapacity;
    public int maxCapacity;
    public int[] upgradeCosts;
    public int upgradeCostIndex;

    public float ReturnFillAmount(float value, float max)
    {
        return value / max;
    }

    public void UpgradeGun()
    {
        int cost = upgradeCosts[upgradeCostIndex];
        if (PrefsManager.zTagsAmount < cost)
        {
            UIAlertController.Instance.ShowGunUpgradeAlert();
            return;
        }

        PrefsManager.zTagsAmount -= cost;

        // Each upgrade adds an equal share of what is left, so the last one reaches the maximum.
        int upgradesLeft = upgradeCosts.Length - upgradeCostIndex;
        damage += (maxDamage - damage) / upgradesLeft;
        magCapacity += (maxCapacity - magCapacity) / upgradesLeft;
        upgradeCostIndex++;

        UIController.Instance.PlayUpgradeTapSound();
        UIController.Instance.UpdateZTagsAmountUI();

        // The pressed gun's button is this gun; pressing it again redraws the preview.
        GameObject pressedGun = UIController.Instance.previousInventoryGunPressed;
        UIController.Instance.previousInventoryGunPressed = null;
        pressedGun.GetComponent<InventoryGunSelection>().OnInventoryGunPressed();
    }
}
