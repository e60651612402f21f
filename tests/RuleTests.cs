// The rules in src/ that the jobs rest on, run on the engine stand-in directly.
using System;
using System.Text;
using GooglePlayGames;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test method runs on a new instance of this class, so the constructor resets the host and
/// points its output at a fresh log. The Session assembly attribute turns off parallel runs, so
/// tests that share the host's statics do not overlap.
/// </summary>
public class RuleTests
{
    /// <summary>
    /// Every line the host prints during one test ends up here. Tests check it with Contains,
    /// DoesNotContain or Matches, and call Clear between cases that must be judged alone.
    /// </summary>
    readonly StringBuilder log = new StringBuilder();

    public RuleTests()
    {
        Host.Reset(null, 0);
        // Output is assigned after Reset, so this hook is set on the host state that Reset leaves
        // behind.
        Host.Output = line => log.AppendLine(line);
    }

    /// <summary>
    /// Advances the host by whole frames of 1/60 s. The frame count is seconds × 60, rounded: 1/60f
    /// gives one frame, 0.5 gives 30, and 2.1 gives 126.
    /// </summary>
    static void Run(float seconds)
    {
        for (int i = 0; i < Math.Round(seconds * 60); i++) Host.Frame(1 / 60f);
    }

    /// <summary>
    /// The component, and anything setUp adds or assigns, is created between BeginBuild and
    /// EndBuild. Tests assert on the result right after Build returns, without running a frame, as
    /// the ColorLocalize test does.
    /// </summary>
    static T Build<T>(string name, Action<T> setUp) where T : Component
    {
        Host.BeginBuild();
        T part = new GameObject(name).AddComponent<T>();
        setUp(part);
        Host.EndBuild();
        return part;
    }

    /// <summary>
    /// Casting to Color32 turns each channel into a byte from 0 to 255. The tests compare that
    /// string, in the form "70;24;60;255", rather than comparing float colours for equality.
    /// </summary>
    static string Rgba(Color c) { return ((Color32)c).ToString(); }

    [Fact]
    public void GameSaveKeepsTheBestScoreAndPlaysTheSkinsMusic()
    {
        // The sound object is created first because the later asserts read the BGM line from the
        // log and SoundManager.Instance.
        new GameObject("Sound").AddComponent<SoundManager>();
        GameSave.HighScore = 5;
        // A lower score is written after a higher one, and the stored value must stay 5.
        GameSave.HighScore = 3;
        Assert.Equal(5, GameSave.HighScore);
        // Theme 1 counts as available from the start, while theme 2 only becomes available after
        // SetThemeAvailability.
        Assert.True(GameSave.CheckThemeAvailability(1));
        Assert.False(GameSave.CheckThemeAvailability(2));
        GameSave.SetThemeAvailability(2);
        Assert.True(GameSave.CheckThemeAvailability(2));

        // Setting skin 5 is expected to loop the Halloween BGM, and skin 2 the regular one.
        GameSave.SkinNum = 5;
        Assert.Contains("sound: BGMHalloween (loop)", log.ToString());
        GameSave.SkinNum = 2;
        Assert.Contains("sound: BGMRegular (loop)", log.ToString());
        // Turning music off must stop the BGM source, and turning it on again must restart it.
        GameSave.IsMusicOn = false;
        Assert.False(SoundManager.Instance.BgmAudioSource.isPlaying);
        GameSave.IsMusicOn = true;
        Assert.True(SoundManager.Instance.BgmAudioSource.isPlaying);
    }

