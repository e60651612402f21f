/*
 * Syncs the pause screen's music and sound toggles and icons with the saved GameSave settings, and
 * writes each change back.
 */
using UnityEngine;

public class PauseScreen : MonoBehaviour {

    [SerializeField] private UISprite musicIcon;
    [SerializeField] private UIToggle musicToggle;
    [SerializeField] private UISprite soundIcon;
    [SerializeField] private UIToggle soundToggle;

    string musicSpriteName = "setting_btn_music_";
    string soundSpriteName = "setting_btn_sound_";
    
    
    /// <summary>
    /// Listeners are attached in Start, which runs after the first OnEnable, so the initial values
    /// set there do not trigger the handlers or their sound.
    /// </summary>
    void Start () {
        EventDelegate.Add (musicToggle.onChange, OnMusicClicked);
        EventDelegate.Add (soundToggle.onChange, OnSoundClicked);
    }

    void OnEnable () {
        // Only the off icon is forced here; when the setting is on, the icon keeps its current
        // sprite.
        if(!GameSave.IsMusicOn) musicIcon.spriteName = musicSpriteName + "off";
        musicToggle.value = GameSave.IsMusicOn;

        if(!GameSave.IsSoundOn) soundIcon.spriteName = soundSpriteName + "off";
        soundToggle.value = GameSave.IsSoundOn;
    }

    public void OnMusicClicked () {
        bool isMusicOn = musicToggle.value;
        GameSave.IsMusicOn = isMusicOn;
        // The icon name is the prefix plus "on" or "off".
        musicIcon.spriteName = isMusicOn? musicSpriteName + "on" : musicSpriteName + "off";
        SoundManager.Instance.Play("PressButton");
    }

    public void OnSoundClicked () {
        bool isSoundOn = soundToggle.value;
        GameSave.IsSoundOn = isSoundOn;
        soundIcon.spriteName = isSoundOn? soundSpriteName + "on" : soundSpriteName + "off";
        SoundManager.Instance.Play("PressButton");
    }

}
