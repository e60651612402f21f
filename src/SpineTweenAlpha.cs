using UnityEngine;
using System.Collections;

/// <summary>
/// Fades a Spine skeleton's alpha from one value to another through an animation curve, using a
/// coroutine that steps at fixed intervals.
/// </summary>
public class SpineTweenAlpha : MonoBehaviour {

	[SerializeField]
	private AnimationCurve tweenCurve = new AnimationCurve(
		new Keyframe[] {new Keyframe(0f, 0f, 0f, 1f), new Keyframe(1f, 1f, 1f, 0f)});
	[SerializeField]
	private float animationTime = 0.2f;
	[SerializeField]
	private float from;
	[SerializeField]
	private float to = 1;
	[SerializeField]
	private float updateFrequency = 0.02f;
	[SerializeField]
	private bool setValueWhenStart;
	[SerializeField]
	private bool isStartOnEnable;

	private SkeletonAnimation target;

	private bool isPlaying;
	private IEnumerator tweeningThread;

	private void Start(){
		target = GetComponent<SkeletonAnimation> ();
		if (setValueWhenStart)
			target.skeleton.a = from;
	}

	private void OnEnable(){
		if (isStartOnEnable) {
			// OnEnable can run before Start, but the coroutine waits before its first alpha write,
			// so by then Start has already fetched the target.
			Play();
		}
	}

	/// <summary>
	/// Calling Play during a fade stops the old coroutine and restarts from progress 0.
	/// </summary>
	public void Play(){
		if (isPlaying){
			StopCoroutine(tweeningThread);
		}
		isPlaying = true;
		tweeningThread = TweeningColor();
		StartCoroutine(tweeningThread);
	}

	private IEnumerator TweeningColor(){
		float progress = 0f;
		// With the defaults this gives 0.02 / 0.2 = 0.1 per step, so about ten steps over roughly
		// 0.2 seconds.
		float increase = updateFrequency / animationTime;
		while (progress < 1){
			yield return new WaitForSeconds(updateFrequency);
			progress += increase;
			target.skeleton.a = Mathf.Lerp(from, to, tweenCurve.Evaluate(progress));
		}
		// Float steps can overshoot or fall short of the end, so the last line pins the alpha
		// exactly to the target value.
		target.skeleton.a = to;
		isPlaying = false;
		StopCoroutine(tweeningThread);
	}
}
