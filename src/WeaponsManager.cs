/*
 * Owns the weapons under weaponHolder and switches between the rifle and the handgun. Start spawns
 * UtilityTools' weapon prefabs there inactive and gathers every holder child. It then shows the
 * first "Rifle"-tagged one. A swap plays "draw reverse" and waits its length. It then switches
 * activeWeapon and weaponScript, and keeps isSwapping true while the new weapon's current state
 * plays. Weapon reads isSwapping to block firing and reloading.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class WeaponsManager : MonoBehaviour
{
    public static WeaponsManager Instance;
    public Transform weaponHolder;
    [HideInInspector] public GameObject activeWeapon;
    public List<GameObject> weapons = new List<GameObject>();
    public Weapon weaponScript;
    public GameObject swapWeaponButton;
    public Transform shootPoint;
    /// <summary>
    /// True from the start of SwitchWeapon until SetSwappingBool finishes.
    /// </summary>
    public bool isSwapping;


    //Only for swapping
   private GameObject toBeActive;
    Animator animator;
    /// <summary>
    /// First holds the "draw reverse" length, then the new weapon's state length.
    /// </summary>
    float length;
    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
        else
        {
            // Removes only the duplicate component, leaving the first Instance in place.
            Destroy(this);
        }
    }
    void Start()
    {
        for (int i = 0; i < UtilityTools.instance.weapons.Count; i++)
        {
            GameObject weapon = Instantiate(UtilityTools.instance.weapons[i], weaponHolder);
            weapon.SetActive(false);
        }
        swapWeaponButton.GetComponent<Image>().sprite = UtilityTools.instance.DEagle;
        // Also collects children already placed under the holder, not only the spawned ones.
        for (int i = 0; i < weaponHolder.childCount; i++)
        {
            weapons.Add(weaponHolder.GetChild(i).gameObject);
        }

        // If no child is tagged "Rifle", activeWeapon stays null.
        for (int i = 0; i < weapons.Count; i++)
        {
            if (weapons[i].CompareTag("Rifle"))
            {
                weapons[i].SetActive(true);
                activeWeapon = weapons[i];
                weaponScript = activeWeapon.GetComponent<Weapon>();
                break;
            }
        }
        
    }

    void Update()
    {

    }

    /// <summary>
    /// Example: a 0.5 s "draw reverse" and a 0.8 s state on the new weapon keep isSwapping true for
    /// about 1.3 s.
    /// </summary>
    IEnumerator SwitchWeapon(GameObject toBeActive)
    {
        isSwapping = true;
        yield return new WaitForSeconds(length);
        activeWeapon.SetActive(false);
        activeWeapon = toBeActive;
        weaponScript = activeWeapon.GetComponent<Weapon>();
        activeWeapon.SetActive(true);
        // Read right after activation, so it is whatever state the new weapon's animator reports
        // at that moment.
        length = activeWeapon.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).length;
        StartCoroutine(SetSwappingBool(length));
    }

    IEnumerator SetSwappingBool(float len)
    {
        yield return new WaitForSeconds(len);
        isSwapping = false;
    }
    public void SwapWeaponsUIButton()
    {
        if (isSwapping || FPSExtender.Instance.isPlayerDead) return;
        if (activeWeapon.CompareTag("Hand Gun"))
        {

            animator = activeWeapon.GetComponent<Animator>();
            animator.Play("draw reverse");
            // A zero-time update makes the state info report "draw reverse" this frame instead of
            // the previous state.
            animator.Update(0);
            length = animator.GetCurrentAnimatorStateInfo(0).length;
            for (int i = 0; i < weapons.Count; i++)
            {
                if (weapons[i].CompareTag("Rifle"))
                {
                    toBeActive = weapons[i];
                    break;
                }
            }
            // The button shows the other weapon, the one the next press will switch to, matching
            // the sprite set in Start.
            swapWeaponButton.GetComponent<Image>().sprite = UtilityTools.instance.DEagle;
            StartCoroutine(SwitchWeapon(toBeActive));
            
        }
        else if (activeWeapon.CompareTag("Rifle"))
        {
           
            animator = activeWeapon.GetComponent<Animator>();
            animator.Play("draw reverse");
            animator.Update(0);
            length = animator.GetCurrentAnimatorStateInfo(0).length;
            for (int i = 0; i < weapons.Count; i++)
            {
                if (weapons[i].CompareTag("Hand Gun"))
                {
                    toBeActive = weapons[i];
                    break;
                }
            }
            swapWeaponButton.GetComponent<Image>().sprite = UtilityTools.instance.m4A1;
            StartCoroutine(SwitchWeapon(toBeActive));
        }
    }

    /// <summary>
    /// Acts on the singleton's active weapon rather than this component's fields.
    /// </summary>
    public void UndrawCurrentWeapon()
    {
        Instance.activeWeapon.SetActive(false);
    }
    public void DrawCurrentWeapon()
    {
        Instance.activeWeapon.SetActive(true);
    }

    IEnumerator SetOffCurrentWeaponWithDelay(float delay)
    {
        yield return new WaitForSeconds(delay);
        // Hides whichever weapon is active when the delay ends.
        activeWeapon.SetActive(false);
    }
}
