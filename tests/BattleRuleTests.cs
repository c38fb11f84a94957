/*
 * Checks the distance rule of MainBuilder.MainCharUpdate_Catch on a player built by hand with six
 * FSM states. The Animator's StateIndex shows which state is current.
 */
using UnityEngine;
using Xunit;

[Collection("Engine")]
public class BattleRuleTests
{
    [Fact]
    public void PlayerCatchesTheAIOnlyWithinOneAndAHalfUnitsAndOnlyOnce()
    {
        Support.FreshEngine();
        // IsMove is static, so it is set explicitly before the catch checks.
        IMainChar.IsMove = false;
        var player = new MainChar { P_GameObject = new GameObject("Player") };
        Animator animator = player.P_GameObject.AddComponent<Animator>();
        // States are added in order, so index 5 is FsmCatch.
        player.P_FsmManager = new FsmManager(6);
        foreach (FsmBase state in new FsmBase[] { new FsmNormal(animator, player.P_FsmManager), new FsmWalk(animator, player.P_FsmManager),
            new FsmWalkBack(animator, player.P_FsmManager), new FsmOpenDoor(animator, player.P_FsmManager),
            new FsmCloseDoor(animator, player.P_FsmManager), new FsmCatch(animator, player.P_FsmManager) })
            player.P_FsmManager.AddState(state);
        Transform ai = new GameObject("AI").transform;
        var builder = new MainBuilder();

        // The player stands at the origin. (1.2, 0, 1.0) is about 1.56 away, beyond 1.5, so
        // nothing switches. (0.9, 0, 1.1) below is about 1.42 away, inside the range.
        ai.position = new Vector3(1.2f, 0, 1.0f);
        builder.MainCharUpdate_Catch(player, ai);
        Assert.Equal(0, animator.GetInteger("StateIndex"));
        ai.position = new Vector3(0.9f, 0, 1.1f);
        builder.MainCharUpdate_Catch(player, ai);
        Assert.Equal(5, animator.GetInteger("StateIndex"));
        // Back in Normal with the AI still in range, a further call leaves the state at 0: a catch
        // happens only once.
        player.P_FsmManager.StateSwitch(0);
        builder.MainCharUpdate_Catch(player, ai);
        Assert.Equal(0, animator.GetInteger("StateIndex"));
    }
}
