// One short test a job, through the game's own scenes and the start program's commands.
using System;
using System.IO;
using Xunit;

/// <summary>
/// Each test makes a Session, sometimes with saved prefs, and plays it with text commands such as
/// wait, click, tap, hold and back. It then checks the printed screen, the log text that Do returns
/// and the saved prefs. Steps reuse the Round and Fall scripts, sliced where earlier commands
/// already ran.
/// </summary>
public class JobTests
{
    // The round of the README's example: from a fresh save it scores a gate, then hits; in a
    // bonanza it collects the gems.
    static readonly string[] Round = { "wait 2", "click Play", "wait 3", "tap", "wait 0.5", "hold", "wait 1.2", "release", "wait 5" };

    // A round that ends at once: the ghost falls onto the edge below the screen.
    static readonly string[] Fall = { "wait 2", "click Play", "wait 3", "tap", "wait 2" };

    /// <summary>
    /// Seconds since the Unix epoch in UTC, truncated to int, as text; the tests save it as
    /// LAST_ACTIVE_TIME so the start sees almost no time away.
    /// </summary>
    static string Now() { return ((int)(DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalSeconds).ToString(); }

    [Fact]
    public void StartShowsTheHomeMenuWithTheSkinsMusicGemsAndCountdown()
    {
        // With 600 s left and 2 s waited, the countdown reads 598 s, 09:58; the pattern allows
        // 09:50 to 09:59 for slack.
        Session game = new Session(Session.Prefs("GEM_COUNT", "7", "LAST_ACTIVE_TIME", Now(), "GEM_BONANZA", "600"));
        string log = game.Do("wait 2");
        Assert.Contains("sound: BGMHalloween (loop)", log);
        string screen = game.Screen();
        Assert.Contains("status: HomeMenu", screen);
        Assert.Contains("Gems: 7", screen);
        Assert.Matches(@"Countdown: Next Gem Bonanza: 09:5\d", screen);
        Assert.Contains("buttons: Achievements, Leaderboard, Play, Settings, Share, Theme", screen);
    }

    [Fact]
    public void ARoundScoresAGateAndEndsOnAHitWithTheResults()
    {
        Session game = new Session();
        string log = game.Do("wait 2", "click Play", "wait 2");
        Assert.Contains("status: Waiting", game.Screen());
        log = game.Do("wait 1");
        Assert.Contains("StartLabel: Tap to fly", game.Screen());
        game.Do("tap");
        Assert.Contains("status: PlayingGame", game.Screen());
        // The calls above ran Round's first four commands (wait 2, click Play, wait 3 split as 2
        // and 1, tap), so the slice from index 4 goes on at wait 0.5.
        log = game.Do(Round[4..]);
        Assert.Contains("sound: GhostFloating (loop)", log);
        Assert.Contains("sound: PlayerDie", log);
        Assert.Contains("[play games] score 1 posted to YOUR_LEADERBOARD_ID_HIGH_SCORES", log);
        string screen = game.Screen();
        Assert.Contains("status: EndGameMenu", screen);
        Assert.Contains("EndScore: 1", screen);
        Assert.Contains("Flight: Flight: #1", screen);
        Assert.Contains("HighScore: Highscore: 1", screen);
        Assert.Contains("NewRecord: New record!", screen);
        // The one gate scored is also added to the saved total.
        Assert.Equal(1, game.Pref("TOTAL_SCORE"));
    }

    [Fact]
    public void ReplayStartsTheNextRoundAndHomeGoesBackToTheMenu()
    {
        Session game = new Session();
        game.Do(Fall);
        game.Do("click Replay", "wait 2");
        string screen = game.Screen();
        Assert.Contains("StartLabel: Tap to fly", screen);
        // Contains checks substrings, so this also proves that no Replay button is showing.
        Assert.DoesNotContain("Play", screen);
        game.Do("tap", "wait 2");
        Assert.Contains("Flight: Flight: #2", game.Screen());
        game.Do("click Home", "wait 2");
        screen = game.Screen();
        Assert.Contains("status: HomeMenu", screen);
        Assert.Contains("Play", screen);
    }

    [Fact]
    public void PauseStopsTheRoundAndResumeGoesOnWithTheTogglesSaved()
    {
        Session game = new Session();
        game.Do("wait 2", "click Play", "wait 3", "tap", "hold", "wait 0.6", "release", "click Pause", "wait 1");
        // Pause must set timeScale to 0, and Resume later back to 1.
        Assert.Equal(0f, (float)game.Get("UnityEngine.Time", "timeScale"));
        string screen = game.Screen();
        Assert.Contains("Paused: Paused", screen);
        Assert.Contains("Music (on)", screen);
        string log = game.Do("click Music", "click Sound");
        Assert.Contains("sound stopped: BGMHalloween", log);
        // The second argument is the default, so 0 proves the toggle wrote the pref rather than
        // left it unset.
        Assert.Equal(0, game.Pref("IS_MUSIC_ON", 1));
        Assert.Equal(0, game.Pref("IS_SOUND_ON", 1));
        // With time frozen, 5 s of waiting must not end the round.
        game.Do("wait 5");
        Assert.Contains("status: PlayingGame", game.Screen());
        game.Do("click Resume", "wait 1");
        Assert.Equal(1f, (float)game.Get("UnityEngine.Time", "timeScale"));
        Assert.DoesNotContain("Paused", game.Screen());
        // Turning music back on while paused restarts the looped background track.
        log = game.Do("click Pause", "wait 1", "click Music");
        Assert.Contains("sound: BGMHalloween (loop)", log);
    }

    [Fact]
    public void TheBackKeyFollowsTheScreen()
    {
        Session game = new Session();
        game.Do("wait 2", "click Theme", "wait 1");
        Assert.Contains("status: Menu", game.Screen());
        game.Do("back", "wait 1");
        Assert.Contains("status: HomeMenu", game.Screen());
        game.Do("click Play", "wait 3", "tap", "back", "wait 1");
        Assert.Contains("Paused: Paused", game.Screen());
        game.Do("back", "wait 1");
        Assert.DoesNotContain("Paused", game.Screen());
        // wait 3 lets the resumed round end before back goes home.
        game.Do("wait 3", "back", "wait 2");
        Assert.Contains("status: HomeMenu", game.Screen());
        string log = game.Do("wait 1", "back");
        Assert.Contains("Application.Quit", log);
        Assert.Contains("[device] reminder in 3600 s", log);
    }

    [Fact]
    public void TheRatePromptComesOnTheTenthFlight()
    {
        // Every answer gets a fresh Session saved at flight 10, so the fall ends flight 11 and the
        // prompt shows.
        foreach (string answer in new[] { "RateYes", "RateLater", "RateNo", "back" })
        {
            Session game = new Session(Session.Prefs("FLIGHT_NUM", "10"));
            game.Do(Fall);
            string screen = game.Screen();
            Assert.Contains("status: RateMenu", screen);
            Assert.Contains("RatePrompt: Enjoying the flight? Rate us!", screen);
            string log = game.Do(answer == "back" ? "back" : "click " + answer, "wait 1");
            Assert.Contains("status: EndGameMenu", game.Screen());
            Assert.Contains("Flight: Flight: #11", game.Screen());
            // Yes and No write IS_RATE 0, while Later and back leave the default 1.
            Assert.Equal(answer == "RateYes" || answer == "RateNo" ? 0 : 1, game.Pref("IS_RATE", 1));
            // Only Yes opens the store page.
            Assert.Equal(answer == "RateYes", log.Contains("OpenURL: market://details"));
        }
    }

    [Fact]
    public void TheThemeShopSellsForGemsRefusesCashRestoresAndGivesFreeGems()
    {
        Session game = new Session(Session.Prefs("GEM_COUNT", "250", "THEME_AVAILABILITY_3", "1"));
        game.Call("Prime31.GoogleIAB", "Record", "theme_4", "EUR 1.09", false);
        game.Call("Prime31.GoogleIAB", "Record", "theme_6", "EUR 1.09", true);
        game.Do("wait 2", "click Theme", "wait 1");
        string screen = game.Screen();
        Assert.Contains("Price: EUR 1.09", screen);
        Assert.Contains("Theme2/BuyWithGems", screen);
        Assert.DoesNotContain("Theme3/BuyWithGems", screen);

        // The refused cash purchase must drop the blocking overlay and leave theme 4 locked.
        string log = game.Do("click Theme4/BuyWithCash");
        Assert.Contains("[billing] purchase of theme_4 failed: not paid", log);
        Assert.Empty(game.Objects("Blocker"));
        Assert.Equal(0, game.Pref("THEME_AVAILABILITY_4"));

        // The offer wall's 10 points become gems: 250 + 10 = 260.
        log = game.Do("click FreeGems");
        Assert.Contains("[tapjoy] offer wall opened", log);
        Assert.Equal(260, game.Pref("GEM_COUNT"));

        // Theme 2 costs 260 - 60 = 200 gems; buying also selects it and returns to the home menu
        // with the regular music.
        log = game.Do("click Theme2/BuyWithGems", "wait 3");
        Assert.Equal(60, game.Pref("GEM_COUNT"));
        Assert.Equal(1, game.Pref("THEME_AVAILABILITY_2"));
        Assert.Equal(2, game.Pref("SKIN_NUM", 1));
        Assert.Contains("sound: BGMRegular (loop)", log);
        Assert.Contains("status: HomeMenu", game.Screen());

        game.Do("click Theme", "wait 1");
        Assert.DoesNotContain("BuyWithGems", game.Screen());
        // Picking the owned theme 3 must switch skin and localization, with only one SoundManager
        // after the switch.
        log = game.Do("click Theme3", "wait 3");
        Assert.Contains("sound: BGMRegular (loop)", log);
        Assert.Equal(3, game.Pref("SKIN_NUM", 1));
        Assert.Single(game.Objects("SoundManager"));
        Assert.Equal("Skin03", game.Get("Localization", "language"));

        game.Do("click Theme", "wait 1", "click Restore", "wait 3");
        Assert.Equal(1, game.Pref("THEME_AVAILABILITY_6"));
        Assert.Equal(1, game.Pref("IS_IN_APP_PURCHASED"));
    }

    [Fact]
    public void SettingsSaveTheTogglesAndOpenTheLinks()
    {
        Session game = new Session();
        game.Do("wait 2", "click Settings", "wait 1");
        // Each toggle writes 0 over a default of 1; toggling Notification again later writes 1,
        // checked against a default of 0.
        game.Do("click Music", "click Sound", "click Notification");
        Assert.Equal(0, game.Pref("IS_MUSIC_ON", 1));
        Assert.Equal(0, game.Pref("IS_SOUND_ON", 1));
        Assert.Equal(0, game.Pref("IS_NOTIFICATION_ON", 1));
        Assert.Contains("Music (off), Notification (off)", game.Screen());
        // Each link button must log its URL.
        string log = game.Do("click MoreGames", "click Privacy", "click Support");
        Assert.Contains("OpenURL: market://search?q=pub:Sample+Studio", log);
        Assert.Contains("OpenURL: http://policy.gamestudio.example/privacy-policy/", log);
        Assert.Contains("OpenURL: mailto:support@gamestudio.example", log);
        game.Do("click Notification", "click Back", "wait 1");
        Assert.Equal(1, game.Pref("IS_NOTIFICATION_ON", 0));
        Assert.Contains("status: HomeMenu", game.Screen());
    }

    [Fact]
    public void TheBonanzaCountdownGoesOnAcrossStartsAndABonanzaRoundHasGems()
    {
        // One prefs string feeds two starts: the first runs 5 s and quits, and the second must
        // read 1200 minus 4 to 10 s.
        string prefs = Session.Prefs("LAST_ACTIVE_TIME", Now(), "GEM_BONANZA", "1200");
        new Session(prefs).Do("wait 5", "quit");
        int left = new Session(prefs).Pref("GEM_BONANZA");
        Assert.InRange(left, 1190, 1196);
        // A start without prefs shows 19:5x after 2 s, so the countdown begins near 20 minutes.
        Session fresh = new Session();
        fresh.Do("wait 2");
        Assert.Matches(@"Countdown: Next Gem Bonanza: 19:5\d", fresh.Screen());

        // A running bonanza shows its banner instead of a time.
        Session game = new Session(Session.Prefs("IS_GEM_BONANZA", "1"));
        game.Do("wait 2");
        Assert.Contains("Countdown: GEM BONANZA!", game.Screen());
        // Round[1..] skips the wait 2 already done; the round must yield 3 gems, clear the flag
        // and leave the countdown at 1185 to 1195, near 1200 less the round's 9.7 s of waits.
        game.Do(Round[1..]);
        Assert.Equal(3, game.Pref("GEM_COUNT"));
        Assert.Equal(0, game.Pref("IS_GEM_BONANZA"));
        Assert.InRange(game.Pref("GEM_BONANZA"), 1185, 1195);
    }

    [Fact]
    public void TheServicesAnswerThroughTheHomeAndResultScreens()
    {
        Session game = new Session();
        game.Do("wait 2");
        // With nothing posted, both Play Games screens print their empty lines.
        string log = game.Do("click Leaderboard", "click Achievements");
        Assert.Contains("[play games] leaderboards: no scores yet", log);
        Assert.Contains("[play games] achievements: none unlocked yet", log);
        log = game.Do("click Share");
        Assert.Contains("[facebook] request dialog: Invite Friends: Play Together.", log);
        // Share opens a Facebook invite limited to people without the app, at most 15 of them.
        Assert.Contains("\"filters\":[\"app_non_users\"],\"max_recipients\":15", log);

        // Fall[1..] skips the wait 2 done above.
        game.Do(Fall[1..]);
        log = game.Do("click WatchVideo", "wait 1");
        Assert.Contains("[heyzap] reward video played to the end", log);
        Assert.Contains("sound: BGMHalloween (loop)", log);
        // Watching the whole video must pay 20 gems and remove its button.
        Assert.Equal(20, game.Pref("GEM_COUNT"));
        Assert.DoesNotContain("WatchVideo", game.Screen());

        // Pausing schedules the one-hour reminder, resuming leaves none pending, and quitting
        // schedules it again.
        log = game.Do("pause");
        Assert.Matches(@"\[device\] reminder in 3600 s: .+: Somebody died again!", log);
        log = game.Do("resume");
        Assert.Contains("[device] reminders: none", log);
        log = game.Do("quit");
        Assert.Contains("[device] reminder in 3600 s", log);
    }

    [Fact]
    public void TheInterstitialShowsOnEveryFifthFlightFromTheTenth()
    {
        // Saved at flight 14 with IS_RATE 0, the fall makes flight 15, the fifth after the tenth,
        // which shows an interstitial, and the replay makes 16, which does not.
        Session game = new Session(Session.Prefs("FLIGHT_NUM", "14", "IS_RATE", "0"));
        string log = game.Do(Fall);
        Assert.Contains("[heyzap] interstitial ad shown", log);
        log = game.Do("click Replay", "wait 2", "tap", "wait 2");
        Assert.DoesNotContain("interstitial ad shown", log);
    }

    [Fact]
    public void TheBackgroundScrollsAndTheFpsTextReads()
    {
        Session game = new Session();
        game.Do("wait 2", "click Play", "wait 3", "tap");
        // The frame rate text must read 50 to 59.
        Assert.Matches(@"FPS: 5\d", game.Screen());
        Assert.Single(game.Objects("Stars"));
        Assert.Single(game.Objects("Decorations"));
        // Holding must move the first background layer down as the ghost flies.
        float y0 = Layer(game);
        game.Do("hold", "wait 0.5", "release");
        Assert.True(Layer(game) < y0);
    }

    /// <summary>
    /// Local y of the first Background1 object.
    /// </summary>
    static float Layer(Session game) { return (float)game.Objects("Background1")[0].transform.localPosition.y; }
}
