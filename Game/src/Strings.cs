/// <summary>
/// Holds the game's fixed text in one static class of const strings. These include object and scene
/// names that other code can compare or look up, colour words, tutorial trigger names paired with
/// the messages they show, and composite format strings with numbered placeholders for score and
/// label text. Being const, each value is copied into every compiled use site, so changing one
/// means rebuilding the code that reads it. No state or call order is involved.
/// </summary>
public static class Strings
{
	/// <summary>
	/// Each of these six values ends with the literal suffix "(Clone)", so a plain equality check
	/// matches only a name carrying that exact suffix; the bare base name would not compare equal.
	/// </summary>
	public const string CannonballRed = "CannonballRed(Clone)";
	public const string CannonballGreen = "CannonballGreen(Clone)";
	public const string CannonballBlue = "CannonballBlue(Clone)";
	
	public const string RedDroneShot = "RedDroneShot(Clone)";
	public const string GreenDroneShot = "GreenDroneShot(Clone)";
	public const string BlueDroneShot = "BlueDroneShot(Clone)";
	
	/// <summary>
	/// Colour words are all lower case; under ordinary string equality "Red" would not match
	/// ColorRed, so callers must use the same casing.
	/// </summary>
	public const string ColorRed = "red";
	public const string ColorGreen = "green";
	public const string ColorBlue = "blue";
	public const string ColorGray = "gray";
	
	public const string MainMusic = "MainMusic";
	public const string CanvasMessageBox = "CanvasMessageBox";
	public const string Fracture = "Fracture";
	public const string Pieces = "Pieces";
	public const string OneFrac = "OneFrac";
	public const string TwoFrac = "TwoFrac";
	public const string Infinite = "Infinite";
	public const string Spikes = "Spikes";
	public const string PrimeParticles = "PrimeParticles";
	public const string CheckpointText = "CheckpointText";
	
	public const string PrimePlanetBlue = "PrimePlanetBlue";
	public const string PrimePlanetGreen = "PrimePlanetGreen";
	public const string PrimePlanetRed = "PrimePlanetRed";
	
	public const string LockedContainer = "LockedContainer";
	public const string Collectible = "Collectible";
	public const string FallingPlatform = "FallingPlatform";
	public const string FracturedPlatform = "FracturedPlatform";

	public const string BallCannon = "BallCannon";
	public const string BeamCannon = "BeamCannon";
	public const string KillerDrone = "KillerDrone";
	public const string RoboBlade = "RoboBlade";

	public const string ButtonRed = "ButtonRed";
	public const string ButtonGreen = "ButtonGreen";
	public const string ButtonBlue = "ButtonBlue";
	
	public const string SpawnFX = "SpawnFX";
	
	/// <summary>
	/// Composite format with its one slot placed before the fixed word:
	/// string.Format(PongerFormatter, ColorRed) yields "redponger", which differs in case and word
	/// order from the RedPonger value further down.
	/// </summary>
	public const string PongerFormatter = "{0}ponger";

	/// <summary>
	/// Takes three arguments in this order: top score, remaining distance, current score.
	/// string.Format with 120, 35 and 80 gives three CRLF-separated lines, the middle one reading
	/// "Remaining Distance: 35m". Passing fewer than three arguments throws FormatException.
	/// </summary>
	public const string ScoreFormatterStoryMode = "Top Score: {0}\r\nRemaining Distance: {1}m\r\nScore: {2}";
	/// <summary>
	/// The blank line comes from the two CRLF pairs between the first argument and the distance
	/// line.
	/// </summary>
	public const string ScoreFormatterChallengeMode = "{0}\r\n\r\nRemaining Distance: {1}m";
	public const string ScoreFormatterInfiniteMode = "Distance Covered: {0}m";
	
	public const string KillerRed = "KillerRed";
	public const string KillerGreen = "KillerGreen";
	public const string KillerBlue = "KillerBlue";
	
	public const string EvolveSound = "Evolve";
	
	public const string MegaRing = "MegaRing";
	public const string SplashScreen = "SplashScreen";
	public const string Prime3 = "Prime3";
	public const string Profile = "Profile";
	public const string Help = "Help";
	/// <summary>
	/// Unlike the neighbouring names, this value contains a space, so it must be matched with the
	/// space included.
	/// </summary>
	public const string EndDemo = "End Demo";
	public const string StageTransition = "StageTransition";
	public const string GameMenu = "GameMenu";
	public const string HelpScene = "HelpScene";
	public const string Tutorial = "Tutorial";
	public const string StartMenu = "StartMenu";
	
