/*
 * A PlayMaker action that scales a GameObject, found through a vdGUIRoot variable, to vectorScale
 * with iTween. OnEnter resolves the object, skips sub-screens when asked, records the current
 * local scale in StartScale and then starts the tween. The action finishes at once unless
 * everyFrame is set, while iTween keeps animating.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
    [ActionCategory("JalnoVel GUI")]
    [Tooltip("Changes a GameObject's position over time to a supplied destination.")]
    public class VDGUI_iTweenScaleTo : VDGUI_iTweenFsmAction
    {
        public GameObject gameObject;
        public string myGameObjectVarible;
        public FsmBool usePreviousStateGameObject;
        public FsmBool activateOnStart;
        public FsmBool disableWhenFinished;
        public bool disableIfSubScreen;
        [Tooltip("iTween ID. If set you can use iTween Stop action to stop it by its id.")]
        public FsmString id;

        public FsmVector3 StartScale;
        [Tooltip("A scale vector the GameObject will animate To.")]
        public FsmVector3 vectorScale;

        [Tooltip("The time in seconds the animation will take to complete.")]
        public FsmFloat time;
        [Tooltip("The time in seconds the animation will wait before beginning.")]
        public FsmFloat delay;
        [Tooltip("Can be used instead of time to allow animation based on speed. When you define speed the time variable is ignored.")]
        public FsmFloat speed;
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
            // Overwrites the field on every entry with the result of the variable lookup.
            gameObject = vdGUIRoot.GetVariable<GameObject>(myGameObjectVarible);

            // A sub-screen object is neither activated nor scaled when the flag is set.
            if (disableIfSubScreen && vdGUIRoot.SubScreenGameObjects.Contains(gameObject))
            {
                Finish();
                return;
            }

            // Cleared on every entry, whatever value was configured.
            usePreviousStateGameObject.Value = false;
            StartScale.Value = gameObject.transform.localScale;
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
            // Activation happens before the tween is created, so a hidden object becomes visible
            // at its current scale.
            if (activateOnStart.Value)
            {
                gameObject.SetActive(true);
            }
            // Unlike the move action, nothing is reset first, so the tween runs from the object's
            // present scale. A positive speed selects the "speed" key; otherwise time applies. For
            // example, speed 0 and time 0.5 reach vectorScale in half a second.
            iTween.ScaleTo(gameObject, iTween.Hash(
                "name", id.Value,
                "scale", vectorScale.Value,
                speed.Value > 0f ? "speed" : "time", speed.Value > 0f ? speed.Value : time.Value,
                "delay", delay.Value,
                "easetype", easeType,
                "looptype", loopType,
                "oncomplete", disableWhenFinished.Value ? () => gameObject.SetActive(false) : (System.Action)null));
        }
    }
}
