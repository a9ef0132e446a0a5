using UnityEngine;
using DarkTonic.MasterAudio;

/// <summary>
/// Empty component; it adds no behaviour of its own to a GameObject.
/// </summary>
public class DownloadObb : MonoBehaviour
{

}
