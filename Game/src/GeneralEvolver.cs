/*
 * Animates this renderer's shader float "_Amount" from 1 down to 0 once the player is alive and
 * within RadarRange, and plays the evolve clip once when this starts. Start sets up the material
 * and the audio. Each Update in range lowers the value and sets Appeared when it reaches 0, which
 * ends the animation. Reset restores the start state so the animation can run again.
 */
using UnityEngine;

public class GeneralEvolver : MonoBehaviour
{
    public Material ShaderMaterial;
    public float EvolveSpeed;
    public float RadarRange;
    public bool DontPlayEvolveSound;
    private AudioSource EvolveAudio
    {
        get;
        set;
    }
    private bool AudioPlayed
    {
        get;
        set;
    }
    private float Amount
    {
        get;
        set;
    }

    private void Start()
    {
        // Replaces any ShaderMaterial set in the inspector with this renderer's own material
        // instance.
        this.ShaderMaterial = base.GetComponent<Renderer>().material;
        this.Amount = 1f;
        this.ShaderMaterial.SetFloat("_Amount", 1f);
        this.Appeared = false;
        this.EvolveAudio = base.GetComponent<AudioSource>();
    }
    private bool Appeared
    {
        get;
        set;
    }
    private void Update()
    {
        if (!this.Appeared && Vector3.Distance(GameSession.PlayerPosition, base.gameObject.transform.position) <= this.RadarRange && GameSession.PlayerIsAlive)
        {
            this.PlaySound();
            // Scaled by frame time: with EvolveSpeed 2 and a 0.016 s frame, Amount drops by 0.032,
            // so going from 1 to 0 takes about half a second.
            this.Amount -= this.EvolveSpeed * Time.deltaTime;
            this.ShaderMaterial.SetFloat("_Amount", this.Amount);
            // Amount stops changing once a step reaches or passes 0.
            this.Appeared = (this.Amount <= 0f);
        }
    }

    private void PlaySound()
    {
        // AudioPlayed limits the clip to the first frame in range. Without an AudioSource the
        // sound is skipped.
        if (!this.DontPlayEvolveSound && !this.AudioPlayed && this.EvolveAudio != null)
        {
            this.AudioPlayed = true;
            this.EvolveAudio.PlayOneShot(this.EvolveAudio.clip);
        }
    }

    public void Reset()
    {
        this.Appeared = false;
        this.AudioPlayed = false;
        this.Amount = 1f;
        this.ShaderMaterial.SetFloat("_Amount", 1f);
    }
}
