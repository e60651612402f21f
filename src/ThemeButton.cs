/*
 * Configures one shop entry for a theme and handles its clicks: selecting an unlocked theme,
 * buying with gems, or buying with cash through the plugin wrapper. Each path that changes the
 * theme calls ThemeController and then MainUIController.RefreshGame, which covers the screen and
 * reloads the loading scene. Set must run first, because it stores the theme number and attaches
 * the click listeners.
 */
using UnityEngine;
using Prime31;

public class ThemeButton : MonoBehaviour {
	[SerializeField] private UISprite themeBackgroup;
    [SerializeField] private UILabel nameLabel;
    [SerializeField] private UILabel priceLabel;
    [SerializeField] private UILabel gemPriceLabel;
    [SerializeField] private UIButton button;
    [SerializeField] private GameObject[] priceObjects;
    [SerializeField] private GameObject[] selectionObjects;
    
    [SerializeField] private UIButton purchaseByGem;
    [SerializeField] private UIButton purchaseByCash;
    
    bool isUnlocked;
    int themeNumber;

    private string bgKey = "shop_theme_bg_";

    public void Set (int theme, string name, string price, int gemPrice, bool isUnlocked, GameObject animation) {
        themeNumber = theme;

        // Markers are only switched on here, for the theme that is the current skin.
        if (themeNumber == GameSave.SkinNum) {
            for (int i = 0; i < selectionObjects.Length; i++) selectionObjects[i].SetActive(true);
        }

        // case available
        if (isUnlocked) {
            for (int i = 0; i < priceObjects.Length; i++) priceObjects[i].SetActive(false);
        }
        else {
            priceLabel.text = price;
            gemPriceLabel.text = gemPrice.ToString();

            // With fewer gems than the price, the gem button is disabled, its price is greyed and
            // no gem listener is attached.
            if (GameSave.GemCount >= gemPrice) EventDelegate.Add (purchaseByGem.onClick, PurchaseByGemClicked);
            else {
                purchaseByGem.isEnabled = false;
                gemPriceLabel.color = new Color32(128,128,128,255);
            }

            EventDelegate.Add (purchaseByCash.onClick, PurchaseByCashClicked);
        }

        this.isUnlocked = isUnlocked;
        themeBackgroup.spriteName = bgKey + theme;

        nameLabel.text = name;

        EventDelegate.Add(button.onClick, OnClick);
    }

    public void OnClick () {
        // Clicking the current skin or a locked theme does nothing.
        if (isUnlocked && GameSave.SkinNum != themeNumber)
        {
            SoundManager.Instance.Play("PressButton");
            ThemeController.Instance.SetAndSwitchTheme(themeNumber);
            MainUIController.Instance.RefreshGame();
        }        
    }

    public void PurchaseByGemClicked () {
        // The gem cost checked and taken here is 200, the same price ThemeScrollview passes to
        // Set.
        if (GameSave.GemCount >= 200) {
            SoundManager.Instance.Play("PressButton");
            GameSave.GemCount -= 200;
            GameSave.SetThemeAvailability(themeNumber);
            ThemeController.Instance.SetAndSwitchTheme(themeNumber);
            MainUIController.Instance.RefreshGame();
        }
    }

    public void PurchaseByCashClicked () {
        SoundManager.Instance.Play("PressButton");
        if (PluginWrapper.Instance.CheckIsIAPAvailable()) {
            MainUIController.Instance.ShowBlocker();
            // Product ids are indexed from zero while theme numbers start at 1, so theme 1 buys
            // ProductIds[0]. On failure the blocker shown above is removed; on success the refresh
            // takes over the screen.
            PluginWrapper.Instance.PurchaseProduct(PluginWrapper.Instance.ProductIds[themeNumber-1], (isSuccess) => {
                if (isSuccess) {
                    OnPurchaseSuccess();
                }
                else {
                    MainUIController.Instance.HideBlocker();
                }
            });
        }
    }

    public void OnPurchaseSuccess () {
        ThemeController.Instance.SetAndSwitchTheme(themeNumber);
        MainUIController.Instance.RefreshGame();
    }

    
}
