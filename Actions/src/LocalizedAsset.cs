using UnityEngine;

/// <summary>
/// Swaps its target's members for the localized asset of the same name, then removes itself.
/// </summary>
public class LocalizedAsset : MonoBehaviour
{
    public Object localizeTarget;

    public void Awake()
    {
        if (this.localizeTarget == null)
            Debug.Log("LocalizedAsset: no target specified");
        else
            this.LocalizeAsset();
        // Runs once per load; the component is destroyed even without a target.
        Object.Destroy(this);
    }

    public void LocalizeAsset()
    {
        LocalizeAsset(this.localizeTarget);
    }

    public static void LocalizeAsset(UnityEngine.Object target)
    {
        // While loading is active, the request is queued by name instead of applied now.
        if (ActiveTillLoad.Active())
        {
            Language.SendMonoMessage((UnityEngine.Object)null, LOCALIZATION.CONSTANTS.STARTQUEUE, target.name);
        }
        else
        {
            UnityEngine.Object localized = Language.Lookup(target.name);
            // Assets with no localized counterpart are left unchanged.
            if (localized == null)
                return;
            Language.CopyMembers(target, localized, false);
        }
    }
}
