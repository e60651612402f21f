using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Reuses inactive spawn triggers before creating new ones under the obstacles parent.
/// </summary>
public class NGUISpawnTriggerSpawner : MonoBehaviour
{
	public static NGUISpawnTriggerSpawner Instance;

	[SerializeField]
	private GameObject trigger;
	[SerializeField]
	private GameObject obstacles;

	List<GameObject> triggerPool = new System.Collections.Generic.List<GameObject>();

	void Awake() {
		Instance = this;
	}

	/// <summary>
	/// Every trigger, reused or new, is centered at x 0 with the given Y offset.
	/// </summary>
	public void spawnTriggerPoint(float offset) {
		GameObject pooledTrigger = NGUIPlatformSpawner.Instance.SearchPool(triggerPool);
		if (pooledTrigger != null) {
			pooledTrigger.SetActive(true);
		}else if (pooledTrigger == null) {
			pooledTrigger = NGUITools.AddChild (obstacles, trigger);
			triggerPool.Add (pooledTrigger);
		}
		pooledTrigger.transform.localPosition = new Vector2(0, offset);
	}
}
