using DarkTonic.MasterAudio;
using HutongGames.PlayMaker;

/// <summary>
/// Unmutes one bus or every bus, then finishes immediately.
/// </summary>
[ActionCategory(ActionCategory.Audio)]
[Tooltip("Unmute all Audio in a Bus in Master Audio")]
public class MasterAudioBusUnmute : FsmStateAction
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
                MasterAudio.UnmuteBus(bus.busName);
            }
        }
        else
        {
            MasterAudio.UnmuteBus(busName.Value);
        }

        Finish();
    }

    public override void Reset()
    {
        allBuses = false;
        busName = string.Empty;
    }
}
