/*
 * Drives the game in this process through Session commands and plays the Java side by sending
 * AdSuccessCallBack to the AndroidObj object. The tests check that a locked character's ad reward
 * unlocks only that character and that the add-time reward lengthens the battle clock. Each test
 * starts with NewGame, and Run feeds a ';'-separated script to the session while capturing what it
 * prints. The Engine collection makes xUnit run these tests one after another with the other
 * classes in it.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The jobs that wait for an ad's reward, which only the Java side gives: the game runs in this
/// process with the host's scenes, and the test sends the success callback itself.
/// </summary>
[Collection("Engine")]
public class AdRewardTests
{
    private static Session NewGame()
    {
        Support.FreshEngine();
        return new Session();
    }

    /// <summary>
    /// Splitting on ';' makes "click A;wait 2" two commands run in order. The returned text is
    /// everything printed meanwhile, which the asserts search for Java calls and exceptions.
    /// </summary>
    private static string Run(Session game, string script) =>
        Support.Printed(() => { foreach (string line in script.Split(';')) game.Run(line); });

    /// <summary>
    /// The type string picks the reward: "1" is the Unlocks ad and "2" the AddTime ad, matching the
    /// GameVideo1 numbers printed when each ad is asked for.
    /// </summary>
    private static void Reward(string type) => GameObject.Find("AndroidObj").SendMessage("AdSuccessCallBack", type);

    [Fact]
    public void ChoosingALockedCharacterAsksForAnAdWhoseRewardUnlocksThatOneOnly()
    {
        Session game = NewGame();
        // RightBtn moves from niuzai to shenshi, which is locked, so SelectBtn asks for the unlock
        // video and the scene stays SelectScene.
        string output = Run(game, GameTests.ToSelect + ";click Catch_Inter;click Normal_Inter;click RightBtn_Inter;click SelectBtn_Inter;wait 2.5");
        Assert.Contains("AndroidJavaObject.Call(GameVideo1, 1)", output);
        Assert.Equal("SelectScene", SceneManager.GetActiveScene().name);
        Assert.True(GameObject.Find("Lock_Inter") != null);

        Reward("1");
        game.Step();
        Assert.True(GameObject.Find("Lock_Inter") == null);
        // Here 0 means unlocked. niuzai was free already and shenshi was freed by the reward;
        // jincha and yisheng keep 1.
        Assert.Equal(new[] { 0, 0, 1, 1 }, new[] { "niuzai", "shenshi", "jincha", "yisheng" }
            .Select(name => PlayerPrefs.GetInt("NorMC" + name + "Lock")));

        // A later visit keeps the saved locks: the first visit's locking does not run again.
        output = Run(game, "click ReturnBtn_Inter;wait 2.5;click StartBtn_Inter;wait 2.5;click Catch_Inter;click Normal_Inter;click RightBtn_Inter;click SelectBtn_Inter;wait 2.5");
        Assert.DoesNotContain("EXCEPTION", output);
        Assert.Equal("BattleScene", SceneManager.GetActiveScene().name);
        Assert.True(GameObject.Find("shenshi(Clone)") != null);
    }

    [Fact]
    public void BattleClockCountsDownFromThreeMinutesAndTheAddTimeAdsRewardAddsAMinute()
    {
        Session game = NewGame();
        Run(game, GameTests.ToSelect + ";click Catch_Inter;click Normal_Inter;click SelectBtn_Inter");
        while (SceneManager.GetActiveScene().name != "BattleScene")
            game.Step();
        game.Step(2);
        Text clock = InstanceBase<BattleFacade>.GetInstance().GetCountDown();
        Assert.Equal("03:00", clock.text);
        game.Wait(1.1f);
        Assert.Equal("02:59", clock.text);

        string output = Run(game, "click PlusTimeBtn_Inter;wait 2");
        Assert.Contains("AndroidJavaObject.Call(GameVideo1, 2)", output);
        Assert.Equal("02:57", clock.text);
        Reward("2");
        game.Wait(1);
        // The clock counts whole seconds. After 1.1 + 2 seconds it shows 02:57, so asking for the
        // ad did not stop it. The reward adds a minute: 177 + 60 - 1 waited = 236 s, shown as
        // 03:56.
        Assert.Equal("03:56", clock.text);
    }
}
