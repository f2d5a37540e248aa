using UnityEngine;
using UnityEngine.UI;

// On the crosshair: red over a zombie, white elsewhere.
public class ColorChanger : MonoBehaviour
{
    public void ColorChange(Color color)
    {
        GetComponent<Image>().color = color;
    }
}
