/*
 * Reveals a ring hazard when the alive player comes within RadarRange of the ring's current
 * position. On approach it picks one of three colors, activates that color's inner and outer
 * particle objects and sets the tag to KillerRed, KillerGreen or KillerBlue. Each frame in range
 * it spins the holder, ring and emitter, starts the particles once, plays the evolve sound once,
 * and lowers the shared _Amount on three materials until it reaches zero. Start caches the
 * materials, particle systems and collider that Update and Reset rely on, and Reset returns the
 * ring to its hidden state.
 */
using UnityEngine;

/// <summary>
/// A ring hazard that chooses red, green or blue on approach and tags its collider to match, so the
/// player must carry that color to pass.
/// </summary>
public class RGBRingBrain : MonoBehaviour {
    public GameObject OuterHolder;
    public GameObject Ring;
    public GameObject RightOuter;
    public GameObject LeftOuter;
    public GameObject RedInner;
    public GameObject GreenInner;
    public GameObject BlueInner;
    public GameObject RedOuter;
    public GameObject GreenOuter;
    public GameObject BlueOuter;
    public GameObject HelixEmmiter;
    /// <summary>
    /// ChooseColor writes the tag through this collider, and PlayerBrain reads that tag on
    /// collision and trigger entry.
    /// </summary>
    private Collider RingCollider;

    public bool DontPlayEvolveSound;

    public float EvolveSpeed;
    public float RadarRange;

    private AudioSource EvolveAudio {
        get; set;
    }

    private Material RingMaterial {
        get; set;
    }

    private Material RightOuterMaterial {
        get; set;
    }

    private Material LeftOuterMaterial {
        get; set;
    }

    private ParticleSystem RedInnerParticles {
        get; set;
    }

    private ParticleSystem GreenInnerParticles {
        get; set;
    }

    private ParticleSystem BlueInnerParticles {
        get; set;
    }

    private ParticleSystem RedOuterParticles {
        get; set;
    }

    private ParticleSystem GreenOuterParticles {
        get; set;
    }

    private ParticleSystem BlueOuterParticles {
        get; set;
    }

    private bool AudioPlayed {
        get; set;
    }

    private float Amount {
        get; set;
    }

    private bool Appeared {
        get; set;
    }

    private bool ParticlesInitialized {
        get; set;
    }

    /// <summary>
    /// ChooseColor runs here once so the tag is set before the first approach; it runs again on
    /// approach after each Reset.
    /// </summary>
    void Start() {
        Amount = 1.0f;
        Appeared = false;
        ParticlesInitialized = false;

        RingMaterial = Ring.GetComponent<Renderer>().material;
        RightOuterMaterial = RightOuter.GetComponent<Renderer>().material;
        LeftOuterMaterial = LeftOuter.GetComponent<Renderer>().material;
        // Materials begin at _Amount 1, the same starting value Amount holds, so the first
        // in-range frame continues from there without a jump.
        RingMaterial.SetFloat("_Amount", 1f);
        RightOuterMaterial.SetFloat("_Amount", 1f);
        LeftOuterMaterial.SetFloat("_Amount", 1f);

        RedInnerParticles = RedInner.GetComponent<ParticleSystem>();
        GreenInnerParticles = GreenInner.GetComponent<ParticleSystem>();
        BlueInnerParticles = BlueInner.GetComponent<ParticleSystem>();
        RedOuterParticles = RedOuter.GetComponent<ParticleSystem>();
        GreenOuterParticles = GreenOuter.GetComponent<ParticleSystem>();
        BlueOuterParticles = BlueOuter.GetComponent<ParticleSystem>();

        RingCollider = GetComponent<Collider>();

        ChooseColor();

        // Particles stay stopped until Update sees the player in range for the first time.
        StopParticles();
        EvolveAudio = GetComponent<AudioSource>();
    }

    private void StartParticles() {
        RedInnerParticles.Play();
        GreenInnerParticles.Play();
        BlueInnerParticles.Play();
        RedOuterParticles.Play();
        GreenOuterParticles.Play();
        BlueOuterParticles.Play();
    }

