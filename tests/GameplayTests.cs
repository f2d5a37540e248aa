/*
 * Drives whole runs of the game through Game's console commands and checks what the HUD, weapons,
 * steering, pause, end screens and saved PlayerPrefs show afterwards. Each test begins with Start
 * or Play, which reset the Engine and the StaticClass counters and let a lambda seed PlayerPrefs
 * before the menu opens. A test then issues commands such as click, down, up, drag, key, tilt and
 * wait, and reads objects by name. Engine, StaticClass and PrefsManager are static and shared, so
 * each test relies on that fresh start and on tests not running in parallel.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Characters.FirstPerson;
using Xunit;
using static Game;

public class GameplayTests
{
    /// <summary>
    /// Looked up by name on every read rather than cached, so it reads whichever Player the engine
    /// finds at that moment.
    /// </summary>
    static Vector3 PlayerAt => Engine.Find("Player").transform.position;

    [Theory]
    [InlineData("Tap", "TapTutorialPanel", "key Escape")]
    [InlineData("Tilt", "TiltTutorialPanel", "click SkipTiltTutorialButton")]
    public void First_run_shows_the_tutorial_of_the_saved_mode_and_freezes_until_skipped(string mode, string panel, string skip)
    {
        // Start is used rather than Play, because Play marks the tutorial as seen before the menu
        // opens.
        Start(() => PrefsManager.shootMode = mode);
        Run("click BeginButton", "wait 1.5");
        Assert.True(Shown(panel));
        Assert.Equal(0, Time.timeScale);
        // The player does not move during a second with timeScale at 0, which shows the run is
        // frozen and not just showing a panel.
        Vector3 at = PlayerAt;
        Run("wait 1");
        Assert.Equal(at, PlayerAt);

        Run(skip, "wait 1");
        Assert.False(Shown(panel));
        Assert.True(PrefsManager.hasPlayedTutorial);
        // After the skip, one second of running must carry the player more than five units
        // forward.
        Assert.True(PlayerAt.z > at.z + 5);
        // DistanceText starts at the 100 m target, as the Retry check in the game-over test shows,
        // and counts down. So 92m means eight metres were covered in that second.
        Assert.Equal("92m", Text("DistanceText"));
    }

    [Fact]
    public void Pause_shows_the_run_and_settings_resumes_and_returns_to_the_menu()
    {
        // The saved 30 z-tags must appear on the pause screen, next to 0 kills and the 100 m
        // target.
        Play(() => PrefsManager.zTagsAmount = 30);
        Run("wait 1", "key Escape");
        Assert.True(Shown("PauseScreen"));
        Assert.Equal(0, Time.timeScale);
        Assert.Equal((StaticClass.distanceCovered.ToString(), "0", "30", "100"), (Text("PauseDistanceText"), Text("PauseKillsText"), Text("PauseZTagsText"), Text("PauseTargetDistanceText")));
        // No mode is saved here, so the run is in Tap mode and its tick shows. The next commands
        // switch to Tilt.
        Assert.True(Shown("PauseTapButtonTick"));

        Run("click PauseTiltButton", "slide PauseMusicSlider 0.2", "slide PauseSoundSlider 0.5", "click ResumeButton", "wait 0.1");
        Assert.Equal(("Tilt", "Tilt"), (PrefsManager.shootMode, StaticClass.shootMode));
        // The music slider drives the AudioManager's source, and the sound slider drives the
        // Player's. Both values are also written to PrefsManager.
        Assert.Equal(0.2f, Get<AudioSource>("AudioManager").volume);
        Assert.Equal((0.2f, 0.5f), (PrefsManager.musicVolume, PrefsManager.soundVolume));
        Assert.Equal(0.5f, Get<AudioSource>("Player").volume);
        Assert.False(Shown("PauseScreen"));
        Assert.Equal(1, Time.timeScale);

        Run("click PauseButton");
        Assert.True(Shown("PauseScreen"));
        // Leaving for the menu from the pause screen must also restore timeScale to 1, which the
        // next line checks.
        Assert.Contains("scene Menu loaded", Run("click MenuButton", "wait 0.1"));
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void Swipe_in_Tap_mode_and_tilt_in_Tilt_mode_steer_and_roll_the_camera()
    {
        Play();
        // Two rightward drags of 60 and 120 pixels in Tap mode give a positive Horizontal. That
        // moves the player right and rolls the camera to a negative z.
        Run("down Steer", "drag Steer 60 0", "drag Steer 120 0", "wait 0.5");
        Assert.True(Get<FirstPersonController>("Player").Horizontal > 0);
        Assert.True(PlayerAt.x > 0.2f);
        Assert.True(Engine.Find("PlayerCamera").transform.rotation.z < 0);
        // The regex expects an x of 0.something, a y of 0 and any z, with PlayerCamera as the only
        // child listed.
        Assert.Matches(@"position \(0\.\d+, 0, [\d.]+\), children PlayerCamera", Run("show Player"));
        Assert.Contains("rotation (0, 0, -", Run("show PlayerCamera"));
        // In Tap mode a tilt is ignored, and releasing the swipe drops Horizontal back to 0.
        Run("up Steer", "tilt -0.8", "wait 0.2");
        Assert.Equal(0, Get<FirstPersonController>("Player").Horizontal);

        float x = PlayerAt.x;
        // After switching to Tilt through the pause screen, the tilt of -0.8 set earlier becomes
        // Horizontal unchanged. It moves the player more than one unit left in half a second and
        // rolls the camera the other way.
        Run("key Escape", "click PauseTiltButton", "click ResumeButton", "wait 0.5");
        Assert.Equal(-0.8f, Get<FirstPersonController>("Player").Horizontal);
        Assert.True(PlayerAt.x < x - 1);
        Assert.True(Engine.Find("PlayerCamera").transform.rotation.z > 0);
    }

    [Fact]
    public void Rifle_fires_while_held_reloads_colours_the_crosshair_and_kills()
    {
        Play();
        Assert.Equal(("30", "120"), (Text("M4A1AmmoText"), Text("M4A1ReserveText")));
        // The view starts on a zombie, so the crosshair is red before any input.
        Assert.Equal(Color.red, Get<Image>("CrossHair(Clone)").color);

        // The console prints the name of each body hit. One second of held fire takes the magazine
        // from 30 to 21, so nine rounds are fired. Zombie1Body takes five of them and dies, and
        // the last line names Zombie2Body.
        string hits = Run("down Fire", "wait 1", "up Fire");
        Assert.Equal("21", Text("M4A1AmmoText"));
        Assert.Equal(5, hits.Split('\n').Count(line => line == "Zombie1Body"));
        Assert.EndsWith("Zombie2Body", hits.Trim());
        Assert.Equal("1", Text("KillsText"));
        Assert.Equal(1, StaticClass.zombieDeathCount);

        // R reloads in under 1.6 seconds: the nine rounds spent come out of the reserve, so 120 -
        // 9 = 111.
        Run("key R", "wait 1.6");
        Assert.Equal(("30", "111"), (Text("M4A1AmmoText"), Text("M4A1ReserveText")));
        // 0.3 seconds of fire spends three rounds, and the button reload refills them: 111 - 3 =
        // 108.
        Run("down Fire", "wait 0.3", "up Fire", "click ReloadButton", "wait 1.6");
        Assert.Equal(("30", "108"), (Text("M4A1AmmoText"), Text("M4A1ReserveText")));
    }

    [Fact]
    public void Crosshair_is_white_over_a_roadside_tree_and_red_over_a_zombie()
    {
        Play(() => PrefsManager.shootMode = "Tilt");
        // Steering right for 1.1 seconds and stopping puts a roadside tree under the crosshair.
        // Steering left for the same time brings the aim back over a zombie.
        Run("tilt 1", "wait 1.1", "tilt 0", "wait 0.1");
        Assert.Equal(Color.white, Get<Image>("CrossHair(Clone)").color);
        Run("tilt -1", "wait 1.1", "tilt 0", "wait 0.1");
        Assert.Equal(Color.red, Get<Image>("CrossHair(Clone)").color);
    }

    [Fact]
    public void Empty_magazine_reloads_by_itself()
    {
        Play();
        // 3.7 seconds of held fire, at about nine rounds a second, empties all 30.
        Run("down Fire", "wait 3.7", "up Fire");
        Assert.Equal("0", Text("M4A1AmmoText"));
        Run("wait 1.6");
        // The reload starts without any input, and the full 30 rounds come out of the reserve: 120
        // - 30 = 90.
        Assert.Equal(("30", "90"), (Text("M4A1AmmoText"), Text("M4A1ReserveText")));
    }

    [Fact]
    public void Swap_button_switches_between_the_rifle_and_the_hand_gun_which_fires_once_a_press_through_each_zombie_in_line()
    {
        Play();
        // The swap button's icon shows the weapon it will switch to, not the one in hand.
        Assert.Equal("deagle icon", Get<Image>("SwapButton").sprite.name);
        Run("click SwapButton", "wait 1.2");
        Assert.False(Shown("M4A1(Clone)"));
        Assert.True(Shown("DEagle(Clone)"));
        Assert.Equal("m4a1 icon", Get<Image>("SwapButton").sprite.name);

        Run("down Fire");
        // One press fires one hand-gun round through both zombies in line, leaving each at 65
        // health.
        Assert.Equal((65f, 65f), (Get<EnemyController>("Zombie1").health, Get<EnemyController>("Zombie2").health));
        // Holding the trigger for a second fires nothing more, so two presses spend two rounds and
        // leave 5.
        Run("wait 1", "up Fire", "down Fire", "up Fire");
        Assert.Equal("5", Text("DEagleAmmoText"));

        Run("click SwapButton", "wait 1.2");
        Assert.True(Shown("M4A1(Clone)"));
        Assert.False(Shown("DEagle(Clone)"));
    }

    [Fact]
    public void Weapon_sways_with_the_mouse_and_trees_stand_on_distinct_spawn_points()
    {
        Play();
        Vector3 rest = Engine.Find("WeaponHolder").transform.localPosition;
        Run("mouse 2 0");
        // Moving the mouse right pushes the weapon holder left, and within one second it settles
        // back exactly to rest.
        Assert.True(Engine.Find("WeaponHolder").transform.localPosition.x < rest.x);
        Run("wait 1");
        Assert.Equal(rest, Engine.Find("WeaponHolder").transform.localPosition);

        Transform points = Engine.Find("TreeSpawnPoints").transform;
        int[] trees = Enumerable.Range(0, points.childCount).Select(i => points.GetChild(i).childCount).ToArray();
        Assert.True(trees.Sum() > 0);
        // Every spawn point holds at most one tree, and at least one tree exists.
        Assert.All(trees, n => Assert.InRange(n, 0, 1));
    }

    [Fact]
    public void Zombie_contacts_end_the_run_on_the_game_over_screen_and_keep_the_best_scores()
    {
        Play(() => PrefsManager.zombiesKilledScore = 9);
        Run("wait 4");
        // Compared to three decimal places because the fill is a float near 0.6667.
        Assert.Equal(2f / 3, Fill("HealthBar"), 3);
        string output = Run("wait 10");
        Assert.Contains("scene GameOver loaded", output);
        Assert.Contains("InterstitialEvent: NoAdShown", output);
        int distance = PrefsManager.distanceCoveredScore;
        // The distance kept as best lies short of the 100 m target, since zombie contacts ended
        // the run first.
        Assert.InRange(distance, 40, 99);
        // The run killed nobody, so the saved best of 9 kills stays.
        Assert.Equal(9, PrefsManager.zombiesKilledScore);
        Assert.Equal((distance.ToString(), "0", "100", "3"), (Text("DistanceRanText"), Text("KillScoreText"), Text("TargetDistanceText"), Text("TargetKillsText")));

        Assert.Contains("scene Gameplay loaded", Run("click RetryButton", "wait 0.1"));
        // A retry starts the countdown again at 100m, with the health bar full.
        Assert.Equal("100m", Text("DistanceText"));
        Assert.Equal(1f, Fill("HealthBar"));

        Run("wait 14", "click MenuButton", "wait 0.1");
        // After the retried run, the menu still shows the first run's distance and the saved 9
        // kills as the bests.
        Assert.Equal((distance.ToString(), "9"), (Text("BestDistanceText"), Text("BestKillsText")));
    }

    [Fact]
    public void Meeting_both_targets_completes_the_run_and_continue_unlocks_the_sniper()
    {
        Play();
        // Thirteen seconds of held fire reach both the 100 m distance and the 3 kills that the
        // game-over screen gives as targets.
        Run("down Fire", "wait 13", "up Fire");
        Assert.True(Shown("GameCompletePanel"));
        // On completion the panel reuses DistanceText and KillsText as headings, and the run
        // freezes.
        Assert.Equal(("DISTANCE COVERED", "KILLS ACHIEVED"), (Text("DistanceText"), Text("KillsText")));
        Assert.Equal(0, Time.timeScale);

        Run("click ContinueButton", "wait 0.1");
        // The first completion unlocks Gun4 only. The next test shows that the second completion
        // unlocks Gun5.
        Assert.Equal(1, PrefsManager.achievementCompletedTimes);
        Assert.True(Get<Button>("Gun4").interactable);
        Assert.False(Get<Button>("Gun5").interactable);
    }

    [Fact]
    public void Second_completion_unlocks_the_shotgun()
    {
        Play(() => PrefsManager.achievementCompletedTimes = 1);
        Run("down Fire", "wait 13", "up Fire", "click ContinueButton", "wait 0.1");
        Assert.True(Get<Button>("Gun5").interactable);
    }

    [Fact]
    public void Completion_needs_the_kills_as_well_as_the_distance()
    {
        Play();
        // Set on the live instance after the run has begun. The same 13 seconds of fire reach only
        // 3 kills, so with 4 needed the run stays incomplete although the distance countdown hit
        // zero.
        UtilityTools.instance.targetZombieDeathCount = 4;
        Run("down Fire", "wait 13");
        Assert.Equal((3, true), (StaticClass.zombieDeathCount, StaticClass.countDownDistanceCovered <= 0));
        Assert.False(Shown("GameCompletePanel"));
    }

    [Fact]
    public void Resuming_from_the_HUD_returns_to_full_speed()
    {
        Play();
        // Called straight on the controller instead of through the Escape key or the buttons.
        HUDController.Instance.PauseGame();
        HUDController.Instance.ResumeGame();
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void Drawing_the_weapon_again_shows_it()
    {
        Play();
        // Undraw and draw are called directly, with no swap delay to wait for.
        WeaponsManager.Instance.UndrawCurrentWeapon();
        Assert.False(Shown("M4A1(Clone)"));
        WeaponsManager.Instance.DrawCurrentWeapon();
        Assert.True(Shown("M4A1(Clone)"));
    }
}
