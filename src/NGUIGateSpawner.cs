/*
 * Places a gate at x 0 and the given local y under obstacles. It uses whatever
 * NGUIPlatformSpawner.SearchPool returns from gatePool; when that is null, it adds a new child and
 * pools it.
 */
using UnityEngine;
using System.Collections.Generic;

public class NGUIGateSpawner : MonoBehaviour
{
	public static NGUIGateSpawner Instance;

	[SerializeField]
	private GameObject gate;
	[SerializeField]
	private GameObject obstacles;
	
	List<GameObject> gatePool = new System.Collections.Generic.List<GameObject>();
    
	void Awake() {
		Instance = this;
	}

	public void spawnPointGate(float gateOffset ) {
		GameObject pooledGate = NGUIPlatformSpawner.Instance.SearchPool(gatePool);
		if (pooledGate != null) {
			pooledGate.SetActive(true);
		}else if (pooledGate == null) {
			pooledGate = NGUITools.AddChild (obstacles, gate);
			gatePool.Add (pooledGate);
		}
		// A reused gate keeps its other state and only has its position reset.
		pooledGate.transform.localPosition = new Vector2(0, gateOffset);

	}
}
