/*
 * Scrolls a score line vertically with the shared drop speed and destroys it below local y -2500.
 * When the Player touches it, it spawns a pooled record effect, plays the BreakRecord sound and
 * starts its fade-out tween.
 */
using UnityEngine;

public class ScoreLineController : MonoBehaviour {

    public GameObject CollectGemEffect;
    public TweenAlpha fadeOut;

    private void Awake()
    {
        // Replaces any prefab set in the Inspector.
        CollectGemEffect = Resources.Load("Prefabs/BreakRecordEffect") as GameObject;
    }

    // Update is called once per frame
    void Update()
    {
        transform.Translate(new Vector2(0, NGUIGameController.Instance.DropDownSpeed) * Time.deltaTime);

        if (transform.localPosition.y < -2500)
        {
            Destroy(gameObject);
        }

    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            ReuseableObjectManager.Instantiate(CollectGemEffect, transform.position, Quaternion.identity);
            SoundManager.Instance.Play("BreakRecord");
            fadeOut.PlayForward();

        }
    }

}
