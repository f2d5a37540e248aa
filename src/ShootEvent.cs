/*
 * Turns a held pointer into fire calls: a Rifle fires every frame while pressed, through Update,
 * and a Hand Gun fires once per press, in OnPointerDown.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ShootEvent : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    private bool isPressed = false;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (isPressed && WeaponsManager.Instance.activeWeapon.CompareTag("Rifle"))
        {
            WeaponsManager.Instance.weaponScript.FireCheck();
        }
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        isPressed = true;

        if (isPressed && WeaponsManager.Instance.activeWeapon.CompareTag("Hand Gun"))
        {
            WeaponsManager.Instance.weaponScript.FireCheck();
            print("shoot");
        }
        
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        // Clearing the flag on release stops the Rifle's per-frame firing in Update.
        isPressed = false;
    }
}
