using DarkTonic.MasterAudio;
using HutongGames.PlayMaker;

/// <summary>
/// Solos one group or all runtime groups, then finishes immediately.
/// </summary>
[Tooltip("Solo a Sound Group in Master Audio")]
[ActionCategory(ActionCategory.Audio)]
public class MasterAudioGroupSolo : FsmStateAction
{
    [Tooltip("Check this to perform action on all Sound Groups")]
    public FsmBool allGroups;

    [Tooltip("Name of Master Audio Sound Group")]
    public FsmString soundGroupName;

    public override void OnEnter()
    {
        // Soloing all groups loops over the runtime names calling solo on each.
        if (allGroups.Value)
        {
            foreach (var groupName in MasterAudio.RuntimeSoundGroupNames)
            {
                MasterAudio.SoloGroup(groupName);
            }
        }
        else
        {
            MasterAudio.SoloGroup(soundGroupName.Value);
        }

        Finish();
    }

    public override void Reset()
    {
        allGroups = false;
        soundGroupName = string.Empty;
    }
}
