// The three scenes built in code, as the Unity editor's scene files would: objects, scripts, inspector fields and wiring.
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;
using UnityStandardAssets.Characters.FirstPerson;

/// <summary>
/// Each scene method is registered under its scene name and, when that scene loads, creates the
/// objects, adds the scripts and fills their fields. Menu also builds the shared gun assets on
/// first use.
/// </summary>
public static class Scenes
{
    // The project's assets: gun data and prefabs, kept across scene loads (upgrades live on the InventoryGun objects).
    public static InventoryGun[] Guns { get; private set; }
    public static GameObject[] WeaponPrefabs { get; private set; }

    /// <summary>
    /// The per-gun tables are parallel, indexed 0..5 in this order. Every table needs six entries
    /// because BuildAssets and Menu loop to a fixed 6.
    /// </summary>
    static readonly string[] gunIds = { "M4A1", "AK47", "DEagle", "Glock", "Sniper", "Shotgun" };
    static readonly string[] gunNames = { "M4A1", "AK-47", "Desert Eagle", "Glock", "Sniper", "Shotgun" };
    static readonly GunTypeEnum[] gunTypes = { GunTypeEnum.Rifle, GunTypeEnum.Rifle, GunTypeEnum.HandGun, GunTypeEnum.HandGun, GunTypeEnum.Rifle, GunTypeEnum.HandGun };
    /// <summary>
    /// statFireRates goes to InventoryGun.fireRate, the 0..1 figure the inventory shows.
    /// shotIntervals goes to Weapon.fireRate instead, so the sniper shows 0.2 in the inventory
    /// while its weapon gets 1.
    /// </summary>
    static readonly float[] statFireRates = { 0.8f, 0.7f, 0.4f, 0.5f, 0.2f, 0.3f }, shotIntervals = { 0.1f, 0.12f, 0.3f, 0.25f, 1f, 0.8f };
    /// <summary>
    /// damages are the starting values and maxDamages the ceilings that the third upgrade reaches.
    /// </summary>
    static readonly int[] damages = { 20, 25, 35, 25, 100, 50 }, maxDamages = { 60, 70, 80, 60, 200, 120 };
    /// <summary>
    /// mags feeds both InventoryGun.magCapacity and Weapon.bulletsPerMag; reserves is the weapon's
    /// starting bulletsLeft.
    /// </summary>
    static readonly int[] mags = { 30, 30, 7, 15, 5, 6 }, maxMags = { 60, 60, 14, 30, 10, 12 }, reserves = { 120, 120, 42, 60, 20, 24 };
    /// <summary>
    /// ZTag pack sizes. They name the store buttons (Buy50 … Buy750) and pair by position with the
    /// six purchase handlers in Menu.
    /// </summary>
    static readonly int[] skus = { 50, 150, 250, 350, 500, 750 };

    public static void Register()
    {
        // These names must match the ones passed to SceneManager.LoadScene, such as "Menu" in
        // Program and the names used by SceneLoader callers.
        Engine.Register("Menu", Menu);
        Engine.Register("Gameplay", Gameplay);
        Engine.Register("GameOver", GameOver);
    }

    // ---- helpers ----

