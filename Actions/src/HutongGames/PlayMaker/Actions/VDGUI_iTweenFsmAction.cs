using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
    /// <summary>
    /// Base of the GUI tween actions: the scene's GUI root and the everyFrame switch.
    /// </summary>
    public abstract class VDGUI_iTweenFsmAction : FsmStateAction
    {
        [Tooltip("Keep the action running instead of finishing when it enters.")]
        public bool everyFrame;

        protected VDGUIRoot vdGUIRoot
        {
            get { return (VDGUIRoot)Object.FindObjectOfType(typeof(VDGUIRoot)); }
        }
    }
}