	public const string Menus = "Menus";
	public const string Prime = "Prime";
	public const string Energy = "Energy";
	public const string RGB = "RGB";
	
	public const string WelcomeTrigger = "WelcomeTrigger";
	public const string WelcomeTriggerMessage = "Welcome to the RGBverse tutorial stage";
	public const string TapSpaceTrigger = "TapSpaceTrigger";
	public const string TapSpaceTriggerMessage = "Tap SPACE for small jumps";
	public const string PressSpaceTrigger = "PressSpaceTrigger";
	public const string PressSpaceTriggerMessage = "Keep SPACE pressed for higher jumps";
	public const string ChangeColorTrigger = "ChangeColorTrigger";
	/// <summary>
	/// The embedded CRLF ends the first line after the RED instruction, putting the GREEN and BLUE
	/// keys on a second line.
	/// </summary>
	public const string ChangeColorTriggerMessage = "Change your color! Press 1 for RED, \r\n2 for GREEN, 3 for BLUE";
	public const string CheckPointTrigger = "CheckPointTrigger";
	public const string CheckPointTriggerMessage = "You made it to the CHECKPOINT!";
	/// <summary>
	/// The field name and the value differ: the stored text is "ColTrigger", and any comparison
	/// sees only that value.
	/// </summary>
	public const string CollectiblesTrigger = "ColTrigger";
	public const string CollectiblesTriggerMessage = "Collect the GLOBES for higher score";
	public const string WelldoneTrigger = "WelldoneTrigger";
	public const string WelldoneTriggerMessage = "WELLDONE!";
		
					
	public const string PlayerName="Player";
	
	public const string Killer = "Killer";
	public const string KillerShot = "KillerShot";
	public const string Floor = "Floor";
	public const string NeutralFloor = "NeutralFloor";
	public const string ColoredKiller = "ColoredKiller";
	public const string Slider = "Slider";
	public const string AnimatedPlatform = "AnimatedPlatform";
	/// <summary>
	/// The value and the field name differ here as well; the stored text is what matches.
	/// </summary>
	public const string EVElevatorPlatform = "EnergyVerseElevator";
	
	public const string PongerLower = "PongerLower";
	
	public const string Platform = "Platform";
	public const string PlatformFloor = "PlatformFloor";
	public const string RedFloor = "RedFloor";
	public const string GreenFloor = "GreenFloor";
	public const string BlueFloor = "BlueFloor";
	
	public const string RedPonger = "RedPonger";
	public const string GreenPonger = "GreenPonger";
	public const string BluePonger = "BluePonger";

	public const string CheckPoint = "CheckPoint";
	
	public const string NanoGate = "NanoGate";
	public const string DroneTarget = "DroneTarget";
	
	public const string DronePlatformMissile = "DronePlatformMissile";
	public const string Impact = "Impact";
	
	public const string EVMidlleFracturedPlatform = "EVMidlleFracturedPlatform";
	public const string EVLeftFracPlatform = "EVLeftFracPlatform";
	
	public const string LaserCannon = "LaserCannon";
	public const string RGBCollectibleHolder = "RGBCollectibleHolder";
	public const string EVScorpionDrone = "EVScorpionDrone";
	public const string AntiScorpionShot = "AntiScorpionShot";	

	public const string DroneEye = "DroneEye";
	public const string ScorpionDrone = "ScorpionDrone";
	
	public const string buttonStory = "buttonStory";
	public const string buttonChallenge = "buttonChallenge";
	
	public const string TextScores = "TextScores";
	/// <summary>
	/// Slot {0} takes the high score and {1} the current one, each on its own line under the
	/// heading.
	/// </summary>
	public const string TextScoreFormatter =
		"Scores\r\nHigh: {0}\r\nCurrent: {1}";
	
	public const string ButtonStart = "ButtonStart";
	public const string ButtonHelp = "ButtonHelp";
	public const string ButtonExit = "ButtonExit";
	
	public const string HelpText = "HelpText";
	public const string ButtonCloseHelp = "ButtonCloseHelp";
	public const string ButtonVisitSite = "ButtonVisitSite";
	public const string ButtonHelpStart = "ButtonHelpStart";
	
	/// <summary>
	/// Unlike the other entries, this value is a complete web address rather than an object name or
	/// message.
	/// </summary>
	public const string RGBURL = "http://www.game-maker.example/?page_id=22";
}
