/*
 * Makes the held weapon trail mouse movement. Each frame, mouse deltas scaled by amount give an
 * opposite offset, clamped to ±maxAmount per axis. The weapon eases toward rest plus that offset.
 * Example: amount 0.02 and Mouse X 3 give -0.06. When the mouse stops, the weapon drifts back to
 * where it started.
 */
using UnityEngine;

public class WeaponSway : MonoBehaviour
{
    public float amount;

    public float maxAmount;

    public float smoothAmount;

    Vector3 initialPosition;

    
    void Start()
    {
        initialPosition = transform.localPosition;
    }

    void Update()
    {
        
        float movementX = -Input.GetAxis("Mouse X") * amount;
        float movementY = -Input.GetAxis("Mouse Y") * amount;

        movementX = Mathf.Clamp(movementX, -maxAmount, maxAmount);
        movementY = Mathf.Clamp(movementY, -maxAmount, maxAmount);

        Vector3 finalMovement = new Vector3(movementX, movementY, 0f);

        transform.localPosition = Vector3.Lerp(transform.localPosition, initialPosition + finalMovement, Time.deltaTime * smoothAmount);    
    }
}
