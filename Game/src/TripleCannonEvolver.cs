/*
 * Plays an evolve effect once the living player comes within RadarRange. While the effect runs, it
 * spins the object each frame, starts five particle systems, and lowers the material's _Amount
 * value from 1 toward 0 at EvolveSpeed per second. When the value reaches zero, Appeared stops
 * everything from advancing. Reset restores the value, the flags and the stopped particles so the
 * effect can run again.
 */
using System.Linq;
using UnityEngine;

public class TripleCannonEvolver : MonoBehaviour
{
    public float EvolveSpeed;
    public float RadarRange;
    public bool DontPlayEvolveSound;
    public GameObject InnerRight;
    public GameObject InnerLeft;
    public GameObject RedEmmision;
    public GameObject GreenEmmision;
    public GameObject BlueEmmision;

    public float RotateSpeed;

    private Material ShaderMaterial { get; set; }
    private AudioSource EvolveAudio { get; set; }
    private bool AudioPlayed { get; set; }
    private ParticleSystem InnerRightParticles { get; set; }
    private ParticleSystem InnerLeftParticles { get; set; }
    private ParticleSystem RedEmmisionParticles { get; set; }
    private ParticleSystem GreenEmmisionParticles { get; set; }
    private ParticleSystem BlueEmmisionParticles { get; set; }
    private float Amount;

    void Start()
    {
        // Renderer.material gives this renderer its own material instance, so changing _Amount
        // doesn't affect other objects.
        ShaderMaterial = GetComponent<Renderer>().material;
        Amount = 1f;

        ShaderMaterial.SetFloat("_Amount", 1f);

        Appeared = false;
        ParticlesInitialized = false;

        InnerRightParticles = InnerRight.GetComponent<ParticleSystem>();
        InnerLeftParticles = InnerLeft.GetComponent<ParticleSystem>();
        RedEmmisionParticles = RedEmmision.GetComponent<ParticleSystem>();
        GreenEmmisionParticles = GreenEmmision.GetComponent<ParticleSystem>();
        BlueEmmisionParticles = BlueEmmision.GetComponent<ParticleSystem>();

        StopParticles();

        // Picks the AudioSource whose clip is named Evolve. If there is none, this is null and
        // PlaySound skips playback.
        EvolveAudio =
            GetComponents<AudioSource>().Where(it => it.clip.name == "Evolve").FirstOrDefault();
    }

    private void StartParticles()
    {
        InnerRightParticles.Play();
        InnerLeftParticles.Play();
        RedEmmisionParticles.Play();
        GreenEmmisionParticles.Play();
        BlueEmmisionParticles.Play();
    }

    private void StopParticles()
    {
        InnerRightParticles.Stop();
        InnerLeftParticles.Stop();
        RedEmmisionParticles.Stop();
        GreenEmmisionParticles.Stop();
        BlueEmmisionParticles.Stop();
    }

    private bool Appeared { get; set; }
    private bool ParticlesInitialized { get; set; }

    void Update()
    {
        if (!Appeared)
        {
            if ((Vector3.Distance(GameSession.PlayerPosition, gameObject.transform.position) <= RadarRange) && GameSession.PlayerIsAlive)
            {
                PlaySound();

                // The rotation is per frame, not per second, so the spin rate depends on frame
                // rate.
                transform.Rotate(0, 0, RotateSpeed * -1);

                // The guard calls Play only once per cycle, instead of restarting the particles
                // every frame.
                if (!ParticlesInitialized)
                {
                    ParticlesInitialized = true;
                    StartParticles();
                }

                // With EvolveSpeed 0.5, _Amount goes from 1 to 0 in about two seconds.
                Amount -= EvolveSpeed * Time.deltaTime;
                ShaderMaterial.SetFloat("_Amount", Amount);

                // Appeared once Amount reaches or passes zero, which ends the spin.
                Appeared = (Amount <= 0);
            }
        }
    }

    void PlaySound()
    {
        // DontPlayEvolveSound mutes the effect, and AudioPlayed limits it to one play until Reset.
        if (!DontPlayEvolveSound && !AudioPlayed && (EvolveAudio != null))
        {
            AudioPlayed = true;
            EvolveAudio.PlayOneShot(EvolveAudio.clip);
        }
    }

    public void Reset()
    {
        Appeared = false;
        AudioPlayed = false;
        Amount = 1f;
        ShaderMaterial.SetFloat("_Amount", 1f);
        ParticlesInitialized = false;
        // Particles are stopped last so a reset effect shows nothing until the player is in range
        // again.
        StopParticles();
    }
}
