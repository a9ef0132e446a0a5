using DarkTonic.MasterAudio;
using HutongGames.PlayMaker;

/// <summary>
/// Removes a group from the ducking list, then finishes immediately.
/// </summary>
[Tooltip("Remove a Sound Group in Master Audio from the list of sounds that cause music ducking.")]
[ActionCategory(ActionCategory.Audio)]
public class MasterAudioDuckingRemoveGroup : FsmStateAction
{
    [Tooltip("Name of Master Audio Sound Group")]
    [RequiredField]
    public FsmString soundGroupName;

    public override void OnEnter()
    {
        MasterAudio.RemoveSoundGroupFromDuckList(soundGroupName.Value);

        Finish();
    }

    public override void Reset()
    {
        soundGroupName = string.Empty;
    }
}
