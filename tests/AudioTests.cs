/*
 * Checks the PlayMaker actions that drive MasterAudio buses, groups and ducking, the GUI tween
 * actions that run on the iTween component, and the ObjectAnimation and SmoothFollow scripts, each
 * in a scene built through Engine. Each action is entered once through Enter, which also requires
 * it to finish at once. Results are read back as a compact string of flags and volumes, or as
 * positions after Engine.Step frames. The constructor gives every test the same MasterAudio
 * object, with two buses and two groups all at volume 1.
 */
using System.Linq;
using DarkTonic.MasterAudio;
using HutongGames.PlayMaker;
using HutongGames.PlayMaker.Actions;
using UnityEngine;
using Xunit;

public class AudioTests : Scene
{
    private readonly MasterAudio myAudio;

    public AudioTests()
    {
        // Spawn fills these lists while the object is still inactive, so the buses and groups are
        // in place before its Awake and OnEnable run.
        myAudio = Engine.Spawn<MasterAudio>("MasterAudio", m =>
        {
            m.groupBuses.Add(new GroupBus { busName = "Music" });
            m.groupBuses.Add(new GroupBus { busName = "Effects" });
            m.soundGroups.Add(new SoundGroup { name = "Theme" });
            m.soundGroups.Add(new SoundGroup { name = "Kick" });
        });
    }

    /// <summary>
    /// OnEnter does the action's whole work here, and the Finished assert pins that it needs no
    /// later frame. Returning the action lets callers cast it and read the values it recorded. The
    /// everyFrame case calls OnEnter directly because that action must not finish.
    /// </summary>
    private static FsmStateAction Enter(FsmStateAction anAction)
    {
        anAction.OnEnter();
        Assert.True(anAction.Finished);
        return anAction;
    }

    private string Buses()
    {
        // Each bus reads as its name, then M, P and S for muted, paused and soloed, then its
        // volume. For example, "MusicMPS1" is Music muted, paused and soloed at volume 1.
        return string.Join(" ", myAudio.groupBuses.Select(b => b.busName + (b.isMuted ? "M" : "") + (b.isPaused ? "P" : "") + (b.isSoloed ? "S" : "") + b.volume));
    }

    private string Groups()
    {
        return string.Join(" ", myAudio.soundGroups.Select(g => g.name + (g.isMuted ? "M" : "") + (g.isPaused ? "P" : "") + (g.isSoloed ? "S" : "") + g.volume));
    }

    [Fact]
    public void EachActionActsOnItsBusOrGroupOrAll()
    {
        Enter(new MasterAudioBusMute { busName = "Music" });
        Enter(new MasterAudioBusPause { busName = "Music" });
        // allBuses solos both buses, and a fade with time 0 sets Effects to 0.5 at once, giving
        // "MusicMPS1 EffectsS0.5".
        Enter(new MasterAudioBusSolo { allBuses = true });
        Enter(new MasterAudioBusFade { busName = "Effects", targetVolume = 0.5f, fadeTime = 0f });
        Assert.Equal("MusicMPS1 EffectsS0.5", Buses());
        // Unmute on all buses clears M from both. Unpause and unsolo act only on their named bus,
        // so Music keeps its S and Effects keeps its 0.5.
        Enter(new MasterAudioBusUnmute { allBuses = true });
        Enter(new MasterAudioBusUnpause { busName = "Music" });
        Enter(new MasterAudioBusUnsolo { busName = "Effects" });
        Assert.Equal("MusicS1 Effects0.5", Buses());

        Enter(new MasterAudioGroupMute { soundGroupName = "Kick" });
        Enter(new MasterAudioGroupPause { allGroups = true });
        Enter(new MasterAudioGroupSolo { soundGroupName = "Theme" });
        // The fade with time 0 drops Theme to 0 at once, while the muted and paused Kick keeps
        // volume 1.
        Enter(new MasterAudioFadeOutAllOfSound { soundGroupName = "Theme", fadeTime = 0f });
        Assert.Equal("ThemePS0 KickMP1", Groups());

        Enter(new MasterAudioDuckingAddGroup { soundGroupName = "Kick" });
        // The one ducking entry added for Kick starts with a riseVolStart of 0.5.
        Assert.Equal(0.5f, Assert.Single(myAudio.musicDuckingSounds).riseVolStart);
        Enter(new MasterAudioDuckingRemoveGroup { soundGroupName = "Kick" });
        Assert.Empty(myAudio.musicDuckingSounds);
        Enter(new MasterAudioDuckingToggle { enableDucking = false });
        Assert.False(myAudio.EnableMusicDucking);
    }