    [Fact]
    public void TheBonanzaCountdownCountsTimeAwayWithinItsBounds()
    {
        // Each row is {stored countdown, seconds since last active, expected countdown}. In the
        // first row, 1000 − 300 = 700. In the second, a last-active time 5000 s in the future
        // gives 1200, the same value shown after a reset below. In the third, 500 s away from 100
        // stops at 0 and turns the bonanza on.
        int[][] cases = { new[] { 1000, 300, 700 }, new[] { 1000, -5000, 1200 }, new[] { 100, 500, 0 } };
        foreach (int[] c in cases)
        {
            // Each case resets the host so that prefs and the Timer start fresh.
            Host.Reset(null, 0);
            PlayerPrefs.SetInt("GEM_BONANZA", c[0]);
            PlayerPrefs.SetInt("LAST_ACTIVE_TIME", Timer.CurrentTime - c[1]);
            // The Timer is added after the prefs are written so that it starts from them. InRange
            // allows the one frame that is run to have already ticked off a second.
            new GameObject("Timer").AddComponent<Timer>();
            Run(1 / 60f);
            Assert.InRange(Timer.GemBonanzaCountDown, c[2] - 1, c[2]);
            Assert.Equal(c[2] == 0, Timer.IsGemBonanza);
        }

        // Timer.Instance here is the one from the last case.
        int updates = 0;
        Timer.Instance.GemBonanzaStatusUpdate += () => updates++;
        Timer.IsGemBonanza = false;
        // Switching the bonanza off is expected to restart the countdown at 1200.
        Assert.Equal(1200, Timer.GemBonanzaCountDown);
        // A run of 2.1 s is 126 frames, which holds two whole seconds. The countdown should reach
        // 1198, with one status update per second, for 2 updates in total.
        Run(2.1f);
        Assert.Equal(1198, Timer.GemBonanzaCountDown);
        Assert.Equal(2, updates);
    }

    [Fact]
    public void SoundManagerKeepsOneInstanceAndHonoursItsMutes()
    {
        SoundManager sound = new GameObject("Sound").AddComponent<SoundManager>();
        // One SoundManager is expected to hold two AudioSources, and the BGM source loops.
        Assert.Equal(2, sound.GetComponents<AudioSource>().Length);
        Assert.True(sound.BgmAudioSource.loop);
        SoundManager second = new GameObject("Sound2").AddComponent<SoundManager>();
        // The second manager is expected to be destroyed after one frame, so Unity's overloaded ==
        // reports it as null. Instance keeps the first manager.
        Run(1 / 60f);
        Assert.True(second == null);
        Assert.Same(sound, SoundManager.Instance);

        // An unknown name must not be added to the pool.
        sound.Play("NoSuchSound");
        Assert.False(sound.SoundPool.ContainsKey("NoSuchSound"));
        // With SFX muted, a known sound is still loaded into the pool but prints nothing.
        sound.SetMuteSFX(true);
        sound.Play("PressButton");
        Assert.True(sound.SoundPool.ContainsKey("PressButton"));
        Assert.DoesNotContain("sound: PressButton", log.ToString());

        sound.SetMuteSFX(false);
        // Playing a repeating sound twice keeps a single entry. Stopping it leaves the entry in
        // the dictionary but not playing.
        sound.Play("Scrape", true);
        sound.Play("Scrape", true);
        Assert.Single(sound.RepeatingSounds);
        sound.StopRepeatingSounds("Scrape");
        Assert.False(sound.RepeatingSounds["Scrape"].isPlaying);
        // Muting SFX is expected to empty the exclusive sounds as well.
        sound.PlayExclusively("GhostFloating");
        sound.SetMuteSFX(true);
        Assert.Empty(sound.ExclusiveSounds);

        sound.PlayBGM("BGMRegular");
        Assert.True(sound.BgmAudioSource.isPlaying);
        // While BGM is muted, a later PlayBGM must not start it.
        sound.SetMuteBGM(true);
        Assert.False(sound.BgmAudioSource.isPlaying);
        sound.PlayBGM("BGMRegular");
        Assert.False(sound.BgmAudioSource.isPlaying);
    }

