/*
 * Builds the theme shop on start: six ThemeButton entries, each with its animation, localized
 * price and unlock state, laid out in the grid. It also shows the gem count, restores purchases
 * behind the blocker, and opens the Tapjoy offer wall for free gems. Instance is set in Start, so
 * other scripts can't use it before then.
 */
using UnityEngine;
using Prime31;

public class ThemeScrollview : MonoBehaviour {

	private const string priceKey = "theme_";
	private string[] themeName = new string[] {
			"Thought it was soup",
			"Flower allergy",
			"Pay attention in class",
			"Scene of the crime",
			"Classic mistake",
			"I hate humans",
			"I'm Bob..."
	};

    [SerializeField] private UIScrollView scrollview;
    [SerializeField] private UIGrid grid;
    [SerializeField] private GameObject themeObject;
    [SerializeField] private UILabel gemLabel;
    [SerializeField] private GameObject freeGemButton;
    [SerializeField] private GameObject[] shopItemAnimation;
    public static ThemeScrollview Instance;

    void Start () {
        Instance = this;

        freeGemButton.SetActive(true);

        gemLabel.text = GameSave.GemCount.ToString();

        // Themes are numbered 1 to 6, so array lookups use i-1.
        for (int i = 1; i <= 6; i++) {
            GameObject obj =  Instantiate(themeObject) as GameObject;
            obj.name = "Theme" + i;
            Transform objTr = obj.transform;
            objTr.SetParent(grid.transform);
            objTr.localScale = Vector3.one;

            GameObject animation = Instantiate(shopItemAnimation[i-1]) as GameObject;
            Transform animationTr = animation.transform;
            animationTr.SetParent(objTr);
            animationTr.localPosition = new Vector3(0f,-132f,0f);

            // Falls back to a fixed price label when the plugin has no localized price under
            // "theme_" plus the number, such as theme_3.
            string price = "USD 0.99";
            string key = priceKey + i;
            if (PluginWrapper.Instance.LocalizedPriceList.ContainsKey(key)) {
                price = PluginWrapper.Instance.LocalizedPriceList[key];
            }

            // Every theme is offered at 200 gems.
            obj.GetComponent<ThemeButton>().Set(i, themeName[i-1], price, 200, GameSave.CheckThemeAvailability(i), animation);
        }
        // Reposition runs once, after all entries are parented, so the grid lays them out
        // together.
        grid.Reposition();
        
    }

    public void RestorePurchase () {
        SoundManager.Instance.Play("PressButton");
        if (PluginWrapper.Instance.CheckIsIAPAvailable()) {
            MainUIController.Instance.ShowBlocker();
            PluginWrapper.Instance.PurchaseRestore((isSuccess) => {
                if (isSuccess) {
                    MainUIController.Instance.RefreshGame();
                }
                else {
                    MainUIController.Instance.HideBlocker();
                }
            });
        }
    }

    public void RefreshGem () {
        gemLabel.text = GameSave.GemCount.ToString();
    }

    public void GetFreeGem () {
        TapjoyPlugin.ShowOffers();
    }
}
