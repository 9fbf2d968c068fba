/*
 * Drives the player ball: it turns physics contacts and trigger overlaps into grounding, color
 * changes, deaths and checkpoint saves, and it applies jumps through its Rigidbody. Collision and
 * trigger handlers switch on both the other object's tag and its name, so one contact can run both
 * paths. The current color is kept twice, as the string PlayerColor checked against tagged killers
 * and as the Color CurrentColor checked against colored floors. SwitchColor keeps the two in step
 * and pushes the matching tint into the material. Die and Spawn move the shared GameSession flags
 * between the dead and live states, and Die also counts the attempt and saves.
 */
using UnityEngine;

public class PlayerBrain : MonoBehaviour {
    public GameObject RedExplosionGO;
    public GameObject GreenExplosionGO;
    public GameObject BlueExplosionGO;
    public GameObject NeutralExplosionGO;
    /// <summary>
    /// Backing field for IsGrounded; only the setter below adds side effects, so assign through the
    /// property.
    /// </summary>
    private bool _IsGrounded;
    public GameObject PlayerRef;
    public AudioClip CollectibleSound;
    public AudioClip JumpSound;

    /// <summary>
    /// Setting true restores the drag to 3, resets the jump budget to 600 and marks the session as
    /// respawned; setting false changes nothing but the flag.
    /// </summary>
    public bool IsGrounded {
        get {
            return _IsGrounded;
        }
        set {
            _IsGrounded = value;

            if (_IsGrounded) {
                PlayerBody.drag = 3.0f;
                JumpHeight = 600.0f;
            }

            if (_IsGrounded) {
                GameSession.PlayerHasRespawned = true;
            }
        }
    }

    private float MaxHeight {
        get {
            return 1050.0f;
        }
    }

    private float JumpStep {
        get {
            return 50.0f;
        }
    }

    /// <summary>
    /// Force used by the first jump from the ground; it is 0 until the player is first grounded,
    /// and each airborne step in Jump raises it toward MaxHeight.
    /// </summary>
    private float JumpHeight {
        get; set;
    }

    private float MaxVelocity {
        get {
            return 11.5f;
        }
    }

    public bool Alive {
        get; set;
    }

    //Color
    private Material InnerMaterial {
        get; set;
    }

    private Material RimMaterial {
        get; set;
    }

    private Color InnerRed {
        get; set;
    }

    private Color RimRed {
        get; set;
    }

    private Color InnerGreen {
        get; set;
    }

    private Color RimGreen {
        get; set;
    }

    private Color InnerBlue {
        get; set;
    }

    private Color RimBlue {
        get; set;
    }

    private Color InnerGray {
        get; set;
    }

    private Color RimGray {
        get; set;
    }
    //Color

    private AudioSource PlayerMouth {
        get; set;
    }

    private Rigidbody PlayerBody {
        get; set;
    }

    private ConstantForce PlayerForce {
        get; set;
    }

    // Use this for initialization
    void Start() {
        // Resets session state for a fresh attempt; StageTries starts at 1 and
        // FinalizeDeathForTriesAndScore adds one per counted death.
        GameSession.Respawned = false;
        GameSession.StageTries = 1;
        GameSession.CurrentLevel = Application.loadedLevel;
        GameSession.PlayerBrain.Alive = true;
        GameSession.PlayerIsAlive = true;
        gameObject.SetActive(true);
        CanJump = true;

        // The player begins at the session's spawn point, which a CheckPoint trigger can move.
        gameObject.transform.position = GameSession.SpawnPoint;

        // Until SetComponents runs, PlayerMouth, PlayerBody and PlayerForce are null, so Jump and
        // the collision handlers depend on Start having run.
        SetRenderers();
        SetColors();
        SetComponents();
    }

    private void SetComponents() {
        PlayerMouth = GetComponent<AudioSource>();
        PlayerBody = GetComponent<Rigidbody>();
        PlayerForce = GetComponent<ConstantForce>();
    }

    /// <summary>
    /// Each pair has identical inner and rim values at half alpha; gray is the neutral look applied
    /// after landing on plain platforms.
    /// </summary>
    private void SetColors() {
        InnerRed = new Color(0.75f, 0.0f, 0.0f, 0.5f);
        RimRed = new Color(0.75f, 0.0f, 0.0f, 0.5f);

        InnerGreen = new Color(0.0f, 0.75f, 0, 0.5f);
        RimGreen = new Color(0.0f, 0.75f, 0, 0.5f);

        InnerBlue = new Color(0.0f, 0.3f, 0.75f, 0.5f);
        RimBlue = new Color(0.0f, 0.3f, 0.75f, 0.5f);

        InnerGray = new Color(0.5f, 0.5f, 0.5f, 0.5f);
        RimGray = new Color(0.5f, 0.5f, 0.5f, 0.5f);
    }

