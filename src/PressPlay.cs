/*
 * Runs the menu's exit transition when play is pressed: the button is disabled, four coroutines
 * start in the same frame and run side by side, and a tap sound plays. Two of them turn and move
 * the mode object to a fixed pose, and one fades the slots, score regions and the button. The last
 * fades in the black panel and progress bar, then asks SceneLoader to load the Gameplay scene once
 * the panel is opaque.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PressPlay : MonoBehaviour
{
    public GameObject mode;
    public CanvasGroup distanceScoreRegion;
    public CanvasGroup killScoreRegion;
    /// <summary>
    /// Awake reads both from this object, so it must carry a Button and a CanvasGroup.
    /// </summary>
    private CanvasGroup buttonCanvasGroup;
    private Button playButton;


    private void Awake()
    {
        playButton = GetComponent<Button>();
        buttonCanvasGroup = GetComponent<CanvasGroup>();
    }
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void OnPressedPlay()
    {
        // Disabling the button first stops a second tap from starting a second set of coroutines
        // and a second scene load.
        gameObject.GetComponent<Button>().interactable = false;
        StartCoroutine(SetModeRotation());
        StartCoroutine(SetModePosition());
        StartCoroutine(SetModeAlpha());
        StartCoroutine(SetBlackPanelAndProgressBar());
        PlaySound();
    }

    void PlaySound()
    {
        UIController.Instance.buttonSoundSource.clip = UIController.Instance.playTapSound;
        UIController.Instance.buttonSoundSource.Play();
    }

    IEnumerator SetModeRotation()
    {
        float rotationX = 3.547f;
        float rotationY = -12.443f;
        float rotationZ = -1.906f;

        float t = 0;

        RectTransform rectT = mode.GetComponent<RectTransform>();
        Quaternion initialRotation = rectT.localRotation;
        Quaternion targetRotation = Quaternion.Euler(rotationX, rotationY, rotationZ);

        // Lerp clamps t to 1, so the rotation reaches the target after about half a second. At 60
        // fps t gains about 0.033 per frame, which is roughly 30 frames.
        while(rectT.localRotation != targetRotation)
        {
            t = t + Time.deltaTime * 2;
            rectT.localRotation = Quaternion.Lerp(initialRotation, targetRotation, t);
            yield return null;
        }
    }

    IEnumerator SetModePosition()
    {
        float positionX = -115;
        float positionY = -10;
        float positionZ = -134;

        float t = 0;

        RectTransform rectT = mode.GetComponent<RectTransform>();
        Vector3 initialPosition = rectT.anchoredPosition3D;
        Vector3 targetPosition = new Vector3(positionX, positionY, positionZ);

        while(rectT.anchoredPosition3D != targetPosition)
        {
            t = t + Time.deltaTime * 2;
            rectT.anchoredPosition3D = Vector3.Lerp(initialPosition, targetPosition, t);
            yield return null;
        }
    }

    IEnumerator SetModeAlpha()
    {
        float currentAlpha = 1f;
        float initialAlpha = currentAlpha;

        float t = 0;

        // The loop ends once t reaches 1, after about 0.67 seconds, when Lerp returns exactly 0.
        while(currentAlpha > 0)
        {
            t = t + Time.deltaTime * 1.5f;
            currentAlpha = Mathf.Lerp(initialAlpha, 0, t);
            UIController.Instance.leftSlotCanvasGroup.alpha = currentAlpha;
            UIController.Instance.rightSlotCanvasGroup.alpha = currentAlpha;

            distanceScoreRegion.alpha = currentAlpha;
            killScoreRegion.alpha = currentAlpha;

            buttonCanvasGroup.alpha = currentAlpha;

            yield return null;
        }
    }

    IEnumerator SetBlackPanelAndProgressBar()
    {
        CanvasGroup blackPanelCanvasGroup = UIController.Instance.blackPanel.GetComponent<CanvasGroup>();
        float t = 0;

        // At rate 1.6 the panel is opaque after about 0.625 seconds, and only then is the scene
        // load started.
        while(blackPanelCanvasGroup.alpha < 1)
        {
            t = t + Time.deltaTime * 1.6f;
            blackPanelCanvasGroup.alpha = Mathf.Lerp(0, 1, t);
            UIController.Instance.progressBarSlot.alpha = Mathf.Lerp(0, 1, t);
            yield return null;
        }

        SceneLoader.Instance.LoadSceneByNameAsync("Gameplay");
    }


}
