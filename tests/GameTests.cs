/*
 * Plays scripted sessions through Support.Play and checks the printed screens. Scripts are
 * ';'-separated commands such as wait, click, pick, down, drag, up, swipe and show. Screens keeps
 * what each show printed: text after a "== " line up to the next "> " command echo, so screen text
 * starts with the scene name. At and Line pull a position or a whole line out of one screen. The
 * ToSelect, ToCatch and ToHide prefixes bring a game to the select screen, or into a Catch or Hide
 * battle with niuzai.
 */
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>The game's jobs, each run through the host as the README starts it.</summary>
public class GameTests
{
    /// <summary>
    /// The first 2.5 s lets the start logo fade, which is gone by 2.6 s below. The second covers
    /// loading, which reaches SelectScene within 1.6 s.
    /// </summary>
    public const string ToSelect = "wait 2.5;click StartBtn_Inter;wait 2.5";
    public const string ToCatch = ToSelect + ";click Catch_Inter;click Normal_Inter;click SelectBtn_Inter;wait 2.5";
    public const string ToHide = ToSelect + ";click Hide_Inter;click Normal_Inter;click SelectBtn_Inter;wait 2.5";

    /// <summary>What each `show` printed, in order.</summary>
    public static string[] Screens(string output) => output.Split("\n== ").Skip(1).Select(s => s.Split("\n> ")[0]).ToArray();

    /// <summary>The position of a world object on a screen, as x, y, z.</summary>
    public static float[] At(string screen, string name) =>
        Regex.Match(screen, Regex.Escape(name) + @" at \((\S+), (\S+), (\S+)\)").Groups.Values.Skip(1)
            .Select(g => float.Parse(g.Value.TrimEnd(','), CultureInfo.InvariantCulture)).ToArray();

    /// <summary>
    /// First throws when no line starts with start, so an absent object fails the test here.
    /// </summary>
    private static string Line(string screen, string start) => screen.Split('\n').First(l => l.TrimStart().StartsWith(start));

    [Fact]
    public void StartScreenFadesItsLogoAfterTwoSecondsPlaysMusicAndExitQuits()
    {
        // At 1 s the logo and start music are up, and at 2.6 s the logo is gone. The show after
        // ExitBtn prints no screen because the game has quit, so only two screens appear.
        string output = Support.Play("wait 1;show;wait 1.6;show;click ExitBtn_Inter;show");
        string[] s = Screens(output);
        Assert.Contains("LogoBg_Inter", s[0]);
        Assert.Contains("music: StartSceneBg", s[0]);
        Assert.DoesNotContain("LogoBg_Inter", s[1]);
        Assert.Equal(2, s.Length);
        Assert.EndsWith("(the game has quit)", output.Trim());
    }

    [Fact]
    public void LoadingScreenRaisesItsBarToAHundredPercentWithATipThenSwitchesScene()
    {
        // These are shows at 0, 0.1, 0.6 and 1.6 s after Start. The screens read 10%, then 70%,
        // then 100% with the bar gone while still on StartScene, then SelectScene.
        string[] s = Screens(Support.Play("wait 2.5;click StartBtn_Inter;show;wait 0.1;show;wait 0.5;show;wait 1;show"));
        Assert.Contains("LoadingBar fill 0.10", s[0]);
        Assert.Contains("LoadingText \"10%\"", s[0]);
        Assert.Contains("LoadingText \"70%\"", s[1]);
        Assert.Contains("LoadingText \"100%\"", s[2]);
        Assert.DoesNotContain("LoadingBar fill", s[2]);
        // Fills TipMsgList in this process so the printed tip can be looked up among its values.
        TipMsgList.AddTipMsgs();
        Assert.Contains(Regex.Match(s[2], "TipText \"Tips: (.*)\"").Groups[1].Value, TipMsgList.TipMsgs.Values);
        Assert.StartsWith("StartScene", s[2]);
        Assert.StartsWith("SelectScene", s[3]);
        Assert.Contains("[GameModePanel(Clone)]", s[3]);
    }

