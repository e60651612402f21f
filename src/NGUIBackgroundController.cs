/*
 * Scrolls a background layer downward once the game has started. When the layer drops below y
 * -2000 it jumps back to y 1600 and scatters its children again, so it loops endlessly. Scattering
 * first deactivates every child. It then places and shows every Moon-tagged child, and shows
 * Cloud, Star and Frame children up to random per-tag counts. Non-moon positions alternate between
 * the left and right halves of the screen. Start runs one scatter with firstSpawn set, so layer1
 * begins with fewer stars and frames, placed high.
 */
using UnityEngine;

public class NGUIBackgroundController : MonoBehaviour {

	/// <summary>
	/// If several layers are in the scene, this holds whichever one ran Awake last.
	/// </summary>
	public static NGUIBackgroundController Instance;

	public bool layer1 = true;
	public float scrollSpeed = -3f;
	public bool firstSpawn = true;

	private Vector2 moveSpeed;
	private float jumpPos;
	private Vector2 topPos;
	private bool leftSpawnRightSpawn;

	void Awake() {
		Instance = this;
	}
	void Start () {
		jumpPos = -2000;
		topPos = new Vector2(0, 1600);
		firstSpawn = true;
		ActivateChildren();
		firstSpawn = false;
	}
	void Update () {
		if(NGUIGameController.Instance.GameStarted) {
			Scrolling();
		}
	}

	private void Scrolling () {
		moveSpeed = new Vector2(0, scrollSpeed);

		transform.Translate(moveSpeed* Time.deltaTime);
		// The reset happens on the frame the layer passes -2000, and the new layout is chosen at
		// the moment it reappears at the top.
		if (transform.localPosition.y < jumpPos) {
			transform.localPosition = topPos;
			ActivateChildren ();
		}
	}

	private Vector2 SetRandomPos() {
		Vector2 randomPos;

		float spawnBoundsRight = 550;
		float spawnBoundsLeft = -550;

		float spawnYMax;
		float spawnYMin;

		#region condition: first spawn
		if (firstSpawn && layer1) {
			spawnYMax = 1100;
			spawnYMin = 700;
		} else {
			spawnYMax = 1200;
			spawnYMin = -600;
		}
		#endregion

		#region Condition: left of screen or right of screen
		// Every call flips leftSpawnRightSpawn, so successive children alternate between x
		// -550..-10 and 10..550, and the 20-unit gap around 0 is never used.
		if (!leftSpawnRightSpawn) {
			spawnBoundsLeft = -550;
			spawnBoundsRight = -10;
			leftSpawnRightSpawn = true;
		} else if (leftSpawnRightSpawn) {
			spawnBoundsLeft = 10;
			spawnBoundsRight = 550;
			leftSpawnRightSpawn = false;
		}
		#endregion

		randomPos.x = Random.Range(spawnBoundsLeft, spawnBoundsRight);
		randomPos.y = Random.Range(spawnYMin, spawnYMax);

		return randomPos;
	}

	/// <summary>
	/// Moons always use the high band y 700–1100 across the full width, whatever firstSpawn or the
	/// left/right alternation say.
	/// </summary>
	private Vector2 SetRandomMoonPos() {
		Vector2 randomPos;
		
		float spawnBoundsRight = 550;
		float spawnBoundsLeft = -550;
		
		float spawnYMax = 1100;
		float spawnYMin = 700;

		
		randomPos.x = Random.Range(spawnBoundsLeft, spawnBoundsRight);
		randomPos.y = Random.Range(spawnYMin, spawnYMax);
		
		return randomPos;
	}

	public void ActivateChildren() {
		// Only layer1 keeps the first-spawn flag that Start sets; every other layer and every
		// later scatter uses the full range and the denser counts.
		firstSpawn = (layer1 == true) ? firstSpawn : false;
		int starNumber;
		int frameNumber;
		if(firstSpawn) {
			// The integer Random.Range excludes its upper bound: this gives 5–9 stars and 1–2
			// frames, and the branch below gives 10–19 stars and 2–3 frames.
			starNumber = Random.Range(5, 10);
			frameNumber = Random.Range(1, 3);
		}
		else  {
			starNumber = Random.Range(10, 20);
			frameNumber = Random.Range(2, 4);
		}
		// There are 3 or 4 clouds on every scatter.
		int cloudNumber = Random.Range(3, 5);
		int cloudCounter = 0;
		int starCounter = 0;
		int frameCounter = 0;

		foreach (Transform child in transform) {
			child.gameObject.SetActive(false);
			// Moon children have no count cap: each one is shown with a scale of 0.5–0.8.
			if (child.gameObject.tag == "Moon") {
				child.transform.localPosition = SetRandomMoonPos();
				child.gameObject.SetActive(true);
				float childScale = Random.Range(0.5f , 0.8f);
				child.gameObject.SetActive(true);
				child.transform.localScale = new Vector3(childScale, childScale, childScale);
			} else {
				child.transform.localPosition = SetRandomPos();
				// Every non-moon child is moved, even if it stays hidden. The counters show the
				// first N of each tag in hierarchy order, and later ones stay inactive.
				if (child.gameObject.tag == "Cloud" && cloudCounter != cloudNumber) {
					child.gameObject.SetActive(true);
					cloudCounter++;
				}
				if (child.gameObject.tag == "Star" && starCounter != starNumber) {
					float childScale = Random.Range(0.2f, 0.6f);
					child.gameObject.SetActive(true);
					child.transform.localScale = new Vector3(childScale, childScale, childScale);
					starCounter++;
				}
				if (child.gameObject.tag == "Frame" && frameCounter != frameNumber) {
					child.gameObject.SetActive(true);
					float childScale = Random.Range(0.2f, 0.8f);
					child.gameObject.SetActive(true);
					child.transform.localScale = new Vector3 (childScale, childScale, childScale);
					frameCounter++;
				}
			}
		}
	}
}