    private void StopParticles() {
        RedInnerParticles.Stop();
        GreenInnerParticles.Stop();
        BlueInnerParticles.Stop();
        RedOuterParticles.Stop();
        GreenOuterParticles.Stop();
        BlueOuterParticles.Stop();
    }

    private bool PickedColor {
        get; set;
    }

    void Update() {
        if (!Appeared) {
            // Distance is measured from the ring's present position. If the player leaves range or
            // dies mid-fade, Amount simply holds its value until the next frame in range.
            if (Vector3.Distance(GameSession.PlayerPosition, gameObject.transform.position) <= RadarRange && GameSession.PlayerIsAlive) {
                // PickedColor starts false, so the first approach also rolls again and replaces
                // the color chosen in Start.
                if (!PickedColor) {
                    ChooseColor();
                    PickedColor = true;
                }
                // These rotations are per frame rather than per second, so the spin rate follows
                // the frame rate.
                OuterHolder.transform.Rotate(0f, 0f, 1f);
                Ring.transform.Rotate(0f, 0f, 0.5f);
                HelixEmmiter.transform.Rotate(0f, 0f, -1f);
                // ParticlesInitialized keeps Play from being called every frame; only Reset clears
                // it.
                if (!ParticlesInitialized) {
                    ParticlesInitialized = true;
                    StartParticles();
                }
                PlaySound();
                // Amount falls from 1 toward 0; until it reaches or passes 0 the ring keeps
                // spinning and fading.
                Amount -= EvolveSpeed * Time.deltaTime;
                RingMaterial.SetFloat("_Amount", Amount);
                RightOuterMaterial.SetFloat("_Amount", Amount);
                LeftOuterMaterial.SetFloat("_Amount", Amount);
                // For example, with EvolveSpeed 0.5 at 60 frames per second, Amount drops about
                // 0.0083 per frame and reaches 0 after roughly 120 frames, or two seconds. Once
                // Appeared is true, Update does nothing, so spinning stops too.
                Appeared = Amount <= 0.0f;
            }
        }
    }

    private void PlaySound() {
        // The sound plays once per reveal, and only when an AudioSource exists and the flag allows
        // it.
        if (!DontPlayEvolveSound && !AudioPlayed && EvolveAudio != null) {
            AudioPlayed = true;
            EvolveAudio.PlayOneShot(EvolveAudio.clip);
        }
    }

    private void ChooseColor() {
        // The upper bound is exclusive for ints, so this yields 1, 2 or 3.
        int randomColor = Random.Range(1, 4);
        switch (randomColor) {
            case 1:
                RedInner.SetActive(true);
                GreenInner.SetActive(false);
                BlueInner.SetActive(false);
                RedOuter.SetActive(true);
                GreenOuter.SetActive(false);
                BlueOuter.SetActive(false);
                // Setting a component's tag sets the tag of its GameObject, so the whole ring
                // object carries the killer tag.
                RingCollider.tag = "KillerRed";
                break;

            case 2:
                RedInner.SetActive(false);
                GreenInner.SetActive(true);
                BlueInner.SetActive(false);
                RedOuter.SetActive(false);
                GreenOuter.SetActive(true);
                BlueOuter.SetActive(false);
                RingCollider.tag = "KillerGreen";
                break;

            case 3:
                RedInner.SetActive(false);
                GreenInner.SetActive(false);
                BlueInner.SetActive(true);
                RedOuter.SetActive(false);
                GreenOuter.SetActive(false);
                BlueOuter.SetActive(true);
                RingCollider.tag = "KillerBlue";
                break;

            // Random.Range(1, 4) never reaches this case, so the previous color setup would stay.
            default:
                break;
        }
    }

    /// <summary>
    /// Stops the particles and clears PickedColor, so the next approach rolls a new color.
    /// </summary>
    public void Reset() {
        Appeared = false;
        AudioPlayed = false;
        Amount = 1.0f;
        // The active particle objects and the tag are left unchanged here; the old color stays in
        // effect until the next approach calls ChooseColor.
        RingMaterial.SetFloat("_Amount", 1f);
        RightOuterMaterial.SetFloat("_Amount", 1f);
        LeftOuterMaterial.SetFloat("_Amount", 1f);
        ParticlesInitialized = false;
        PickedColor = false;
        StopParticles();
    }
}
