using UnityEngine;

// Gameplay scene settings read by Weapon's ammo text animation.
public class SurvivalSceneController : MonoBehaviour
{
    public static SurvivalSceneController instance;

    public Vector3 initialScale = Vector3.one;
    public float scalingSpeed = 4f;
    public float bulletTextMaxScale = 1.5f;

    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }
}
