/*
 * Animates a UISprite's alpha between two values with a coroutine that steps every updateFrequency
 * seconds, shaped by animationCurve. The callback fires once at the end and is then cleared.
 */
using UnityEngine;
using System.Collections;

public class UISpriteTweenAlpha : MonoBehaviour {

	[SerializeField]
	private AnimationCurve animationCurve = new AnimationCurve( new Keyframe(0,0,0,1), new Keyframe(1,1,1,0) );

	[SerializeField]
	private UISprite target;

	[SerializeField]
	private float from = 0f;
	[SerializeField]
	private float to = 1f;

	[SerializeField]
	private float duration = 1f;
	[SerializeField]
	private float updateFrequency = 0.02f;
	public EventDelegate.Callback callback;

	private IEnumerator thread;
	private bool isPlaying = false;

	public void Play () {
		Play( from, to );
	}

	public void Play ( float to ) {
		Play( target.alpha, to );
	}

	public void Play ( float from, float to ) {
		
		// Restarting mid-tween stops the old coroutine and starts from the sprite's current alpha,
		// ignoring the from that was passed in.
		if ( isPlaying ) {	
			StopCoroutine( thread );
			from = target.alpha;
		}

		thread = Playing( from, to );
		StartCoroutine( thread );
		isPlaying = true;
	}

	private IEnumerator Playing ( float from, float to ) {

		float progress = 0;
		// Progress grows by updateFrequency / duration per step: 0.02 / 1 gives about 50 steps.
		// The last step can push progress slightly past 1.
		float increase = updateFrequency / duration;
		float dif = to - from;

		while ( progress < 1 ) {
			yield return new WaitForSeconds( updateFrequency );
			progress += increase;
			target.alpha = from + animationCurve.Evaluate( progress ) * dif;
		}
		isPlaying = false;
		if ( callback != null ) {
			callback();
			callback = null;
		}
		StopCoroutine( thread );

	}

}
