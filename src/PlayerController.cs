/*
 * Drives the player's vertical motion each physics step. Holding input sets a fixed upward
 * velocity. Releasing it adds a downward force until the fall speed reaches MAX_DROP_VELOCITY.
 * Once playerGameOver is set, the body spins and sinks at a constant speed until it is below y =
 * -3, and then it deactivates. The burst emitter and the looping float sound follow the same
 * pressed or released state.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour
{
    public const float FLY_VELOCITY = 1f;
    public const float DROP_DECELERATION = -7.5f;
    public const float MAX_DROP_VELOCITY = -0.6f;
    public const float DEATH_DROP_VELOCITY = -1f;

    //player's height as reference to raycast hit distance
    const float characterHeight = 0.2f;
    public static PlayerController Instance;

    private Rigidbody2D player;
    [HideInInspector]
    public bool playerGameOver;
    [SerializeField]
    private ParticleSystem boosterEffect;
    [SerializeField]
    private ParticleEmitter burstSystem;
    bool isBooster;
    bool isBursting;

    void Start()
    {
        Instance = this;
        player = this.rigidbody2D;
        playerGameOver = false;
    }

    void FixedUpdate()
    {
        // Accelerate still runs after game over; its press branch is gated, so only the release
        // branch can act then.
        Accelerate();

        if (playerGameOver)
        {
            FallToDeath();
        }
    }

    public void Accelerate()
    {
        if (!NGUIGameController.Instance.IsGameOver && !playerGameOver && InputController.IsPressing)
        {
            // isBursting keeps the emitter from being re-enabled on every step while input is
            // held.
            if (!isBursting)
            {
                PlayBurst(true);
            }
            player.velocity = new Vector2(0, FLY_VELOCITY);
            CharacterController.Instance.CharacterAnimation.state.SetAnimation(0, "fly_anm", true);
            SoundManager.Instance.PlayExclusively("GhostFloating");
        }

        if (!InputController.IsPressing)
        {
            // The force is added only while the y velocity is above -0.6. For example, after
            // releasing at 1, the push continues each step until the velocity falls to -0.6, and
            // then it stops.
            if (player.velocity.y > MAX_DROP_VELOCITY)
            {
                PlayBurst(false);
                player.AddForce(new Vector2(0, DROP_DECELERATION), ForceMode2D.Force);
                SoundManager.Instance.StopExclusiveSounds("GhostFloating");
            }
        }
    }

    void FallToDeath()
    {
        SoundManager.Instance.StopExclusiveSounds("GhostFloating");
        // 999 degrees per second, scaled by the fixed step.
        transform.Rotate(0f, 0f, 999f * Time.fixedDeltaTime);
        // Velocity is overwritten on every step, so the death fall stays at a steady -1 whatever
        // the earlier motion was.
        player.velocity = new Vector2(0f, DEATH_DROP_VELOCITY);

        StopParticleEffect();
        PlayBurst(false);
        if (transform.position.y < -3)
        {
            gameObject.SetActive(false);
        }
    }

    public void PlayParticleEffect()
    {
        isBooster = true;
        boosterEffect.Play();
    }

    void StopParticleEffect()
    {
        isBooster = false;
        boosterEffect.Stop();
    }

    /// <summary>
    /// Keeps isBursting matched with the emitter, so Accelerate's check reflects the real emitter
    /// state.
    /// </summary>
    public void PlayBurst(bool isPlay)
    {
        isBursting = isPlay;
        burstSystem.emit = isPlay;
    }
}
