/*
 * Deactivates its GameObject once its particle system stops, when IsInactiveAtTheEndOfEmittion is
 * set.
 */
using UnityEngine;

public class ParticleController : MonoBehaviour {

    ParticleSystem pSystem = null;
    public bool IsInactiveAtTheEndOfEmittion = true;

    void Awake()
    {
        pSystem = this.particleSystem;
    }

    void Update()
    {
        if (IsInactiveAtTheEndOfEmittion && pSystem.isStopped)
        {
            gameObject.SetActive(false);
        }
    }
}