    [Fact]
    public void TheAllBoxWinsAndAnUnknownNameChangesNothing()
    {
        // With allBuses set, busName is ignored and both buses mute; likewise the group fade-out
        // with allGroups takes both groups to 0.
        Enter(new MasterAudioBusMute { allBuses = true, busName = "Music" });
        Enter(new MasterAudioFadeOutAllOfSound { allGroups = true, soundGroupName = "Kick", fadeTime = 0f });
        Assert.Equal("MusicM1 EffectsM1", Buses());
        Assert.Equal("Theme0 Kick0", Groups());

        // An unknown bus name only logs an error line and leaves every bus as it was.
        string lLog = Console(() => Enter(new MasterAudioBusUnmute { busName = "Voices" }));
        Assert.Contains("Error:", lLog);
        Assert.Equal("MusicM1 EffectsM1", Buses());
    }

    [Fact]
    public void AFadeReachesItsVolumeOnlyAfterItsTime()
    {
        // Music goes from 1 to 0 over one second, so it is at 0.5 halfway and at 0 after the
        // second half. Kick fades from 1 over two seconds, so one second leaves 0.5.
        Enter(new MasterAudioBusFade { busName = "Music", targetVolume = 0f, fadeTime = 1f });
        Engine.Step(0.5f);
        Assert.Equal(0.5f, myAudio.groupBuses[0].volume);
        Engine.Step(0.5f);
        Assert.Equal(0f, myAudio.groupBuses[0].volume);
        Enter(new MasterAudioFadeOutAllOfSound { soundGroupName = "Kick", fadeTime = 2f });
        Engine.Step(1f);
        Assert.Equal(0.5f, myAudio.soundGroups[1].volume);
    }

    [Fact]
    public void TweenActionsRecordTheStartUnlessTheObjectIsASubScreen()
    {
        // Sub is listed in SubScreenGameObjects and Panel is not. Panel's scale starts at (2, 3,
        // 1) and its position at the origin.
        GameObject lPanel = new GameObject("Panel"), lSub = new GameObject("Sub");
        lPanel.transform.localScale = new Vector3(2f, 3f, 1f);
        Engine.Spawn<VDGUIRoot>("GUIRoot", r =>
        {
            r.myVariables["Panel"] = lPanel;
            r.myVariables["Sub"] = lSub;
            r.myVariables["Start"] = new Vector3(0f, -300f, 0f);
            r.SubScreenGameObjects.Add(lSub);
        });
        // The start is taken from the variable named Start, (0, -300, 0), and
        // usePreviousStateGameObject is cleared once the start is recorded.
        VDGUI_iTweenMoveTo lMove = (VDGUI_iTweenMoveTo)Enter(new VDGUI_iTweenMoveTo { myGameObjectVarible = "Panel", myFSMVarible = "Start", usePreviousStateGameObject = true, time = 1f, disableWhenFinished = true });
        Assert.Equal(-300f, lMove.startPosition.Value.y);
        Assert.False(lMove.usePreviousStateGameObject.Value);
        // With no variable named, the recorded start scale is Panel's current (2, 3, 1).
        VDGUI_iTweenScaleTo lScale = (VDGUI_iTweenScaleTo)Enter(new VDGUI_iTweenScaleTo { myGameObjectVarible = "Panel", usePreviousStateGameObject = true, vectorScale = new Vector3(1f, 1f, 1f), time = 0.5f });
        Assert.Equal(3f, lScale.StartScale.Value.y);
        Assert.False(lScale.usePreviousStateGameObject.Value);
        // The scale's 0.5-second time is used up after this frame, so it lands on (1, 1, 1). The
        // one-second move is halfway, at -300 + 0.5 × 300 = -150 on y.
        Engine.Step(0.5f);
        Assert.Equal(new Vector3(0f, -150f, 0f), lPanel.transform.position);
        Assert.Equal(new Vector3(1f, 1f, 1f), lPanel.transform.localScale);
        Assert.True(lPanel.activeSelf);
        // At one second the move reaches the origin and, with disableWhenFinished, Panel is
        // deactivated.
        Engine.Step(0.5f);
        Assert.Equal(new Vector3(0f, 0f, 0f), lPanel.transform.position);
        Assert.False(lPanel.activeSelf);

        // For a sub-screen object with disableIfSubScreen set, the flag stays true, so no start is
        // recorded.
        lScale = (VDGUI_iTweenScaleTo)Enter(new VDGUI_iTweenScaleTo { myGameObjectVarible = "Sub", disableIfSubScreen = true, usePreviousStateGameObject = true });
        Assert.True(lScale.usePreviousStateGameObject.Value);
        lMove = new VDGUI_iTweenMoveTo { myGameObjectVarible = "Panel", myFSMVarible = "Start", everyFrame = true };
        lMove.OnEnter();
        Assert.False(lMove.Finished);
    }

