// Small working replacement for Master Audio (DarkTonic.MasterAudio), which can't be had here: its
// buses and sound groups are set on it as the real one's inspector does, and it keeps their volume,
// mute, pause and solo state, the fades frame by frame, and the music ducking list. It plays no sound.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DarkTonic.MasterAudio
{
    /// <summary>
    /// Each static call finds the scene's one MasterAudio through Instance, looks up a bus or sound
    /// group by name, and changes its fields, logging an error when the name is missing. A fade is
    /// queued and moved on linearly in Update by Time.deltaTime, then dropped once it is reached; a
    /// fade time of zero or less sets the volume at once. Adding a group to the duck list does
    /// nothing if its name is already there.
    /// </summary>
    public class GroupBus
    {
        public string busName;
        public float volume = 1f;
        public bool isMuted;
        public bool isPaused;
        public bool isSoloed;
    }

    public class SoundGroup
    {
        public string name;
        public float volume = 1f;
        public bool isMuted;
        public bool isPaused;
        public bool isSoloed;
    }

    public class DuckGroupInfo
    {
        public string soundType;
        public float riseVolStart;
    }

    public class MasterAudio : MonoBehaviour
    {
        public List<GroupBus> groupBuses = new List<GroupBus>();
        public List<SoundGroup> soundGroups = new List<SoundGroup>();
        public List<DuckGroupInfo> musicDuckingSounds = new List<DuckGroupInfo>();
        public bool enableMusicDucking = true;

        private readonly List<Fade> myFades = new List<Fade>();

        private class Fade
        {
            public System.Action<float> mySetter;
            public float myFrom;
            public float myTo;
            public float myTime;
            public float myElapsed;
        }

        public static MasterAudio Instance { get { return (MasterAudio)FindObjectOfType(typeof(MasterAudio)); } }

        public static List<GroupBus> GroupBuses { get { return Instance.groupBuses; } }

        public static List<string> RuntimeSoundGroupNames { get { return Instance.soundGroups.Select(g => g.name).ToList(); } }

        public bool EnableMusicDucking { get { return enableMusicDucking; } set { enableMusicDucking = value; } }

        public static void FadeBusToVolume(string aBusName, float aVolume, float aFadeTime)
        {
            GroupBus lBus = Bus(aBusName);
            if (lBus != null)
                Instance.StartFade(v => lBus.volume = v, lBus.volume, aVolume, aFadeTime);
        }

        public static void MuteBus(string aBusName) { SetBus(aBusName, b => b.isMuted = true); }
        public static void UnmuteBus(string aBusName) { SetBus(aBusName, b => b.isMuted = false); }
        public static void PauseBus(string aBusName) { SetBus(aBusName, b => b.isPaused = true); }
        public static void UnpauseBus(string aBusName) { SetBus(aBusName, b => b.isPaused = false); }
        public static void SoloBus(string aBusName) { SetBus(aBusName, b => b.isSoloed = true); }
        public static void UnsoloBus(string aBusName) { SetBus(aBusName, b => b.isSoloed = false); }

        public static void MuteGroup(string aGroupName) { SetGroup(aGroupName, g => g.isMuted = true); }
        public static void PauseSoundGroup(string aGroupName) { SetGroup(aGroupName, g => g.isPaused = true); }
        public static void SoloGroup(string aGroupName) { SetGroup(aGroupName, g => g.isSoloed = true); }

        public static void FadeOutAllOfSound(string aGroupName, float aFadeTime)
        {
            SetGroup(aGroupName, g => Instance.StartFade(v => g.volume = v, g.volume, 0f, aFadeTime));
        }

        public static void AddSoundGroupToDuckList(string aGroupName, float aRiseVolumeStart)
        {
            SetGroup(aGroupName, g =>
            {
                if (!Instance.musicDuckingSounds.Any(d => d.soundType == aGroupName))
                    Instance.musicDuckingSounds.Add(new DuckGroupInfo { soundType = aGroupName, riseVolStart = aRiseVolumeStart });
            });
        }

        public static void RemoveSoundGroupFromDuckList(string aGroupName)
        {
            SetGroup(aGroupName, g => Instance.musicDuckingSounds.RemoveAll(d => d.soundType == aGroupName));
        }

        private void Update()
        {
            foreach (Fade lFade in myFades.ToList())
            {
                lFade.myElapsed += Time.deltaTime;
                float lPart = System.Math.Min(lFade.myElapsed / lFade.myTime, 1f);
                lFade.mySetter(lFade.myFrom + (lFade.myTo - lFade.myFrom) * lPart);
                if (lPart >= 1f)
                    myFades.Remove(lFade);
            }
        }

        private void StartFade(System.Action<float> aSetter, float aFrom, float aTo, float aTime)
        {
            if (aTime <= 0f)
            {
                aSetter(aTo);
                return;
            }
            myFades.Add(new Fade { mySetter = aSetter, myFrom = aFrom, myTo = aTo, myTime = aTime });
        }

        private static GroupBus Bus(string aBusName)
        {
            GroupBus lBus = Instance.groupBuses.FirstOrDefault(b => b.busName == aBusName);
            if (lBus == null)
                Debug.LogError("MasterAudio: no bus named " + aBusName);
            return lBus;
        }

        private static void SetBus(string aBusName, System.Action<GroupBus> aChange)
        {
            GroupBus lBus = Bus(aBusName);
            if (lBus != null)
                aChange(lBus);
        }

        private static void SetGroup(string aGroupName, System.Action<SoundGroup> aChange)
        {
            SoundGroup lGroup = Instance.soundGroups.FirstOrDefault(g => g.name == aGroupName);
            if (lGroup == null)
                Debug.LogError("MasterAudio: no sound group named " + aGroupName);
            else
                aChange(lGroup);
        }
    }
}
