using DarkTonic.MasterAudio;
using HutongGames.PlayMaker;

/// <summary>
/// Fades one bus, or every bus, to a target volume and finishes at once without waiting for the
/// fade.
/// </summary>
[ActionCategory(ActionCategory.Audio)]
[Tooltip("Fade a Bus in Master Audio to a specific volume over X seconds.")]
public class MasterAudioBusFade : FsmStateAction
{
    [Tooltip("Check this to perform action on all Buses")]
    public FsmBool allBuses;

    [Tooltip("Name of Master Audio Bus")]
    public FsmString busName;

    [Tooltip("Target Bus volume")]
    [HasFloatSlider(0f, 1f)]
    [RequiredField]
    public FsmFloat targetVolume;

    [HasFloatSlider(0f, 10f)]
    [Tooltip("Amount of time to complete fade (seconds)")]
    [RequiredField]
    public FsmFloat fadeTime;

    public override void OnEnter()
    {
        // All buses overrides the bus name, which is then ignored.
        if (allBuses.Value)
        {
            foreach (var bus in MasterAudio.GroupBuses)
            {
                MasterAudio.FadeBusToVolume(bus.busName, targetVolume.Value, fadeTime.Value);
            }
        }
        else
        {
            MasterAudio.FadeBusToVolume(busName.Value, targetVolume.Value, fadeTime.Value);
        }

        // Finishes in the same frame; the fade continues in Master Audio.
        Finish();
    }

    public override void Reset()
    {
        // Defaults fade to full volume over one second.
        allBuses = false;
        busName = string.Empty;
        targetVolume = 1f;
        fadeTime = 1f;
    }
}