    [Fact]
    public void TheObjectPoolReusesInactiveInstancesAndFlushes()
    {
        // The prefab hangs under an inactive shelf, so it is inactive in the hierarchy. The first
        // call must hand back a new, active copy.
        GameObject shelf = new GameObject("Shelf");
        shelf.SetActive(false);
        GameObject prefab = new GameObject("PooledEffect");
        prefab.transform.SetParent(shelf.transform);
        GameObject first = ReuseableObjectManager.Instantiate(prefab, new Vector3(1, 2, 0), Quaternion.identity);
        Assert.NotSame(prefab, first);
        Assert.True(first.activeInHierarchy);
        first.SetActive(false);
        // Once that copy is inactive, the next call reuses it and moves it to the new position, so
        // y becomes 4.
        GameObject again = ReuseableObjectManager.Instantiate(prefab, new Vector3(3, 4, 0), Quaternion.identity);
        Assert.Same(first, again);
        Assert.Equal(4, again.transform.position.y);
        // While the first copy is active, the pool must make another one.
        GameObject other = ReuseableObjectManager.Instantiate(prefab, Vector3.zero, Quaternion.identity);
        Assert.NotSame(first, other);

        other.SetActive(false);
        // With both copies inactive, Flush with 1 removes other and keeps first. The removal only
        // shows after a frame has run.
        ReuseableObjectManager.Flush("PooledEffect", 1);
        Run(1 / 60f);
        Assert.True(other == null);
        Assert.False(first == null);
        // Flush without a count removes the rest. After Delete returns true for the name, Flush on
        // it reports false.
        ReuseableObjectManager.Flush("PooledEffect");
        Run(1 / 60f);
        Assert.True(first == null);
        Assert.True(ReuseableObjectManager.Delete("PooledEffect"));
        Assert.False(ReuseableObjectManager.Flush("PooledEffect"));
    }

    [Fact]
    public void TheBiggestWheelsGateAndTriggerSitAboveItWhateverItNests()
    {
        // The whole game runs in its own Session. It waits, presses Play, and lets play begin
        // before any spawning.
        Session game = new Session();
        game.Do("wait 2", "click Play", "wait 3");
        object spawner = game.Get("NGUIPlatformSpawner", "Instance");
        // Tries up to 20 spawns until a SmallRotator is active. Each try sets gateOffset to 200
        // again first.
        for (int i = 0; i < 20 && game.Objects("SmallRotator").Count == 0; i++)
        {
            game.Call("Scenes", "Set", spawner, "gateOffset", 200f);
            // The spawner's types live in the session's own load context, so Host.Call is reached
            // through reflection with its argument array built explicitly.
            game.Call("UnityEngine.Host", "Call", spawner, "SpawnRandom", new object[] { 9 });
        }
        Assert.NotEmpty(game.Objects("SmallRotator"));
        // The last active trigger and the last active gate must both sit at local y = 705 + 705 +
        // 200 = 1610.
        Assert.Equal(705 + 705 + 200f, (float)game.Objects("SpawnTrigger")[^1].transform.localPosition.y);
        Assert.Equal(705 + 705 + 200f, (float)game.Objects("Gate")[^1].transform.localPosition.y);
    }

    [Fact]
    public void ColorLocalizeReadsRgbaAndFallsBackToWhite()
    {
        UISprite tint = null;
        // The key is set inside the build. The default language gives 70;24;60;255, and switching
        // to Skin02 must recolour the live sprite without rebuilding it.
        Build<UISprite>("Tint", s => { tint = s; s.gameObject.AddComponent<ColorLocalize>().key = "SkyColor"; });
        Assert.Equal("70;24;60;255", Rgba(tint.color));
        Localization.language = "Skin02";
        Assert.Equal("40;120;170;255", Rgba(tint.color));

        UISprite bad = null;
        // With key "Sky", the sprite's starting colour 1;2;3;4 must be replaced by white, and
        // "Color Format Error" must be logged.
        Build<UISprite>("Bad", s => { bad = s; s.color = new Color32(1, 2, 3, 4); s.gameObject.AddComponent<ColorLocalize>().key = "Sky"; });
        Assert.Equal("255;255;255;255", Rgba(bad.color));
        Assert.Contains("Color Format Error", log.ToString());
    }

