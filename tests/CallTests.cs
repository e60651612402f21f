// The public calls of src/ that nothing in the game makes yet, made directly on a game started as
// play/ starts it.
using System.Collections.Generic;
using Xunit;

/// <summary>
/// Each test drives a Session with text commands, then reaches live objects through dynamic to call
/// a method directly, and checks the screen, log or objects that the call changes.
/// </summary>
public class CallTests
{
    /// <summary>
    /// Reads the static member Instance of the named type through game.Get.
    /// </summary>
    static dynamic Instance(Session game, string type) { return game.Get(type, "Instance"); }

    [Fact]
    public void OnTheHomeMenuTheGhostComesAfterTheDieAnimationTheMenuComesBackAndASceneIsAdded()
    {
        Session game = new Session();
        game.Do("wait 2");
        dynamic ghost = Instance(game, "CharacterController").CharacterAnimation.gameObject;
        game.Add("PlayButton", "PlayButtonController").StartGame();
        game.Do("wait 0.9");
        Assert.False(ghost.activeSelf);
        game.Do("wait 0.2");
        Assert.True(ghost.activeSelf);

        game.Do("click Theme", "wait 1");
        Assert.DoesNotContain("Settings", game.Screen());
        Instance(game, "MainUIController").ShowEndUI();
        game.Do("wait 1");
        string screen = game.Screen();
        Assert.Contains("Settings", screen);
        Assert.Contains("Back", screen);

        // After one frame the added loader must leave two Game objects and still just one Loader.
        game.Add("Loader", "LoadSceneAdditive");
        game.Do("wait 0.1");
        Assert.Equal(2, game.Objects("Game").Count);
        Assert.Single(game.Objects("Loader"));
    }

    [Fact]
    public void InARoundTheObstaclesMoveUpTheBoosterStartsAndTheResultsHide()
    {
        Session game = new Session();
        game.Do("wait 2", "click Play", "wait 3", "tap", "hold", "wait 0.9", "release");
        dynamic obstacles = Instance(game, "ContinueGame").transform;
        List<float> heights = new List<float>();
        foreach (dynamic child in obstacles) heights.Add(child.localPosition.y);
        Assert.NotEmpty(heights);
        // continueTheGame must lift every child of the obstacle holder by 300, compared to three
        // decimals in the order the heights were read.
        Instance(game, "ContinueGame").continueTheGame();
        int i = 0;
        foreach (dynamic child in obstacles) Assert.Equal(heights[i++] + 300, child.localPosition.y, 3);

        dynamic booster = game.Objects("Booster")[0].transform.particleSystem;
        Assert.True(booster.isStopped);
        Instance(game, "PlayerController").PlayParticleEffect();
        Assert.False(booster.isStopped);

        game.Do("wait 5", "click Replay", "wait 2", "tap", "wait 5");
        dynamic ghost = Instance(game, "CharacterController").CharacterAnimation.gameObject;
        Assert.False(ghost.activeSelf);
        // StartGame shows the hidden ghost at once, with no wait.
        game.Add("PlayButton", "PlayButtonController").StartGame();
        Assert.True(ghost.activeSelf);

        Assert.Contains("Replay", game.Screen());
        Instance(game, "InGameUIController").HideEndGameUI();
        game.Do("wait 1");
        Assert.DoesNotContain("Replay", game.Screen());
    }

    [Fact]
    public void TheScreenshotIsPostedOnlyAfterALoginAndTheShareSheetGetsBoth()
    {
        Session game = new Session();
        game.Do("wait 2");
        dynamic plugins = Instance(game, "PluginWrapper");
        plugins.PublishScreenshot();
        Assert.DoesNotContain("me/photos", game.Do("wait 0.1"));
        plugins.Login();
        plugins.PublishScreenshot();
        string log = game.Do("wait 0.1");
        Assert.Contains("Login was successful!", log);
        Assert.Contains("[facebook] POST me/photos", log);
        Assert.Matches("Success Response:\n{\"uploaded_bytes\":[1-9]", log);

        game.Call("EventNativePlugin", "Share", "Ghost flight", "I flew past 12 gates!");
        Assert.Contains("[device] share sheet: Ghost flight - I flew past 12 gates!", game.Do());
    }
}
