/*
 * Sizes a sprite's width to the screen's aspect ratio at a fixed height, then refreshes the child
 * anchors so they follow the new width.
 */
using UnityEngine;

public class ResetWidthToScreen : MonoBehaviour
{
    UISprite target;
    [SerializeField] private float fixedHeight = 1280;
    [SerializeField] private bool isRefreshAllChildAnchor = true;

    void Start ()
    {
        target = GetComponent<UISprite>();
        // For a 1080x1920 screen, 1280 * 1080 / 1920 = 720, rounded up.
        target.width = Mathf.CeilToInt((fixedHeight * Screen.width) / Screen.height);
        
        if (isRefreshAllChildAnchor) {
            UIAnchor[] anchors = GetComponentsInChildren<UIAnchor>();
            for (int i = 0; i < anchors.Length; i++) {
                anchors[i].Update();
            }
        }
    }    
}
