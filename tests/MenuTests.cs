/*
 * xUnit tests that drive the main menu through scripted input and check what it shows and saves.
 * Each test calls Start, sometimes with an action that seeds PrefsManager values, then sends text
 * commands through Run such as "click X", "slide X v" and "wait s". It then reads widgets through
 * Get, Shown, Text and Fill, or checks shared static state in PrefsManager, StaticClass,
 * Scenes.Guns and the SmartIAP singleton. Run returns the output text, which some tests search for
 * log messages.
 */
using System.IO;
using System.Linq;
using SmartIAPLib;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Game;

public class MenuTests
{
    [Fact]
    public void Menu_opens_with_the_saved_settings_loadout_scores_and_targets()
    {
        // Values assigned inside the action passed to Start are the ones the menu shows, so the
        // action runs before the menu reads its prefs.
        Start(() =>
        {
            PrefsManager.musicVolume = 0.4f;
            PrefsManager.shootMode = "Tilt";
            PrefsManager.languageMode = true;
            PrefsManager.selectedGunsIndex = "1/3/";
            PrefsManager.achievementCompletedTimes = 1;
            PrefsManager.distanceCoveredScore = 77;
            PrefsManager.zombiesKilledScore = 5;
            PrefsManager.zTagsAmount = 120;
        });
        Assert.Equal(0.4f, Get<Slider>("MusicSlider").value);
        // The sound volume is not seeded, so the slider shows 1, the unset value.
        Assert.Equal(1f, Get<Slider>("SoundSlider").value);
        Assert.True(Engine.Find("TiltButtonTick").activeSelf);
        Assert.False(Engine.Find("TapButtonTick").activeSelf);
        // languageMode true selects Portuguese, so its button is disabled and English stays
        // clickable.
        Assert.False(Get<Button>("PortugueseButton").enabled);
        Assert.True(Get<Button>("EnglishButton").enabled);
        // The saved string "1/3/" puts markers on guns 1 and 3 only.
        Assert.Equal(new[] { false, true, false, true, false, false }, Enumerable.Range(0, 6).Select(i => Shown("Gun" + i + "Marker")));
        Assert.True(Get<Button>("Gun4").interactable);
        Assert.False(Get<Button>("Gun5").interactable);
        // Targets and bests are shown as plain integer strings.
        Assert.Equal(("100", "3"), (Text("TargetDistanceText"), Text("TargetKillsText")));
        Assert.Equal(("77", "5", "120"), (Text("BestDistanceText"), Text("BestKillsText"), Text("ZTagsText")));
    }

