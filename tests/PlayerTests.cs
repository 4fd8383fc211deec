/*
 * Plays the app's main scene as a player would and checks the console output, the scene's fields
 * and the saved PlayerPrefs. Start stores its "key=value" strings before the scene loads, Wait
 * advances 0.1-second frames so fades, countdowns and coroutines run, and Tap presses buttons by
 * name; asserting that scene.Tap returns false checks that a button cannot be pressed at that
 * moment.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

/// <summary>What a player does, through the scene that the start builds.</summary>
public class PlayerTests : SceneTest
{
    /// <summary>
    /// Each pair stores 0 under a mode's key before load, switching that mode off; passing three of
    /// them leaves one mode to be drawn.
    /// </summary>
    const string NoCharades = "charades=0", NoLotto = "lotto=0", NoRather = "rather=0", NoThreeInFive = "threeInFive=0";

    [Fact]
    public void Play_FadesTheMenuAndShowsARoundOfAnEnabledMode()
    {
        Start(NoThreeInFive, NoLotto, NoRather);
        Wait(0.2f);
        // Used as the predicate, scene.Tap tries each round button, and the assertion fails if any
        // of them is tapped before play starts.
        Assert.DoesNotContain(new[] { "timer", "skip", "done", "pass" }, scene.Tap);
        Tap("start");
        // Wait(4) is 40 frames of 0.1 seconds, long enough for the menu to fade and a round to
        // appear.
        Wait(4);

        Assert.Contains("Menu: hidden", Screen);
        Assert.Contains("Text: shown", Screen);
        Assert.Equal("Charades", scene.game.titleText.text);
        Assert.Contains(scene.game.intermediateText.text, new[] { "Walrus", "Riding a bike", "Brushing your teeth" });
        Assert.False(scene.Tap("settings"));
    }

    [Fact]
    public void Play_WithNoModeEnabled_DrawsFromAllSix()
    {
        Start(NoCharades, NoThreeInFive, NoLotto, NoRather);
        Tap("start");
        Wait(4);

        // With all four switchable modes off, the private gameTypes list is read by reflection and
        // must hold six different GameType values.
        var gameTypes = (List<GameType>)typeof(GameController).GetField("gameTypes", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(scene.game);
        Assert.Equal(6, gameTypes.Distinct().Count());
        Assert.Contains("Text: shown", Screen);
    }

    /// <summary>
    /// first is the number that the first Countdown line must start with; the Humdinger case also
    /// stores humdinger=1, with the four other modes off.
    /// </summary>
    [Theory]
    [InlineData("Charades", "31", NoThreeInFive, NoLotto, NoRather)]
    [InlineData("3 in 5", "6", NoCharades, NoLotto, NoRather)]
    [InlineData("Humdinger", "31", NoCharades, NoThreeInFive, NoLotto, NoRather, "humdinger=1")]
    public void TimedRound_StartTimerCountsDownFromTheModesTime(string title, string first, params string[] prefs)
    {
        Start(prefs);
        Tap("start");
        Wait(4);
        Assert.Equal(title, scene.game.titleText.text);
        Assert.Equal("Start Timer", scene.game.doneTimerText.text);

        Tap("timer");
        Wait(1.5f);
        // Cutting Screen at the first Countdown line makes StartsWith test the first number shown
        // rather than a later one.
        Assert.StartsWith("Countdown: " + first, Screen.Substring(Screen.IndexOf("Countdown:")));
    }

    [Fact]
    public void TimedRound_VibratesSoundsAndShowsPass_AndDoneEndsItEarly()
    {
        Start(NoCharades, NoLotto, NoRather);
        Tap("start");
        Wait(4);
        Tap("timer");
        // After 5.5 seconds of countdown nothing has vibrated; four seconds later the countdown
        // has reached 0, vibrated and played TimerDone, on consecutive lines.
        Wait(5.5f);
        Assert.DoesNotContain("(vibrates)", Screen);
        Wait(4);
        Assert.Contains("Countdown: 0\n(vibrates)\nTimer: sound TimerDone", Screen);
        Assert.Equal(1, Count("Pass: shown"));

        Tap("pass");
        Wait(4);
        Tap("timer");
        Wait(2.5f);
        Tap("done");
        Wait(3);
        // There are two vibrations but only one comes from the countdown: after the last Pass:
        // hidden line no Countdown: 0 is followed by (vibrates), so Done itself vibrated and
        // showed Pass.
        Assert.Equal(2, Count("(vibrates)"));
        Assert.Equal(2, Count("Pass: shown"));
        Assert.DoesNotContain("Countdown: 0\n(vibrates)", Screen.Substring(Screen.LastIndexOf("Pass: hidden")));
    }

    [Fact]
    public void UntimedRound_DoneShowsPass_AndPassStartsTheNextRound()
    {
        // Only Would You Rather is left on, and its round has no timer, so the timer button reads
        // Done.
        Start(NoCharades, NoThreeInFive, NoLotto);
        Tap("start");
        Wait(4);
        Assert.Equal("Done", scene.game.doneTimerText.text);

        Tap("timer");
        Wait(2.5f);
        Assert.Contains("Pass: shown", Screen);
        Assert.DoesNotContain("Countdown", Screen);
        // Pass counts one round, and a second Text: shown line marks the next round's text.
        Tap("pass");
        Wait(4);
        Assert.Equal(1, FirebaseConnector.roundsPlayed);
        Assert.Equal(2, Count("Text: shown"));
    }

    [Fact]
    public void Skip_StartsTheNextRound()
    {
        Start();
        Tap("start");
        Wait(4);
        Tap("skip");
        Wait(4);

        Assert.Equal(1, FirebaseConnector.roundsPlayed);
        Assert.Equal(2, Count("Text: shown"));
        Assert.DoesNotContain("Pass: shown", Screen);
    }

    [Fact]
    public void Exit_LogsTheRoundsAndBringsTheMenuBack()
    {
        Start();
        Tap("start");
        Wait(4);
        Tap("skip");
        Wait(4);
        Tap("exit");
        Wait(2.5f);

        // rounds=1 is the skipped round; exit also hides its own button and lets settings be
        // tapped again.
        Assert.Contains("[analytics] rounds_played rounds=1", Screen);
        Assert.Contains("Menu: shown", Screen);
        Assert.False(scene.game.exitButton.activeSelf);
        Tap("settings");
    }

    [Fact]
    public void Settings_OpenSwitchShowInfoClose_AndTheSwitchesAreRememberedAtTheNextStart()
    {
        Start();
        Assert.False(scene.Tap("charades"));
        Tap("settings");
        Wait(1);
        // The taps run with no frames between them: a switch, mute, the lotto info dialog, then
        // the back button, which hides the settings panel.
        Tap("charades", "mute", "info lotto", "back settings");
        Wait(1.5f);

        Assert.Contains("[dialog] Lottery Quandary\nAsk one of your friends", Screen);
        Assert.Contains("Settings: hidden", Screen);
        Assert.False(scene.Tap("lotto"));
        Assert.Equal(0, AudioListener.volume);

        // Restart keeps the saved prefs file, so the Charades switch and its setting stay off and
        // the volume stays 0.
        Restart();
        Assert.False(scene.menu.charades.isOn);
        Assert.False(scene.menu.CharadesEnabled);
        Assert.True(scene.menu.lotto.isOn);
        Assert.False(scene.menu.mute.isOn);
        Assert.Equal(0, AudioListener.volume);
    }

    [Fact]
    public void Store_ListsModesFirst_ShowsInfo_AndBuyingAnswersUnpaid()
    {
        Start();
        Tap("store");
        Wait(1);
        // info 3 opens the third listed item, Camping Pack; buy 1 is declined because no payment
        // was queued with PayNextPurchase.
        Tap("info 3", "buy 1", "back store");
        Wait(1.5f);

        Transform content = scene.store.contentWindow;
        Assert.Equal(new[] { "Drink If...", "Humdinger", "Camping Pack" },
            Enumerable.Range(0, content.childCount).Select(i => content.GetChild(i).GetComponent<StoreItemPrefab>().nameText.text));
        Assert.Contains("[dialog] Camping Pack\nQuestions for a night around the campfire.\n\nCharades Added: 3\nLottery Added: 3\n3 in 5 Added: 3\nWYR Added: 2\n", Screen);
        Assert.Contains("[dialog] Purchase Failed!\nPaymentDeclined", Screen);
        Assert.False(PlayerPrefs.HasKey(MainScene.DrinkIfID));
        Assert.True(content.GetChild(0).gameObject.activeSelf);
        Assert.False(scene.menu.drinkIfObject.activeSelf);
        Assert.Contains("Store: hidden", Screen);
    }

    [Fact]
    public void Store_APaidPurchaseIsSaved_HidesItsItem_AndRunsItsAction()
    {
        Start();
        Tap("store");
        Wait(1);
        foreach (string item in new[] { "buy 1", "buy 2", "buy 3" })
        {
            UnityPurchasing.PayNextPurchase();
            Tap(item);
        }

        Transform content = scene.store.contentWindow;
        Assert.All(Enumerable.Range(0, 3), i => Assert.False(content.GetChild(i).gameObject.activeSelf));
        Assert.Equal(3, FirebaseConnector.madePurchases);
        Assert.True(scene.menu.drinkIfObject.activeSelf && scene.menu.drinkIf.isOn && scene.menu.DrinkIfEnabled);
        Assert.True(scene.menu.humdingerObject.activeSelf && scene.menu.humdinger.isOn && scene.menu.HumdingerEnabled);
        Assert.True(PlayerPrefs.HasKey(MainScene.DrinkIfID) && PlayerPrefs.HasKey(MainScene.HumdingerID) && PlayerPrefs.HasKey(MainScene.CampingID));
    }

    [Fact]
    public void OwnedItemsAtStart_ShowTheirSwitchesAndAddThePacksQuestions_AndAMissingPackIsSkipped()
    {
        // A pack named Missing is put first; loading it prints a NullReferenceException, and the
        // packs after it still load.
        var missing = new ThemePackInfo { packName = "Missing", resourceName = "Missing", purchaseID = "missing" };
        // The beforeLoad hook edits the pack list after the scene is built and before LoadScene
        // runs Awake; the prefs mark Drink If, Camping Pack and Missing as owned.
        Start(scene => scene.data.themePacks.Insert(0, missing), MainScene.DrinkIfID + "=1", MainScene.CampingID + "=1", "missing=1");

        Assert.True(scene.menu.drinkIfObject.activeSelf && scene.menu.drinkIf.isOn);
        Assert.False(scene.menu.humdingerObject.activeSelf);
        Assert.Equal(1, scene.store.contentWindow.childCount);
        Assert.Contains("Error: System.NullReferenceException", Screen);
        Assert.Contains("Pitching a tent", scene.data.charadesQuestions);
        Assert.Contains("you can never use a tent again, ever", scene.data.lottoQuestions);
        Assert.Contains("types of trees", scene.data.threeInFiveQuestions);
        // Camping Pack's two Would You Rather questions, each two options joined by &, follow the
        // deck's first three.
        Assert.Equal(new[] { "sleep in a tent&sleep in a car", "fish all day&hike all day" }, scene.data.wouldYouRatherQuestions.Skip(3));
        Assert.Contains("seen a bear", scene.data.drinkIfQuestions);
        Assert.Contains("Ging Gang Goolie", scene.data.humdingerQuestions);
    }

    [Fact]
    public void RestorePurchases_SaysItIsNotSupportedHere()
    {
        Start();
        Tap("store");
        Wait(1);
        Tap("restore");

        Assert.Contains("RestorePurchases FAIL. Not supported on this platform. Current = LinuxPlayer", Screen);
    }

    [Fact]
    public void SuggestionsRateAndShare()
    {
        Start();
        // The share line carries the screenshot's name and is followed by the CLOSED result that
        // the share stub reports at once.
        Tap("suggestions", "rate", "share");

        Assert.Contains("(opens mailto:contact@partygames.example)", Screen);
        Assert.Contains("[rate] My own localised message", Screen);
        Assert.Contains("[share] Check out this awesome game: Camping Party Games! [image ScreenShot]\nSharing Finished with result: CLOSED", Screen);
    }

    [Fact]
    public void Analytics_StoreSuggestionsRateShareModesLeftOutAndRoundsPlayed()
    {
        Start(NoCharades, NoLotto);
        Tap("store");
        Wait(1);
        // Nothing is bought in the store, and exit comes before any round ends, so both counts are
        // 0; each mode switched off is logged when play starts.
        Tap("back store", "suggestions", "rate", "share", "start");
        Wait(4);
        Tap("exit");

        string[] events = Screen.Split('\n').Where(line => line.StartsWith("[analytics]")).ToArray();
        Assert.Equal(new[]
        {
            "[analytics] open_store", "[analytics] close_store purchases=0", "[analytics] suggestions", "[analytics] rate", "[analytics] share",
            "[analytics] played_without_charades", "[analytics] played_without_lotto", "[analytics] rounds_played rounds=0",
        }, events);
    }
}
