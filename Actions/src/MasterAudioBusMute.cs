using DarkTonic.MasterAudio;
using HutongGames.PlayMaker;

/// <summary>
/// Mutes one bus or every bus, then finishes immediately.
/// </summary>
[Tooltip("Mute all Audio in a Bus in Master Audio")]
[ActionCategory(ActionCategory.Audio)]
public class MasterAudioBusMute : FsmStateAction
{
    [Tooltip("Check this to perform action on all Buses")]
    public FsmBool allBuses;

    [Tooltip("Name of Master Audio Bus")]
    public FsmString busName;

    public override void OnEnter()
    {
        // The all-buses flag takes priority over the name.
        if (allBuses.Value)
        {
            foreach (var bus in MasterAudio.GroupBuses)
            {
                MasterAudio.MuteBus(bus.busName);
            }
        }
        else
        {
            MasterAudio.MuteBus(busName.Value);
        }

        Finish();
    }

    public override void Reset()
    {
        allBuses = false;
        busName = string.Empty;
    }
}