    [Fact]
    public void ModeAndWeatherChosenInSelectShowInBattleWithAnInterstitialAd()
    {
        string output = Support.Play(ToSelect + ";pick Weather_Inter 2;click Catch_Inter;show;click Normal_Inter;click SelectBtn_Inter;wait 2.5;show");
        // A pick is followed at once by the interstitial ad line and its ChaPing call.
        Assert.Contains("> pick Weather_Inter 2\n插屏广告\nAndroidJavaObject.Call(ChaPing)", output);
        string[] s = Screens(output);
        Assert.Contains("[CharTypePanel(Clone)]", s[0]);
        Assert.DoesNotContain("[GameModePanel(Clone)]", s[0]);
        Assert.StartsWith("BattleScene", s[1]);
        // Weather index 2 shows Snow in battle and no Rainy object.
        Assert.Contains("    Snow at", s[1]);
        Assert.DoesNotContain("Rainy", s[1]);
        Assert.Contains("你需要等待5秒时间", s[1]);
    }

    [Fact]
    public void CharacterGroupShowsTheFirstCharacterOfThatGroupOnly()
    {
        string output = Support.Play(ToSelect + ";click Hide_Inter;click AbNormal_Inter;show");
        // Choosing a group also calls the interstitial ad. Hide with AbNormal shows renzhe alone
        // and unlocked.
        Assert.Contains("> click AbNormal_Inter\n插屏广告\nAndroidJavaObject.Call(ChaPing)", output);
        string s = Screens(output)[0];
        Assert.Contains("[SelectPanel(Clone)]", s);
        Assert.Contains("    renzhe at", s);
        Assert.DoesNotContain("munaiyi", s);
        Assert.DoesNotContain("niuzai", s);
        Assert.DoesNotContain("Lock_Inter", s);
    }

    [Fact]
    public void BrowsingWrapsRoundTheGroupAndShowsTheLockOnLockedCharacters()
    {
        // Left from niuzai wraps to the last character, yisheng. Two Rights then pass niuzai and
        // land on shenshi, and both of these carry the lock.
        string[] s = Screens(Support.Play(ToSelect + ";click Catch_Inter;click Normal_Inter;show;click LeftBtn_Inter;show;click RightBtn_Inter;click RightBtn_Inter;show"));
        Assert.Contains("    niuzai at", s[0]);
        Assert.DoesNotContain("Lock_Inter", s[0]);
        Assert.Contains("    yisheng at", s[1]);
        Assert.DoesNotContain("niuzai", s[1]);
        Assert.Contains("Lock_Inter", s[1]);
        Assert.Contains("    shenshi at", s[2]);
        Assert.Contains("Lock_Inter", s[2]);
    }

    [Fact]
    public void ReturnGoesBackToTheStartScreenWhereTheSecondGameMainRemovesItself()
    {
        string[] s = Screens(Support.Play(ToSelect + ";click Catch_Inter;click Normal_Inter;click ReturnBtn_Inter;wait 2.5;show;wait 2.5;click StartBtn_Inter;wait 2.5;show"));
        Assert.StartsWith("StartScene", s[0]);
        Assert.Contains("[StartPanel(Clone)]", s[0]);
        Assert.Contains("music: StartSceneBg", s[0]);
        Assert.StartsWith("SelectScene", s[1]);
    }

    [Fact]
    public void JoystickWalksForwardAndBackAndReleaseStops()
    {
        string[] s = Screens(Support.Play(ToHide + ";down EasyTouch_Inter 260 240;drag EasyTouch_Inter 260 400;wait 0.5;show;"
            + "drag EasyTouch_Inter 260 100;wait 0.25;show;up EasyTouch_Inter;show;wait 0.5;show"));
        // The knob radius is 150. A drag from y 240 to 400 is 160 away, so the knob stops at 240 +
        // 150 = 390.
        Assert.Contains("InsideIcon at (260.00, 390.00)", s[0]);
        Assert.Contains("state 1", Line(s[0], "niuzai(Clone)"));
        // The z ranges fit roughly 3 units per second: about 1.5 after 0.5 s forward in state 1,
        // then about 0.75 after 0.25 s back in state 2.
        Assert.InRange(At(s[0], "niuzai(Clone)")[2], 1.4f, 1.7f);
        Assert.Contains("state 2", Line(s[1], "niuzai(Clone)"));
        Assert.InRange(At(s[1], "niuzai(Clone)")[2], 0.6f, 0.9f);
        Assert.Contains("state 0", Line(s[2], "niuzai(Clone)"));
        Assert.DoesNotContain("InsideIcon", s[2]);
        // After release the state is 0 and the position holds for another 0.5 s.
        Assert.Equal(At(s[2], "niuzai(Clone)"), At(s[3], "niuzai(Clone)"));
    }

