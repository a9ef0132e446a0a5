using DarkTonic.MasterAudio;
using HutongGames.PlayMaker;

/// <summary>
/// Unsolos one bus or every bus, then finishes immediately.
/// </summary>
[Tooltip("Unsolo all Audio in a Bus in Master Audio")]
[ActionCategory(ActionCategory.Audio)]
public class MasterAudioBusUnsolo : FsmStateAction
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
                MasterAudio.UnsoloBus(bus.busName);
            }
        }
        else
        {
            MasterAudio.UnsoloBus(busName.Value);
        }

        Finish();
    }

    public override void Reset()
    {
        allBuses = false;
        busName = string.Empty;
    }
}
