using DarkTonic.MasterAudio;
using HutongGames.PlayMaker;

/// <summary>
/// Fades one group or all groups to silence, finishing before the fade completes.
/// </summary>
[Tooltip("Fade all of a Sound Group in Master Audio to zero volume over X seconds")]
[ActionCategory(ActionCategory.Audio)]
public class MasterAudioFadeOutAllOfSound : FsmStateAction
{
    [Tooltip("Check this to perform action on all Sound Groups")]
    public FsmBool allGroups;

    [Tooltip("Name of Master Audio Sound Group")]
    public FsmString soundGroupName;

    [HasFloatSlider(0f, 10f)]
    [Tooltip("Amount of time to complete fade (seconds)")]
    [RequiredField]
    public FsmFloat fadeTime;

    public override void OnEnter()
    {
        // All groups uses the names known at runtime, so groups created later are included.
        if (allGroups.Value)
        {
            foreach (var groupName in MasterAudio.RuntimeSoundGroupNames)
            {
                MasterAudio.FadeOutAllOfSound(groupName, fadeTime.Value);
            }
        }
        else
        {
            MasterAudio.FadeOutAllOfSound(soundGroupName.Value, fadeTime.Value);
        }

        Finish();
    }

    public override void Reset()
    {
        allGroups = false;
        soundGroupName = string.Empty;
        // Defaults to a one-second fade.
        fadeTime = 1f;
    }
}