    [Fact]
    public void DoorButtonsShowNearDoorsAndOpeningAndClosingTurnRenameAndUnblockTheDoor()
    {
        string output = Support.Play(ToHide + ";show;down EasyTouch_Inter 260 240;drag EasyTouch_Inter 260 400;wait 2;show;"
            + "click OpenDoorBtn_Inter;show;wait 1.5;show;drag EasyTouch_Inter 260 100;wait 2.4;show;drag EasyTouch_Inter 260 400;wait 0.6;show;"
            + "click CloseDoorBtn_Inter;wait 1.5;show");
        string[] s = Screens(output);
        Assert.DoesNotContain("DoorBtn_Inter", s[0]);
        Assert.Contains("OpenDoorBtn_Inter", s[1]);
        // The door is at z 5. Two seconds of walking stop at z 4, where the open button appears.
        Assert.Equal(4, At(s[1], "niuzai(Clone)")[2], 2);
        Assert.Contains("state 3", Line(s[2], "niuzai(Clone)"));
        Assert.Contains("Open事件触发", output);
        Assert.Contains("state 0", Line(s[3], "niuzai(Clone)"));
        // Opening plays state 3 and prints the Open event. The door then becomes Door1Open at yaw
        // 90, and the player gets past z 7.
        Assert.Contains("Door1Open at (0.00, 0.00, 5.00) yaw 90", s[3]);
        Assert.True(At(s[3], "niuzai(Clone)")[2] > 7);
        Assert.DoesNotContain("DoorBtn_Inter", s[4]);
        // Going back 2.4 s shows no door button. Coming forward again brings only the close
        // button, since the door is open.
        Assert.Contains("CloseDoorBtn_Inter", s[5]);
        Assert.DoesNotContain("OpenDoorBtn_Inter", s[5]);
        Assert.Contains("Close事件触发", output);
        Assert.Contains("Door1Close at (0.00, 0.00, 5.00) yaw 0", s[6]);
        // Closing gives Door1Close at yaw 0, with the player at z 4 again.
        Assert.Equal(4, At(s[6], "niuzai(Clone)")[2], 2);
    }

    [Fact]
    public void ShapeShiftTurnsThePlayerIntoTheNearbyPropAndBackWithACooldown()
    {
        string output = Support.Play(ToHide + ";click BecomeBtn_Inter;wait 0.1;show;wait 2.5;show;click BecomeBtn_Inter;wait 2.5;click BecomeBtn_Inter;wait 0.1;show;wait 3.5;show;"
            + "down EasyTouch_Inter 260 240;drag EasyTouch_Inter 100 240;wait 2.5;up EasyTouch_Inter;click BecomeBtn_Inter;wait 0.1;show");
        string[] s = Screens(output);
        // A press at the origin turns the player into a Box and shows the Become_Inter marker, the
        // opening tip and the button's cooldown fill.
        Assert.Contains("niuzai(Clone) at (0.00, 0.00, 0.00) yaw 0 state 0 as Box camera", s[0]);
        Assert.Contains("  Become_Inter\n", s[0]);
        Assert.Contains("TipMessage_Inter \"开启变身状态\"", s[0]);
        Assert.Contains("BecomeBtn_Inter fill", s[0]);
        Assert.Contains("body hidden", s[1]);
        // One of the later presses comes during the cooldown and is refused with a printed
        // message.
        Assert.Contains("cannot click BecomeBtn_Inter", output);
        Assert.DoesNotContain(" as Box", s[2]);
        Assert.DoesNotContain("  Become_Inter\n", s[2]);
        Assert.Contains("TipMessage_Inter \"解除变身状态\"", s[2]);
        Assert.DoesNotContain("body hidden", s[3]);
        // The next accepted press ends the disguise. 3.5 s later the body shows again and Breathe
        // plays.
        Assert.Contains("music: Breathe", s[3]);
        Assert.Contains("  Become_Inter\n", s[4]);
        // After walking left for 2.5 s, a press brings the marker back but no Box.
        Assert.DoesNotContain(" as Box", s[4]);
    }

