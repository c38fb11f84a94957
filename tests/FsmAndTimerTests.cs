/*
 * Checks the switching order of FsmManager and the scheduling of TimerCallBackSystem. Probe states
 * write every enter, exit and update to a shared log, so the log's order shows which hooks
 * FsmManager called. The timer tests add tasks to a component on a fresh engine and advance it
 * with Support.Frames. Their frame counts line up with 60 frames per game second.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

[Collection("Engine")]
public class FsmAndTimerTests
{
    private class Probe : FsmBase
    {
        private readonly List<string> log;
        private readonly string name;
        /// <summary>
        /// A null animator and manager are passed on because the overrides only log.
        /// </summary>
        public Probe(string name, List<string> log) : base(null, null) { this.name = name; this.log = log; }
        public override void OnEnter() => log.Add("enter " + name);
        public override void OnExit() => log.Add("exit " + name);
        public override void OnUpdate() => log.Add("update " + name);
    }

    [Fact]
    public void FsmManagerExitsBeforeEnteringWrapsAndUpdatesOnlyTheCurrentState()
    {
        var log = new List<string>();
        var fsm = new FsmManager(3);
        foreach (string name in new[] { "a", "b", "c", "dropped" })
            fsm.AddState(new Probe(name, log));
        fsm.UpdateState();
        fsm.StateSwitch(1);
        fsm.StateSwitch(5);
        fsm.StateSwitch(2);
        fsm.UpdateState();
        // The first UpdateState logs nothing, since no state has been entered. Switching to 1
        // enters b. 5 wraps to 5 % 3 = 2, so b exits and c enters. Switching to the current index
        // 2 still exits and re-enters c. The fourth state, past capacity 3, is never reached.
        Assert.Equal(new[] { "enter b", "exit b", "enter c", "exit c", "enter c", "update c" }, log);
        // A negative index is not wrapped: in C#, -1 % 3 is -1.
        Assert.Throws<System.IndexOutOfRangeException>(() => fsm.StateSwitch(-1));
    }

    [Fact]
    public void TimerCountsRunOnceForOneAndMinusOneTheGivenNumberForNAndMinusNAndForeverForZero()
    {
        Support.FreshEngine();
        TimerCallBackSystem timers = new GameObject("Timers").AddComponent<TimerCallBackSystem>();
        var runs = new Dictionary<int, int>();
        foreach (int count in new[] { 1, -1, 3, -3, 0 })
        {
            runs[count] = 0;
            // foreach gives each pass a fresh count, so each lambda increments its own entry.
            timers.AddTimerTask(100, count, () => runs[count]++);
        }
        Support.Frames(57);
        // 57 frames are about 950 ms. Counts 1 and -1 run once and 3 and -3 run three times, so
        // the sign is ignored. Count 0 repeats every 100 ms, giving 9 runs.
        Assert.Equal(new Dictionary<int, int> { [1] = 1, [-1] = 1, [3] = 3, [-3] = 3, [0] = 9 }, runs);
    }

    [Fact]
    public void TimerUnitsScaleTheDelayAndReplaceAndDeleteFindTasksById()
    {
        Support.FreshEngine();
        TimerCallBackSystem timers = new GameObject("Timers").AddComponent<TimerCallBackSystem>();
        var fired = new List<string>();
        timers.AddTimerTask(1, 1, () => fired.Add("second"), TimeUnit.Second);
        timers.AddTimerTask(1, 1, () => fired.Add("minute"), TimeUnit.Minute);
        int replaced = timers.AddTimerTask(10, 1, () => fired.Add("old"));
        int deleted = timers.AddTimerTask(10, 1, () => fired.Add("deleted"));
        // The replace happens before any frame, so "old" never fires. The 500 ms replacement fires
        // within the 41 frames (about 683 ms) that follow.
        Assert.True(timers.ReplaceTimerTask(replaced, 500, 1, () => fired.Add("replaced")));
        Assert.True(timers.DeleteTimerTask(deleted));
        Assert.False(timers.DeleteTimerTask(deleted));
        Assert.False(timers.ReplaceTimerTask(999, 1, 1, null));
        Support.Frames(1);
        int later = timers.AddTimerTask(10, 1, () => fired.Add("later"));
        // The id returned by AddTimerTask can be deleted at once, and that task never fires.
        Assert.True(timers.DeleteTimerTask(later));
        Support.Frames(40);
        Assert.Equal(new[] { "replaced" }, fired);
        Time.timeScale = 0;
        Support.Frames(60);
        // With timeScale 0 the delay does not advance. After 41 frames, the 60 paused frames add
        // nothing, so the one-second task fires only in the 30 frames after resuming, 71 in all.
        Assert.Equal(new[] { "replaced" }, fired);
        Time.timeScale = 1;
        Support.Frames(30);
        Assert.Equal(new[] { "replaced", "second" }, fired);
        Support.Frames(3540);
        // 71 + 3540 = 3611 frames, just over 3600, fires the one-minute task.
        Assert.Equal(new[] { "replaced", "second", "minute" }, fired);

        // A one-shot that deletes its own id leaves the timer behind it pending.
        int own = 0;
        // The lambda captures the variable own, so when it runs it reads the id assigned here.
        own = timers.AddTimerTask(10, 1, () => timers.DeleteTimerTask(own));
        timers.AddTimerTask(100, 1, () => fired.Add("kept"));
        Support.Frames(10);
        // 10 frames, about 167 ms, pass the 100 ms delay of "kept".
        Assert.Equal("kept", fired[^1]);
    }
}
