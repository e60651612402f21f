/*
 * Reports whether a press is held on this NGUI button through a static flag that all instances
 * share. Start clears the flag so each scene begins unpressed, and a disabled button leaves it
 * unchanged.
 */
using UnityEngine;

public class InputController : UIButton {

    private static bool isPressing = false;
    public static bool IsPressing {
        get {
            return isPressing;
        }
    }

    // Use this for initialization
    void Start ()
    {
        isPressing = false;
    }

    protected override void OnPress (bool isPressed)
    {
        if (isEnabled)
        {
            base.OnPress(isPressed);

            if (isPressed) isPressing = true;
            else isPressing = false;
        }
    }
}
