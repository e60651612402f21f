/*
 * Binds the settings menu's music, sound and notification toggles to GameSave, keeping each icon's
 * on/off sprite in step, and forwards the more-games, privacy and support buttons to the plugin
 * wrapper. Music and sound are re-read on every enable, while notification is read once, in Start.
 */
using UnityEngine;

public class SettingMenu : MonoBehaviour {

    [SerializeField] private UISprite musicIcon;
    [SerializeField] private UIToggle musicToggle;
    [SerializeField] private UISprite soundIcon;
    [SerializeField] private UIToggle soundToggle;
    [SerializeField] private UISprite notificationIcon;
    [SerializeField] private UIToggle notificationToggle;
   
    string musicSpriteName = "setting_btn_music_";
    string soundSpriteName = "setting_btn_sound_";
    string notificationSpriteName = "setting_btn_notification_";
    

    void Start () {
        EventDelegate.Add (musicToggle.onChange, OnMusicClicked);
        EventDelegate.Add (soundToggle.onChange, OnSoundClicked);
        
        // The notification toggle is set before its listener is added, so its handler and sound
        // don't run on load.
        if(!GameSave.IsNotificationOn) notificationIcon.spriteName = notificationSpriteName + "off";
        notificationToggle.value = GameSave.IsNotificationOn;
        EventDelegate.Add (notificationToggle.onChange, OnNotificationClicked);
    }

    void OnEnable () {
        // On the first enable, OnEnable runs before Start, so these listeners aren't attached yet.
        // Only the off sprite is forced; an on setting keeps the current icon.
        if(!GameSave.IsMusicOn) musicIcon.spriteName = musicSpriteName + "off";
        musicToggle.value = GameSave.IsMusicOn;

        if(!GameSave.IsSoundOn) soundIcon.spriteName = soundSpriteName + "off";
        soundToggle.value = GameSave.IsSoundOn;
    }

    public void OnMusicClicked () {
        bool isMusicOn = musicToggle.value;
        GameSave.IsMusicOn = isMusicOn;
        musicIcon.spriteName = isMusicOn? musicSpriteName + "on" : musicSpriteName + "off";
        SoundManager.Instance.Play("PressButton");
    }

    public void OnSoundClicked () {
        bool isSoundOn = soundToggle.value;
        GameSave.IsSoundOn = isSoundOn;
        soundIcon.spriteName = isSoundOn? soundSpriteName + "on" : soundSpriteName + "off";
        SoundManager.Instance.Play("PressButton");
    }

    public void OnNotificationClicked () {
        bool isNotificationOn = notificationToggle.value;
        GameSave.IsNotificationOn = isNotificationOn;
        // Each handler saves the toggle's new value and builds the sprite name from the prefix
        // plus "on" or "off", such as setting_btn_notification_off.
        notificationIcon.spriteName = isNotificationOn? notificationSpriteName + "on" : notificationSpriteName + "off";
        SoundManager.Instance.Play("PressButton");
    }

	public void OnMoreGameClicked () {
        SoundManager.Instance.Play("PressButton");
        PluginWrapper.Instance.ShowMoreApps();
    }

    public void OnPrivacyPolicyClicked () {
        SoundManager.Instance.Play("PressButton");
        PluginWrapper.Instance.ShowPrivacyPolicy();
    }

    public void OnCustomerServiceClicked () {
        SoundManager.Instance.Play("PressButton");
        PluginWrapper.Instance.ShowCustomerSupport();
    }
}