    [Fact]
    public void HintBlinksWhenReadyShowsItsTipForFiveSecondsAndPointsAtTheAI()
    {
        string output = Support.Play(ToCatch + ";click TipsBtn_Inter;wait 6;down EasyTouch_Inter 260 240;drag EasyTouch_Inter 500 240;wait 1;up EasyTouch_Inter;"
            + "wait 13;show;wait 0.1;show;wait 0.1;show;wait 0.1;show;click TipsBtn_Inter;show;wait 5.1;show");
        // The hint button refuses clicks at first. Around 20 s the four shows 0.1 s apart include
        // screens with TipLight and without it.
        Assert.Contains("cannot click TipsBtn_Inter", output);
        string[] s = Screens(output);
        Assert.Contains(s.Take(4), screen => screen.Contains("  TipLight\n"));
        Assert.Contains(s.Take(4), screen => !screen.Contains("  TipLight\n"));
        Assert.Contains("TipMessage_Inter \"寻找发光的红色箭头(时间有限)\"", s[4]);
        Assert.Contains("Tips_Inter turned 9", s[4]);
        // One second of moving right puts the player near x 3, and the turn printed for Tips_Inter
        // is checked from that spot.
        Assert.InRange(At(s[4], "niuzai(Clone)")[0], 2.9f, 3.2f);
        Assert.Contains("TipMessage_Inter \"\"", s[5]);
    }

    [Fact]
    public void PauseFreezesTimeContinueResumesAndCloseGoesToSelect()
    {
        string[] s = Screens(Support.Play(ToCatch + ";click PauseBtn_Inter;wait 1;show;wait 2;show;click ContinueBtn_Inter;wait 1.5;show;"
            + "click PauseBtn_Inter;wait 1;click CloseBtn_Inter;wait 2.5;show"));
        Assert.Contains("[PausePanel(Clone)]", s[0]);
        // Pause sets timeScale 0 and the countdown is unchanged after two more seconds. Continue
        // restores 1 and the countdown moves.
        Assert.Contains("timeScale 0", Line(s[0], "BattleScene"));
        Assert.Equal(Line(s[0], "CountDown_Inter"), Line(s[1], "CountDown_Inter"));
        Assert.Contains("timeScale 1", Line(s[2], "BattleScene"));
        Assert.DoesNotContain("PausePanel", s[2]);
        Assert.NotEqual(Line(s[1], "CountDown_Inter"), Line(s[2], "CountDown_Inter"));
        // Close on the pause panel reaches SelectScene with timeScale back at 1.
        Assert.StartsWith("SelectScene", s[3]);
        Assert.Contains("timeScale 1", Line(s[3], "SelectScene"));
    }

    [Fact]
    public void CatchRoundWaitsFiveSecondsThenCatchingTheDisguisedAIWins()
    {
        string output = Support.Play(ToCatch + ";show;down EasyTouch_Inter 260 240;drag EasyTouch_Inter 260 400;wait 2;show;wait 3;show;"
            + "click OpenDoorBtn_Inter;wait 5.5;show;wait 1.5;show");
        string[] s = Screens(output);
        Assert.Contains("TipMessage_Inter \"你需要等待5秒时间,然后去寻找AI藏身的位置,加油！！！\"", s[0]);
        // The AI starts at z 20, disguised as one of three props, hidden, with heart 0.00.
        Assert.Matches(@"AI\(Clone\) at \(0.00, 0.00, 20.00\) yaw 0 as (Box|Barrel|Chair) body hidden heart 0.00", s[0]);
        // For the first five seconds the player cannot move, so two seconds of pushing leave z at
        // 0. Three more seconds reach z 3 to 4, short of the door.
        Assert.Equal(0, At(s[1], "niuzai(Clone)")[2]);
        Assert.InRange(At(s[2], "niuzai(Clone)")[2], 3, 4);
        // After the door opens and 5.5 s pass, the player is in state 5 with the Catch event
        // printed. 1.5 s later the win panel shows with time stopped, and heart has risen to 0.6
        // to 1.
        Assert.Contains("state 5", Line(s[3], "niuzai(Clone)"));
        Assert.Contains("Catch事件触发", output);
        Assert.Contains("[GameWinPanel(Clone)]", s[4]);
        Assert.Contains("timeScale 0", Line(s[4], "BattleScene"));
        float heart = float.Parse(Regex.Match(s[4], @"heart (\S+)").Groups[1].Value, CultureInfo.InvariantCulture);
        Assert.InRange(heart, 0.6f, 1);
    }

    [Fact]
    public void HideRoundAIWaitsTwentySecondsThenCatchesAnUndisguisedPlayer()
    {
        string[] s = Screens(Support.Play(ToHide + ";show;wait 17;show;wait 10;show"));
        Assert.Contains("TipMessage_Inter \"你有20秒时间去躲藏,可以找物品变身,尽可能躲避AI的抓捕\"", s[0]);
        // At 17 s the AI is still at its start. By 27 s it is within 1.5 of the player at the
        // origin, and the round is lost.
        Assert.Contains("AI(Clone) at (0.00, 0.00, 20.00)", s[1]);
        Assert.DoesNotContain("GameOverPanel", s[1]);
        Assert.InRange(At(s[2], "AI(Clone)")[2], 0, 1.5f);
        Assert.Contains("[GameOverPanel(Clone)]", s[2]);
        Assert.Contains("timeScale 0", Line(s[2], "BattleScene"));
    }

