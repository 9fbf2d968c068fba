/*
 * Makes a hidden mine appear as the player nears it. Start hides it through each material's
 * _Amount value and turns the explosion off. Once the live player is within RadarRange of the
 * starting spot, Update fades _Amount down and may shift the mine sideways once. Contact with the
 * player turns the explosion object on, and Reset returns the mine to its hidden state for another
 * approach.
 */
using UnityEngine;

public class RGBMineBrain : MonoBehaviour {
    public GameObject MineSphere;
    public GameObject MineBody;
    public bool DontPlayEvolveSound;
    public bool CanMove;
    public float MoveDistance;
    public float EvolveSpeed;
    public float RadarRange;
    public GameObject Explosion;

    private Vector3 OriginalPosition {
        get; set;
    }

    private bool AudioPlayed {
        get; set;
    }

    private Material MineSphereMaterial {
        get; set;
    }

    private Material MineBodyMaterial {
        get; set;
    }

    private AudioSource EvolveAudio {
        get; set;
    }

    private float Amount {
        get; set;
    }

    private bool Appeared {
        get; set;
    }

    void Start() {
        // The starting spot is kept so radar distance and any random shift are measured from it,
        // not from a shifted position; repeated shifts therefore never add up.
        OriginalPosition = new Vector3(transform.position.x, transform.position.y, transform.position.z);
        Appeared = false;
        LocationIsSet = false;
        Amount = 1.0f;
        MineSphereMaterial = MineSphere.GetComponent<Renderer>().material;
        MineBodyMaterial = MineBody.GetComponent<Renderer>().material;
        HideMine();
        EvolveAudio = GetComponent<AudioSource>();
    }

    void Update() {
        if (!Appeared) {
            if (Vector3.Distance(GameSession.PlayerPosition, OriginalPosition) <= RadarRange && GameSession.PlayerIsAlive) {
                if (!LocationIsSet && CanMove) {
                    SetLocation();
                    LocationIsSet = true;
                }
                PlaySound();
                // Amount falls from 1 toward 0, and Appeared is set once it reaches or passes 0.
                Amount -= EvolveSpeed * Time.deltaTime;
                MineBodyMaterial.SetFloat("_Amount", Amount);
                MineSphereMaterial.SetFloat("_Amount", Amount);
                // With EvolveSpeed 2, Amount reaches 0 after half a second; the last value written
                // to the materials may be below 0.
                Appeared = Amount <= 0.0f;
            }
        }
    }

    void OnCollisionEnter(Collision collision) {
        if (collision.gameObject.name == "Player") {
            Explosion.SetActive(true);
        }
    }

    private bool LocationIsSet {
        get; set;
    }

    private void SetLocation() {
        // The offset is drawn between -MoveDistance and MoveDistance and applied on x only.
        float MoveAmount = Random.Range(MoveDistance * -1.0f, MoveDistance);

        gameObject.transform.position = new Vector3(OriginalPosition.x + MoveAmount, OriginalPosition.y, OriginalPosition.z);
    }


    private void PlaySound() {
        // The evolve clip plays at most once per appearance, since only Reset clears AudioPlayed;
        // without an AudioSource the sound is skipped.
        if (!DontPlayEvolveSound && !AudioPlayed && EvolveAudio != null) {
            AudioPlayed = true;
            EvolveAudio.PlayOneShot(EvolveAudio.clip);
        }
    }

    private void HideMine() {
        MineBodyMaterial.SetFloat("_Amount", 1.0f);
        MineSphereMaterial.SetFloat("_Amount", 1.0f);
        Explosion.SetActive(false);
    }

    /// <summary>
    /// Reset does not move the mine back; the next SetLocation recomputes its place from the
    /// starting spot.
    /// </summary>
    public void Reset() {
        LocationIsSet = false;
        Appeared = false;
        AudioPlayed = false;
        Amount = 1.0f;
        HideMine();
    }
}