    [Fact]
    public void SkinCollidersFollowTheLanguageAndAnUnknownOneLeavesThem()
    {
        // There are three body colliders and three spark colliders, set into the component's
        // fields through Scenes.Set before the build ends.
        Collider2D[] bodies = new Collider2D[3], sparks = new Collider2D[3];
        Build<LocalizeUpdateCharacter>("Ghost", ghost =>
        {
            for (int i = 0; i < 3; i++)
            {
                bodies[i] = new GameObject("Body").AddComponent<CircleCollider2D>();
                sparks[i] = new GameObject("Spark").AddComponent<CircleCollider2D>();
            }
            Scenes.Set(ghost, "colliders", bodies);
            Scenes.Set(ghost, "sparkColliders", sparks);
        });
        // Under the default language only the first body is on. Skin03 turns on index 2 in both
        // arrays.
        Assert.Equal(new[] { true, false, false }, Array.ConvertAll(bodies, c => c.enabled));
        Localization.language = "Skin03";
        Assert.Equal(new[] { false, false, true }, Array.ConvertAll(bodies, c => c.enabled));
        Assert.Equal(new[] { false, false, true }, Array.ConvertAll(sparks, c => c.enabled));
        Collider2D[] plain = new Collider2D[2];
        Build<LocalizeUpdate>("Gate", gate =>
        {
            for (int i = 0; i < 2; i++) plain[i] = new GameObject("Bar").AddComponent<BoxCollider2D>();
            Scenes.Set(gate, "colliders", plain);
        });
        // For the two-bar gate, the default language turns both bars off and Skin02 turns on index
        // 1.
        Assert.Equal(new[] { false, false }, Array.ConvertAll(plain, c => c.enabled));
        Localization.language = "Skin02";
        Assert.Equal(new[] { false, true }, Array.ConvertAll(plain, c => c.enabled));
        // An unknown language gives index −1 and leaves every collider as it was. The ghost's
        // sparks still show the Skin02 state from the earlier switch.
        Localization.language = "NoSuchSkin";
        Assert.Equal(-1, Localization.MLanguageIndex);
        Assert.Equal(new[] { false, true }, Array.ConvertAll(plain, c => c.enabled));
        Assert.Equal(new[] { false, true, false }, Array.ConvertAll(sparks, c => c.enabled));
    }

    [Fact]
    public void AnImageButtonSwapsItsSpriteAndShrinksWhilePressed()
    {
        // The button starts on "btn_play_off". One frame runs before any press.
        ImageUIButton button = Build<ImageUIButton>("Play", b => b.gameObject.AddComponent<UISprite>().spriteName = "btn_play_off");
        Run(1 / 60f);
        UISprite sprite = button.GetComponent<UISprite>();
        // While pressed, the sprite is expected to become "btn_play_on" and the scale 0.8. Release
        // restores both, and a disabled button ignores the press.
        Host.Call(button, "OnPress", true);
        Assert.Equal("btn_play_on", sprite.spriteName);
        Assert.Equal(0.8f, button.transform.localScale.x, 4);
        Host.Call(button, "OnPress", false);
        Assert.Equal("btn_play_off", sprite.spriteName);
        Assert.Equal(1f, button.transform.localScale.x);
        button.isEnabled = false;
        Host.Call(button, "OnPress", true);
        Assert.Equal("btn_play_off", sprite.spriteName);
    }

    [Fact]
    public void TheInputAreaTracksTheTouchWhileEnabled()
    {
        InputController area = new GameObject("PlayField").AddComponent<InputController>();
        Run(1 / 60f);
        // The static IsPressing follows press and release, and stays false once the area is
        // disabled.
        Host.Call(area, "OnPress", true);
        Assert.True(InputController.IsPressing);
        Host.Call(area, "OnPress", false);
        Assert.False(InputController.IsPressing);
        area.isEnabled = false;
        Host.Call(area, "OnPress", true);
        Assert.False(InputController.IsPressing);
    }

