/*
 * Keeps this NPC's eyes on the flipped model variant for its current side, and carries the open or
 * closed state across each swap.
 */
using UnityEngine;

public class NpcChar07 : NpcBase
{

    public const string ModelNameChar07EyesOpenFormat = "body/eye/eye_open_{0}Flip";
    public const string ModelNameChar07EyesCloseFormat = "body/eye/eye_close_{0}Flip";

    protected override void Awake()
    {
        base.Awake();
        CharactorModelRoot = charactorModelRoot;
        // Any later flip change reruns the eye swap.
        callbackFlipDidChange = ReloadEyesObject;
        ReloadEyesObject(true);
        OpenEyes();
        BodyLFlip();
    }

    private void ReloadEyesObject(bool r)
    {
        // This is read before eyesOpen is reassigned, so the old pair's state carries over to the
        // new one.
        bool isOpen = eyesOpen.activeInHierarchy;
        // When r is true, the L objects are hidden and the R ones are selected. When false, it is
        // the reverse.
        charactorModelRoot.transform.FindChild(string.Format(ModelNameChar07EyesOpenFormat, r ? "L" : "R")).gameObject.SetActive(false);
        charactorModelRoot.transform.FindChild(string.Format(ModelNameChar07EyesCloseFormat, r ? "L" : "R")).gameObject.SetActive(false);
        eyesOpen = charactorModelRoot.transform.FindChild(string.Format(ModelNameChar07EyesOpenFormat, r ? "R" : "L")).gameObject;
        eyesClose = charactorModelRoot.transform.FindChild(string.Format(ModelNameChar07EyesCloseFormat, r ? "R" : "L")).gameObject;
        eyesOpen.SetActive(isOpen);
        eyesClose.SetActive(!isOpen);
    }
}
