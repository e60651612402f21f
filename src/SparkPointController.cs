/*
 * Keeps a static instance that spawns a spark particle effect at sparkPoint the first time
 * DisplaySparks is called, and afterwards plays or stops that effect.
 */
using UnityEngine;

public class SparkPointController : MonoBehaviour
{

    public static SparkPointController Instance;

    [SerializeField]
    private GameObject sparkPoint;

    public GameObject CollectGemEffect;
    private ParticleSystem sparkSystem;

    void Awake()
    {
        Instance = this;
        CollectGemEffect = Resources.Load("Prefabs/SparkEffect") as GameObject;
    }

    public void DisplaySparks(bool show)
    {
        if (sparkSystem == null)
        {
            // Uses Unity's Instantiate, not the pool, and runs only once. Later calls just toggle
            // this system, which follows sparkPoint because it is parented to it.
            sparkSystem = (Instantiate(CollectGemEffect, sparkPoint.transform.position, Quaternion.identity) as GameObject).GetComponent<ParticleSystem>();
            sparkSystem.transform.parent = sparkPoint.transform;
        }

        if (show == true)
        {
            sparkSystem.Play();
        }
        else
        {
            sparkSystem.Stop();
        }
    }
}
