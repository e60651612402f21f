using UnityEngine;

//play button behavior controller, the character and the animation is actived here (from homemeny)
public class PlayButtonController : MonoBehaviour {

    public static PlayButtonController Instance;

	// Use this for initialization
	void Awake () 
    {
        Instance = this;
	}
	
	public void StartGame()
    {
        if (MainUIController.IsHomeMenu)
        {
            // From the home menu, the die animation plays first and the player appears one second
            // later. Elsewhere the player appears at once.
            CharacterController.Instance.StartFrontAnimation.state.SetAnimation(0, string.Format("theme{0}_dieanm", GameSave.SkinNum), false);
            // Invoke looks the method up by name, so renaming ActivatePlayer silently breaks this
            // delayed call.
            Invoke("ActivatePlayer", 1);
        }
        else
        {
            ActivatePlayer();
        }
    }

    public void ActivatePlayer()
    {
        CharacterController.Instance.CharacterAnimation.gameObject.SetActive(true);
    }
}