    [Fact]
    public void ATweenAtASpeedWaitsItsDelayAndPingPongsToItsTarget()
    {
        GameObject lPanel = new GameObject("Panel"), lTarget = new GameObject("Target");
        lPanel.SetActive(false);
        lTarget.transform.position = new Vector3(0f, 0f, 300f);
        Engine.Spawn<VDGUIRoot>("GUIRoot", r => r.myVariables["Panel"] = lPanel);
        // With a speed given, the time comes from the 300-unit distance at 300 a second, which is
        // 1 second, and the time of 5 goes unused. The half-second delay means the first frame
        // ends exactly at the start.
        Enter(new VDGUI_iTweenMoveTo { myGameObjectVarible = "Panel", myFSMVarible = "", transformPosition = lTarget, speed = 300f, time = 5f, delay = 0.5f, activateOnStart = true, loopType = iTween.LoopType.pingPong });
        // activateOnStart turns the inactive Panel on during OnEnter, so its tween component
        // receives Update calls.
        Assert.True(lPanel.activeSelf);
        Engine.Step(0.5f);
        Assert.Equal(new Vector3(0f, 0f, 0f), lPanel.transform.position);
        // Elapsed time is 1 of 1 second, which puts Panel at the target. A ping-pong then runs
        // back, so half a second more leaves it at 150 on z.
        Engine.Step(1f);
        Assert.Equal(new Vector3(0f, 0f, 300f), lPanel.transform.position);
        Engine.Step(0.5f);
        Assert.Equal(new Vector3(0f, 0f, 150f), lPanel.transform.position);
    }

    [Fact]
    public void ObjectAnimationTurnsAndScrolls()
    {
        ObjectAnimation lSpinner = Engine.Spawn<ObjectAnimation>("Spinner", a =>
        {
            // The renderer and its material are added in the field callback, so they exist before
            // the script wakes.
            a.gameObject.AddComponent<MeshRenderer>().sharedMaterial = new Material();
            a.rotationSpeedY = 90f;
            a.rotationSpeedX = -90f;
            a.uvSpeedU = 0.6f;
            a.uvSpeedV = -0.5f;
        });
        // Two one-second frames at 90 degrees a second about y give 180, and the asserted x angle
        // stays 0 despite rotationSpeedX. The u offset at 0.6 a second would reach 1.2 and is
        // expected at 0.2; v at -0.5 a second is expected at -1.
        Engine.Step(1f);
        Engine.Step(1f);
        Assert.Equal(new Vector3(0f, 180f, 0f), lSpinner.transform.rotation.eulerAngles);
        Vector2 lOffset = lSpinner.GetComponent<Renderer>().sharedMaterial.GetTextureOffset("_MainTex");
        Assert.Equal(0.2f, lOffset.x, 4);
        Assert.Equal(-1f, lOffset.y, 4);
    }

    [Fact]
    public void SmoothFollowClosesAFractionOfTheGapButNotLeftOfItsMinimum()
    {
        GameObject lBall = new GameObject("Ball");
        lBall.transform.position = new Vector3(-4f, 2f, 5f);
        // The camera starts at the origin. Its x goal is the ball's -4 raised to the minimum of 1,
        // its y goal is the ball's 2 and its z goal is targetZ -10. One frame covers half of each
        // gap, giving (0.5, 1, -5).
        SmoothFollow lCamera = Engine.Spawn<SmoothFollow>("Camera", c => { c.target = lBall.transform; c.targetZ = -10f; c.smoothTime = 0.5f; c.myMinX = 1f; });
        Engine.Step();
        Assert.Equal(new Vector3(0.5f, 1f, -5f), lCamera.transform.position);
        lBall.transform.position = new Vector3(9f, 2f, 5f);
        // With the ball at x 9, x moves to 0.5 + (9 - 0.5) / 2 = 4.75, y to 1 + (2 - 1) / 2 = 1.5
        // and z to -5 + (-10 + 5) / 2 = -7.5.
        Engine.Step();
        Assert.Equal(new Vector3(4.75f, 1.5f, -7.5f), lCamera.transform.position);
    }
}