    [Fact]
    public void TheTweensEndOnTheirTargetsAndCallBackOnce()
    {
        SpineTweenAlpha fade = Build<SpineTweenAlpha>("Ghost", t =>
        {
            t.gameObject.AddComponent<SkeletonAnimation>();
            // With setValueWhenStart on, the first frame must set alpha to 0. After Play, half a
            // second must bring it to 1.
            Scenes.Set(t, "setValueWhenStart", true);
        });
        Run(1 / 60f);
        SkeletonAnimation ghost = fade.GetComponent<SkeletonAnimation>();
        Assert.Equal(0f, ghost.skeleton.a);
        fade.Play();
        Run(0.5f);
        Assert.Equal(1f, ghost.skeleton.a);

        UISprite cover = null;
        UISpriteTweenAlpha blocker = Build<UISpriteTweenAlpha>("Blocker", t => { cover = t.gameObject.AddComponent<UISprite>(); cover.alpha = 0; Scenes.Set(t, "target", cover); });
        int calls = 0;
        // The sprite fades to 1 and then back to 0, each over 2 s, and the callback is expected to
        // run once across both plays.
        blocker.callback = () => calls++;
        blocker.Play(1f);
        Run(2);
        Assert.Equal(1f, cover.alpha, 3);
        blocker.Play(0f);
        Run(2);
        Assert.Equal(0f, cover.alpha, 3);
        Assert.Equal(1, calls);

        int shown = 0, hidden = 0;
        UnityEngine.Events.UnityEvent inFinished = new UnityEngine.Events.UnityEvent(), outFinished = new UnityEngine.Events.UnityEvent();
        inFinished.AddListener(() => shown++);
        outFinished.AddListener(() => hidden++);
        UITweenPopupAnimation popup = Build<UITweenPopupAnimation>("Popup", p =>
        {
            Scenes.Set(p, "from", new Vector3(0, 1400, 0));
            Scenes.Set(p, "to", new Vector3(0, 100, 0));
            Scenes.Set(p, "onInFinished", inFinished);
            Scenes.Set(p, "onOutFinished", outFinished);
        });
        // With timeScale at 0, the popup must still reach both ends within 0.6 s each. Each
        // finished event fires once.
        Time.timeScale = 0;
        popup.Play();
        Run(0.6f);
        Assert.Equal(100, popup.transform.localPosition.y);
        popup.PlayReverse();
        Run(0.6f);
        Assert.Equal(1400, popup.transform.localPosition.y);
        Assert.Equal(new[] { 1, 1 }, new[] { shown, hidden });
    }

    [Fact]
    public void SwitchingThemeSetsTheSkinLanguageAndColours()
    {
        // A SoundManager exists because switching theme changes the skin.
        new GameObject("Sound").AddComponent<SoundManager>();
        UISprite cloud = null;
        ColorChange colors = Build<ColorChange>("Game", c =>
        {
            foreach (string field in new[] { "cloud1", "cloud2", "cloud3", "star1", "star2" })
            {
                UISprite sprite = new GameObject(field).AddComponent<UISprite>();
                Scenes.Set(c, field, sprite);
                if (field == "cloud3") cloud = sprite;
            }
            c.gameObject.AddComponent<ThemeController>();
        });
        // Theme 2 is expected to set the skin number, the language Skin02, cloud3 and the star
        // colour.
        ThemeController.Instance.SetAndSwitchTheme(2);
        Assert.Equal(2, GameSave.SkinNum);
        Assert.Equal("Skin02", Localization.language);
        Assert.Equal("182;226;237;255", Rgba(cloud.color));
        Assert.Equal("220;241;249;255", Rgba(colors.StarColor));
        // Theme 4 switches the language to Skin04 and leaves cloud3 with the same colour as theme
        // 2.
        ThemeController.Instance.SetAndSwitchTheme(4);
        Assert.Equal("Skin04", Localization.language);
        Assert.Equal("182;226;237;255", Rgba(cloud.color));
        // Theme 0 must leave SkinNum at 4.
        ThemeController.Instance.SetAndSwitchTheme(0);
        Assert.Equal(4, GameSave.SkinNum);
    }

