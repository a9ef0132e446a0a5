// Small working replacement for iTween, which can't be had here: only what the GUI tween actions call.
// MoveTo and ScaleTo add an iTween component to the target that, frame by frame, moves its position or
// scale from where it is to the end over the time (or at the speed), after the delay, by the ease and
// with the loop, and that removes itself and calls oncomplete when a tween with no loop ends. The keys
// name and islocal are taken and not needed: nothing stops a tween by name, and the Transform stand-in
// has no parents.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType
    {
        linear,
        easeInOutSine
    }

    public enum LoopType
    {
        none,
        loop,
        pingPong
    }

    private bool myScales;
    private Vector3 myStart;
    private Vector3 myEnd;
    private float myTime;
    private float myElapsed;
    private EaseType myEase;
    private LoopType myLoop;
    private Action myOnComplete;

    /// <summary>The arguments of a tween, as key, value, key, value.</summary>
    public static Hashtable Hash(params object[] someArguments)
    {
        Hashtable lHash = new Hashtable();
        for (int i = 0; i + 1 < someArguments.Length; i += 2)
            lHash[someArguments[i]] = someArguments[i + 1];
        return lHash;
    }

    public static void MoveTo(GameObject aTarget, Hashtable someArguments)
    {
        Launch(aTarget, someArguments, false, aTarget.transform.position, (Vector3)someArguments["position"]);
    }

    public static void ScaleTo(GameObject aTarget, Hashtable someArguments)
    {
        Launch(aTarget, someArguments, true, aTarget.transform.localScale, (Vector3)someArguments["scale"]);
    }

    private static void Launch(GameObject aTarget, Hashtable someArguments, bool aScales, Vector3 aStart, Vector3 anEnd)
    {
        iTween lTween = aTarget.AddComponent<iTween>();
        lTween.myScales = aScales;
        lTween.myStart = aStart;
        lTween.myEnd = anEnd;
        float lDistance = (float)Math.Sqrt((anEnd.x - aStart.x) * (anEnd.x - aStart.x) + (anEnd.y - aStart.y) * (anEnd.y - aStart.y) + (anEnd.z - aStart.z) * (anEnd.z - aStart.z));
        lTween.myTime = someArguments.ContainsKey("speed") ? lDistance / (float)someArguments["speed"] : someArguments["time"] as float? ?? 0f;
        lTween.myElapsed = -(someArguments["delay"] as float? ?? 0f);
        lTween.myEase = someArguments["easetype"] as EaseType? ?? EaseType.linear;
        lTween.myLoop = someArguments["looptype"] as LoopType? ?? LoopType.none;
        lTween.myOnComplete = someArguments["oncomplete"] as Action;
    }

    private void Update()
    {
        myElapsed += Time.deltaTime;
        if (myElapsed < 0f)
            return;
        float lPart = myTime > 0f ? myElapsed / myTime : 1f;
        if (lPart >= 1f && myLoop == LoopType.none)
        {
            Apply(myEnd);
            Destroy(this);
            myOnComplete?.Invoke();
            return;
        }
        // A loop starts again from the start; a ping-pong runs back over every second time.
        lPart %= myLoop == LoopType.pingPong ? 2f : 1f;
        if (lPart > 1f)
            lPart = 2f - lPart;
        if (myEase == EaseType.easeInOutSine)
            lPart = (1f - (float)Math.Cos(Math.PI * lPart)) / 2f;
        Apply(Vector3.Lerp(myStart, myEnd, lPart));
    }

    private void Apply(Vector3 aValue)
    {
        if (myScales)
            transform.localScale = aValue;
        else
            transform.position = aValue;
    }
}
