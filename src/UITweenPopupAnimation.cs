/*
 * Slides this object's local position along an AnimationCurve. Play moves from the current
 * position to `to` using inCurve and inDuration, and PlayReverse moves back to `from` using
 * outAnimation and outDuration. TweenMovement stores the start, the target, the difference and the
 * start time. Update applies them each frame until duration has elapsed, then snaps to the target
 * and raises onInFinished or onOutFinished. Timing uses realtimeSinceStartup, so the tween keeps
 * moving while Time.timeScale is 0.
 */
using UnityEngine;
using UnityEngine.Events;

public class UITweenPopupAnimation : MonoBehaviour {

	[SerializeField]
	private AnimationCurve inCurve = new AnimationCurve( new Keyframe(0,0,0,1), new Keyframe(1,1,1,0) );
	[SerializeField]
	private float inDuration = 0.5f;
	[SerializeField]
	private AnimationCurve outAnimation = new AnimationCurve( new Keyframe(0,0,0,1), new Keyframe(1,1,1,0) );
	[SerializeField]
	private float outDuration = 0.5f;
	
	[SerializeField]
	private Vector3 from;
	[SerializeField]
	private Vector3 to;
	
	[SerializeField]
	private bool setFromPositionWhenStart;
	[SerializeField]
	private bool fixedX;
	[SerializeField]
	private bool fixedY;
	
	[SerializeField]
	private UnityEvent onInFinished;
	[SerializeField]
	private UnityEvent onOutFinished;
	
	private bool isPlaying;
	private AnimationCurve actingCurve;
	private float progress;
	

	private Vector3 dif;
	private float duration;
	private float startTime;
	private bool isIn;
	
	private Vector3 targetTo;
	private Vector3 targetFrom;
	
	void Start () {
		if ( setFromPositionWhenStart ) {
			transform.localPosition = from;
		}
	}
	
	
	/// <summary>
	/// Starting from the current position lets a call made mid-tween replace the running one
	/// without a jump.
	/// </summary>
	public void Play () {
		TweenMovement( inCurve, inDuration, transform.localPosition, to, true );
	}
	
	public void PlayReverse () {
		TweenMovement( outAnimation, outDuration, transform.localPosition, from, false );
	}
	
	
	
	private void TweenMovement ( AnimationCurve curve, float duration, Vector3 from, Vector3 to, bool isIn ) {
		
		progress = 0;
		dif = to-from;
		targetFrom = from;
		targetTo = to;
		actingCurve = curve;
		this.duration = duration;
		this.isIn = isIn;
		// Fixed axes keep their starting value during the tween and in the final snap to targetTo.
		if ( fixedX ) {
			dif.x = 0;
			targetTo.x = from.x;
		}
		if ( fixedY ) {
			dif.y = 0;
			targetTo.y = from.y;
		}
		startTime = Time.realtimeSinceStartup;
		isPlaying = true;
	}
	
	
	void Update () {
		if ( isPlaying ) {
			// Here progress holds elapsed seconds, not a 0–1 fraction. With duration 0.5, at 0.25
			// s the curve is sampled at 0.5.
			progress = Time.realtimeSinceStartup - startTime;
			if ( progress < duration ) {
				transform.localPosition = targetFrom + actingCurve.Evaluate(progress/duration) * dif;
			}else {
				// The final snap puts the object exactly on the target, since the last curve
				// sample taken may fall short of 1.
				transform.localPosition = targetTo;
				isPlaying = false;
				if ( isIn ) {
					if ( onInFinished != null ) {
						onInFinished.Invoke();
					}
				}else {
					if ( onOutFinished != null ) {
						onOutFinished.Invoke();
					}
				}
			}
		}
	}
}