    [Fact]
    public void AchievementsQueuedWhileSignedOutAreSentOnSignIn()
    {
        GPGSController gpgs = new GameObject("GPGS").AddComponent<GPGSController>();
        // Sign-in is set to fail. The two achievements posted while signed out are only counted in
        // the prefs as 2 and are not sent.
        PlayGamesPlatform.SignInAnswer = false;
        Run(1 / 60f);
        gpgs.PostAchievement("FIRST", 100);
        gpgs.PostAchievement("SECOND", 100);
        Assert.Equal(2, PlayerPrefs.GetInt("GameServicesAchievement"));
        Assert.DoesNotContain("achievement FIRST", log.ToString());
        // A failed login logs its failure.
        gpgs.LoginInWithAction(GPGSAction.Achievement);
        Assert.Contains("Failed to Login Social", log.ToString());

        // Once sign-in succeeds, both queued achievements must be sent and the pending count must
        // drop back to 0.
        PlayGamesPlatform.SignInAnswer = true;
        gpgs.LoginInWithAction(GPGSAction.Achievement);
        Assert.Contains("[play games] achievement FIRST at 100", log.ToString());
        Assert.Contains("[play games] achievement SECOND at 100", log.ToString());
        Assert.Contains("[play games]   SECOND: 100%", log.ToString());
        Assert.Equal(0, PlayerPrefs.GetInt("GameServicesAchievement"));
    }

    [Fact]
    public void TheInterstitialFollowsTheFlightRuleAndNeverFollowsAPurchase()
    {
        new GameObject("Plugins").AddComponent<PluginWrapper>();
        GameObject shelf = new GameObject("Shelf");
        shelf.SetActive(false);
        ResultScreenController results = new GameObject("Results").AddComponent<ResultScreenController>();
        results.transform.SetParent(shelf.transform);
        // Each flight number is checked against a cleared log. An interstitial is expected only at
        // flights 10 and 15, and never at 5 or 12.
        foreach (int flight in new[] { 5, 10, 12, 15 })
        {
            log.Clear();
            GameSave.FlightNum = flight;
            results.ShowAd();
            Assert.Equal(flight == 10 || flight == 15, log.ToString().Contains("interstitial ad shown"));
        }
        // After a purchase, ShowAd must print nothing at all.
        GameSave.IsInAppPurchased = true;
        log.Clear();
        results.ShowAd();
        Assert.Equal("", log.ToString());
    }

    [Fact]
    public void TheRewardVideoGivesGemsAndLeavesMusicOffWhenItWasOff()
    {
        // The game starts from a prefs file with music off. The local log holds only the output
        // printed since the video was clicked.
        Session game = new Session(Session.Prefs("IS_MUSIC_ON", "0"));
        game.Do("wait 2", "click Play", "wait 3", "tap", "wait 2");
        string log = game.Do("click WatchVideo", "wait 1");
        Assert.Contains("[heyzap] reward video played to the end", log);
        // The reward must leave the music pref at 0 without any BGM output, and must bring the gem
        // count to 20.
        Assert.DoesNotContain("BGM", log);
        Assert.Equal(0, game.Pref("IS_MUSIC_ON", 1));
        Assert.Equal(20, game.Pref("GEM_COUNT"));
    }

    [Fact]
    public void NoReminderIsSetWhileNotificationsAreOff()
    {
        // With notifications off, neither pause nor quit may set a reminder.
        PlayerPrefs.SetInt("IS_NOTIFICATION_ON", 0);
        NotifyUser notify = new GameObject("Notify").AddComponent<NotifyUser>();
        Host.Call(notify, "OnApplicationPause", true);
        Host.Call(notify, "OnApplicationQuit");
        Assert.DoesNotContain("[device] reminder", log.ToString());
        PlayerPrefs.SetInt("IS_NOTIFICATION_ON", 1);
        // Once notifications are on, a pause must schedule a reminder 3600 s ahead, and resuming
        // must clear all reminders.
        Host.Call(notify, "OnApplicationPause", true);
        Assert.Matches(@"\[device\] reminder in 3600 s: .+: Somebody died again!", log.ToString());
        Host.Call(notify, "OnApplicationPause", false);
        Assert.Contains("[device] reminders: none", log.ToString());
    }
}