    [Fact]
    public void Saved_prefs_are_read_back_from_their_file_at_the_next_start()
    {
        // A random subfolder keeps the prefs file apart from other runs. The whole folder is
        // deleted after the second Start has already read it back.
        string file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName(), "prefs");
        Start(() => PlayerPrefs.Load(file));
        // Each of these choices must survive PlayerPrefs.Save and a fresh Start that loads the
        // same file.
        Run("click SettingsButton", "slide MusicSlider 0.3", "click TiltButton", "click PlayButton", "click Gun1");
        PlayerPrefs.Save();
        Start(() => PlayerPrefs.Load(file));
        Directory.Delete(Path.GetDirectoryName(file), true);
        Assert.Equal(0.3f, Get<Slider>("MusicSlider").value);
        Assert.True(Engine.Find("TiltButtonTick").activeSelf);
        Assert.True(Shown("Gun1Marker"));
    }

    [Fact]
    public void Bottom_bar_shows_one_screen_at_a_time_with_its_sprite_icon_and_sound()
    {
        Start();
        AudioSource tap = Get<AudioSource>("ButtonSound");
        Assert.True(Shown("PlayScreen"));
        Assert.Equal("play button active", Get<Image>("PlayButton").sprite.name);

        // After half a second the settings icon is partway through growing, somewhere between 1.01
        // and 1.1 scale.
        Run("click SettingsButton", "wait 0.5");
        Assert.True(Shown("SettingsScreen"));
        Assert.False(Shown("PlayScreen"));
        Assert.Equal("play button", Get<Image>("PlayButton").sprite.name);
        Assert.Equal("settings button active", Get<Image>("SettingsButton").sprite.name);
        Assert.Equal("settings tap", tap.clip.name);
        Assert.InRange(Engine.Find("SettingsIcon").transform.localScale.x, 1.01f, 1.1f);

        // By three seconds the previous icon has returned to scale 1 and the new one has reached
        // 1.1.
        Run("click InventoryButton", "wait 3");
        Assert.Equal(1f, Engine.Find("SettingsIcon").transform.localScale.x, 3);
        Assert.Equal(1.1f, Engine.Find("InventoryIcon").transform.localScale.x, 3);

        foreach (var (button, screen, sound) in new[] { ("StoreButton", "StoreScreen", "store tap"), ("CreditsButton", "CreditsScreen", "button tap"), ("PlayButton", "PlayScreen", "button tap") })
        {
            Run("click " + button);
            Assert.Equal(sound, tap.clip.name);
            // Exactly one of the five screens may be visible after each click.
            Assert.Equal(new[] { screen }, new[] { "PlayScreen", "SettingsScreen", "InventoryScreen", "StoreScreen", "CreditsScreen" }.Where(Shown));
        }
        // Leaving the inventory screen restores its button's inactive sprite.
        Assert.Equal("inventory button", Get<Image>("InventoryButton").sprite.name);

        // Tapping the active button again plays nothing.
        tap.clip = null;
        Run("click PlayButton");
        Assert.Null(tap.clip);
    }

    [Fact]
    public void Leaderboard_button_reaches_the_leaderboard_service()
    {
        Start();
        // The service is reached but cannot show the board, and Run's output reports that.
        string output = Run("click LeaderboardButton");
        Assert.Contains("could not be shown", output);
        Assert.Equal("leaderboard tap", Get<AudioSource>("ButtonSound").clip.name);
    }

    [Fact]
    public void Settings_save_the_volumes_the_mode_and_the_language()
    {
        Start();
        Run("click SettingsButton", "slide MusicSlider 0.3", "slide SoundSlider 0.6", "click TiltButton", "click PortugueseButton");
        Assert.Equal((0.3f, 0.6f), (PrefsManager.musicVolume, PrefsManager.soundVolume));
        Assert.Equal(0.3f, Get<AudioSource>("MenuMusic").volume);
        Assert.Equal(0.6f, Get<AudioSource>("ButtonSound").volume);
        Assert.Equal(("Tilt", "Tilt"), (PrefsManager.shootMode, StaticClass.shootMode));
        Assert.True(Shown("TiltButtonTick"));
        Assert.False(Shown("TapButtonTick"));
        Assert.True(PrefsManager.languageMode);
        Assert.Equal("Portugese", Localization.currentLanguage);
        // Clicking the language that is already active is reported as not responding.
        Assert.Contains("does not respond", Run("click PortugueseButton"));

        Run("click TapButton", "click EnglishButton");
        Assert.Equal("Tap", PrefsManager.shootMode);
        Assert.False(PrefsManager.languageMode);
        Assert.False(Get<Button>("EnglishButton").enabled);
    }

    [Fact]
    public void Loadout_choice_replaces_the_gun_of_its_type_and_goes_into_the_run()
    {
        Start(() => PrefsManager.hasPlayedTutorial = true);
        // Choosing guns 1 and 3 removes the default marker on gun 0.
        Run("click Gun1", "click Gun3");
        Assert.False(Shown("Gun0Marker"));
        Assert.True(Shown("Gun1Marker") && Shown("Gun3Marker"));
        Assert.Equal("1/3/", PrefsManager.selectedGunsIndex);
        // The weapon list follows the saved order: index 1 is AK47, index 3 is Glock.
        Assert.Equal(new[] { "AK47", "Glock" }, UtilityTools.instance.weapons.Select(w => w.name));

        Run("click BeginButton", "wait 1.5");
        Transform holder = Engine.Find("WeaponHolder").transform;
        // After the run loads, WeaponHolder holds one clone per chosen gun in that same order, and
        // the first clone is active.
        Assert.Equal(new[] { "AK47(Clone)", "Glock(Clone)" }, Enumerable.Range(0, holder.childCount).Select(i => holder.GetChild(i).name));
        Assert.True(Shown("AK47(Clone)"));
    }

    [Fact]
    public void Inventory_previews_a_gun_and_upgrades_it_with_enough_ZTags()
    {
        Start();
        Run("click InventoryButton", "wait 0.02");
        Assert.Equal("M4A1", Text("GunPreviewName"));
        // Fills are stat divided by maximum. For example, M4A1 damage 20 of 60 gives 0.333.
        Assert.Equal(20f / 60, Fill("DamageFill"), 3);
        Assert.Equal("100", Text("UpgradeCostText"));

        Run("click InvGun2");
        Assert.Equal("Desert Eagle", Text("GunPreviewName"));
        Assert.False(Shown("InvGun0Marker"));
        Assert.Equal(7f / 14, Fill("CapacityFill"), 3);

        // Without enough ZTags for the cost of 100, an alert opens and damage stays at 35.
        Run("click UpgradeButton");
        Assert.True(Shown("UpgradeAlert"));
        Assert.Equal(35, Scenes.Guns[2].damage);
        Run("click AlertCloseButton");
        Assert.False(Shown("UpgradeAlert"));

        PrefsManager.zTagsAmount = 150;
        // With 150 tags, the upgrade costs 100 and leaves 50. Damage goes from 35 to 50 and
        // capacity from 7 to 9. The damage fill becomes 50/80 and the next cost becomes 200.
        Run("click UpgradeButton");
        Assert.Equal((50, "50"), (PrefsManager.zTagsAmount, Text("ZTagsText")));
        Assert.Equal((50, 9), (Scenes.Guns[2].damage, Scenes.Guns[2].magCapacity));
        Assert.Equal(50f / 80, Fill("DamageFill"), 3);
        Assert.Equal("200", Text("UpgradeCostText"));
        Assert.Equal("weapon upgrade", Get<AudioSource>("ButtonSound").clip.name);
    }

    [Fact]
    public void Store_purchases_reach_billing_and_come_back_unpaid()
    {
        Start(() => PrefsManager.zTagsAmount = 10);
        Run("click StoreButton");
        foreach (int pack in new[] { 50, 150, 250, 350, 500, 750 })
            Assert.Contains("ztags_" + pack + " came back unpaid", Run("click Buy" + pack));
        // Unpaid answers must leave the balance untouched.
        Assert.Equal((10, "10"), (PrefsManager.zTagsAmount, Text("ZTagsText")));
    }

    [Fact]
    public void Begin_fades_the_menu_fills_the_progress_bar_and_loads_the_run()
    {
        Start();
        // At 0.4 s the Begin button is locked and the left slot is partly faded.
        Run("click BeginButton", "wait 0.4");
        Assert.False(Get<Button>("BeginButton").interactable);
        Assert.InRange(Get<CanvasGroup>("LeftSlot").alpha, 0.01f, 0.9f);
        Run("wait 0.28");
        // By 0.68 s the black panel is fully opaque while the progress bar is still partway.
        Assert.Equal(1f, Get<CanvasGroup>("BlackPanel").alpha);
        Assert.InRange(Fill("ProgressBar"), 0.1f, 0.9f);
        // By 0.88 s the Gameplay scene has loaded.
        Assert.Contains("scene Gameplay loaded", Run("wait 0.2"));
    }

    [Fact]
    public void Escape_in_the_menu_quits()
    {
        Start();
        // Command returning false is what this test takes as the menu quitting on Escape.
        Assert.False(Engine.Command("key Escape"));
    }

    [Fact]
    public void Credits_link_click_is_logged()
    {
        Start();
        // Clicking the website link inside the credits text writes this message to the output.
        Assert.Contains("Click on the website", Run("click CreditsButton", "click CreditsText website"));
    }

    [Theory]
    [InlineData("ztags_50", 50)]
    [InlineData("ztags_150", 150)]
    [InlineData("ztags_250", 250)]
    [InlineData("ztags_350", 350)]
    [InlineData("ztags_500", 500)]
    [InlineData("ztags_750", 750)]
    public void Paid_purchase_credits_its_pack(string sku, int amount)
    {
        Start(() => PrefsManager.zTagsAmount = 5);
        // answersPaid makes billing answer as paid. It lives on a shared singleton, so the finally
        // block resets it even if Run throws, keeping other tests unpaid.
        SmartIAP.Instance().answersPaid = true;
        // Substring(6) strips the six characters of "ztags_", so "ztags_150" becomes "click
        // Buy150".
        try { Run("click StoreButton", "click Buy" + sku.Substring(6)); }
        finally { SmartIAP.Instance().answersPaid = false; }
        // The pack is added to the seeded balance, for example 5 + 150 = 155.
        Assert.Equal(5 + amount, PrefsManager.zTagsAmount);
        Assert.Equal((5 + amount).ToString(), Text("ZTagsText"));
    }

    [Fact]
    public void Saved_loadout_is_read_up_to_its_last_slash()
    {
        Start(() => PrefsManager.selectedGunsIndex = "4/2/5");
        // Only indices followed by a slash count: "4/2/5" marks guns 4 and 2 and ignores the
        // trailing 5.
        Assert.Equal(new[] { false, false, true, false, true, false }, Enumerable.Range(0, 6).Select(i => Shown("Gun" + i + "Marker")));
        Run("click Gun0");
        // Gun 0 takes gun 4's place, and the unterminated 5 is not written back.
        Assert.Equal("0/2/", PrefsManager.selectedGunsIndex);
    }

    [Fact]
    public void Last_upgrade_reaches_the_maximum_and_disables_the_button()
    {
        Start(() => PrefsManager.zTagsAmount = 1000);
        Run("click InventoryButton", "click UpgradeButton", "click UpgradeButton");
        // Two upgrades take gun 0 to damage 46 and capacity 50.
        Assert.Equal((46, 50), (Scenes.Guns[0].damage, Scenes.Guns[0].magCapacity));
        Run("click UpgradeButton");
        // The third upgrade lands exactly on the 60/60 maximum.
        Assert.Equal((60, 60), (Scenes.Guns[0].damage, Scenes.Guns[0].magCapacity));
        // 1000 minus 400 leaves 600 spent, which matches costs of 100, 200 and 300.
        Assert.Equal(400, PrefsManager.zTagsAmount);
        Assert.False(Get<Button>("UpgradeButton").interactable);
        // At the maximum the cost text is empty, the button is not interactable, and clicks report
        // no response.
        Assert.Equal("", Text("UpgradeCostText"));
        Assert.Contains("does not respond", Run("click UpgradeButton"));
    }
}
