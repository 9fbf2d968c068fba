using System;
using System.Linq;
using System.Threading;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class HazardTests : GameTest
{
    /// <summary>
    /// The parent is set before the position, and the parent setter keeps the world pose, so x and
    /// y end up as world coordinates even under a moved parent; z is always 0. The component comes
    /// last, so for a MonoBehaviour on an active object, the Awake run inside AddComponent already
    /// sees the final position.
    /// </summary>
    private static T Make<T>(string name, float x, float y = 0, Transform parent = null) where T : Component
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.parent = parent;
        go.transform.position = new Vector3(x, y, 0);
        return go.AddComponent<T>();
    }

    /// <summary>
    /// A new object sits at the world origin, and the parent setter keeps that world pose, so the
    /// part stays at (0, 0, 0) rather than at its parent: under a parent at (5, 0, 0) its local
    /// position becomes (-5, 0, 0). Components are added after parenting, in the order given; each
    /// type must derive from Component, or the cast inside AddComponent(Type) throws.
    /// </summary>
    private static GameObject Part(string name, Transform parent, params Type[] components)
    {
        var go = new GameObject(name);
        go.transform.parent = parent;
        foreach (var type in components) go.AddComponent(type);
        return go;
    }

    /// <summary>
    /// The asset flag keeps the object out of Engine.Register and stops AddComponent from running
    /// Awake on its scripts. The Rigidbody is returned so it can go straight into Rigidbody-typed
    /// prefab fields; callers that need a GameObject take .gameObject.
    /// </summary>
    private static Rigidbody Prefab(string name)
    {
        var prefab = new GameObject(name, true);
        prefab.AddComponent<Collider>();
        return prefab.AddComponent<Rigidbody>();
    }

    /// <summary>
    /// Every call adds another AudioSource, so two calls on one object give two sources in call
    /// order. The clip is 44100 samples of one channel at 44100 Hz, which is one second long.
    /// </summary>
    private static AudioSource Sound(Component owner, string clip = "Sound")
    {
        var source = owner.gameObject.AddComponent<AudioSource>();
        source.clip = AudioClip.Create(clip, 44100, 1, 44100, false);
        return source;
    }

    /// <summary>
    /// Matches the exact name plus "(Clone)", so "TwinBall(Clone)" is not counted for "Ball", and
    /// the prefab itself, which is never registered, never appears.
    /// </summary>
    private static GameObject[] Clones(string name)
    {
        return Engine.Live().Where(go => go.name == name + "(Clone)").ToArray();
    }

    /// <summary>
    /// Reads the _Amount float that the evolver tests treat as the fade state: 1 when untouched and
    /// lower as the fade goes on.
    /// </summary>
    private static float Amount(GameObject go)
    {
        return go.GetComponent<Renderer>().material.GetFloat("_Amount");
    }

    /// <summary>
    /// q and -q are the same rotation, hence the absolute value. w is the cosine of half the angle,
    /// and cos(0.81°) ≈ 0.9999, so any turn of more than about 1.6° from identity counts.
    /// </summary>
    private static bool Turned(Transform t)
    {
        return Math.Abs(t.rotation.w) < 0.9999f;
    }

    [Fact]
    public void CannonsFireAClonePerIntervalOnlyAtAPlayerInRangeToTheirLeft()
    {
        // With the player at the origin and a radar range of 30, the cannons at x 5 to 25 have it
        // in range on their left. Far, at x 100, is out of range. Behind, at x -10, is 10 away but
        // has the player on its right.
        Player(0);
        var cannon = Make<CannonballFactoryBrain>("Cannon", 20, 3);
        cannon.CannonBallProjectilePrefab = Prefab("Ball");
        var twin = Make<DoubleBarrelCannonBrain>("Twin", 25);
        twin.ProjectilePrefab = Prefab("TwinBall");
        var colour = Make<ColorCannonballFactoryBrain>("Colour", 10);
        colour.CannonBallProjectilePrefabRed = Prefab("CannonballRed");
        colour.CannonBallProjectilePrefabGreen = Prefab("CannonballGreen");
        colour.CannonBallProjectilePrefabBlue = Prefab("CannonballBlue");
        var laser = Make<FireballFactoryBrain>("LaserCannon", 15);
        laser.LaserCannonAnim = laser.gameObject.AddComponent<Animation>();
        laser.ProjectilePrefab = Prefab("Laser");
        var saws = Make<SawFactoryBrain>("SawFactory", 5);
        Sound(saws);
        saws.Saw = Prefab("Saw").gameObject;
        saws.UpperSpawnPoint = new GameObject("Upper");
        saws.LowerSpawnPoint = new GameObject("Lower");
        var far = Make<CannonballFactoryBrain>("Far", 100);
        far.CannonBallProjectilePrefab = Prefab("FarBall");
        var behind = Make<CannonballFactoryBrain>("Behind", -10);
        behind.CannonBallProjectilePrefab = Prefab("BehindBall");
        foreach (var c in new MonoBehaviour[] { cannon, twin, colour, laser, saws, far, behind })
        {
            // GetField finds both fields by name on each concrete brain type. A type without
            // public RadarRange and FireInterval fields would make GetField return null and
            // SetValue throw.
            c.GetType().GetField("RadarRange").SetValue(c, 30f);
            c.GetType().GetField("FireInterval").SetValue(c, 60f);
        }

        // Ten frames, a sixth of a second; every assertion below expects at most one firing per
        // cannon in that span.
        Frames(10);

        Assert.Single(Clones("Ball"));
        // The clone starts at its cannon's position (20, 3, 0); Vector3 == passes for a gap under
        // about 1e-5.
        Assert.True(new Vector3(20, 3, 0) == Clones("Ball")[0].transform.position);
        Assert.Single(Clones("TwinBall"));
        // The colour cannon may use any one of its three prefabs, so the clones of all three are
        // pooled and must total exactly one.
        Assert.Single(new[] { "CannonballRed", "CannonballGreen", "CannonballBlue" }.SelectMany(Clones));
        Assert.Single(Clones("Laser"));
        Assert.Equal(1, laser.LaserCannonAnim.plays);
        // The saw factory's one firing gives two Saw clones but a single sound.
        Assert.Equal(2, Clones("Saw").Length);
        Assert.Single(saws.GetComponent<AudioSource>().played);
        Assert.Empty(Clones("FarBall"));
        Assert.Empty(Clones("BehindBall"));
    }

    [Fact]
    public void ProjectilesExpireAndVanishOnWhatTheyHit()
    {
        // Destroy-based checks use == null rather than Assert.Null, because only the overloaded ==
        // treats a destroyed object as null; the reference itself stays set.
        var prefab = Prefab("CannonballRed");
        prefab.gameObject.AddComponent<AutoDestructCannonball>();
        // Made before any scene is loaded, this clone must be gone after one frame.
        var lonely = Object.Instantiate(prefab);
        Frames(1);
        Assert.True(lonely == null);

        Load("Prime1");
        GameObject ball = GameSession.Player;
        // Three red cannonballs at one spot: one meets a red ball, one meets a blue ball, and one
        // hits a Killer-tagged wall.
        var same = (Rigidbody)Object.Instantiate(prefab, new Vector3(5, 1, 0), Quaternion.identity);
        var other = (Rigidbody)Object.Instantiate(prefab, new Vector3(5, 1, 0), Quaternion.identity);
        var struck = (Rigidbody)Object.Instantiate(prefab, new Vector3(5, 1, 0), Quaternion.identity);
        // The ball's colour is switched before each contact; the asserts show that only the
        // matching red contact removes its shot, while the blue contact leaves it alive.
        GameSession.PlayerBrain.SwitchColor("red");
        Engine.Contact(ball, same.gameObject, true);
        GameSession.PlayerBrain.SwitchColor("blue");
        Engine.Contact(ball, other.gameObject, true);
        Engine.Contact(struck.gameObject, Thing("Wall", "Killer"), true);
        Frames(1);
        Assert.True(same == null);
        Assert.True(struck == null);
        Assert.True(other != null);
        // 2 * 60 * 14 / 10 is 168 frames, 2.8 s, after which the unmatched ball must have expired
        // by itself.
        Frames(2 * 60 * 14 / 10);
        Assert.True(other == null);

        var laser = Prefab("LaserShot");
        laser.gameObject.AddComponent<LaserShotBrain>().Velocity = 10;
        var saw = Prefab("SawShot");
        saw.gameObject.AddComponent<SawProjectileBrain>().Velocity = 8;
        var shot = (Rigidbody)Object.Instantiate(laser);
        var blade = (Rigidbody)Object.Instantiate(saw);
        var spent = (Rigidbody)Object.Instantiate(laser);
        // After one frame each shot moves left at its Velocity: (-10, 0, 0) for the laser and (-8,
        // 0, 0) for the saw.
        Frames(1);
        Assert.True(new Vector3(-10, 0, 0) == shot.velocity);
        Assert.True(new Vector3(-8, 0, 0) == blade.velocity);
        // The laser hits a plain object named Slider, and the saw hits the ball; both go, while
        // the untouched spent shot stays.
        Engine.Contact(shot.gameObject, Thing("Slider"), true);
        Engine.Contact(blade.gameObject, ball, true);
        Frames(1);
        Assert.True(shot == null && blade == null && spent != null);
        // 180 more frames, three seconds, and the untouched laser shot must have expired too.
        Frames(3 * 60);
        Assert.True(spent == null);
    }

    [Fact]
    public void SpikesBladesAndRotorsMoveOnlyWhileThePlayerIsNear()
    {
        GameObject player = Player(0);
        // The flag matters here: once it is cleared below, the rotor is expected back at its first
        // waypoint.
        GameSession.PlayerIsAlive = true;
        SpikePositioner Spikes(string name, float x, Vector3 destination, float speed)
        {
            var s = Make<SpikePositioner>(name, x);
            Sound(s);
            s.Destination = new GameObject(name + "Destination").transform;
            s.Destination.position = destination;
            s.Speed = speed;
            // A range of 20 covers the spikes at x 10 from a player at the origin and the slow
            // spikes at x 100 from a player at x 90.
            s.RadarRange = 20;
            s.ReturnDelay = 1;
            return s;
        }
        var spikes = Spikes("Spikes", 10, new Vector3(12, 5, 0), 50);

        // Starts at (14, 10) and is expected to come down to the land point (10, 0, 0), then walk
        // WalkDistance 5 to (5, 0, 0), where it is checked below.
        var robo = Make<RoboBladesBrain>("RoboBlades", 14, 10);
        Sound(robo);
        robo.UpperBlades = new GameObject("Upper");
        robo.LowerBlades = new GameObject("Lower");
        robo.LandDestination = new GameObject("Land").transform;
        robo.LandDestination.position = new Vector3(10, 0, 0);
        robo.FlyingSpeed = robo.WalkingSpeed = 100;
        robo.RadarRange = 50;
        robo.CanWalk = true;
        robo.WalkDistance = 5;

        var rotor = Make<RotorBladeBrain>("Rotor", 0);
        Sound(rotor);
        // The rotor starts at the origin, on none of the four corners of this 10 by 10 square, so
        // only corners it actually travels to are recorded.
        var points = new[] { new Vector3(20, 0, 0), new Vector3(20, 10, 0), new Vector3(30, 10, 0), new Vector3(30, 0, 0) };
        rotor.WayPoint1 = new GameObject("W1"); rotor.WayPoint2 = new GameObject("W2");
        rotor.WayPoint3 = new GameObject("W3"); rotor.WayPoint4 = new GameObject("W4");
        var waypoints = new[] { rotor.WayPoint1, rotor.WayPoint2, rotor.WayPoint3, rotor.WayPoint4 };
        for (int i = 0; i < 4; i++) waypoints[i].transform.position = points[i];
        rotor.TravelSpeed = 100;
        rotor.RadarRange = 50;

        var reached = new System.Collections.Generic.List<int>();
        // Each frame appends the exact corner the rotor stands on (Vector3 == within 1e-5) unless
        // it repeats the last one, so resting on a corner for several frames counts once. The
        // expected 1, 2, 3, 0, 1 means it reaches W2 first and then loops through W3, W4 and W1.
        for (int f = 0; f < 40; f++)
        {
            Frames(1);
            int at = Array.FindIndex(points, p => p == rotor.transform.position);
            if (at >= 0 && (reached.Count == 0 || reached[reached.Count - 1] != at)) reached.Add(at);
        }
        Assert.Equal(new[] { 1, 2, 3, 0, 1 }, reached.Take(5).ToArray());
        Assert.True(rotor.GetComponent<AudioSource>().isPlaying);
        Assert.True(spikes.Destination.position == spikes.transform.position);
        Assert.True(new Vector3(5, 0, 0) == robo.transform.position);

        // One frame after the player dies, the rotor must be back within 2.5 of W1 at (20, 0, 0).
        GameSession.PlayerIsAlive = false;
        Frames(1);
        Assert.True(Vector3.Distance(points[0], rotor.transform.position) < 2.5f);
        // Reset restores the blades' start (14, 10, 0) at once, with no frame stepped.
        robo.Reset();
        Assert.True(new Vector3(14, 10, 0) == robo.transform.position);

        // At x 90 the player is 80 from the spikes and 90 from the rotor, outside both ranges. 60
        // + 5 frames is just over the one-second ReturnDelay, after which the spikes must have
        // started back below their destination's x of 12, and the rotor's sound must have stopped.
        player.transform.position = new Vector3(90, 0, 0);
        Frames(60 + 5);
        Assert.True(spikes.transform.position.x < 12);
        Assert.False(rotor.GetComponent<AudioSource>().isPlaying);

        // Slow spikes come all the way back once the delay is over.
        var slow = Spikes("SlowSpikes", 100, new Vector3(103, 0, 0), 1);
        // 140 frames, about 2.3 s, must take the speed-1 spikes the 3 units from x 100 to their
        // destination at 103.
        Frames(140);
        Assert.True(slow.Destination.position == slow.transform.position);
        // With the player moved past them to x 110, the slow spikes must be back at their start,
        // (100, 0, 0), within 120 frames.
        player.transform.position = new Vector3(110, 0, 0);
        Frames(120);
        Assert.True(new Vector3(100, 0, 0) == slow.transform.position);
    }

    [Fact]
    public void EvolversFadeInNearTheLivingPlayerOnceWithTheirSoundAndReturnOnReset()
    {
        GameObject player = Player(0);
        GameSession.PlayerIsAlive = true;
        var platform = Make<EvolvePlatform>("EvolvePlatform", 5);
        platform.gameObject.AddComponent<MeshRenderer>();
        Sound(platform, "Evolve");
        // The platform chooses among these three textures; its name must then become RedFloor,
        // GreenFloor or BlueFloor, with a _MainTex set.
        platform.RedTex = new Texture(); platform.GreenTex = new Texture(); platform.BlueTex = new Texture();
        var general = Make<GeneralEvolver>("General", 5);
        general.gameObject.AddComponent<MeshRenderer>();
        Sound(general, "Evolve");
        var cannon = Make<TripleCannonEvolver>("TripleCannon", 5);
        cannon.gameObject.AddComponent<MeshRenderer>();
        // The evolve source is added second, and index [1] below depends on that order.
        Sound(cannon, "Other");
        Sound(cannon, "Evolve");
        cannon.InnerRight = Part("InnerRight", cannon.transform, typeof(ParticleSystem));
        cannon.InnerLeft = Part("InnerLeft", cannon.transform, typeof(ParticleSystem));
        cannon.RedEmmision = Part("Red", cannon.transform, typeof(ParticleSystem));
        cannon.GreenEmmision = Part("Green", cannon.transform, typeof(ParticleSystem));
        cannon.BlueEmmision = Part("Blue", cannon.transform, typeof(ParticleSystem));
        cannon.RotateSpeed = 3;
        var slider = Make<DissappearingSliderEvolveDissolve>("SliderEvolve", 5);
        // A trigger on the slider's own object, for the player contact further down.
        slider.gameObject.AddComponent<Collider>().isTrigger = true;
        slider.DissappearingPart = Part("Part", slider.transform, typeof(MeshRenderer));
        slider.MainSlider = Part("Main", slider.transform, typeof(MeshRenderer));
        foreach (var e in new MonoBehaviour[] { platform, general, cannon, slider })
        {
            e.GetType().GetField("RadarRange").SetValue(e, 10f);
            e.GetType().GetField("EvolveSpeed").SetValue(e, 1f);
        }
        // A fifth evolver 50 from the player, outside its range of 10, whose _Amount must stay
        // exactly 1.
        var far = Make<GeneralEvolver>("FarEvolver", 50);
        far.gameObject.AddComponent<MeshRenderer>();
        far.RadarRange = 10;
        far.EvolveSpeed = 1;

        // The windows below fit a fade of about one unit per second from 1: 20 frames give 1 -
        // 20/60 ≈ 0.67, inside 0.5 to 0.8.
        Frames(20);

        Assert.Contains(platform.name, new[] { "RedFloor", "GreenFloor", "BlueFloor" });
        Assert.NotNull(platform.ShaderMaterial.GetTexture("_MainTex"));
        foreach (var go in new[] { platform.gameObject, general.gameObject, cannon.gameObject, slider.MainSlider })
            Assert.InRange(Amount(go), 0.5f, 0.8f);
        Assert.Equal(1f, Amount(far.gameObject));
        // Over the 20 frames each evolver plays its sound exactly once.
        Assert.Single(platform.GetComponent<AudioSource>().played);
        Assert.Single(general.GetComponent<AudioSource>().played);
        Assert.Single(cannon.GetComponents<AudioSource>()[1].played);
        Assert.True(cannon.InnerRight.GetComponent<ParticleSystem>().isPlaying);
        // RotateSpeed 3 must have turned the cannon by more than the 1.6° that Turned needs.
        Assert.True(Turned(cannon.transform));

        // After the touch the disappearing part fades upward, to 0.1–0.3 after 10 frames (10/60 ≈
        // 0.17), while the main slider keeps fading down to 0.3–0.7.
        Engine.Contact(player, slider.gameObject, true);
        Frames(10);
        Assert.InRange(Amount(slider.DissappearingPart), 0.1f, 0.3f);
        Assert.InRange(Amount(slider.MainSlider), 0.3f, 0.7f);

        // Each fade ends once it reaches its end, though no frame lands on it exactly.
        Frames(60);
        // The lower bound of -0.02 is just over one frame's step of 1/60 ≈ 0.0167 at one unit per
        // second.
        foreach (var go in new[] { general.gameObject, cannon.gameObject, slider.MainSlider })
            Assert.InRange(Amount(go), -0.02f, 0f);
        Assert.InRange(Amount(slider.DissappearingPart), 1f, 1.02f);

        // The player is moved out of range first, so the frame after Reset cannot start a new fade
        // before each _Amount is read back as exactly 1.
        player.transform.position = new Vector3(-50, 0, 0);
        platform.Reset(); general.Reset(); cannon.Reset(); slider.Reset();
        Frames(1);
        foreach (var go in new[] { platform.gameObject, general.gameObject, cannon.gameObject, slider.MainSlider, slider.DissappearingPart })
            Assert.Equal(1f, Amount(go));
        // Reset also stops the cannon's inner particles.
        Assert.False(cannon.InnerRight.GetComponent<ParticleSystem>().isPlaying);
    }

    [Fact]
    public void ColouredHazardsTakeAKillerTagThatMatchesWhatTheyShow()
    {
        GameObject player = Player(0);
        GameSession.PlayerIsAlive = true;
        // The seven part fields are filled by name through reflection, each with a child part that
        // carries a MeshRenderer.
        EvolveRGBPonger Ponger(string name, bool safe)
        {
            var p = Make<EvolveRGBPonger>(name, 5);
            Sound(p, "Evolve");
            foreach (var part in new[] { "LowerJoint", "MiddleSphere", "PongerLower", "LowerSphere", "PongerUpper", "UpperJoint", "UpperSphere" })
                p.GetType().GetField(part).SetValue(p, Part(part, p.transform, typeof(MeshRenderer)));
            p.RedTex = new Texture(); p.GreenTex = new Texture(); p.BlueTex = new Texture();
            // A safe ponger is expected to leave its PongerLower Untagged while showing the same
            // fade.
            p.IsSafe = safe;
            p.RadarRange = 10;
            p.EvolveSpeed = 1;
            return p;
        }
        var ponger = Ponger("Ponger", false);
        var safe = Ponger("SafePonger", true);

        var ring = Make<RGBRingBrain>("Ring", 5);
        ring.gameObject.AddComponent<Collider>();
        Sound(ring, "Evolve");
        // OuterHolder and HelixEmmiter are bare parts; the other ring parts carry a MeshRenderer
        // or a ParticleSystem.
        foreach (var part in new[] { "OuterHolder", "HelixEmmiter" }) ring.GetType().GetField(part).SetValue(ring, Part(part, ring.transform));
        foreach (var part in new[] { "Ring", "RightOuter", "LeftOuter" })
            ring.GetType().GetField(part).SetValue(ring, Part(part, ring.transform, typeof(MeshRenderer)));
        foreach (var part in new[] { "RedInner", "GreenInner", "BlueInner", "RedOuter", "GreenOuter", "BlueOuter" })
            ring.GetType().GetField(part).SetValue(ring, Part(part, ring.transform, typeof(ParticleSystem)));
        ring.RadarRange = 10;
        ring.EvolveSpeed = 1;

        var mine = Make<RGBMineBrain>("Mine", 5);
        mine.gameObject.AddComponent<Collider>();
        mine.MineSphere = Part("Sphere", mine.transform, typeof(MeshRenderer));
        mine.MineBody = Part("Body", mine.transform, typeof(MeshRenderer));
        // Created active; the check further down expects the mine to have hidden it within the
        // first ten frames.
        mine.Explosion = Part("Explosion", mine.transform);
        // MoveDistance 3 about x 5 gives the 2 to 8 window checked for its position.
        mine.CanMove = true;
        mine.MoveDistance = 3;
        mine.RadarRange = 10;
        mine.EvolveSpeed = 1;

        Frames(10);

        // The expected tag is derived from whichever texture the lower part shows, so the check
        // holds whatever colour the ponger picked.
        Texture lowerTexture = ponger.PongerLower.GetComponent<Renderer>().material.GetTexture("_MainTex");
        string expectedTag = lowerTexture == ponger.RedTex ? "KillerRed" : lowerTexture == ponger.GreenTex ? "KillerGreen" : "KillerBlue";
        Assert.Equal(expectedTag, ponger.PongerLower.tag);
        Assert.Equal("Untagged", safe.PongerLower.tag);
        Assert.InRange(Amount(ponger.UpperSphere), 0.7f, 0.9f);
        Assert.Single(ponger.GetComponent<AudioSource>().played);

        // The ring's tag names its colour; exactly one of the three inner parts may be active, and
        // it must be that colour's, with the matching outer particles playing.
        string colour = ring.tag.Replace("Killer", "");
        Assert.Contains(colour, new[] { "Red", "Green", "Blue" });
        Assert.True(ring.transform.FindChild(colour + "Inner").gameObject.activeSelf);
        Assert.Single(new[] { "RedInner", "GreenInner", "BlueInner" }, n => ring.transform.FindChild(n).gameObject.activeSelf);
        Assert.True(ring.transform.FindChild(colour + "Outer").GetComponent<ParticleSystem>().isPlaying);
        Assert.InRange(Amount(ring.Ring), 0.7f, 0.9f);

        Assert.InRange(mine.transform.position.x, 2f, 8f);
        Assert.False(mine.Explosion.activeSelf);
        // The explosion must show within the contact call itself, before any frame runs.
        Engine.Contact(player, mine.gameObject, true);
        Assert.True(mine.Explosion.activeSelf);
        // 60 more frames take the ring and the mine body down to 0.
        Frames(60);
        Assert.InRange(Amount(ring.Ring), -0.02f, 0f);
        Assert.InRange(Amount(mine.MineBody), -0.02f, 0f);

        // No frame follows, so these checks read only what the Reset calls themselves restored.
        ring.Reset(); mine.Reset(); ponger.Reset();
        Assert.False(ring.transform.FindChild(colour + "Outer").GetComponent<ParticleSystem>().isPlaying);
        Assert.False(mine.Explosion.activeSelf);
        Assert.Equal(1f, Amount(ponger.UpperSphere));
    }

    [Fact]
    public void MegaRingTurnsAThirdEachIntervalAndTagsByItsTopBall()
    {
        GameSession.PlayerIsAlive = true;
        Player(0);
        var ring = Make<EvolveRGBMegaRingBrain>("MegaRing", 5);
        ring.gameObject.AddComponent<Collider>();
        Sound(ring, "Evolve");
        Sound(ring, "MegaRing");
        ring.RGBMegaRing = Part("Ring", ring.transform, typeof(MeshRenderer));
        ring.RedBall = Part("RedBall", ring.transform, typeof(MeshRenderer));
        ring.GreenBall = Part("GreenBall", ring.transform, typeof(MeshRenderer));
        ring.BlueBall = Part("BlueBall", ring.transform, typeof(MeshRenderer));
        // The balls sit 120° apart on a unit circle in the y-z plane at x 5: red on top at y 1,
        // green and blue at y -0.5 with z of ∓0.866 (sin 120°).
        ring.RedBall.transform.position = new Vector3(5, 1, 0);
        ring.GreenBall.transform.position = new Vector3(5, -0.5f, -0.866f);
        ring.BlueBall.transform.position = new Vector3(5, -0.5f, 0.866f);
        ring.RedEmmision = Part("Red", ring.transform, typeof(ParticleSystem));
        ring.GreenEmmision = Part("Green", ring.transform, typeof(ParticleSystem));
        ring.BlueEmmision = Part("Blue", ring.transform, typeof(ParticleSystem));
        ring.RadarRange = 10;
        ring.EvolveSpeed = 1;
        ring.RotateInterval = 0.7f;

        // After one frame the tag must read KillerBlue and the turn sound must have played once.
        Frames(1);
        Assert.Equal("KillerBlue", ring.tag);
        Assert.Single(ring.RotateAudio.played);
        // 70 frames later the ring must have turned a third of a turn about x: Euler(120, 0, 0) *
        // up is (0, -0.5, 0.866), and the ring's up must lie within 0.1 of it, still with one
        // sound.
        Frames(70);
        Assert.True(Vector3.Distance(Quaternion.Euler(120, 0, 0) * Vector3.up, ring.transform.rotation * Vector3.up) < 0.1f);
        Assert.Single(ring.RotateAudio.played);

        // The thread is blocked for 600 ms before the next frame, and only that frame must start
        // the second turn, with a second sound and the tag KillerRed.
        Thread.Sleep(600);
        Frames(1);
        Assert.Equal("KillerRed", ring.tag);
        Assert.Equal(2, ring.RotateAudio.played.Count);
    }

    [Fact]
    public void PlatformsMoveBreakAndComeBack()
    {
        // Prime1 supplies the real player ball through GameSession.Player.
        Load("Prime1");
        GameObject ball = GameSession.Player;
        var slide = Make<AnimatedPlatormBrain>("AnimatedPlatform", 10);
        Sound(slide);
        slide.DistanceToMove = 5;
        slide.Speed = 60;
        var lift = Make<EnergyVerseElevatorBrain>("EnergyVerseElevator", 30, 2);
        Sound(lift);
        lift.DistanceToMove = 5;
        lift.Speed = 60;
        foreach (var p in new Component[] { slide, lift }) p.gameObject.AddComponent<Collider>();
        Frames(1);
        Engine.Contact(ball, slide.gameObject, true);
        Engine.Contact(ball, lift.gameObject, true);
        Frames(10);
        // Within 10 frames each platform must cover its full DistanceToMove of 5, x 10 to 15 and y
        // 2 to 7, and stop.
        Assert.True(slide.transform.position.x >= 15 && !slide.IsMoving);
        Assert.True(lift.transform.position.y >= 7 && !lift.IsMoving);
        // 168 + 1 frames later both must be back exactly on their starting points.
        Frames(2 * 60 * 14 / 10 + 1);
        Assert.True(new Vector3(10, 0, 0) == slide.transform.position);
        Assert.True(new Vector3(30, 2, 0) == lift.transform.position);

        var falling = Make<FallingPlatformBrain>("FallingPlatform", 40);
        falling.gameObject.AddComponent<Collider>().isTrigger = true;
        Sound(falling);
        // The piece starts with its collider off and a kinematic body, and touching the trigger
        // must flip both at once.
        var piece = Part("Fracture1", falling.transform, typeof(Collider), typeof(Rigidbody));
        piece.GetComponent<Collider>().enabled = false;
        piece.GetComponent<Rigidbody>().isKinematic = true;
        // Built before any frame or contact, when the piece is still at the world origin, where
        // Part leaves it; ResetPieces must put it back there.
        var saved = new FallingPlatform(falling.gameObject);
        Vector3 start = piece.transform.position;
        Frames(1);
        Engine.Contact(ball, falling.gameObject, true);
        Assert.True(piece.GetComponent<Collider>().enabled && !piece.GetComponent<Rigidbody>().isKinematic);
        // The piece is moved far below, then ResetPieces must restore its position, its kinematic
        // body and its disabled collider.
        piece.transform.position = new Vector3(40, -30, 0);
        saved.ResetPieces();
        Assert.True(start == piece.transform.position);
        Assert.True(piece.GetComponent<Rigidbody>().isKinematic && !piece.GetComponent<Collider>().enabled);

        var parent = Make<FracturedPlatformParentBrain>("FracturedParent", 50);
        parent.gameObject.AddComponent<Collider>().isTrigger = true;
        parent.OneFracContainer = Part("One", parent.transform);
        parent.TwoFracContainer = Part("Two", parent.transform);
        // One fragment in each container; the single touch must free both.
        var frags = new[] { Part("OneFrac1", parent.OneFracContainer.transform, typeof(Collider), typeof(Rigidbody)),
            Part("TwoFrac1", parent.TwoFracContainer.transform, typeof(Collider), typeof(Rigidbody)) };
        foreach (var frag in frags) frag.GetComponent<Rigidbody>().isKinematic = true;
        Frames(1);
        Engine.Contact(ball, parent.gameObject, true);
        Assert.All(frags, frag => Assert.False(frag.GetComponent<Rigidbody>().isKinematic));

        var swap = Make<FracturedPlatformBrain>("Swap", 55);
        swap.gameObject.AddComponent<Collider>().isTrigger = true;
        swap.PlatformToDisable = new GameObject("Whole");
        swap.PlatformToActivate = new GameObject("Broken");
        swap.PlatformPiecesToActivate = new GameObject("BrokenPieces");
        // The broken version starts inactive, and the contact must swap it with the whole one
        // without a frame being stepped.
        swap.PlatformToActivate.SetActive(false);
        Engine.Contact(ball, swap.gameObject, true);
        Assert.True(!swap.PlatformToDisable.activeSelf && swap.PlatformToActivate.activeSelf);

        // Debris named Fracture9 touching the killer must be switched off at once, while the
        // player ball stays active.
        var killer = Make<GlobalKillerBrain>("GlobalKiller", 0, -50);
        killer.gameObject.AddComponent<Collider>();
        var debris = Thing("Fracture9");
        Engine.Contact(debris, killer.gameObject, true);
        Engine.Contact(ball, killer.gameObject, true);
        Assert.False(debris.activeSelf);
        Assert.True(ball.activeSelf);
    }

    [Fact]
    public void DroneMissilesShatterAFracturedPlatformOnceUntilItIsReset()
    {
        var platform = Make<EVFracPlatformBrain>("EVFracPlatform", 20);
        platform.tag = "FracturedPlatform";
        platform.gameObject.AddComponent<Collider>();
        Sound(platform);
        platform.FractureSolid = Part("FractureSolid", platform.transform, typeof(MeshRenderer));
        platform.FractureSolidWireframe = Part("FractureSolidWireframe", platform.transform, typeof(MeshRenderer));
        platform.InsideFiller = Part("InsideFiller", platform.transform, typeof(MeshRenderer));
        platform.Particles = Part("InnerParticles", platform.transform, typeof(MeshRenderer));
        var piece = Part("Pieces1", platform.transform, typeof(Collider), typeof(Rigidbody), typeof(MeshRenderer));
        piece.GetComponent<Rigidbody>().isKinematic = true;
        // Built before the first missile, at the piece's starting position; ResetPieces below must
        // restore it and re-show the solid and particles.
        var saved = new EVFracPlatform(platform.gameObject);
        Vector3 start = piece.transform.position;
        Frames(1);
        var missile = Thing("Missile", "DronePlatformMissile", true);

        // Two hits in a row but only one sound: once shattered, the platform must ignore further
        // missiles until ResetPieces.
        Engine.Contact(missile, platform.gameObject, true);
        Engine.Contact(missile, platform.gameObject, true);

        Assert.Single(platform.GetComponent<AudioSource>().played);
        Assert.False(platform.FractureSolid.GetComponent<MeshRenderer>().enabled);
        Assert.False(platform.Particles.activeSelf);
        Assert.False(piece.GetComponent<Rigidbody>().isKinematic);
        piece.transform.position = new Vector3(20, -20, 0);
        saved.ResetPieces();
        Assert.True(platform.FractureSolid.GetComponent<MeshRenderer>().enabled && platform.Particles.activeSelf);
        Assert.True(start == piece.transform.position);
        // After the reset a third missile must shatter it again, giving the second sound.
        Engine.Contact(missile, platform.gameObject, true);
        Assert.Equal(2, platform.GetComponent<AudioSource>().played.Count);
    }

    [Fact]
    public void PongersBoostABallOfTheirColour()
    {
        Load("Prime1");
        GameObject ball = GameSession.Player;
        var ponger = Make<PongerBrain>("RedPonger", 10);
        ponger.gameObject.AddComponent<Collider>();
        Sound(ponger);
        ponger.PongAnimation = ponger.gameObject.AddComponent<Animation>();
        ponger.PongSpeed = 100;
        ponger.UpSpeed = 200;
        Frames(1);

        GameSession.PlayerBrain.SwitchColor("green");
        // Enter and exit with a green ball must leave the rigidbody's force at zero.
        Engine.Contact(ball, ponger.gameObject, true);
        Assert.True(Vector3.zero == ball.GetComponent<Rigidbody>().force);
        Engine.Contact(ball, ponger.gameObject, false);
        GameSession.PlayerBrain.SwitchColor("red");
        // With a red ball the force becomes (PongSpeed, UpSpeed, 0) = (100, 200, 0).
        Engine.Contact(ball, ponger.gameObject, true);
        Engine.Contact(ball, ponger.gameObject, false);

        Assert.True(new Vector3(100, 200, 0) == ball.GetComponent<Rigidbody>().force);
        // Two animation plays and two sounds over the four contact calls.
        Assert.Equal(2, ponger.PongAnimation.plays);
        Assert.Equal(2, ponger.GetComponent<AudioSource>().played.Count);
    }

    [Fact]
    public void ScorpionDroneFiresMissilesAndColourShotsAndFallsToThreeAntiDroneShots()
    {
        Load("Prime1");
        GameObject ball = GameSession.Player;
        Engine.Contact(ball, Find("Floor"), true);
        Rigidbody Missile(string name)
        {
            var prefab = Prefab(name);
            // SetParentRaw moves the impact under the missile without the pose-keeping parent
            // setter, so it keeps its local pose.
            prefab.gameObject.AddComponent<ScorpionMissileBrain>().Impact = new GameObject("Impact", true) { tag = "Impact" };
            prefab.gameObject.GetComponent<ScorpionMissileBrain>().Impact.transform.SetParentRaw(prefab.transform);
            return prefab;
        }
        new GameObject("LaserCannon");
        // The drone starts at (15, 6) with a trigger collider; the target sits 10 to its right at
        // (25, 0, 0).
        var drone = Make<ChaseDroneBrain>("EVScorpionDrone", 15, 6);
        drone.gameObject.AddComponent<Collider>().isTrigger = true;
        drone.gameObject.AddComponent<AudioSource>();
        drone.Barrel = Part("Barrel", drone.transform, typeof(LineRenderer));
        drone.Launcher = Part("Launcher", drone.transform);
        drone.ReleasedProjectile = Missile("PlatformMissile").gameObject;
        drone.RedProjectile = Missile("RedDroneShot").gameObject;
        drone.GreenProjectile = Missile("GreenDroneShot").gameObject;
        drone.BlueProjectile = Missile("BlueDroneShot").gameObject;
        drone.Fire1 = Part("Fire1", drone.transform);
        drone.Fire2 = Part("Fire2", drone.transform);
        // Both fire parts start hidden; the hits further down reveal them one at a time.
        drone.Fire1.SetActive(false);
        drone.Fire2.SetActive(false);
        drone.DestroyedScorpion = new GameObject("Wreck", true);
        drone.ShootPlatforms = drone.ShootPlayer = true;
        drone.ShootRange = 40;
        var target = Thing("Target", "DroneTarget");
        target.transform.position = new Vector3(25, 0, 0);

        // The platform missile must be launched within 2 frames; 120 more frames must bring it
        // within 0.1 of the target, while the drone stays between x 5 and 20.
        Frames(2);
        GameObject missile = Clones("PlatformMissile").Single();
        Frames(60 * 2);
        Assert.True(Vector3.Distance(target.transform.position, missile.transform.position) < 0.1f);
        Assert.InRange(drone.transform.position.x, 5f, 20f);
        // On contact the missile must be gone by the next frame, leaving a single Impact clone.
        Engine.Contact(missile, target, true);
        Frames(1);
        Assert.True(missile == null);
        Assert.Single(Clones("Impact"));

        // The tint is read after a 3.1 s wait and before a further 1 s wait; the shot that follows
        // must match it.
        Thread.Sleep(3100);
        Frames(1);
        Color tint = drone.Barrel.GetComponent<LineRenderer>().material.GetColor("_TintColor");
        Thread.Sleep(1000);
        Frames(1);
        // Color == allows a squared difference below about 1e-10; each candidate tint has alpha
        // 0.5.
        string shot = tint == new Color(1, 0, 0, 0.5f) ? "RedDroneShot" : tint == new Color(0, 1, 0, 0.5f) ? "GreenDroneShot" : "BlueDroneShot";
        Assert.Single(Clones(shot));

        var cannon = Make<AntiScorpionCannonBrain>("AntiScorpionCannon", 0);
        Sound(cannon);
        cannon.AntiScorpionMain = Part("Main", cannon.transform);
        cannon.FireAnimation = cannon.gameObject.AddComponent<Animation>();
        cannon.AntiScorpionShotFactory = Part("Factory", cannon.transform);
        cannon.Shot = Prefab("AntiScorpionShot");
        cannon.Shot.gameObject.AddComponent<AntiScoprionShotBrain>();
        var activator = Make<CannonActivatorBrain>("Activator", 2);
        activator.gameObject.AddComponent<Collider>().isTrigger = true;
        activator.TargetSystem = cannon.gameObject;
        Frames(1);
        // Two touches on the activator, yet only one anti-drone shot clone may exist.
        Engine.Contact(ball, activator.gameObject, true);
        Engine.Contact(ball, activator.gameObject, true);
        GameObject antiShot = Clones("AntiScorpionShot").Single();
        // After 30 frames the shot must be within 5 of the drone.
        Frames(30);
        Assert.True(Vector3.Distance(antiShot.transform.position, drone.transform.position) < 5);

        // Each pass spawns a fresh shot clone and touches the drone at once. Fire1 must show from
        // the first hit, and Fire2 from the second.
        for (int hit = 1; hit <= 3; hit++)
        {
            Engine.Contact(((Rigidbody)Object.Instantiate(cannon.Shot)).gameObject, drone.gameObject, true);
            Assert.Equal(hit >= 1, drone.Fire1.activeSelf);
            Assert.Equal(hit >= 2, drone.Fire2.activeSelf);
        }
        // After the third hit, one frame must remove the drone and leave a single Wreck clone.
        Frames(1);
        Assert.True(drone == null);
        Assert.Single(Clones("Wreck"));
        // Three seconds later the first anti-drone shot must have expired.
        Frames(3 * 60);
        Assert.True(antiShot == null);
    }

    [Fact]
    public void SceneryScrollsTurnsFollowsAndPlaysItsSounds()
    {
        // The player at (3, 4) is the position the attacher must copy.
        GameObject player = Player(3, 4);
        Material Scroller<T>() where T : Component
        {
            var go = new GameObject(typeof(T).Name);
            var renderer = go.AddComponent<MeshRenderer>();
            // The MeshRenderer is added first, so it exists when the scroller's Awake runs inside
            // AddComponent; the returned material is the one whose offsets are read.
            go.AddComponent<T>();
            return renderer.material;
        }
        var ev = Scroller<EVPlatformScroller>();
        var planet = Scroller<PlanetTextureScroll>();
        var platform = Scroller<PlatformTextureScoller>();
        var outer = Scroller<PlayerOuterTextureScroll>();
        var ponger = Scroller<PongerTextureScroller>();
        var turners = new Component[] {
            new GameObject("Drone").AddComponent<DroneRotator>(), new GameObject("Spikes").AddComponent<SpikesRotator>(),
            new GameObject("EVRing").AddComponent<EVRingRotator>(), new GameObject("Nano").AddComponent<NanoBrain>(),
            new GameObject("NanoGui").AddComponent<NanoGuiRotator>(), new GameObject("Planet").AddComponent<PrimePlanetRotator>() };
        ((EVRingRotator)turners[2]).RotY = 90;
        ((NanoBrain)turners[3]).Speed = 90;
        ((PrimePlanetRotator)turners[5]).RotZ = 45;
        var tunnel = new GameObject("Tunnel").AddComponent<RGBTimeTunnelBrain>();
        tunnel.Helix = new GameObject("Helix");
        tunnel.WarpTube1 = new GameObject("Tube1"); tunnel.WarpTube2 = new GameObject("Tube2");
        tunnel.WarpTube3 = new GameObject("Tube3"); tunnel.WarpTube4 = new GameObject("Tube4");
        // The attacher must end on the player's position, (3, 4, 0).
        var attacher = new GameObject("Attached").AddComponent<PlayerAttacher>();
        attacher.Player = player;
        // The placed object starts at the origin and must end at (0, 6, 0).
        var fix = new GameObject("Fix").AddComponent<FixPlace>();
        fix.whoto = new GameObject("Placed");
        var ring = new GameObject("EnergyRing").AddComponent<RingEnergyBrainSimple>();
        ring.gameObject.AddComponent<AudioSource>();
        ring.gameObject.AddComponent<Collider>().isTrigger = true;
        ring.EVRingSound = AudioClip.Create("Ring", 100, 1, 100, false);
        var path = new GameObject("Path").AddComponent<PathDecisionBrain>();
        path.gameObject.AddComponent<AudioSource>();
        path.gameObject.AddComponent<Collider>().isTrigger = true;
        path.Sound = AudioClip.Create("Path", 100, 1, 100, false);

        Frames(60);
        // The clock is read after the 60 frames, with no further frame before the checks, so every
        // offset is compared with the same t.
        float t = Time.time;
        Engine.Contact(player, ring.gameObject, true);
        Engine.Contact(player, ring.gameObject, false);
        Engine.Contact(player, path.gameObject, true);

        // The trailing 4 compares to four decimal places; the platform and ponger offsets are
        // compared as exact tuples instead, with one axis at 0.5 * t and the other at 0.
        Assert.Equal(0.025f * t, ev.GetTextureOffset("_MainTex").y, 4);
        Assert.Equal(0.025f * t, planet.GetTextureOffset("_MainTex").x, 4);
        Assert.Equal((0.5f * t, 0f), (platform.GetTextureOffset("_MainTex").x, platform.GetTextureOffset("_MainTex").y));
        Assert.Equal(0.5f * t, outer.GetTextureOffset("_MainTex").y, 4);
        Assert.Equal((0f, 0.5f * t), (ponger.GetTextureOffset("_MainTex").x, ponger.GetTextureOffset("_MainTex").y));
        // Every turner, with a set speed or its own default, must have turned more than about
        // 1.6°.
        Assert.All(turners, c => Assert.True(Turned(c.transform)));
        Assert.True(Turned(tunnel.WarpTube4.transform) && Turned(tunnel.Helix.transform));
        Assert.True(new Vector3(3, 4, 0) == attacher.transform.position);
        Assert.True(new Vector3(0, 6, 0) == fix.whoto.transform.position);
        // Each trigger must play its own clip exactly once; the ring's exit contact adds no second
        // play.
        Assert.Equal(new[] { ring.EVRingSound }, ring.GetComponent<AudioSource>().played);
        Assert.Equal(new[] { path.Sound }, path.GetComponent<AudioSource>().played);
    }
}
