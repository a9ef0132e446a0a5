using DarkTonic.MasterAudio;
using HutongGames.PlayMaker;

/// <summary>
/// Mutes one group or all runtime groups, then finishes immediately.
/// </summary>
[Tooltip("Mute a Sound Group in Master Audio")]
[ActionCategory(ActionCategory.Audio)]
public class MasterAudioGroupMute : FsmStateAction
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
                MasterAudio.MuteGroup(groupName);
            }
        }
        else
        {
            MasterAudio.MuteGroup(soundGroupName.Value);
        }

        Finish();
    }

    public override void Reset()
    {
        allGroups = false;
        soundGroupName = string.Empty;
    }
}
