using DarkTonic.MasterAudio;
using HutongGames.PlayMaker;

/// <summary>
/// Sets music ducking on or off globally; it needs a live Master Audio instance.
/// </summary>
[Tooltip("Turn music ducking on or off in Master Audio.")]
[ActionCategory(ActionCategory.Audio)]
public class MasterAudioDuckingToggle : FsmStateAction
{
    [Tooltip("Check this to enable ducking, uncheck it to disable ducking.")]
    [RequiredField]
    public FsmBool enableDucking;

    public override void OnEnter()
    {
        // Reads Instance directly, with no check that it exists.
        MasterAudio.Instance.EnableMusicDucking = enableDucking.Value;

        Finish();
    }

    public override void Reset()
    {
        enableDucking = true;
    }
}
