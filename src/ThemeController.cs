/*
 * Keeps a static instance that switches the game's theme and supplies a position for each theme.
 * SetAndSwitchTheme saves the skin number, recolours the clouds and stars, and switches the
 * Localization language to a set for that skin. GetFrontPosition maps a theme from 1 to 6 and a
 * home-menu flag to one of twelve preset positions, which Awake fills in.
 */
using UnityEngine;
using System.Collections.Generic;

public class ThemeController : MonoBehaviour 
{
    public static ThemeController Instance;

    /// <summary>
    /// Filled in Awake as six pairs: theme n uses index 2(n-1) on the home menu and index 2(n-1)+1
    /// elsewhere.
    /// </summary>
    private List<Vector2> frontPosition = new List<Vector2>();

    void Awake()
    {
        Instance = this;
        AddToList();
    }

    public void SetAndSwitchTheme(int theme)
    {
        // Theme 0 is ignored, which leaves the saved skin, colours and language unchanged.
        if (theme == 0)
            return;

        GameSave.SkinNum = theme;
        ColorChange.Instance.ChangeCloudColor(theme);
        ColorChange.Instance.ChangeStarColor(theme);

        // Builds the language key from the number; for example, theme 3 gives "Skin03".
        Localization.language = "Skin0" + theme;
    }

    void AddToList()
    {
        frontPosition.Add(new Vector2(-0.029f, -2.255f));
        frontPosition.Add(new Vector2(-0.029f, -2.513f));

        frontPosition.Add(new Vector2(-0.224f, -2.124f));
        frontPosition.Add(new Vector2(-0.224f, -2.387f));

        frontPosition.Add(new Vector2(-0.167f, -2.22f));
        frontPosition.Add(new Vector2(-0.167f, -2.484f));

        frontPosition.Add(new Vector2(-0.129f, -2.32f));
        frontPosition.Add(new Vector2(-0.129f, -2.589646f));

        frontPosition.Add(new Vector2(-0.164f, -2.349f));
        frontPosition.Add(new Vector2(-0.164f, -2.6178f));

        frontPosition.Add(new Vector2(-0.293f, -2.361f));
        frontPosition.Add(new Vector2(-0.293f, -2.6297f));
    }

    /// <summary>
    /// For example, theme 4 with homeMenu false returns frontPosition[7], which is (-0.129,
    /// -2.589646).
    /// </summary>
    public Vector2 GetFrontPosition(int themeNumber, bool homeMenu)
    {
        switch (themeNumber)
        {
            case 1:
                if (homeMenu)
                    return frontPosition[0];
                else if (!homeMenu)
                    return frontPosition[1];
                // Never reached, because homeMenu is either true or false and one of the branches
                // returns; C# still needs it to end the case.
                break;
            case 2:
                if (homeMenu)
                    return frontPosition[2];
                else if (!homeMenu)
                    return frontPosition[3];
                break;
            case 3:
                if (homeMenu)
                    return frontPosition[4];
                else if (!homeMenu)
                    return frontPosition[5];
                break;
            case 4:
                if (homeMenu)
                    return frontPosition[6];
                else if (!homeMenu)
                    return frontPosition[7];
                break;
            case 5:
                if (homeMenu)
                    return frontPosition[8];
                else if (!homeMenu)
                    return frontPosition[9];
                break;
            case 6:
                if (homeMenu)
                    return frontPosition[10];
                else if (!homeMenu)
                    return frontPosition[11];
                break;

        }
        // Any theme outside 1 to 6, such as 0 or a negative number, falls back to theme 1's
        // home-menu position.
        return frontPosition[0];
    }
}