    [Fact]
    public void HideRoundAIPassesADisguisedPlayerBySearchingThePropsAndTimeOverWins()
    {
        string[] s = Screens(Support.Play(ToHide + ";click BecomeBtn_Inter;wait 26;show;wait 160;show"));
        // In disguise, after 26 s the AI has moved off z 20 without ending the round. After 186 s
        // in all, past the 180 s clock, the round is won at 00:00.
        Assert.NotEqual(20, At(s[0], "AI(Clone)")[2]);
        Assert.DoesNotContain("GameOverPanel", s[0]);
        Assert.Contains("[VictoryPanel(Clone)]", s[1]);
        Assert.DoesNotContain("GameOverPanel", s[1]);
        Assert.Contains("CountDown_Inter \"00:00\"", s[1]);
    }

    [Fact]
    public void TimeOverInCatchModeLosesAndTheEndPanelsCloseGoesToSelectWithTimeRunning()
    {
        // 181 s runs out the three-minute clock, and catch mode loses with time stopped. Close
        // returns to SelectScene with timeScale 1.
        string[] s = Screens(Support.Play(ToCatch + ";wait 181;show;click CloseBtn_Inter;wait 2.5;show"));
        Assert.Contains("[GameOverPanel(Clone)]", s[0]);
        Assert.Contains("CountDown_Inter \"00:00\"", s[0]);
        Assert.Contains("timeScale 0", Line(s[0], "BattleScene"));
        Assert.StartsWith("SelectScene", s[1]);
        Assert.Contains("timeScale 1", Line(s[1], "SelectScene"));
    }

    [Fact]
    public void BattleSwipesTurnThePlayerAndPitchTheCameraWithinItsRange()
    {
        // A 600 px horizontal swipe turns the player, and the camera pitch stays 0. A 600 px
        // vertical swipe reaches -15. The faster reverse swipe ends between 1 and 15.
        string[] s = Screens(Support.Play(ToCatch + ";swipe 400 500 1000 500 0.5;wait 1;show;swipe 400 300 400 900 0.5;wait 1;show;swipe 400 900 400 300 0.2;wait 1;show"));
        Assert.Contains("camera pitch 0", s[0]);
        Assert.DoesNotContain("yaw 0", Line(s[0], "niuzai(Clone)"));
        Assert.Contains("camera pitch -15", s[1]);
        Assert.InRange(int.Parse(Regex.Match(s[2], @"camera pitch (\S+)").Groups[1].Value), 1, 15);
    }

    [Fact]
    public void SelectSceneSwipeTurnsTheCharactersAndTheirStoneAndTheWallSpins()
    {
        string[] s = Screens(Support.Play(ToSelect + ";show;swipe 400 500 1000 500 0.5;wait 1;show"));
        // One horizontal swipe turns the character and its Stone to yaw 180, and the Wall line
        // changes.
        Assert.Contains("NormalMainChar at (0.00, 0.00, 0.00) yaw 180", s[1]);
        Assert.Contains("Stone at (0.00, -1.00, 0.00) yaw 180", s[1]);
        Assert.NotEqual(Line(s[0], "Wall"), Line(s[1], "Wall"));
    }

    [Fact]
    public void StartSceneJoystickKnobFollowsTheFingerWithinItsRadiusAndHidesOnRelease()
    {
        // The knob radius is 150 here too. A move of 100 px stays exact at 300, while 300 px right
        // is cut to 1500 + 150 = 1650. Release hides BgImg.
        string[] s = Screens(Support.Play("wait 1;down EasyTouch 1500 200;show;drag EasyTouch 1500 300;show;drag EasyTouch 1800 200;show;up EasyTouch;show"));
        Assert.Contains("BgImg at (1500.00, 200.00)", s[0]);
        Assert.Contains("InsideIcon at (1500.00, 200.00)", s[0]);
        Assert.Contains("InsideIcon at (1500.00, 300.00)", s[1]);
        Assert.Contains("InsideIcon at (1650.00, 200.00)", s[2]);
        Assert.DoesNotContain("BgImg", s[3]);
    }
}
