/*
 * Drives one gun: crosshair feedback, firing, ammo counts, reload and HUD text effects. Each frame
 * Update tints the crosshair from a sphere cast and advances fireTimer. FixedUpdate mirrors the
 * animator's "reload" state into isReloading. FireCheck, called from outside, routes to a fire
 * mode. Each shot hurts Enemy-tagged hits, spends one round and resets fireTimer. An empty
 * magazine calls DoReload, which only starts the reload animation; Reload does the ammo transfer.
 * WeaponsManager.isSwapping and FPSExtender's death flag block firing and reloading.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
public class Weapon : MonoBehaviour
{
    /// <summary>
    /// FireCheck sends BrustFire and Automatic to the same method; Update only rerolls
    /// bulletPenetration for BrustFire.
    /// </summary>
    public enum shootModeEnum { Automatic, SemiAutomatic, BrustFire, Spread };
    public float range;
    public int currentBullets;
    /// <summary>
    /// Overwritten in Start from inventoryGunStats.magCapacity.
    /// </summary>
    public int bulletsPerMag = 30;
    public int bulletsLeft = 200;
    public Transform shootPoint;
    public float fireRate;
    public ParticleSystem muzzleFlash;
    public AudioClip shootSound;
    public GameObject bulletImpact;
    public GameObject hitParticle;
    public GameObject bloodParticle;
    public float sphereRadius;
    [SerializeField] float damageRate;
    public Text bulletsLeftText;
    public Text currentBulletsText;
    float firePressTime;
    /// <summary>
    /// Seconds since the last shot; a shot is allowed once it reaches fireRate.
    /// </summary>
    float fireTimer;
    Animator anim;
    AudioSource audioSource;
    public GameObject crossHair;
    GameObject instantiatedCrossHair;
    Animator crossHairAnim;
    /// <summary>
    /// Recomputed every FixedUpdate from animator layer 0, so it lags at most one physics step.
    /// </summary>
    bool isReloading;
    bool canInvoke = true;
    bool isFirePressed;
    private float minSwipeDist = 30.0f; 
    private float maxSwipeTime = 10.0f; 
    private Vector2 fingerStartPos = Vector2.zero; 
    private float fingerStartTime; 
    public shootModeEnum shootMode;
    [SerializeField] InventoryGun inventoryGunStats;
    public GameObject bulletPrefab;
    public float bulletMoveForce;
    public int bulletPenetration = 1;
    public int shotFragments = 100;
    public float spreadAngle = 10;
    /// <summary>
    /// -1 sets every bit, so the spread raycasts hit all layers unless this is changed.
    /// </summary>
    public LayerMask layermask = -1;
    public float accuracy = 0.5f;
    public ParticleSystem bulletEjection;
    bool isSwiping;
    bool isShooting;
    /// <summary>
    /// OnEnable runs after Awake and before Start on first activation, so the crosshair must exist
    /// here.
    /// </summary>
    private void Awake()
    {
         instantiatedCrossHair = Instantiate(crossHair, HUDController.Instance.crossHairPoint);
         crossHairAnim = instantiatedCrossHair.GetComponent<Animator>();
         // Every weapon shares the manager's shootPoint; spread mode rotates this shared
         // transform.
         shootPoint = WeaponsManager.Instance.shootPoint;
    }
    void Start()
    {
        bulletsPerMag = inventoryGunStats.magCapacity;
        damageRate = inventoryGunStats.damage;
        anim = GetComponent<Animator>();
        audioSource = GetComponent<AudioSource>();
        // Starts with a full magazine; only bulletsLeft keeps its serialized value.
        currentBullets = bulletsPerMag;
        bulletsLeftText.text = bulletsLeft.ToString();
        currentBulletsText.text = currentBullets.ToString();
    }

    private void OnEnable()
    {
        instantiatedCrossHair.SetActive(true);
        UpdateBulletsText();
        // Added on enable and removed on disable, so only the active weapon answers the HUD reload
        // button.
        HUDController.Instance.reloadButton.onClick.AddListener(DoReload);
    }

    private void OnDisable()
    {
        // Guards against a crosshair already destroyed, for example during scene teardown.
        if (instantiatedCrossHair != null)
            instantiatedCrossHair.SetActive(false);
        HUDController.Instance.reloadButton.onClick.RemoveListener(DoReload);
    }

    void Update()
    {
        
        switch (shootMode)
        {
            case shootModeEnum.Automatic:

                break;
            case shootModeEnum.SemiAutomatic:

                break;
            case shootModeEnum.BrustFire:
                // Int Range excludes the max, so this gives 1 to 4, redrawn every frame.
                bulletPenetration = Random.Range(1, 5);
                break;
            case shootModeEnum.Spread:


                break;
            
        }
       
        RaycastHit hitObj;
        // When nothing is in range, the crosshair keeps its last color.
        if (Physics.SphereCast(shootPoint.position, sphereRadius, shootPoint.transform.forward, out hitObj, range))
        {
            if (hitObj.transform.gameObject.CompareTag("Enemy"))
            {
                instantiatedCrossHair.GetComponent<ColorChanger>().ColorChange(Color.red);
            }
            else
            {
                instantiatedCrossHair.GetComponent<ColorChanger>().ColorChange(Color.white);
            }
        }

        if (Input.GetKeyDown(KeyCode.R))
        {
            DoReload();
        }

        // With fireRate 0.1 at 60 fps, a shot becomes available after about 6 frames.
        if (fireTimer < fireRate)
            fireTimer = fireTimer + Time.deltaTime;
        
    }

    /// <summary>
    /// With both the magazine and the reserve empty, nothing happens.
    /// </summary>
    public void FireCheck()
    {
        if (WeaponsManager.Instance.isSwapping)
            return;

        if (currentBullets > 0)
        {
            if (shootMode == shootModeEnum.SemiAutomatic)
                FireInSemiAutoMode();
            else if (shootMode == shootModeEnum.Spread)
                FireInSpreadMode();
            else
                FireInAutoMode();
        }
        else if (bulletsLeft > 0)
        {
            
            DoReload();
        }
    }

    private void FixedUpdate()
    {
        AnimatorStateInfo stateInfo = anim.GetCurrentAnimatorStateInfo(0);
        // True while the layer 0 state is named "reload"; every fire mode refuses to shoot during
        // it.
        isReloading = stateInfo.IsName("reload");
    }

    public void FireInAutoMode()
    {
        if (fireTimer < fireRate || currentBullets <= 0 || isReloading)
            return;
        RaycastHit hit;

        // Only the first hit within range counts. A miss still plays effects and spends a round.
        if (Physics.SphereCast(shootPoint.position, sphereRadius, shootPoint.transform.forward, out hit, range))
        {
            BulletEjection();
            if (hit.transform.gameObject.CompareTag("Enemy"))
            {
                
                // Set before Hurt so the enemy controller already has the impact point during
                // damage.
                hit.transform.GetComponent<HurtScript>().enemyController.bulletHitPoint = hit.point;

                hit.transform.GetComponent<HurtScript>().Hurt(damageRate);


                GameObject bloodParticleObj = Instantiate(bloodParticle, hit.point, Quaternion.identity);
                Destroy(bloodParticleObj, 1.5f);
                Debug.Log(hit.collider.name);
            }
        }
        crossHairAnim.CrossFadeInFixedTime("CrossHair animation", 0.04f);
        anim.CrossFadeInFixedTime("fire", 0.005f);
        muzzleFlash.Play();
        PlayShootSound();
        currentBullets--;
        if (currentBullets <= 0)
        {
          
            DoReload();
        }
        // Reset after the shot so the next one waits a full fireRate.
        fireTimer = 0.0f;
        UpdateBulletsText();
    }

    public void FireInSemiAutoMode()
    {
        if (fireTimer < fireRate || currentBullets <= 0 || isReloading)
            return;
       
         // Casts a fixed 50 units instead of range and returns every collider on the path. One
         // shot can therefore damage several enemies, and each Enemy-tagged collider gets its own
         // Hurt.
         RaycastHit[] hits =  Physics.SphereCastAll(shootPoint.position, sphereRadius, shootPoint.transform.forward, 50);

        BulletEjection();
        for (int i = 0; i < hits.Length; i++)
        {
            if (hits[i].transform.gameObject.CompareTag("Enemy"))
            {
                Debug.Log(hits[i].transform.gameObject);
                hits[i].transform.GetComponent<HurtScript>().enemyController.bulletHitPoint = hits[i].point;

                hits[i].transform.GetComponent<HurtScript>().Hurt(damageRate);

                GameObject bloodParticleObj = Instantiate(bloodParticle, hits[i].point, Quaternion.identity);
                Destroy(bloodParticleObj, 1.5f);
            }

        }

        crossHairAnim.CrossFadeInFixedTime("CrossHair animation", 0.04f);
        anim.CrossFadeInFixedTime("fire", 0.005f);
        muzzleFlash.Play();
        PlayShootSound();
        currentBullets--;
        
        if (currentBullets <= 0)
        {
           DoReload();
        }
        fireTimer = 0.0f;
        UpdateBulletsText();
    }

    public void FireInSpreadMode()
    {
        if (fireTimer < fireRate || currentBullets <= 0 || isReloading)
            return;

       
        // Spawn the ammount of shotFragments pr trigger pull
        for (int i = 0; i < shotFragments; i++)
        {
            // The spread is calculated by rotating the direction of the shootPoint
            shootPoint.localRotation = Quaternion.Euler(Random.Range(-spreadAngle, spreadAngle), Random.Range(-spreadAngle, spreadAngle), 0);

            RaycastHit hit;
            if (Physics.Raycast(shootPoint.position, shootPoint.forward, out hit, 30, layermask))
            {
                BulletEjection();
                if (hit.transform.gameObject.CompareTag("Enemy"))
                {
                    hit.transform.GetComponent<HurtScript>().enemyController.bulletHitPoint = hit.point;
                    hit.transform.GetComponent<HurtScript>().Hurt(damageRate);
                    GameObject bloodParticleObj = Instantiate(bloodParticle, hit.point, Quaternion.identity);
                    Destroy(bloodParticleObj, 1.5f);
                    Debug.Log(hit.collider.name);
                }
            }

            
        }
        // Reset the shootPoints localRotation
        shootPoint.localRotation = Quaternion.identity;
        crossHairAnim.CrossFadeInFixedTime("CrossHair animation", 0.04f);
        anim.CrossFadeInFixedTime("fire", 0.005f);
        muzzleFlash.Play();
        PlayShootSound();
        currentBullets--;
        
        if (currentBullets <= 0)
        {
            DoReload();
        }
        fireTimer = 0.0f;
        UpdateBulletsText();
    }

    void PlayShootSound()
    {
        audioSource.PlayOneShot(shootSound);
    }

    /// <summary>
    /// Example: mag 30, current 12, reserve 10 gives toLoad 18, deducts 10, and ends at current 22,
    /// reserve 0.
    /// </summary>
    public void Reload()
    {
        if (bulletsLeft <= 0)
            return;

        int bulletsToLoad = bulletsPerMag - currentBullets;
        int bulletsToDeduct = (bulletsLeft >= bulletsToLoad) ? bulletsToLoad : bulletsLeft;

        bulletsLeft -= bulletsToDeduct;
        currentBullets += bulletsToDeduct;

        UpdateBulletsText();
    }

    public void DoReload()
    {
        // Skipped while already reloading, dead or swapping, so repeated presses do not restart
        // the animation.
        if (isReloading || FPSExtender.Instance.isPlayerDead || WeaponsManager.Instance.isSwapping)
        {
            return;
        }
        if (currentBullets < bulletsPerMag && bulletsLeft > 0)
        {
            // Only starts the animation; the ammo counts change when Reload runs.
            anim.CrossFadeInFixedTime("reload", 0.1f);


        }
        else
        {
            // A full magazine does nothing. An empty magazine with no reserve looks for another
            // weapon with any ammo and switches to it.
            if (currentBullets <= 0)
            {
                for (int i = 0; i < WeaponsManager.Instance.weapons.Count; i++)
                {
                    // Compares with the manager's activeWeapon, not with this object.
                    if (WeaponsManager.Instance.weapons[i] != WeaponsManager.Instance.activeWeapon && (WeaponsManager.Instance.weapons[i].GetComponent<Weapon>().bulletsLeft > 0 || WeaponsManager.Instance.weapons[i].GetComponent<Weapon>().currentBullets > 0 ))
                    {
                       
                        // The first call starts SwitchWeapon, which sets isSwapping before its
                        // first wait, so later loop iterations return early.
                        WeaponsManager.Instance.SwapWeaponsUIButton();
                    }
                }
            }
        }
    }

    public void invokeMovement()
    {
        canInvoke = true;
    }

    public void UpdateBulletsText()
    {
        bulletsLeftText.text = bulletsLeft.ToString();
        currentBulletsText.text = currentBullets.ToString();
    }


    void BulletEjection()
    {
        // Once looping is set it stays set, and this returns immediately on every later shot.
        if (bulletEjection.loop) return;
        if (firePressTime >= 0.08f)
        {
            bulletEjection.loop = true;
        }
        else
        {
            bulletEjection.Stop();
            // Restarted per shot so each shot emits a fresh burst.
            bulletEjection.Play();
        }
    }

    bool IsPointerOverUIObject()
    {
        PointerEventData eventDataCurrentPos = new PointerEventData(EventSystem.current);
        eventDataCurrentPos.position = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
        List<RaycastResult> results = new List<RaycastResult>();
        EventSystem.current.RaycastAll(eventDataCurrentPos, results);

        // True when any UI element lies under the current mouse position.
        return results.Count > 0;
    }

    public void BulletTextAnimation()
    {
        // Scale and color animations run in parallel.
        StartCoroutine(ScaleUp());
        StartCoroutine(ColorChangeFadeIn(bulletsLeftText.gameObject, Color.yellow, 2.5f));
    }

    IEnumerator ScaleUp()
    {
        float time = 0;
        // Stored on SurvivalSceneController so ScaleDown can return to this scale.
        SurvivalSceneController.instance.initialScale = bulletsLeftText.gameObject.transform.localScale;
        while(time < 1)
        {
            // time reaches 1 after 1/scalingSpeed seconds; Lerp clamps t above 1, so the overshoot
            // on the last frame is harmless.
            time += Time.deltaTime * SurvivalSceneController.instance.scalingSpeed;
            bulletsLeftText.gameObject.transform.localScale = Vector3.Lerp(SurvivalSceneController.instance.initialScale, new Vector3(SurvivalSceneController.instance.bulletTextMaxScale, SurvivalSceneController.instance.bulletTextMaxScale, SurvivalSceneController.instance.bulletTextMaxScale), time);
            

            yield return null;
        }

        StartCoroutine(ScaleDown());
    }
    IEnumerator ScaleDown()
    {
        float time = 0;
        Vector3 presentScale = bulletsLeftText.gameObject.transform.localScale;
        while (time < 1)
        {
            time += Time.deltaTime * SurvivalSceneController.instance.scalingSpeed;
            bulletsLeftText.gameObject.transform.localScale = Vector3.Lerp(presentScale, SurvivalSceneController.instance.initialScale, time);
            yield return null;
        }
    }

    IEnumerator ColorChangeFadeIn(GameObject gb, Color targetColor, float speed)
    {
        float time = 0;
        Color initialColor = gb.GetComponent<Text>().color;
        Text text = gb.GetComponent<Text>();
        while (time < 1)
        {
            // At speed 2.5 each leg lasts about 0.4 s.
            time += Time.deltaTime * speed;
            text.color = Color.Lerp(initialColor, targetColor, time);
            yield return null;
        }

        //Change color to fade out
        StartCoroutine(ColorChangeFadeOut(gb, Color.white, 2.5f));
       
    }

    IEnumerator ColorChangeFadeOut(GameObject gb, Color targetColor, float speed)
    {
        float time = 0;
        Color initialColor = gb.GetComponent<Text>().color;
        Text text = gb.GetComponent<Text>();
        while (time < 1)
        {
            time += Time.deltaTime * speed;
            text.color = Color.Lerp(initialColor, targetColor, time);
            yield return null;
        }

    }
}
