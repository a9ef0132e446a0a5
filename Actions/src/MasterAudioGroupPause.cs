using DarkTonic.MasterAudio;
using HutongGames.PlayMaker;

/// <summary>
/// Pauses one group or all runtime groups, then finishes immediately.
/// </summary>
[Tooltip("Pause all Audio in a Sound Group in Master Audio")]
[ActionCategory(ActionCategory.Audio)]
public class MasterAudioGroupPause : FsmStateAction
{
    [Tooltip("Check this to perform action on all Sound Groups")]
    public FsmBool allGroups;

    [Tooltip("Name of Master Audio Sound Group")]
    public FsmString soundGroupName;

    public override void OnEnter()
    {
        // The all-groups flag takes priority over the group name.
        if (allGroups.Value)
        {
            foreach (var groupName in MasterAudio.RuntimeSoundGroupNames)
            {
                MasterAudio.PauseSoundGroup(groupName);
            }
        }
        else
        {
            MasterAudio.PauseSoundGroup(soundGroupName.Value);
        }

        Finish();
    }

    public override void Reset()
    {
        allGroups = false;
        soundGroupName = string.Empty;
    }
}
