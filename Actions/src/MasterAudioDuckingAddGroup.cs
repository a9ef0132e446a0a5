using DarkTonic.MasterAudio;
using HutongGames.PlayMaker;

/// <summary>
/// Adds a group to the ducking list with a fixed 0.5 argument that cannot be set from the state.
/// </summary>
[Tooltip("Add a Sound Group in Master Audio to the list of sounds that cause music ducking.")]
[ActionCategory(ActionCategory.Audio)]
public class MasterAudioDuckingAddGroup : FsmStateAction
{
    [RequiredField]
    [Tooltip("Name of Master Audio Sound Group")]
    public FsmString soundGroupName;

    public override void OnEnter()
    {
        // The 0.5 is hard-coded and cannot be changed in the editor.
        MasterAudio.AddSoundGroupToDuckList(soundGroupName.Value, 0.5f);

        Finish();
    }

    public override void Reset()
    {
        soundGroupName = string.Empty;
    }
}
