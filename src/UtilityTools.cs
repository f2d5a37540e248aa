/*
 * Keeps one persistent instance holding the weapon sprites, the pickup prefabs, the chosen weapon
 * prefabs and the store SKUs. The purchase buttons pass Android SKUs to SmartIAP. Its success
 * event, subscribed in Start, calls OnPurchaseZombieTags. That method adds the matching tag amount
 * to PrefsManager and refreshes the UI.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using SmartIAPLib;

public class UtilityTools : MonoBehaviour
{
    public static UtilityTools instance;
    public Sprite m4A1, DEagle;

    public GameObject crate, bulletShell, medipack;

    [Header("Android Sku")]
    public string zTags50Android;
    public string zTags150Android;
    public string zTags250Android;
    public string zTags350Android;
    public string zTags500Android;
    public string zTags750Android;

    [Header("iOS Sku")]
    public string zTags50iOS;
    public string zTags150iOS;
    public string zTags250iOS;
    public string zTags350iOS;
    public string zTags500iOS;
    public string zTags750iOS;
    public List<GameObject> weapons;
    public int targetDistance;
    public int targetZombieDeathCount;
    private void Awake()
    {
        // A second copy removes only its own component and stops, so the first instance and its
        // list stay in use.
        if (instance == null)
        {
            instance = this;
        }
        else
        {
            Destroy(this);
            return;
        }
        DontDestroyOnLoad(this);
        // Cleared on Awake; WeaponsManager.Start later spawns whatever this list holds at that
        // moment.
        weapons = new List<GameObject>();
    }
    void Start()
    {
        // Subscribed once, in Start, on the instance that survives.
        SmartIAP.Instance().OnPurchaseSuccess += OnPurchaseZombieTags;
    }

    public void Purchase50ZTags()
    {
        SmartIAP.Instance().Purchase(zTags50Android);
    }
    public void Purchase150ZTags()
    {
        SmartIAP.Instance().Purchase(zTags150Android);
    }
    public void Purchase250ZTags()
    {
        SmartIAP.Instance().Purchase(zTags250Android);
    }
    public void Purchase350ZTags()
    {
        SmartIAP.Instance().Purchase(zTags350Android);
    }
    public void Purchase500ZTags()
    {
        SmartIAP.Instance().Purchase(zTags500Android);
    }
    public void Purchase750ZTags()
    {
        SmartIAP.Instance().Purchase(zTags750Android);
    }

    /// <summary>
    /// Compares against the Android SKUs only. A SKU that matches none adds nothing, but the UI is
    /// still refreshed.
    /// </summary>
    public void OnPurchaseZombieTags(string sku)
    {
        if (sku.Equals(zTags50Android))
        {
            PrefsManager.zTagsAmount += 50;
        }
        else if (sku.Equals(zTags150Android))
        {
            PrefsManager.zTagsAmount += 150;
        }
        else if (sku.Equals(zTags250Android))
        {
            PrefsManager.zTagsAmount += 250;
        }
        else if (sku.Equals(zTags350Android))
        { 
            PrefsManager.zTagsAmount += 350;
        }
        else if (sku.Equals(zTags500Android))
        {
            PrefsManager.zTagsAmount += 500;
        }
        else if(sku.Equals(zTags750Android))
        {
            PrefsManager.zTagsAmount += 750;
        }
        UIController.Instance.UpdateZTagsAmountUI();
    }

}
