/*
 * Builds the player character and the starting front for the saved skin under this object, then
 * exposes their components to other scripts. Awake assigns Instance and runs Init, so the getters
 * are only filled from Awake onward.
 */
using UnityEngine;

public class CharacterController : MonoBehaviour {
	
	public static CharacterController Instance;

	[SerializeField]
	private GameObject character;

	public GameObject[] startFronts;

	private SkeletonAnimation characterAnimation;
	private SkeletonAnimation startFrontAnimation;
	private PlayerController playerControl;
	private FloorTestController frontControl;
	private SpineTweenAlpha fadeIn;
	private TweenPosition tweenPosition;

	public TweenPosition TweenPosition{
		get{
			return tweenPosition;
		}
	}

	public PlayerController PlayerControl{
		get{
			return playerControl;
		}
	}

	public SkeletonAnimation CharacterAnimation{
		get{
			return characterAnimation;
		}
	}

	public SkeletonAnimation StartFrontAnimation{
		get{
			return startFrontAnimation;
		}
	}

	public FloorTestController FrontControl{
		get{
			return frontControl;
		}
	}

	public SpineTweenAlpha FadeIn{
		get {
			return fadeIn;
		}
	}

	public void Awake(){
		Instance = this;
		Init ();
	}

	private void Init(){
		GameObject newCharacter = Instantiate (character) as GameObject;
		// SkinNum is 1-based, so skin 1 uses startFronts[0]. The array must have at least SkinNum
		// entries.
		GameObject newStartFront = Instantiate (startFronts [GameSave.SkinNum - 1]) as GameObject;
		Transform characterTransform = newCharacter.transform;
		Transform startFrontTransform = newStartFront.transform;
		characterTransform.SetParent (transform);
		characterTransform.localEulerAngles = Vector3.zero;
		characterTransform.localScale = Vector3.one;
		startFrontTransform.SetParent (transform);
		startFrontTransform.localEulerAngles = Vector3.zero;
		startFrontTransform.localScale = Vector3.one;
		characterAnimation = newCharacter.GetComponent<SkeletonAnimation> ();
		// Picks the Spine skin from the skin number, for example SkinNum 2 gives "theme2_skin".
		// Reset then rebuilds the skeleton so the new initial skin takes effect.
		characterAnimation.initialSkinName = string.Format ("theme{0}_skin", GameSave.SkinNum);
		characterAnimation.Reset ();
		// The front's position is read after it is parented, so it is in this object's local
		// space. The character goes 0.15 units to its left.
		Vector2 pos = newStartFront.transform.localPosition;
		pos.x -= 0.15f;
		characterTransform.localPosition = pos;
		startFrontAnimation = newStartFront.GetComponent<SkeletonAnimation> ();
		playerControl = newCharacter.GetComponent<PlayerController> ();
		frontControl = newStartFront.GetComponent<FloorTestController> ();
		fadeIn = newCharacter.GetComponent<SpineTweenAlpha> ();
		tweenPosition = newCharacter.GetComponent<TweenPosition> ();
	}

	/// <summary>
	/// Only sets the tween's end points without playing it. It runs from the character's current
	/// local position to the same x and z at the given height.
	/// </summary>
	public void SetTweenPosition(float height){
		Vector3 pos = characterAnimation.transform.localPosition;
		tweenPosition.from = pos;
		pos.y = height;
		tweenPosition.to = pos;
	}
}
