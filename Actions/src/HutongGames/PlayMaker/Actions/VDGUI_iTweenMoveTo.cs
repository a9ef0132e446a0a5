/*
 * A PlayMaker action that moves a GameObject, found through a vdGUIRoot variable, from a stored
 * start position to a target with iTween. OnEnter resolves the object and may skip the work for
 * sub-screens. It then reads the start position from a second variable, and DoiTween snaps the
 * object there before starting iTween.MoveTo. The action finishes at once unless everyFrame is
 * set, while the tween keeps running on its own.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory("JalnoVel GUI")]
    [Tooltip("Changes a GameObject's position over time to a supplied destination.")]
    public class VDGUI_iTweenMoveTo : VDGUI_iTweenFsmAction
    {
        public GameObject gameObject;
        public string myGameObjectVarible;
        public FsmBool usePreviousStateGameObject;
        public FsmBool activateOnStart;
        public FsmBool disableWhenFinished;
        public bool disableIfSubScreen;
        [Tooltip("iTween ID. If set you can use iTween Stop action to stop it by its id.")]
        public FsmString id;
        [Tooltip("Move To a transform position.")]
        public FsmGameObject transformPosition;
        public FsmVector3 startPosition;
        public FsmVector3 endPosition;
        /// <summary>
        /// Name of the vdGUIRoot variable that supplies startPosition on every entry.
        /// </summary>
        public string myFSMVarible;
        [Tooltip("The time in seconds the animation will take to complete.")]
        public FsmFloat time;
        [Tooltip("The time in seconds the animation will wait before beginning.")]
        public FsmFloat delay;
        [Tooltip("Can be used instead of time to allow animation based on speed. When you define speed the time variable is ignored.")]
        public FsmFloat speed;
        [Tooltip("Whether to animate in local or world space.")]
        public Space space;
        [Tooltip("The shape of the easing curve applied to the animation.")]
        public iTween.EaseType easeType;
        [Tooltip("The type of loop to apply once the animation has completed.")]
        public iTween.LoopType loopType;

        public override void Reset()
        {
            base.Reset();
        }

        public override void OnEnter()
        {
            // The field is replaced on every entry, so any object assigned to it beforehand is
            // overwritten by the variable lookup.
            gameObject = vdGUIRoot.GetVariable<GameObject>(myGameObjectVarible);

            // With the flag set, an object listed as a sub-screen is neither activated nor moved,
            // and the action ends here.
            if (disableIfSubScreen && vdGUIRoot.SubScreenGameObjects.Contains(gameObject))
            {
                Finish();
                return;
            }

            // Cleared on every entry, whatever value was configured.
            usePreviousStateGameObject.Value = false;

            // Any configured startPosition is overwritten by this variable before the tween
            // starts.
            startPosition.Value = vdGUIRoot.GetVariable<Vector3>(myFSMVarible);

            DoiTween();

            if (!everyFrame)
            {
                Finish();
            }
        }

        public override void OnExit()
        {
        }

        private void DoiTween()
        {
            // A set transformPosition wins over endPosition, and its world position is taken at
            // call time, so later motion of that target is not followed.
            Vector3 lEnd = transformPosition.Value == null ? endPosition.Value : transformPosition.Value.transform.position;
            if (activateOnStart.Value)
            {
                gameObject.SetActive(true);
            }
            // Sets the world position directly, before any delay elapses, so every run starts from
            // the same point.
            gameObject.transform.position = startPosition.Value;
            // A positive speed sends the "speed" key with that value; otherwise "time" is sent.
            // For example, speed 0 and time 2 move over 2 seconds, while speed 5 ignores time.
            // With disableWhenFinished false, the oncomplete entry is null.
            iTween.MoveTo(gameObject, iTween.Hash(
                "name", id.Value,
                "position", lEnd,
                speed.Value > 0f ? "speed" : "time", speed.Value > 0f ? speed.Value : time.Value,
                "delay", delay.Value,
                "easetype", easeType,
                "looptype", loopType,
                "islocal", space == Space.Self,
                "oncomplete", disableWhenFinished.Value ? () => gameObject.SetActive(false) : (System.Action)null));
        }
    }
}