    static GameObject Obj(string name, GameObject parent = null, bool active = true)
    {
        // New objects start at the scene root and are moved under the parent only when one is
        // given.
        GameObject go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent.transform);
        // Hidden screens and panels are built with active false and stay off until a script turns
        // them on.
        if (!active) go.SetActive(false);
        return go;
    }

    /// <summary>
    /// The position is set after parenting, so it is relative to the parent. The camera at (0, 1.6,
    /// 0) sits 1.6 above the player's origin.
    /// </summary>
    static GameObject Obj(string name, GameObject parent, Vector3 localPosition)
    {
        GameObject go = Obj(name, parent);
        go.transform.localPosition = localPosition;
        return go;
    }

    static Text Txt(string name, GameObject parent, string text = "")
    {
        // Text starts empty unless given; the owning scripts fill it in later.
        Text t = Obj(name, parent).AddComponent<Text>();
        t.text = text;
        return t;
    }

    static Image Img(string name, GameObject parent, string sprite = null, bool active = true)
    {
        // With no sprite name given, the Image has no sprite.
        Image i = Obj(name, parent, active).AddComponent<Image>();
        if (sprite != null) i.sprite = new Sprite(sprite);
        return i;
    }

    static Button Btn(string name, GameObject parent, UnityAction action = null, string sprite = null)
    {
        // Without an explicit sprite, the button's own name is used as the sprite name, so
        // "BeginButton" shows sprite "BeginButton".
        Button b = Img(name, parent, sprite ?? name).gameObject.AddComponent<Button>();
        if (action != null) b.onClick.AddListener(action);
        return b;
    }

    // A button with a child marker (tick, highlight) at index 0, off until a script turns it on.
    static GameObject Marked(string name, GameObject parent, string marker, UnityAction action = null)
    {
        GameObject go = Btn(name, parent, action).gameObject;
        // The marker child is named after its button plus the marker and uses the lowercased
        // marker as its sprite, such as "TapButtonTick" with sprite "tick".
        Img(name + marker, go, marker.ToLowerInvariant(), false);
        return go;
    }

    static Slider Sld(string name, GameObject parent, UnityAction<float> changed)
    {
        Slider s = Obj(name, parent).AddComponent<Slider>();
        // Callers pass lambdas that ignore the float, so the controller reads the slider itself.
        s.onValueChanged.AddListener(changed);
        return s;
    }

    static CanvasGroup Group(GameObject go, float alpha = 1)
    {
        CanvasGroup g = go.AddComponent<CanvasGroup>();
        // Alpha defaults to 1, fully visible. The black panel and progress bar slot pass 0 so they
        // start invisible.
        g.alpha = alpha;
        return g;
    }

    static AudioSource Source(string name, GameObject parent, string clip = null)
    {
        AudioSource s = Obj(name, parent).AddComponent<AudioSource>();
        // ButtonSound gets no clip of its own; the tap clips are kept on UIController fields
        // instead.
        if (clip != null) s.clip = new AudioClip(clip);
        return s;
    }

    static Collider Col(GameObject go, float radius, bool trigger = false)
    {
        Collider c = go.AddComponent<Collider>();
        // Triggers are used for zombie contact areas; solid colliders are used for bodies and
        // trees.
        c.radius = radius;
        c.isTrigger = trigger;
        return c;
    }

    // A private [SerializeField] field, filled as the inspector would.
    static void SetField(object target, string field, object value) =>
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(target, value);

    static void MainCam()
    {
        // Menu and GameOver each get their own tagged camera. Gameplay tags the player's camera
        // instead.
        GameObject go = Obj("MainCamera");
        go.tag = "MainCamera";
        go.AddComponent<Camera>();
    }

    // ---- assets (built once; rebuilt after Engine.Reset, which destroys the kept UtilityTools, as a restart would) ----

    static void BuildAssets()
    {
        // A single blood particle prefab is shared by every weapon's bloodParticle.
        GameObject blood = Obj("BloodParticle");
        blood.AddComponent<ParticleSystem>();
        Engine.Prefab(blood);

        // One crosshair prefab is shared by all six weapons; ColorChanger tints it.
        GameObject crossHair = Obj("CrossHair");
        crossHair.AddComponent<Image>().sprite = new Sprite("crosshair");
        crossHair.AddComponent<ColorChanger>();
        crossHair.AddComponent<Animator>().AddState("CrossHair animation", 0.2f);
        Engine.Prefab(crossHair);

        // Sized 6 to match the per-gun tables.
        Guns = new InventoryGun[6];
        WeaponPrefabs = new GameObject[6];
        for (int i = 0; i < 6; i++)
        {
            string id = gunIds[i];
            // Each InventoryGun is created fresh, so its stats and upgradeCostIndex (0) restart
            // from the tables whenever BuildAssets runs again.
            InventoryGun g = ScriptableObject.CreateInstance<InventoryGun>();
            g.name = id;
            g.gunImage = new Sprite(id + " image");
            g.gunName = gunNames[i];
            g.fireRate = statFireRates[i];
            g.damage = damages[i];
            g.maxDamage = maxDamages[i];
            g.magCapacity = mags[i];
            g.maxCapacity = maxMags[i];
            // Three costs allow three upgrades. UpgradeGun splits the remaining gap by the
            // upgrades left, so M4A1 damage goes 20 → 33 (40/3) → 46 (27/2) → 60, and its
            // magCapacity goes 30 → 40 → 50 → 60.
            g.upgradeCosts = new[] { 100, 200, 300 };
            Guns[i] = g;

            GameObject go = Obj(id);
            // The sniper (index 4) is tagged "Rifle" and the shotgun (index 5) "Hand Gun", with a
            // space.
            go.tag = gunTypes[i] == GunTypeEnum.Rifle ? "Rifle" : "Hand Gun";
            Animator anim = go.AddComponent<Animator>();
            anim.AddState("fire", 0.1f);
            anim.AddState("reload", 1.5f, "Reload");
            anim.AddState("draw", 0.5f);
            anim.AddState("draw reverse", 0.5f);
            anim.entryState = "draw";
            go.AddComponent<AudioSource>();
            Weapon w = go.AddComponent<Weapon>();
            w.range = 100;
            w.fireRate = shotIntervals[i];
            w.sphereRadius = 0.1f;
            w.bulletsLeft = reserves[i];
            w.bulletsPerMag = mags[i];
            // Since || binds tighter than ?:, index 5 gets Spread, indexes 0, 1 and 4 (M4A1,
            // AK-47, sniper) get Automatic, and indexes 2 and 3 (Desert Eagle, Glock) get
            // SemiAutomatic.
            w.shootMode = i == 5 ? Weapon.shootModeEnum.Spread : i < 2 || i == 4 ? Weapon.shootModeEnum.Automatic : Weapon.shootModeEnum.SemiAutomatic;
            w.shootSound = new AudioClip(id + " shot");
            w.bloodParticle = blood;
            w.crossHair = crossHair;
            // The muzzle flash, ejection and ammo texts are children of the weapon, so they are
            // part of its prefab.
            w.muzzleFlash = Obj(id + "MuzzleFlash", go).AddComponent<ParticleSystem>();
            w.bulletEjection = Obj(id + "BulletEjection", go).AddComponent<ParticleSystem>();
            w.currentBulletsText = Txt(id + "AmmoText", go);
            w.bulletsLeftText = Txt(id + "ReserveText", go);
            // The name must match Weapon's field exactly. GetField returns null on a mismatch, and
            // SetValue then throws.
            SetField(w, "inventoryGunStats", g);
            // PlayModeGunSelection in Menu takes these returned prefabs as gunPrefab.
            WeaponPrefabs[i] = Engine.Prefab(go);
        }
    }

    // ---- Menu ----

    static void Menu()
    {
        // This check runs before this scene's own UtilityTools is added. A Menu reloaded from
        // gameplay finds both still set and reuses the same Guns, so upgrades bought earlier stay.
        if (Guns == null || UtilityTools.instance == null) BuildAssets();

        MainCam();
        GameObject canvas = Obj("MenuCanvas");

        // FPSExtender counts down from targetDistance: after 40 metres run,
        // countDownDistanceCovered is 100 − 40 = 60.
        UtilityTools tools = Obj("UtilityTools").AddComponent<UtilityTools>();
        tools.targetDistance = 100;
        tools.targetZombieDeathCount = 3;
        tools.m4A1 = new Sprite("m4a1 icon");
        tools.DEagle = new Sprite("deagle icon");
        // Both platforms use the same product id for each pack, in the same order as skus.
        tools.zTags50Android = tools.zTags50iOS = "ztags_50";
        tools.zTags150Android = tools.zTags150iOS = "ztags_150";
        tools.zTags250Android = tools.zTags250iOS = "ztags_250";
        tools.zTags350Android = tools.zTags350iOS = "ztags_350";
        tools.zTags500Android = tools.zTags500iOS = "ztags_500";
        tools.zTags750Android = tools.zTags750iOS = "ztags_750";

        // Added on every Menu load. On a reload, SceneLoader.Awake destroys this new copy because
        // the kept one is already Instance.
        Obj("SceneLoader").AddComponent<SceneLoader>();

        UIController ui = Obj("UIController").AddComponent<UIController>();
        ui.buttonSoundSource = Source("ButtonSound", ui.gameObject);
        ui.bgMusicSource = Source("MenuMusic", ui.gameObject, "menu music");
        ui.bgMusicSource.loop = true;
        // Menu music loops and starts while the scene is still being built.
        ui.bgMusicSource.Play();
        ui.buttonTapSound = new AudioClip("button tap");
        ui.beginTapSound = new AudioClip("begin tap");
        ui.weaponsUpgradeSound = new AudioClip("weapon upgrade");
        ui.settingsTapSound = new AudioClip("settings tap");
        ui.inventoryTapSound = new AudioClip("inventory tap");
        ui.playTapSound = new AudioClip("play tap");
        ui.leaderboardTapSound = new AudioClip("leaderboard tap");
        ui.storeTapSound = new AudioClip("store tap");
        ui.settingButtonActive = new Sprite("settings button active");
        ui.inventoryButtonActive = new Sprite("inventory button active");
        ui.storeButtonActive = new Sprite("store button active");
        ui.leaderboardButtonActive = new Sprite("leaderboard button active");
        ui.playButtonActive = new Sprite("play button active");

        // Left slot: the mode panel, best scores and ZTags.
        GameObject left = Obj("LeftSlot", canvas);
        ui.leftSlotCanvasGroup = Group(left);
        GameObject mode = Obj("Mode", left);
        ui.targetDistanceText = Txt("TargetDistanceText", mode);
        ui.targetZombieDeathCountText = Txt("TargetKillsText", mode);
        // These regions get CanvasGroups when they are handed to PressPlay below.
        GameObject distanceRegion = Obj("DistanceScoreRegion", left), killRegion = Obj("KillScoreRegion", left);
        ui.distanceCoveredText = Txt("BestDistanceText", distanceRegion);
        ui.zombiesKilledText = Txt("BestKillsText", killRegion);
        ui.zTagsValueText = Txt("ZTagsText", left);

        // Right slot: the six screens, play screen first.
        GameObject right = Obj("RightSlot", canvas);
        ui.rightSlotCanvasGroup = Group(right);
        // Only the play screen starts active; the other five are built hidden.
        ui.playScreen = Obj("PlayScreen", right);
        ui.settingsScreen = Obj("SettingsScreen", right, false);
        ui.LeaderboardScreen = Obj("LeaderboardScreen", right, false);
        ui.storeScreen = Obj("StoreScreen", right, false);
        ui.inventoryScreen = Obj("InventoryScreen", right, false);
        ui.creditsScreen = Obj("CreditsScreen", right, false);

        GameObject guns = Obj("PlayModeGuns", ui.playScreen);
        ui.playModeGunsContainerT = guns.transform;
        for (int i = 0; i < 6; i++)
        {
            PlayModeGunSelection pick = Marked("Gun" + i, guns, "Marker").AddComponent<PlayModeGunSelection>();
            // These indexes are the ones stored in PrefsManager.selectedGunsIndex, whose default
            // "0/2/" picks M4A1 and Desert Eagle.
            pick.gunIndex = i;
            pick.gunType = gunTypes[i];
            pick.gunPrefab = WeaponPrefabs[i];
            pick.gunSelectionAudioClip = new AudioClip("gun selection");
        }
        Button begin = Btn("BeginButton", ui.playScreen);
        Group(begin.gameObject);
        PressPlay press = begin.gameObject.AddComponent<PressPlay>();
        press.mode = mode;
        press.distanceScoreRegion = Group(distanceRegion);
        press.killScoreRegion = Group(killRegion);
        // The listener is added after PressPlay exists, because it points at that component's
        // method.
        begin.onClick.AddListener(press.OnPressedPlay);

        GameObject settings = ui.settingsScreen;
        ui.settingMusicSlider = Sld("MusicSlider", settings, v => ui.SetMusicVolume());
        ui.settingSoundSlider = Sld("SoundSlider", settings, v => ui.SetSoundVolume());
        ui.tapButton = Marked("TapButton", settings, "Tick", ui.OnPressedTap);
        ui.tiltButton = Marked("TiltButton", settings, "Tick", ui.OnPressedTilt);
        ui.englishLanguageButton = Btn("EnglishButton", settings, ui.OnPressedLanguageChangeToEnglish).gameObject;
        ui.portugueseLanguageButton = Btn("PortugueseButton", settings, ui.OnPressedLanguageChangeToPortugese).gameObject;

        GameObject inventory = ui.inventoryScreen, invGuns = Obj("InventoryGuns", inventory);
        for (int i = 0; i < 6; i++)
        {
            // These are the same InventoryGun objects the weapon prefabs hold, so an upgrade here
            // changes the gun in play.
            InventoryGunSelection pick = Marked("InvGun" + i, invGuns, "Marker").AddComponent<InventoryGunSelection>();
            pick.inventoryGun = Guns[i];
            pick.gunSelectionSoundClip = new AudioClip("gun selection");
        }
        ui.inventoryPreviewGun = Img("GunPreview", inventory);
        ui.inventoryPreviewGunText = Txt("GunPreviewName", inventory);
        ui.fireRateSliderImage = Img("FireRateFill", inventory, "fill");
        ui.damageSliderImage = Img("DamageFill", inventory, "fill");
        ui.capacitySliderImage = Img("CapacityFill", inventory, "fill");
        ui.upgradeGunButton = Btn("UpgradeButton", inventory);
        ui.upgradeGunCost = Txt("UpgradeCostText", inventory);

        // Order must match skus: the button named "Buy50" calls OnClickPurchase50ZTags, and so on
        // up to 750.
        UnityAction[] buys = { ui.OnClickPurchase50ZTags, ui.OnClickPurchase150ZTags, ui.OnClickPurchase250ZTags, ui.OnClickPurchase350ZTags, ui.OnClickPurchase500ZTags, ui.OnClickPurchase750ZTags };
        for (int i = 0; i < 6; i++) Btn("Buy" + skus[i], ui.storeScreen, buys[i]);

        TextPic credits = Obj("CreditsText", ui.creditsScreen).AddComponent<TextPic>();
        credits.text = "Made by the ZTags team. <a href=website>Website</a>";
        credits.gameObject.AddComponent<testHref>();

        // Bottom bar.
        GameObject bar = Obj("BottomBar", canvas);
        ui.playButton = Btn("PlayButton", bar, ui.OnPressedPlay, "play button").gameObject;
        ui.settingButton = Btn("SettingsButton", bar, ui.OnPressedSettings, "settings button").gameObject;
        ui.inventoryButton = Btn("InventoryButton", bar, ui.OnPressedInventory, "inventory button").gameObject;
        ui.storeButton = Btn("StoreButton", bar, ui.OnPressedStoreButton, "store button").gameObject;
        ui.leaderboardButton = Btn("LeaderboardButton", bar, ui.OnPressedLeaderboard, "leaderboard button").gameObject;
        ui.creditsButton = Btn("CreditsButton", bar, ui.OnPressedCreditsScreen, "credits button").gameObject;
        // Each icon is a child of its bottom-bar button.
        ui.settingsIcon = Img("SettingsIcon", ui.settingButton, "settings icon").gameObject;
        ui.inventoryIcon = Img("InventoryIcon", ui.inventoryButton, "inventory icon").gameObject;
        ui.storeIcon = Img("StoreIcon", ui.storeButton, "store icon").gameObject;
        ui.leaderboardIcon = Img("LeaderboardIcon", ui.leaderboardButton, "leaderboard icon").gameObject;

        // Transition to Gameplay.
        ui.blackPanel = Img("BlackPanel", canvas, "black");
        ui.blackPanel.color = new Color(0, 0, 0);
        Group(ui.blackPanel.gameObject, 0);
        GameObject barSlot = Obj("ProgressBarSlot", canvas);
        // SceneLoader.LoadSceneAsync writes operation.progress into
        // UIController.Instance.progressBar.fillAmount every frame, so the bar starts empty at 0.
        ui.progressBarSlot = Group(barSlot, 0);
        ui.progressBar = Img("ProgressBar", barSlot, "progress bar");
        ui.progressBar.fillAmount = 0;

        UIAlertController alerts = Obj("UIAlertController").AddComponent<UIAlertController>();
        // Starts hidden. InventoryGun.UpgradeGun shows it through ShowGunUpgradeAlert when
        // zTagsAmount is below the next cost, and the close button hides it again.
        alerts.gunsUpgradeAlertPanel = Obj("UpgradeAlert", canvas, false);
        Txt("UpgradeAlertText", alerts.gunsUpgradeAlertPanel, "Not enough ZTags");
        Btn("AlertCloseButton", alerts.gunsUpgradeAlertPanel, alerts.HideGunUpgradeAlert);
    }

    // ---- Gameplay ----

    static void Gameplay()
    {
        GameObject hudObj = Obj("HUD");
        HUDController hud = hudObj.AddComponent<HUDController>();
        hud.HUDElements = Obj("HUDElements", hudObj);
        Group(hud.HUDElements);
        GameObject elements = hud.HUDElements;
        // Starts at "0". FPSExtender.Start resets the kill count and redraws this text.
        hud.zombieDeathCountText = Txt("KillsText", elements, "0");
        hud.distanceCoveredText = Txt("DistanceText", elements);
        hud.healthBar = Img("HealthBar", elements, "health bar");
        hud.crossHairPoint = Obj("CrossHairPoint", elements).transform;
        Button fire = Btn("Fire", elements);
        fire.gameObject.AddComponent<ShootEvent>();
        hud.fireButton = fire;
        Img("Steer", elements).gameObject.AddComponent<MovementEvent>();
        hud.reloadButton = Btn("ReloadButton", elements);
        hud.pauseButton = Btn("PauseButton", elements, hud.PauseGame).gameObject;
        Button swap = Btn("SwapButton", elements);

        hud.closedEyesPanel = Img("ClosedEyesPanel", hudObj, "closed eyes").gameObject.AddComponent<Animator>();
        hud.closedEyesPanel.AddState("closed eyes", 1.5f);

        // The player, its camera, weapon holder and shoot point.
        GameObject player = Obj("Player");
        // EnemyController.OnTriggerEnter ignores anything not tagged "Player", so zombie contact
        // depends on this tag.
        player.tag = "Player";
        player.AddComponent<AudioSource>();
        Col(player, 0.5f);
        FirstPersonController fpc = player.AddComponent<FirstPersonController>();
        FPSExtender fps = player.AddComponent<FPSExtender>();
        // TakeHit disables this controller when the last health division is lost, stopping
        // movement.
        fps.fpc = fpc;
        GameObject cam = Obj("PlayerCamera", player, new Vector3(0, 1.6f, 0));
        cam.tag = "MainCamera";
        fps.playerCamera = cam.AddComponent<Camera>();
        // The holder is a child of the camera, so weapons follow the view, offset to the lower
        // right.
        GameObject holder = Obj("WeaponHolder", cam, new Vector3(0.3f, -0.3f, 0.5f));
        WeaponSway sway = holder.AddComponent<WeaponSway>();
        sway.amount = 0.02f;
        sway.maxAmount = 0.06f;
        sway.smoothAmount = 6;

        WeaponsManager weapons = Obj("WeaponsManager").AddComponent<WeaponsManager>();
        weapons.weaponHolder = holder.transform;
        // The shoot point sits 0.6 ahead of the camera, on the line of sight.
        weapons.shootPoint = Obj("ShootPoint", cam, new Vector3(0, 0, 0.6f)).transform;
        weapons.swapWeaponButton = swap.gameObject;
        swap.onClick.AddListener(weapons.SwapWeaponsUIButton);

        // Pause screen.
        GameObject pause = Obj("PauseScreen", hudObj, false);
        // The pause screen starts hidden under the HUD.
        hud.pauseScreen = pause;
        PauseScreenController pc = pause.AddComponent<PauseScreenController>();
        pc.fpsController = fpc;
        pc.settingMusicSlider = Sld("PauseMusicSlider", pause, v => pc.SetMusicVolume());
        pc.settingSoundSlider = Sld("PauseSoundSlider", pause, v => pc.SetSoundVolume());
        pc.tapButton = Marked("PauseTapButton", pause, "Tick", pc.OnPressedTap);
        pc.tiltButton = Marked("PauseTiltButton", pause, "Tick", pc.OnPressedTilt);
        pc.distanceCoveredText = Txt("PauseDistanceText", pause);
        pc.killsText = Txt("PauseKillsText", pause);
        pc.zTagsCountText = Txt("PauseZTagsText", pause);
        pc.targetDistanceCoveredText = Txt("PauseTargetDistanceText", pause);
        pc.targetZombieDeathCountText = Txt("PauseTargetKillsText", pause);
        Btn("ResumeButton", pause, pc.OnPressedResume);
        Btn("MenuButton", pause, pc.OnPressedMenu);

        hud.tutorialPanelTap = Obj("TapTutorialPanel", hudObj, false);
        Btn("SkipTapTutorialButton", hud.tutorialPanelTap, hud.OnPressedSkipTutorialForTap);
        hud.tutorialPanelTilt = Obj("TiltTutorialPanel", hudObj, false);
        Btn("SkipTiltTutorialButton", hud.tutorialPanelTilt, hud.OnPressedSkipTutorialForTilt);
        hud.gameCompletionPanel = Obj("GameCompletePanel", hudObj, false);
        Btn("ContinueButton", hud.gameCompletionPanel, hud.OnClickedGameCompleteContinue);
        hud.sniperActivationPanel = Obj("SniperUnlockedPanel", hudObj, false);
        hud.shotGunActivationPanel = Obj("ShotgunUnlockedPanel", hudObj, false);

        // Road side trees, with a collider that the aim can hit.
        TreeSpawner trees = Obj("TreeSpawner").AddComponent<TreeSpawner>();
        GameObject points = Obj("TreeSpawnPoints");
        trees.spawnPoint = points.transform;
        // Even spawn points sit at x = −6 and odd ones at x = 6, along the road at z = 10 + 12i,
        // giving 10, 22, … 94.
        for (int i = 0; i < 8; i++) Obj("TreeSpawnPoint" + i, points, new Vector3(i % 2 == 0 ? -6 : 6, 0, 10 + 12 * i));
        // Both tree prefabs get a solid radius-2 collider.
        for (int i = 1; i <= 2; i++) trees.trees.Add(Engine.Prefab(Col(Obj("Tree" + i), 2).gameObject));

        // Zombies on the road ahead.
        for (int i = 0; i < 3; i++)
        {
            // Zombies start at z = 30, 60 and 90 and each walks toward the player.
            GameObject z = Obj("Zombie" + (i + 1), null, new Vector3(0, 0, 30 + 30 * i));
            EnemyController enemy = z.AddComponent<EnemyController>();
            GameObject body = Obj(z.name + "Body", z, new Vector3(0, 1.6f, 0));
            body.tag = "Enemy";
            // Shots on the "Enemy" body reach EnemyController.TakeDamage. At the default health of
            // 100, the base M4A1 (20 damage) needs five hits and the sniper (100) needs one.
            body.AddComponent<HurtScript>().enemyController = enemy;
            Col(body, 0.45f);
            GameObject contact = Obj(z.name + "Contact", z);
            contact.AddComponent<ZombieContactHandler>()._controller = enemy;
            // The contact trigger is a separate child from the body, so being hit and touching the
            // player are handled apart.
            Col(contact, 0.5f, true);
        }

        Obj("SurvivalSceneController").AddComponent<SurvivalSceneController>();
        GameObject music = Obj("AudioManager");
        // Looping is set here; AudioManager.Start assigns musicClip and plays it.
        music.AddComponent<AudioSource>().loop = true;
        music.AddComponent<AudioManager>().musicClip = new AudioClip("gameplay music");
    }

    // ---- GameOver ----

    static void GameOver()
    {
        // GameOver builds its own camera, because the player's camera belongs to the Gameplay
        // scene.
        MainCam();
        GameOverSceneController over = Obj("GameOverController").AddComponent<GameOverSceneController>();
        over.mainBG = Obj("GameOverBG");
        over.mainBG.AddComponent<SpriteRenderer>().sprite = new Sprite("game over background");
        GameObject canvas = Obj("GameOverCanvas");
        over.distanceRanScore = Txt("DistanceRanText", canvas);
        over.killScore = Txt("KillScoreText", canvas);
        over.targetDistanceCoveredText = Txt("TargetDistanceText", canvas);
        over.targetZombieDeathCountText = Txt("TargetKillsText", canvas);
        Btn("RetryButton", canvas, over.OnPressesRetry);
        Btn("MenuButton", canvas, over.OnPressedGoToMenu);
    }
}
