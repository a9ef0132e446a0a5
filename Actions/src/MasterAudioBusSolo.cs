using DarkTonic.MasterAudio;
using HutongGames.PlayMaker;

/// <summary>
/// Solos one bus or every bus, then finishes immediately.
/// </summary>
[ActionCategory(ActionCategory.Audio)]
[Tooltip("Solo all Audio in a Bus in Master Audio")]
public class MasterAudioBusSolo : FsmStateAction
{
    [Tooltip("Check this to perform action on all Buses")]
    public FsmBool allBuses;

    [Tooltip("Name of Master Audio Bus")]
    public FsmString busName;

    public override void OnEnter()
    {
        // Soloing every bus loops over the bus list calling solo on each.
        if (allBuses.Value)
        {
            foreach (var bus in MasterAudio.GroupBuses)
            {
                MasterAudio.SoloBus(bus.busName);
            }
        }
        else
        {
            MasterAudio.SoloBus(busName.Value);
        }

        Finish();
    }

    public override void Reset()
    {
        allBuses = false;
        busName = string.Empty;
    }
}
