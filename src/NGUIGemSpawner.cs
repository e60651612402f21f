/*
 * Hands out gems under obstacles at a given local position and returns them to the caller. It
 * takes a gem from NGUIPlatformSpawner.SearchPool over gemPool, or adds and pools a new one when
 * that returns null.
 */
using UnityEngine;
using System.Collections.Generic;

public class NGUIGemSpawner : MonoBehaviour
{

	public static NGUIGemSpawner Instance;

	[SerializeField]
	private GameObject gem;

	[SerializeField]
	private GameObject rotatingGem;

	[SerializeField]
	private GameObject obstacles;


	List<GameObject> gemPool = new System.Collections.Generic.List<GameObject>();
	
	void Awake ()
	{
		Instance = this;
	}
	
	public GameObject spawnPointGem(Vector2 gemOffset)
	{
		GameObject pooledGem = NGUIPlatformSpawner.Instance.SearchPool(gemPool);
		if (pooledGem != null)
		{
			pooledGem.SetActive (true);
		}else if (pooledGem == null) {
			pooledGem = NGUITools.AddChild (obstacles, gem);
			gemPool.Add (pooledGem);
		}
		pooledGem.transform.localPosition = gemOffset;
		return pooledGem;
	}

    /// <summary>
    /// Rotating gems are created fresh on every call and never enter gemPool, so they are not
    /// reused.
    /// </summary>
    public GameObject spawnRotatingGem()
    {
        return NGUITools.AddChild(obstacles, rotatingGem);
    }
}
