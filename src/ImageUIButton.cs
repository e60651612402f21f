/*
 * Extends the NGUI button so that pressing it swaps the tween target's sprite to a variant and
 * shrinks the target. Releasing it restores both. The sprite is looked up once, in Start.
 */
using UnityEngine;

[AddComponentMenu("NGUI/Interaction/Button")]
public class ImageUIButton : UIButton 
{

    private UISprite buttonSprite;
    private string normalSprite, pressedSprite;
    private float pressedScale = 0.8f;

    // Use this for initialization
    void Start ()
    {
        buttonSprite = tweenTarget.GetComponent<UISprite>();
    }

    protected override void OnPress (bool isPressed)
    {
        if (isEnabled)
        {
            base.OnPress(isPressed);

            if (buttonSprite)
            {
                if (isPressed)
                {
                    normalSprite = buttonSprite.spriteName;
                    // The pressed name replaces every "off" in the current name with "on". A name
                    // with no "off" stays the same, so only the scale changes. The name saved
                    // above is what release puts back.
                    pressedSprite = normalSprite.Replace("off", "on");
                    buttonSprite.spriteName = pressedSprite;
                    tweenTarget.transform.localScale = Vector3.one * pressedScale;
                }
                else
                {
                    buttonSprite.spriteName = normalSprite;
                    tweenTarget.transform.localScale = Vector3.one;
                }
            }
        }
    }
}
