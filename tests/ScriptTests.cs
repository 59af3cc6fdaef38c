using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// One class, so the tests share the stand-in's one scene in turn.
public class ScriptTests
{
    readonly StringWriter log = new StringWriter();
    readonly Material[] damage = { new Material { name = "damage" } };

    public ScriptTests()
    {
        Engine.Clear();
        failsuccess.checker = false;
        Console.SetOut(log);
    }

    static void Play(float seconds, float frame = 0.02f)
    {
        // Runs about seconds/frame frames, each of length frame; the FPS tests pass 1/fps to set
        // the frame rate.
        for (int i = 0; i < seconds / frame; i++) Engine.Frame(frame);
    }

    static GameDialogs Dialogs(int objectives)
    {
        new GameObject("objectives").AddComponent<ObjectiveHandler>().totalObjectives = objectives;
        var dialogs = new GameObject("dialogs").AddComponent<GameDialogs>();
        dialogs.failedDialog = new GameObject("failed");
        dialogs.completeDialog = new GameObject("complete");
        return dialogs;
    }

    playercar Car()
    {
        var car = new GameObject("car");
        car.AddComponent<RCC_CarControllerV3>();
        var player = car.AddComponent<playercar>();
        player.front = car.AddComponent<Collider>();
        player.back = car.AddComponent<Collider>();
        player.playerSilder = new GameObject("health").AddComponent<Slider>();
        player.addPlayerhealth = new GameObject("topup");
        player.damagecolor = damage;
        return player;
    }

    [Theory]
    [InlineData(48f, "FPS (46-50)")]
    [InlineData(13f, "FPS (11-15)")]
    public void FpsReaderLogsTheTenSecondAverageOnceAcrossTwoReaders(float fps, string range)
    {
        new GameObject("reader").AddComponent<FPSReader>();
        new GameObject("second reader").AddComponent<FPSReader>();
        Play(15, 1 / fps);
        // Exactly one log line may start with FPS or Garbage, so the two readers together report
        // only once.
        Assert.Single(log.ToString().Split('\n'), l => l.StartsWith("FPS") || l.StartsWith("Garbage"));
        Assert.Contains(range, log.ToString());
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void CrashFlashesThenFailsUnlessTheGoalWasReached(bool goalFirst)
    {
        var dialogs = Dialogs(1);
        var sound = new GameObject("sound") { tag = "failsound" };
        sound.AddComponent<AudioSource>().enabled = false;
        var car = new GameObject("car");
        car.AddComponent<failsuccess>().damagecolor = damage;
        var wall = new GameObject("wall") { tag = "damage" };
        var own = new[] { new Material { name = "brick" } };
        wall.AddComponent<MeshRenderer>().materials = own;
        // A first play runs Awake and Start before any message is sent.
        Play(0.1f);
        if (goalFirst) car.SendMessage("OnTriggerEnter", new GameObject("goal") { tag = "success" }.AddComponent<Collider>());

        car.SendMessage("OnCollisionEnter", new Collision { gameObject = wall });
        // Without the goal, the crash switches the sound on and swaps the wall's materials for the
        // damage array; after the goal, it does neither.
        Assert.Equal(!goalFirst, sound.GetComponent<AudioSource>().enabled);
        Assert.Equal(goalFirst ? own : damage, wall.GetComponent<MeshRenderer>().materials);
        Play(0.4f);
        Assert.Equal(own, wall.GetComponent<MeshRenderer>().materials);
        // The failure dialog must appear between 4.1 s and 5.1 s after the crash: it is still
        // hidden here and shown after the next second.
        Play(3.7f);
        Assert.False(dialogs.failedDialog.activeSelf);
        Play(1);
        Assert.Equal(!goalFirst, dialogs.failedDialog.activeSelf);
        // By then the sound is off again, and a failed run ends with the wall in the damage
        // materials.
        Assert.False(sound.GetComponent<AudioSource>().enabled);
        Assert.Equal(goalFirst ? own : damage, wall.GetComponent<MeshRenderer>().materials);
    }

    [Fact]
    public void GoalCompletesTheLevelOnTheLastObjective()
    {
        var dialogs = Dialogs(2);
        var car = new GameObject("car");
        car.AddComponent<failsuccess>();
        var goal = new GameObject("goal") { tag = "success" }.AddComponent<Collider>();
        Play(0.1f);
        car.SendMessage("OnTriggerEnter", goal);
        Assert.False(dialogs.completeDialog.activeSelf);
        // Sending the same goal again counts once more, which meets the second of the two
        // objectives.
        car.SendMessage("OnTriggerEnter", goal);
        Assert.True(dialogs.completeDialog.activeSelf);
    }

    [Theory]
    [InlineData(30, 1, true, false)]
    [InlineData(30, -1, false, true)]
    [InlineData(25, 1, false, false)]
    public void BumpersFollowSpeedAndDirection(float speed, int direction, bool front, bool back)
    {
        var player = Car();
        Play(0.1f);
        var controller = player.GetComponent<RCC_CarControllerV3>();
        controller.speed = speed;
        controller.direction = direction;
        Play(0.1f);
        Assert.Equal(front, player.front.enabled);
        Assert.Equal(back, player.back.enabled);
    }

    [Theory]
    [InlineData(18, true)]
    [InlineData(19, false)]
    public void LowHealthOpensTheTopUpPanelOnceAndFreezesTime(float health, bool opens)
    {
        var player = Car();
        player.playerhealth = health;
        Play(0.1f);
        Assert.Equal(opens, player.addPlayerhealth.activeSelf);
        Assert.Equal(opens ? 0 : 1, Time.timeScale);
        // Hiding the panel by hand and playing on must not reopen it, even though health is still
        // low.
        player.addPlayerhealth.SetActive(false);
        Play(0.1f);
        Assert.False(player.addPlayerhealth.activeSelf);
    }

    [Fact]
    public void DamagedPaintsEveryPart()
    {
        var player = Car();
        var parts = new[] { player.gameObject, new GameObject("door") };
        parts[1].transform.SetParent(player.gameObject.transform);
        // The door is parented under the car, and the test expects damaged() to paint its renderer
        // as well as the car's own.
        foreach (var part in parts) part.AddComponent<MeshRenderer>().materials = new Material[1];
        Play(0.1f);
        player.damaged();
        Assert.All(parts, part => Assert.Equal(damage, part.GetComponent<MeshRenderer>().materials));
    }
}