    private void SetRenderers() {
        // Both properties take the renderer's material, so the inner and rim colors land on the
        // same material through different shader properties.
        InnerMaterial = GetComponent<Renderer>().material;
        RimMaterial = GetComponent<Renderer>().material;
    }

    private bool CanJump {
        get; set;
    }

    /// <summary>
    /// The first call while grounded plays the sound and pushes up by JumpHeight. Later calls while
    /// airborne add 50 each until JumpHeight reaches 1050, which is 600 plus nine steps of 50, so
    /// holding jump adds up to 450 more force. Nothing happens while CanJump is false, as it is on
    /// a moving elevator or platform.
    /// </summary>
    public void Jump() {
        if (CanJump) {
            if (IsGrounded) {
                PlayerMouth.PlayOneShot(JumpSound, 1f);
                PlayerBody.AddForce(Vector3.up * JumpHeight);
                IsGrounded = false;
            }
            else if (!IsGrounded && JumpHeight < MaxHeight) {
                JumpHeight += JumpStep;
                PlayerBody.AddForce(Vector3.up * JumpStep);
            }
        }
    }

    private Color CurrentColor {
        get; set;
    }

    public string PlayerColor {
        get; private set;
    }

    /// <summary>
    /// PlayerColor takes the string as given, but CurrentColor becomes gray for anything other than
    /// red, green or blue, so an unknown name leaves PlayerColor holding that string while
    /// CurrentColor and the tint are gray.
    /// </summary>
    public void SwitchColor(string color) {
        PlayerColor = color;
        Color col = Color.gray;
        switch (color) {
            case "red":
                col = Color.red;
                break;

            case "green":
                col = Color.green;
                break;

            case "blue":
                col = Color.blue;
                break;

            case "gray":
                col = Color.gray;
                break;

            default:
                break;
        }

        CurrentColor = col;

        ChangeColor();
    }

    /// <summary>
    /// Compares against the Unity preset colors assigned in SwitchColor and writes the matching
    /// pair into _InnerColor and _RimColor; a color matching none of the four leaves the material
    /// unchanged.
    /// </summary>
    private void ChangeColor() {
        if (CurrentColor == Color.red) {
            InnerMaterial.SetColor("_InnerColor", InnerRed);
            RimMaterial.SetColor("_RimColor", RimRed);
        }
        else if (CurrentColor == Color.green) {
            InnerMaterial.SetColor("_InnerColor", InnerGreen);
            RimMaterial.SetColor("_RimColor", RimGreen);
        }
        else if (CurrentColor == Color.blue) {
            InnerMaterial.SetColor("_InnerColor", InnerBlue);
            RimMaterial.SetColor("_RimColor", RimBlue);
        }
        else if (CurrentColor == Color.gray) {
            InnerMaterial.SetColor("_InnerColor", InnerGray);
            RimMaterial.SetColor("_RimColor", RimGray);
        }
    }

    /// <summary>
    /// The tag pass runs first, and its tag is handed on so the name pass can tell a killer
    /// PongerLower from a plain one; both passes run even if the tag pass has already called Die.
    /// </summary>
    void OnCollisionEnter(Collision collision) {
        string objectTag = CheckCollisionEnterTag(collision);

        CheckCollisionEnterName(collision, objectTag);
    }

