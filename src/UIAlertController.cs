using UnityEngine;

/// <summary>
/// Scene singleton that shows and hides the gun upgrade alert panel.
/// </summary>
public class UIAlertController : MonoBehaviour
{
    public static UIAlertController Instance;
    public GameObject gunsUpgradeAlertPanel;

    private void Awake()
    {
        if(Instance == null)
        {
            Instance = this;
        }
        else
        {
            // Only this component is removed from a duplicate, not its GameObject.
            Destroy(this);
        }
    }
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void ShowGunUpgradeAlert()
    {
        gunsUpgradeAlertPanel.SetActive(true);
    }

    public void HideGunUpgradeAlert()
    {
        gunsUpgradeAlertPanel.SetActive(false);
    }

}