    /// <summary>
    /// Landing on any of the listed neutral platforms resets the player to gray, dropping any
    /// earlier color.
    /// </summary>
    private void CheckCollisionEnterName(Collision collision, string objectTag) {
        string objectName = collision.gameObject.name;

        switch (objectName) {
            case "Platform":
            case "AnimatedPlatform":
            case "Slider":
            case "NeutralFloor":
            case "EVLeftFracPlatform":
            case "EVMidlleFracturedPlatform":
                SwitchColor("gray");
                break;

            case "PongerLower":
                if (!objectTag.Contains("Killer")) {
                    SwitchColor("gray");
                }
                break;

            // Boarding the elevator turns off the constant force and jumping until the elevator
            // stops or OnCollisionExit turns them back on.
            case "EnergyVerseElevator":
                SwitchColor("gray");
                PlayerForce.enabled = CanJump = false;
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// Colored killer tags kill unless PlayerColor matches, plain killer tags kill outright, and
    /// the two floor tags ground the player; the tag is returned unchanged for the name pass.
    /// </summary>
    private string CheckCollisionEnterTag(Collision collision) {
        string objectTag = collision.gameObject.tag;
        switch (objectTag) {
            case "KillerRed":
                CheckPlayerRed();
                break;

            case "KillerGreen":
                CheckPlayerGreen();
                break;

            case "KillerBlue":
                CheckPlayerBlue();
                break;

            case "Floor":
                IsGrounded = true;
                break;

            case "NeutralFloor":
                IsGrounded = true;
                SwitchColor("gray");
                break;

            //Killers
            case "Killer":
            case "KillerDrone":
            case "KillerShot":
                Die();
                break;

            case "ColoredKiller":
                CheckCollisionEnterTagColoredKiller(collision);
                break;

            default:
                break;
        }
        return objectTag;
    }

    /// <summary>
    /// Spawned projectiles share the ColoredKiller tag, so their color comes from the instance
    /// name, which carries Unity's "(Clone)" suffix; any other name is ignored.
    /// </summary>
    private void CheckCollisionEnterTagColoredKiller(Collision collision) {
        string objectName = collision.gameObject.name;

        switch (objectName) {
            case "CannonballRed(Clone)":
            case "RedDroneShot(Clone)":
                CheckPlayerRed();
                break;

            case "CannonballGreen(Clone)":
            case "GreenDroneShot(Clone)":
                CheckPlayerGreen();
                break;

            case "CannonballBlue(Clone)":
            case "BlueDroneShot(Clone)":
                CheckPlayerBlue();
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// These killer checks compare the PlayerColor string, while the floor checks further down
    /// compare CurrentColor.
    /// </summary>
    private void CheckPlayerBlue() {
        if (PlayerColor != "blue") {
            Die();
        }
    }

    private void CheckPlayerGreen() {
        if (PlayerColor != "green") {
            Die();
        }
    }

    private void CheckPlayerRed() {
        if (PlayerColor != "red") {
            Die();
        }
    }

    /// <summary>
    /// Runs on every physics step while contact lasts, so standing on a colored floor or ponger
    /// kills as soon as the current color stops matching, not only on landing.
    /// </summary>
    void OnCollisionStay(Collision collision) {
        string objectName = collision.gameObject.name;
        switch (objectName) {
            case "Killer":
                Die();
                break;

            case "RedFloor":
            case "RedPonger":
                CheckCurrentRed();
                break;

            case "GreenFloor":
            case "GreenPonger":
                CheckCurrentGreen();
                break;

            case "BlueFloor":
            case "BluePonger":
                CheckCurrentBlue();
                break;

            case "AnimatedPlatform":
                // While the platform moves, the constant force and jumping are off; both return
                // once IsMoving reads false.
                AnimatedPlatormBrain aplat = collision.gameObject.GetComponent<AnimatedPlatormBrain>();
                PlayerForce.enabled = CanJump = !aplat.IsMoving;
                break;

            case "EnergyVerseElevator":
                HandleEVElevator(collision);
                break;

            // Re-grounds the player on each step of contact, which also keeps resetting JumpHeight
            // to 600 and drag to 3.
            case "EVLeftFracPlatform":
                IsGrounded = true;
                break;

            case "EVMidlleFracturedPlatform":
                IsGrounded = true;
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// While the elevator moves, PlayerRef is parented to it so the player rides along with jumping
    /// blocked; once it stops, PlayerRef is unparented and force and jumping return.
    /// </summary>
    private void HandleEVElevator(Collision collision) {
        EnergyVerseElevatorBrain elev = collision.gameObject.GetComponent<EnergyVerseElevatorBrain>();
        PlayerForce.enabled = CanJump = !elev.IsMoving;
        if (CanJump) {
            PlayerRef.transform.parent = null;
        }
        else {
            PlayerRef.transform.parent = collision.transform;
        }
    }

    private void CheckCurrentBlue() {
        if (CurrentColor != Color.blue) {
            Die();
        }
    }

    private void CheckCurrentGreen() {
        if (CurrentColor != Color.green) {
            Die();
        }
    }

    private void CheckCurrentRed() {
        if (CurrentColor != Color.red) {
            Die();
        }
    }

    void OnCollisionExit(Collision collision) {
        // Only the Floor tag ungrounds on exit; other surfaces that grounded the player leave
        // IsGrounded true until a jump or Die clears it.
        if (collision.gameObject.tag == "Floor") {
            IsGrounded = false;
        }

        if (collision.gameObject.name == "EnergyVerseElevator") {
            PlayerForce.enabled = CanJump = true;
        }
    }

    /// <summary>
    /// Name handling runs before tag handling, so a checkpoint or collectible is processed even
    /// when the same trigger also kills.
    /// </summary>
    void OnTriggerEnter(Collider collider) {
        CheckOnTriggerEnterName(collider);

        CheckOnTriggerEnterTag(collider);
    }

    private void CheckOnTriggerEnterTag(Collider collider) {
        string objectTag = collider.gameObject.tag;
        switch (objectTag) {
            case "KillerRed":
                CheckPlayerRed();
                break;

            case "KillerGreen":
                CheckPlayerGreen();
                break;

            case "KillerBlue":
                CheckPlayerBlue();
                break;

            case "Killer":
                Die();
                break;

            default:
                break;
        }
    }

    private void CheckOnTriggerEnterName(Collider collider) {
        string objectName = collider.gameObject.name;
        // Any name containing "Collectible" is folded into one case.
        objectName = objectName.Contains("Collectible") ? "Collectible" : objectName;
        switch (objectName) {
            case "PlatformFloor":
                PlayerForce.enabled = false;
                // Parenting to the trigger makes the player move with the platform; OnTriggerExit
                // undoes both the parent and the disabled force.
                gameObject.transform.parent = collider.transform;
                break;

            case "CheckPoint":
                // The new spawn point is the checkpoint's position, which Start uses to place the
                // player.
                GameSession.SpawnPoint = collider.gameObject.transform.position;
                GameSession.RegisterCheckpointScore();
                break;

            case "Collectible":
                PlayerMouth.PlayOneShot(CollectibleSound, 0.5f);
                break;

            default:
                break;
        }
    }

    void OnTriggerExit(Collider collider) {
        string objectName = collider.gameObject.name;
        switch (objectName) {
            case "PlatformFloor":
                PlayerForce.enabled = true;
                gameObject.transform.parent = null;
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// Restores the live state and gray color and re-enables force and jumping; it does not move or
    /// reactivate the object.
    /// </summary>
    public void Spawn() {
        GameSession.Respawned = false;
        PlayerForce.enabled = true;
        GameSession.PlayerBrain.Alive = true;
        GameSession.PlayerIsAlive = true;
        CanJump = true;
        SwitchColor("gray");
    }

    private GameObject Explosion {
        get; set;
    }

    /// <summary>
    /// Picks the prefab by PlayerColor and places it at PlayerRef's position and rotation; when
    /// PlayerColor is null or any other string, no explosion is made and Explosion stays null.
    /// </summary>
    public void PlayeExplosion() {
        Explosion = null;
        switch (PlayerColor) {
            case "red":
                Explosion = Instantiate(RedExplosionGO, PlayerRef.transform.position, PlayerRef.transform.rotation) as GameObject;
                break;

            case "green":
                Explosion = Instantiate(GreenExplosionGO, PlayerRef.transform.position, PlayerRef.transform.rotation) as GameObject;
                break;

            case "blue":
                Explosion = Instantiate(BlueExplosionGO, PlayerRef.transform.position, PlayerRef.transform.rotation) as GameObject;
                break;

            case "gray":
                Explosion = Instantiate(NeutralExplosionGO, PlayerRef.transform.position, PlayerRef.transform.rotation) as GameObject;
                break;

            default:
                break;
        }
    }

    public void Die() {
        // The explosion is made first, while PlayerColor still holds the color at death; PlayerRef
        // is then unparented so a moving platform or elevator no longer carries it.
        PlayeExplosion();
        PlayerRef.transform.parent = null;
        GameSession.PlayerBrain.Alive = false;
        GameSession.PlayerHasRespawned = false;
        IsGrounded = false;
        GameSession.PlayerIsAlive = false;
        GameSession.ResetLevel();
        GameSession.Collect();
        gameObject.SetActive(false);
        // After deactivation, velocity and spin are zeroed and the constant force is re-enabled,
        // so the body starts from rest when used again.
        PlayerBody.velocity = Vector3.zero;
        PlayerBody.angularVelocity = Vector3.zero;
        PlayerForce.enabled = true;
        // Challenge and story stages each count an attempt on their record; a death in the
        // Tutorial scene outside challenge mode is not counted, saved or score-reset.
        if (GameSession.IsChallenge) {
            RGB.Service.Objects.ChallengeStage stage = GameSession.GetChallengeStage(GameSession.CurrentLevelName);
            stage.TimesTried++;
            FinalizeDeathForTriesAndScore();
        }
        else if (Application.loadedLevelName != "Tutorial") {
            RGB.Service.Objects.StoryStage stage = GameSession.GetStoryStage(GameSession.CurrentLevelName);
            stage.TimesTried++;
            FinalizeDeathForTriesAndScore();
        }
    }

    /// <summary>
    /// Adds one to the session's try counter, saves the configuration and then clears the current
    /// score.
    /// </summary>
    private static void FinalizeDeathForTriesAndScore() {
        GameSession.StageTries++;
        GameSession.SaveConfig();
        GameSession.ResetCurrentScore();
    }
}
