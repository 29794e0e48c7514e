/*
 * Runs the core state of a lane-switching driving game, built as one MonoBehaviour split over
 * several files. Awake loads persisted settings, coins and progress through CryptoPlayerPrefs.
 * Start allocates the road grid and object lists, then lays out every GUI rectangle as a pair of
 * off-screen start and final positions. Update and OnGUI then dispatch each frame on gameStatus.
 * Mode changes go through setGameStatus, a run begins with resetGame followed by startGame, and
 * gameOver records scores and coins. The vehicle select screen builds a row of models under
 * vehicleLineup and slides that row to the chosen index.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Text;

#region Enums
/// <summary>
/// Update, DisplayHUD and setGameStatus all switch on these values. Update has no case for NONE,
/// FINISHED_GAME or ABOUT, so in those modes only OnGUI does per-frame work. Awake sets NONE and
/// Start moves on to MAIN_MENU.
/// </summary>
public enum GAMEMODE {NONE, MAIN_MENU,PLAYING_GAME,FINISHED_GAME, PURCHASE_VEHICLE, EARN, ABOUT};
/// <summary>
/// Keep this order: setGameStatus stores the index "0".."3" of each mode played in firstPlay.
/// </summary>
public enum GAMETYPE {NORMAL,BONUS1,BONUS2,BONUS3};
#endregion

public partial class GameLogic : MonoBehaviour {

	/// <summary>
	/// Turns playerSpeed into world units per second. Every moving object's z grows by playerSpeed
	/// * SPEEDx * Time.deltaTime each frame, so at playerSpeed 0.5 everything approaches the car at
	/// 30 units a second.
	/// </summary>
	public static readonly float SPEEDx = 60.0f;
	/// <summary>
	/// Road grid size used to allocate mapData: 9 column slots by 18 rows. Rows are recycled as
	/// they pass the camera, so these 18 rows are the whole built road at any time.
	/// </summary>
	public static readonly int MAX_WIDTH_X_MAP = 9;
	public static readonly int MAX_DEPTH_Y_MAP = 18;
	/// <summary>
	/// Lane x positions. ChangeLane toggles the car between LEFT_POS_X and RIGHT_POS_X. Obstacle
	/// spawns scatter around those two lanes, and bonuses may also sit at MID_POS_X.
	/// </summary>
	public static readonly float LEFT_POS_X = 3.4f;
	public static readonly float MID_POS_X = 0.0f;
	public static readonly float RIGHT_POS_X = -4.8f;
	/// <summary>
	/// Fixed z of the player car. The world moves past it toward +z rather than the car driving
	/// forward.
	/// </summary>
	public static readonly float DEPTH_POS = -11.2f;
	/// <summary>
	/// Building x offset: +SCENERY_X on the left side and -SCENERY_X on the right. CreateTileLeft2
	/// puts a second band further out, at SCENERY_X + 12 + 0..9.
	/// </summary>
	public static readonly float SCENERY_X = 17.0f;
	/// <summary>
	/// junction counts how many rows of a junction are still to be built. MoveRoad starts one at
	/// JUNCTION_BOTH (8) and CreateRow subtracts one per row built. Logic passes isJunc true to
	/// AddObsticle only while junction equals JUNCTION_LEFT.
	/// </summary>
	public static readonly int JUNCTION_LEFT = 4;
	public static readonly int JUNCTION_RIGHT = 14;
	public static readonly int JUNCTION_BOTH = 8;
	/// <summary>
	/// z spacing between grid rows. A row sits at rowIndex * -4.97 + offset, so with offset 0 row
	/// 17 starts at about -84.5.
	/// </summary>
	public static readonly float FLOOR_TILE_DEPTH = -4.97f;
	/// <summary>
	/// Past a score of 45, each further 15 points adds one stage in MoveObjects.
	/// </summary>
	public static readonly int LATER_STAGE_SPLIT = 15;
	/// <summary>
	/// Coin price displayBonusGameMessage charges to unlock any one bonus mode.
	/// </summary>
	public static readonly int BONUS_GAME_COINS = 200;
	/// <summary>
	/// Coin price of one vehicle on the purchase screen.
	/// </summary>
	public static readonly int PURCHASE_VEHICLE_COINS = 50;
	/// <summary>
	/// x spacing between cars in the select lineup. It is also the step the lineup target moves for
	/// each swipe or click.
	/// </summary>
	public static readonly float SELECT_GAP = 4.0f;

	#region Class Public Variable Declarations
	/// <summary>
	/// Label and button colours passed to drawLable. The menu's tap button pulses between rcoll and
	/// rcol, and the game-over Retry button pulses between bcol2 and rcol.
	/// </summary>
	public Color bcol = new Color(0.04705883f, 0.6784314f, 0.9490197f);
	public Color bcold = new Color(0.41960788f, 0.6f, 0.68235296f);
	public Color bcol2 = new Color(1.0f, 1.0f, 1.0f);
	public Color rcol = new Color(0.94117653f, 0.34901962f, 0.23529413f);
	public Color rcoll = new Color(0.35686275f, 0.64705884f, 0.62352943f);
	public Vector2 scrollPosition = Vector2.zero;
	#endregion

	public GUISkin skin;
	/// <summary>
	/// Current screen. Change it through setGameStatus, which also resets hudAnimPos and the music.
	/// The one exception is the first-play help prompt, whose OK button sets PLAYING_GAME directly.
	/// </summary>
	public GAMEMODE gameStatus = GAMEMODE.NONE;
	/// <summary>
	/// Selected mode. setGameType sets lighting from it, CreateVehicleModel3D freezes the car's y
	/// for non-normal modes, and Logic, MoveObjects and PickVehicle branch on it.
	/// </summary>
	public GAMETYPE gameType = GAMETYPE.NORMAL;
	public Model3DClass[] model3D;
	/// <summary>
	/// Road grid indexed [column, row]. Each column is a fixed slot chosen by the builder that
	/// fills it: 6 is the left road, 7 the right road, 8 the right verge, and 0 also holds the
	/// junction tile. Rows are rebuilt as they pass the camera.
	/// </summary>
	public MapClass[,] mapData;
	public GameObject gameMap;
	public GameObject player;
	public GameObject obstacles;
	/// <summary>
	/// z of the tile that most recently crossed 12 in MoveRoad. Every builder adds it to its row z,
	/// so a rebuilt row lines up with the moving road instead of a fixed origin.
	/// </summary>
	public float offset = 0.0f;
	public GameModels gameModels;
	public SmartLocalization.SmartLanguages smartLanguages;
	public Model3DClass player_modelObj;
	/// <summary>
	/// Pose that UpdatePlayerPos eases the car toward each frame. ChangeLane flips the x between
	/// the two lanes, and UpdatePlayerPos rewrites the rotation for steering tilt.
	/// </summary>
	Vector3 targetPlayerPos;
	Vector3 targetPlayerRot;
	/// <summary>
	/// Current speed factor. It multiplies SPEEDx for world movement and also sets the lane-change
	/// easing rate and the skid and engine sound pitch.
	/// </summary>
	public float playerSpeed = 0.0f;
	/// <summary>
	/// Acceleration progress used as the Lerp t in MovePlayer. It grows by getVehicleAccel per
	/// second until it reaches the stage's speed cap.
	/// </summary>
	float playerSpeedPos = 0.0f;
	/// <summary>
	/// Chooses touch input over mouse input in PlayerInput, userTappedScreen, inputLeftRight and
	/// isTablet. Start sets it to true.
	/// </summary>
	bool doTouch;
	public GameObject gameOverCollision;
	/// <summary>
	/// Last object hit in any isBoundsIntercepting or retBoundsIntercepting call, including the
	/// placement checks. moveBonus reads it.
	/// </summary>
	GameObject lastCollision = null;
	public GameObject cameraMain;
	public GameObject mainLight;
	/// <summary>
	/// Obstacle spawn threshold out of 500 in AddObsticle. startGame sets it to 30, and it then
	/// creeps up by 0.05 per frame toward the current stage's cap.
	/// </summary>
	float obsticleInterval;
	/// <summary>
	/// Number of AddBonus calls to wait before the next bonus spawn. It is counted down to 0 and
	/// then refilled with 20..49.
	/// </summary>
	int bonusInterval = 0;
	/// <summary>
	/// Each spawn method adds its object to one of these lists. The move methods shift every list
	/// with the road and destroy entries past a z limit. The isNew*PosOk checks test candidate
	/// spots against them, and resetGame empties them.
	/// </summary>
	public List<GameObject> obstacleList;
	public List<GameObject> bonusList;
	public List<GameObject> pavementList;
	public List<GameObject> sceneryList;
	public List<GameObject> propsList;
	int askedFacebook = 0;
	/// <summary>
	/// Persisted totals. timesPlayed rises on every game over and gates the bonus unlocks.
	/// bestScore is what the menu and game-over panel show.
	/// </summary>
	int timesPlayed = 0;
	int bestScore = 0;
	/// <summary>
	/// score counts obstacles passed, or zombies killed in BONUS3, and bonusScore counts pickups.
	/// The HUD and gameOver use their sum.
	/// </summary>
	public int score = 0;
	int bonusScore = 0;
	/// <summary>
	/// Difficulty level from 0, recomputed from score in MoveObjects. It picks the speed cap, spawn
	/// odds, spacing factor and which models may appear.
	/// </summary>
	int stage = 0;
	/// <summary>
	/// Slide-in progress for the current screen and for the message box. animHudVect and
	/// animMessageVect lerp each rect pair by these values, clamped to 0..1.
	/// </summary>
	float hudAnimPos = 0.0f;
	public float messAnimPos = 0.0f;

 
	//Rectangles
	public GUIStyle styleButton;
	public GUIStyle styleButtonEarn;
	/// <summary>
	/// Rects come in pairs. The name ending in S is the widget's off-screen start, and the name
	/// without S is its final spot in the 768x1024 layout space.
	/// </summary>
	public Rect rectMessBoxOKS;
	public Rect rectMessBoxOK;
	public Rect rectMessTextS;
	public Rect rectMessText;
	public Rect rectMessButtonS;
	public Rect rectMessButton;
	public Rect rectMessCancelS;
	public Rect rectMessCancel;
	public Rect rectMessPurchaseS;
	public Rect rectMessPurchase;
	public Rect rectCoinsS;
	public Rect rectCoins;
	public Rect rectCoinsLabelS;
	public Rect rectCoinsLabel;
	public Rect rectLogoS;
	public Rect rectLogo;
	public Rect rectMenuBoxS;
	public Rect rectMenuBox;
	public Rect rectMenuBox2S;
	public Rect rectMenuBox2;
	public Rect rectTap2PlayS;
	public Rect rectTap2Play;
	public Rect rectBestScoreLabelS;
	public Rect rectBestScoreLabel;
	public Rect rectBestScoreS;
	public Rect rectBestScore;
	public Rect rectTimesPlayedLabelS;
	public Rect rectTimesPlayedLabel;
	public Rect rectTimesPlayedS;
	public Rect rectTimesPlayed;
	public Rect rectSoundS;
	public Rect rectSound;
	public Rect rectMusicS;
	public Rect rectMusic;
	public Rect rectAboutS;
	public Rect rectAbout;
	public Rect rectNoAdsS;
	public Rect rectNoAds;
	public Rect rectEarnS;
	public Rect rectEarn;
	public Rect rectPurchaseS;
	public Rect rectPurchase;
	public Rect rectGameCenterS;
	public Rect rectGameCenter;
	public Rect rectGameAchievementsS;
	public Rect rectGameAchievements;
	public Rect rectBonusGame1S;
	public Rect rectBonusGame1;
	public Rect rectBonusGame2S;
	public Rect rectBonusGame2;
	public Rect rectBonusGame3S;
	public Rect rectBonusGame3;
	public Rect rectBonusGameText1S;
	public Rect rectBonusGameText1;
	public Rect rectBonusGameText2S;
	public Rect rectBonusGameText2;
	public Rect rectBonusGameText3S;
	public Rect rectBonusGameText3;
	public Rect rectGameScoreLabel;
	public Rect rectGameScore;
	public Rect rectGameBonusS;
	public Rect rectGameBonus;
	public Rect rectGameOverS;
	public Rect rectGameOver;
	public Rect rectGameOverBoxS;
	public Rect rectGameOverBox;
	public Rect rectGameOverScoreLabelS;
	public Rect rectGameOverScoreLabel;
	public Rect rectGameOverScoreS;
	public Rect rectGameOverScore;
	public Rect rectGameOverBestScoreLabelS;
	public Rect rectGameOverBestScoreLabel;
	public Rect rectGameOverBestScoreS;
	public Rect rectGameOverBestScore;
	public Rect rectRetryS;
	public Rect rectRetry;
	public Rect rectShareS;
	public Rect rectShare;
	public Rect rectRateS;
	public Rect rectRate;
	public Rect rectEarnBoxS;
	public Rect rectEarnBox;
	public Rect rectEarnTitleS;
	public Rect rectEarnTitle;
	public Rect rectEarnCoinsS;
	public Rect rectEarnCoins;
	public Rect rectEarnCoinsLabelS;
	public Rect rectEarnCoinsLabel;
	public Rect rectEarnCoins1S;
	public Rect rectEarnCoins1;
	public Rect rectEarnCoins2S;
	public Rect rectEarnCoins2;
	public Rect rectEarnCoins3S;
	public Rect rectEarnCoins3;
	public Rect rectEarnCoins4S;
	public Rect rectEarnCoins4;
	public Rect rectEarnCoins5S;
	public Rect rectEarnCoins5;
	public Rect rectEarnCoins6S;
	public Rect rectEarnCoins6;
	public Rect rectEarnCoins7S;
	public Rect rectEarnCoins7;
	public Rect rectEarnCoins8S;
	public Rect rectEarnCoins8;
	public Rect rectEarnCoins9S;
	public Rect rectEarnCoins9;
	public Rect rectEarnPlaysS;
	public Rect rectEarnPlays;
	public Rect rectEarnPlaysBS;
	public Rect rectEarnPlaysB;
	public Rect rectEarnVideoS;
	public Rect rectEarnVideo;
	public Rect rectEarnVideoBS;
	public Rect rectEarnVideoB;
	public Rect rectEarnReferS;
	public Rect rectEarnRefer;
	public Rect rectEarnReferBS;
	public Rect rectEarnReferB;
	public Rect rectEarnShareS;
	public Rect rectEarnShare;
	public Rect rectEarnShareBS;
	public Rect rectEarnShareB;
	public Rect rectEarnRateS;
	public Rect rectEarnRate;
	public Rect rectEarnRateBS;
	public Rect rectEarnRateB;
	public Rect rectEarnBuy100S;
	public Rect rectEarnBuy100;
	public Rect rectEarnBuy100BS;
	public Rect rectEarnBuy100B;
	public Rect rectEarnBuy200S;
	public Rect rectEarnBuy200;
	public Rect rectEarnBuy200BS;
	public Rect rectEarnBuy200B;
	public Rect rectEarnBuy500S;
	public Rect rectEarnBuy500;
	public Rect rectEarnBuy500BS;
	public Rect rectEarnBuy500B;
	public Rect rectEarnBuy1500S;
	public Rect rectEarnBuy1500;
	public Rect rectEarnBuyS1500S;
	public Rect rectEarnBuyS1500;
	public Rect rectEarnBuy1500BS;
	public Rect rectEarnBuy1500B;
	public Rect rectEarnMenuBS;
	public Rect rectEarnMenuB;
	public Rect rectAboutBoxS;
	public Rect rectAboutBox;
	public Rect rectAboutLabelS;
	public Rect rectAboutLabel;
	public Rect rectPurchaseBoxS;
	public Rect rectPurchaseBox;
	public Rect rectPurchaseBox2S;
	public Rect rectPurchaseBox2;
	public Rect rectVehicleSelectExitS;
	public Rect rectVehicleSelectExit;
	public Rect rectVehicleSelectS;
	public Rect rectVehicleSelect;
	public Rect rectVehicleSelectBuyS;
	public Rect rectVehicleSelectBuy;
	/// <summary>
	/// Index into gameModels.vehiclesArray. createPlayer persists it and deleteSelectVehicles reads
	/// the stored value back, so leaving the select screen without choosing restores the previous
	/// car.
	/// </summary>
	public int selectedVehicle = 0;
	public GameObject vehicleLineup;
	public List<GameObject> selectList;
	/// <summary>
	/// Comma list of unlocked vehicle indexes. Awake starts it at "0", which makes vehicle 0 owned
	/// from the first launch, and each purchase appends ",n".
	/// </summary>
	public string purchasedVehicles;
	/// <summary>
	/// Set when a screen changes under the finger. OnGUI draws nothing and PlayerInput ignores
	/// input until every touch and the mouse button are released, so the press that changed the
	/// screen cannot also act on the next one.
	/// </summary>
	public bool waitUp = false;
	
	/// <summary>
	/// Countdown counters that space out roadside items. Each add method places an item only when
	/// its counter is 0, then reloads the counter with a gap counted in rows or calls.
	/// </summary>
	public int junction = 0;
	int junctionCount = 0;
	int lampCount = 0;
	int propsCount = 0;
	int peopleCount = 0;

	/// <summary>
	/// Code of the modal message DisplayHUD shows over everything, with -1 meaning none. Codes 50,
	/// 60, 100 and 101 draw nothing and only poll another script for a result.
	/// </summary>
	public int messOn;
	/// <summary>
	/// When true, the open message slides out; DisplayHUD then sets messOn back to -1 and clears
	/// this flag.
	/// </summary>
	public bool messOff = false;
	public GameObject particleBonus;
	public GameObject particleGameOver;
	public GameObject particleZombie;
	public GameObject particleCartoonHit;
	public GameObject particleVirus;

	/// <summary>
	/// Persisted on/off flags holding 1 or 0. Awake uses -2 as the value of a key not yet stored.
	/// </summary>
	public int soundIsOn;
	public int musicIsOn;
	int adsIsOn;
	/// <summary>
	/// Persisted unlock flags for the three bonus modes, set to 1 by a coin purchase in
	/// displayBonusGameMessage.
	/// </summary>
	int bonus1IsOn = 0;
	int bonus2IsOn = 0;
	int bonus3IsOn = 0;
	public int coins = 0;
	/// <summary>
	/// Finished games counted toward the next free coin. At 10 it rolls over into coins and
	/// restarts at 0.
	/// </summary>
	int coinsEarned = 0;
	public ChartboostGameScript chartboostGameScript;
	public GameCenterScript gameCenterScript;
	public MusicScript gameMusicScript;
	public SoundScript gameSoundScript;
	public bool hasBeenNoTouch = false;
	
	public Texture userTexture;
	public Vector3 vehicleLineupPos;
	public KiiCloudScript kiiCloudScript;
	public UniRate uniRateScript;
	public Texture2D shareTexture;
	public Texture2D shareTextureAdvert;
	public SocialScript socialScript;
	public InAppScript inAppScript;
	public GameObject carHeadlights;
	public FacebookScript facebookScript;
	public Rect scrollPos;
    public Rect scrollView;

    public Rect rectFriendImageS;
    public Rect rectFriendImage;
    public Rect rectFriendNameS;
    public Rect rectFriendName;
    public Rect rectFriendReferBS;
    public Rect rectFriendReferB;


    #region Textures
    public Texture2D imageCoins;
	public Texture2D imageLogo;
	public Texture2D imageSound;
	public Texture2D imageNoSound;
	public Texture2D imageMusic;
	public Texture2D imageNoMusic;
	public Texture2D imageAbout;
	public Texture2D imageNoAds;
	public Texture2D imageNoNoAds;
	public Texture2D imageEarn;
	public Texture2D imagePurchase;
	public Texture2D imageGameCenter;
	public Texture2D imageGameAchievements;
	public Texture2D imageBonusGame1;
	public Texture2D imageBonusGame2;
	public Texture2D imageBonusGame3;
	public Texture2D imageMessageBox;
    public Texture2D imageFacebook;
	public Texture2D imageSB;
	public Texture2D imageGameOver;
	#endregion

	int randSignProp = 0;
	/// <summary>
	/// Number of OnGUI calls to wait after a crash before the game-over panel appears.
	/// setGameStatus sets it to 100.
	/// </summary>
	int gameOverCount = 0;
	/// <summary>
	/// Stage number to paint on the next road tiles. changeStage sets it to stage + 1, and
	/// CreateRoadLeft clears it after a left road row built off a junction.
	/// </summary>
	int showStage = 0;
	public LoginScript loginScript;
	public GameObject gameAudioSource;
	/// <summary>
	/// Comma list of GAMETYPE indexes already played, so each mode shows its help prompt only on
	/// its first play.
	/// </summary>
	string firstPlay;

	int takingScreenShot = 0;	///< Counter for taking screen shot
	/// <summary>
	/// Crash particle instance. doCollision creates a new one only while this is null.
	/// </summary>
	GameObject gob = null;
	/// <summary>
	/// Random 0..99 roll from the last off-junction obstacle spawn. CreateRoadLeft adds road detail
	/// only while it is 0, and a junction spawn resets it to 0.
	/// </summary>
	int isRoadWorks = 0;
	GameObject roadWorksObj = null;

	public CFX_SpawnSystem cFX_SpawnSystem;


	/// <summary>
	/// Zombie state for BONUS3. PickVehicle sets isKillerZombie for the next spawn, and Logic reads
	/// and clears the two kill flags.
	/// </summary>
	public bool isKillerZombie = false;
	public int countParticleZombie = 0;
	public bool zombieKilledPlayer = false;
	public bool playerKilledZombie = false;

	int zombieCounter = 0;	// Ocassionally have a zombie that needs killing
	/// <summary>
	/// Rows left before vehicle 24 trails the next smoke cloud in CreateRoadLeft.
	/// </summary>
	int smokeCount = 0;
	/// <summary>
	/// Spawns left before an obstacle gets an explosion push in CreateObstacleModel3D.
	/// </summary>
	int crashCount = 0;
	#region Swipe to Change Vehicle
	/// <summary>
	/// Swipe state for inputLeftRight. A touch counts as a swipe if it ends within maxSwipeTime and
	/// has moved more than minSwipeDist pixels; Awake sets these to 0.5 s and 50.
	/// </summary>
	float fingerStartTime = 0.0f;
	Vector2 fingerStartPos;
	bool isSwipe = false;
	float minSwipeDist;
    float maxSwipeTime;
    #endregion


    /**
	 * Called when app started
	 */ 
    void Awake()
    {

        // The salt is set before any other CryptoPlayerPrefs call in this method, so every key
        // below is read and written with it.
        CryptoPlayerPrefs.setSalt(56755); 

        // -2 marks a key not yet stored. On a first launch the default of 1 is written back so
        // later reads find a value.
        soundIsOn = CryptoPlayerPrefs.GetInt("soundIsOn", -2);
		if(soundIsOn == -2)
		{
			soundIsOn = 1;
			CryptoPlayerPrefs.SetInt("soundIsOn", soundIsOn);
		}
		
		musicIsOn = CryptoPlayerPrefs.GetInt("musicIsOn", -2);
		if(musicIsOn == -2)
		{
			musicIsOn = 1;
			CryptoPlayerPrefs.SetInt("musicIsOn", musicIsOn);
		}
		
		adsIsOn = CryptoPlayerPrefs.GetInt("adsIsOn", -2);
		if(adsIsOn == -2)
		{
			adsIsOn = 1;
			CryptoPlayerPrefs.SetInt("adsIsOn", adsIsOn);
		}
		
		// Coins start at 0 on a first launch.
		coins = CryptoPlayerPrefs.GetInt("coins", -2);
		if(coins == -2)
		{
			coins = 0;
			CryptoPlayerPrefs.SetInt("coins", coins);
		}
		CryptoPlayerPrefs.SetInt("coins", coins);
		coinsEarned = CryptoPlayerPrefs.GetInt("coinsEarned", -2);
		if(coinsEarned == -2)
		{
			coinsEarned = 0;
			CryptoPlayerPrefs.SetInt("coinsEarned", coinsEarned);
		}
		
		bonus1IsOn = CryptoPlayerPrefs.GetInt ("bonus1IsOn", -2);
		if(bonus1IsOn == -2)
		{
			bonus1IsOn = 0;
			CryptoPlayerPrefs.SetInt ("bonus1IsOn", bonus1IsOn);
		}
		CryptoPlayerPrefs.SetInt("bonus1IsOn", bonus1IsOn);
		
		bonus2IsOn = CryptoPlayerPrefs.GetInt ("bonus2IsOn", -2);
		if(bonus2IsOn == -2)
		{
			bonus2IsOn = 0;
			CryptoPlayerPrefs.SetInt ("bonus2IsOn", bonus2IsOn);
		}
		CryptoPlayerPrefs.SetInt("bonus2IsOn", bonus2IsOn);
		
		bonus3IsOn = CryptoPlayerPrefs.GetInt ("bonus3IsOn", -2);
		if(bonus3IsOn == -2)
		{
			bonus3IsOn = 0;
			CryptoPlayerPrefs.SetInt ("bonus3IsOn", bonus3IsOn);
		}
		CryptoPlayerPrefs.SetInt("bonus3IsOn", bonus3IsOn);

		timesPlayed = CryptoPlayerPrefs.GetInt("timesPlayed", -2);
		if(timesPlayed == -2)
		{
			timesPlayed = 0;
			CryptoPlayerPrefs.SetInt("timesPlayed", timesPlayed);
		}
		
		// An empty stored list becomes "0", so vehicle 0 is unlocked from the first launch.
		purchasedVehicles = string.Empty;
		purchasedVehicles = CryptoPlayerPrefs.GetString("purchasedV");
		if(purchasedVehicles == string.Empty)
		{
			purchasedVehicles = "0";
			CryptoPlayerPrefs.SetString("purchasedV", purchasedVehicles);
		}
		
		selectedVehicle = CryptoPlayerPrefs.GetInt("selectedVehicle", -2);
		if(selectedVehicle == -2)
		{
			selectedVehicle = 0;
			CryptoPlayerPrefs.SetInt("selectedVehicle", selectedVehicle);
		}

		// bestScore and askedFacebook use -1 instead of -2 as their not-yet-stored marker.
		bestScore = CryptoPlayerPrefs.GetInt("bestScore", -1);
		if(bestScore == -1)
		{
			bestScore = 0;
			CryptoPlayerPrefs.SetInt("bestScore", bestScore);
		}

		timesPlayed = CryptoPlayerPrefs.GetInt("timesPlayed", -1);
		if(timesPlayed == -1)
		{
			timesPlayed = 0;
			CryptoPlayerPrefs.SetInt("timesPlayed", timesPlayed);
		}

		askedFacebook = CryptoPlayerPrefs.GetInt("askedFacebook", -1);
		if(askedFacebook == -1)
		{
			askedFacebook = 0;
			CryptoPlayerPrefs.SetInt("askedFacebook", askedFacebook);
		}
		// setGameStatus appends a comma and a mode index to this list each time a mode is first
		// played.
		firstPlay = string.Empty;
		firstPlay = CryptoPlayerPrefs.GetString("firstPlay");
		if(firstPlay == string.Empty)
		{
			firstPlay = string.Empty;
			CryptoPlayerPrefs.SetString("firstPlay", firstPlay);
		}

		// One Save commits all the defaults written above.
		CryptoPlayerPrefs.Save();

		// Spawn timers such as obsticleInterval += 0.05, bonusInterval and the junction countdown
		// step once per frame, so their real-time pace follows this frame rate.
		Application.targetFrameRate = 60;

		randSignProp = 0;
		messOn = -1;
		gameStatus = GAMEMODE.NONE;
		// setGameType touches cameraMain, carHeadlights and mainLight, so those references must be
		// assigned before Awake runs.
		setGameType(GAMETYPE.NORMAL);
		loginScript.loginStatusFB = LOGIN_FB.NONE;
		loginScript.loginStatusKII = LOGIN_KII.NONE;
		gob = null;
		// Swipe thresholds for the vehicle select screen: at least 50 pixels of travel within half
		// a second.
		minSwipeDist = 50.0f;
    	maxSwipeTime = 0.5f;		
    }

	/*
	 * Unity3D method called when game starts
	 */ 
	void Start()
	{
		// Fixed camera pose looking down at the road from behind and above the car.
		cameraMain.transform.localPosition = new Vector3(-5.6f, 20.5f, -2.9f);
		cameraMain.transform.eulerAngles = new Vector3(48.0f, 164.0f, 0.0f);
		
		// Every cell gets a MapClass with an empty Model3DClass of type NONE. MoveRoad,
		// CreateTileModel3D and DestoryTile can then read modelObj.model on any cell without
		// checking the cell for null.
		mapData = new MapClass[MAX_WIDTH_X_MAP, MAX_DEPTH_Y_MAP];
		for(int x=0; x<MAX_WIDTH_X_MAP; x++)
		{
			for(int z=0; z<MAX_DEPTH_Y_MAP; z++)
			{
				mapData[x,z] = new MapClass();
				mapData[x,z].modelObj = new Model3DClass();
				mapData[x,z].modelObj.type = MODEL_TYPE.NONE;
			}
		}

		// The lists must exist before resetGame, which destroys their contents and then fills them
		// again.
		obstacleList = new List<GameObject>();
		bonusList	 = new List<GameObject>();
		pavementList = new List<GameObject>();
		sceneryList  = new List<GameObject>();
		propsList    = new List<GameObject>();
		selectList	 = new List<GameObject>();
		// resetGame needs mapData and the lists above. It builds the first road, obstacles,
		// scenery, bonuses and the player car.
		resetGame();

		doTouch = true;
		// Message box widgets start above the screen (negative y) and drop to their final spot as
		// messAnimPos goes from 0 to 1.
		rectMessBoxOKS = new Rect(20, -400, 728, 400);
		rectMessBoxOK = new Rect(20, 300, 728, 400);
		rectMessTextS = new Rect(20, -400, 720, 500);
		rectMessText = new Rect(20, 224, 720, 500);
		rectMessButtonS = new Rect(305, -90, 150, 90);
		rectMessButton = new Rect(305, 595, 150, 90);
		rectMessCancelS = new Rect(117, -90, 250, 90);
		rectMessCancel = new Rect(117, 600, 250, 90);
		rectMessPurchaseS = new Rect(390, -90, 250, 90);
		rectMessPurchase = new Rect(390, 600, 250, 90);
		rectCoinsS = new Rect(618, -100, 100, 100);
		rectCoins = new Rect(618, 0, 100, 100);
		rectCoinsLabelS = new Rect(618, -100, 100, 150);
		rectCoinsLabel = new Rect(618, 0, 100, 150);
		rectLogoS = new Rect(93, -450, 581, 247);
		rectLogo = new Rect(93, 22, 581, 247);
		rectMenuBoxS = new Rect(5, -295, 758, 95);
		rectMenuBox = new Rect(5, 307, 758, 95);
		rectMenuBox2S = new Rect(5, -295, 758, 156);
		rectMenuBox2 = new Rect(5, 412, 758, 156);
		rectTap2PlayS = new Rect(768, 323, 738, 90);
		rectTap2Play = new Rect(15, 323, 738, 90);
		rectBestScoreLabelS = new Rect(-500, 426, 550, 90);
		rectBestScoreLabel = new Rect(5, 426, 550, 90);
		rectBestScoreS = new Rect(768, 426, 200, 90);
		rectBestScore = new Rect(556, 426, 200, 90);
		rectTimesPlayedLabelS = new Rect(-400, 493, 550, 90);
		rectTimesPlayedLabel = new Rect(5, 493, 550, 90);
		rectTimesPlayedS = new Rect(768, 493, 200, 90);
		rectTimesPlayed = new Rect(556, 493, 200, 90);
		rectSoundS = new Rect(10, 1024, 80, 80);
		rectSound = new Rect(10, 800, 80, 80);
		// Bottom menu icons sit 95 units apart: icon k is at x = 10 + 95k, so the eighth icon (k =
		// 7) is at 675. All start at y 1024, below the layout, and rise to 800.
		float addVal = 95;
		rectMusicS = new Rect(10 + addVal, 1024, 80, 80);
		rectMusic = new Rect(10 + addVal, 800, 80, 80);
		rectAboutS = new Rect(10 + (addVal*2), 1024, 80, 80);
		rectAbout = new Rect(10 + (addVal*2), 800, 80, 80);
		rectNoAdsS = new Rect(10 + (addVal*3), 1024, 80, 80);
		rectNoAds = new Rect(10 + (addVal*3), 800, 80, 80);
		rectEarnS = new Rect(10 + (addVal*4), 1024, 80, 80);
		rectEarn = new Rect(10 + (addVal*4), 800, 80, 80);
		rectPurchaseS = new Rect(10 + (addVal*5), 1024, 80, 80);
		rectPurchase = new Rect(10 + (addVal*5), 800, 80, 80);
		rectGameCenterS = new Rect(10 + (addVal*6), 1024, 80, 80);
		rectGameCenter = new Rect(10 + (addVal*6), 800, 80, 80);
		rectGameAchievementsS = new Rect(10 + (addVal*7), 1024, 80, 80);
		rectGameAchievements = new Rect(10 + (addVal*7), 800, 80, 80);
		rectBonusGame1S = new Rect(120, 1024, 128, 128);
		rectBonusGame1 = new Rect(120, 900, 128, 128);
		rectBonusGame2S = new Rect(312, 1024, 128, 128);
		rectBonusGame2 = new Rect(312, 900, 128, 128);
		rectBonusGame3S = new Rect(501, 1024, 128, 128);
		rectBonusGame3 = new Rect(501, 900, 128, 128);
		rectBonusGameText1S = new Rect(120, 1024, 128, 128);
		rectBonusGameText1 = new Rect(120, 900, 128, 128);
		rectBonusGameText2S = new Rect(312, 1024, 128, 128);
		rectBonusGameText2 = new Rect(312, 900, 128, 128);
		rectBonusGameText3S = new Rect(501, 1024, 128, 128);
		rectBonusGameText3 = new Rect(501, 900, 128, 128);
		rectGameScoreLabel = new Rect(0, 10, 200, 75);
		rectGameScore = new Rect(20, 10, 400, 75);
		rectGameBonusS = new Rect(210, 1024, 400, 100);
		rectGameBonus = new Rect(210, 924, 400, 100);
		rectGameOverS = new Rect(77, -94, 614, 94);
		rectGameOver = new Rect(77, 208, 614, 94);
		rectGameOverBoxS = new Rect(0, -500, 768, 90);
		rectGameOverBox = new Rect(0, 206, 768, 500);
		rectGameOverScoreLabelS = new Rect(-200, 558, 550, 90);
		rectGameOverScoreLabel = new Rect(0, 558, 550, 90);
		rectGameOverScoreS = new Rect(768, 561, 400, 90);
		rectGameOverScore = new Rect(482, 561, 150, 90);
		rectGameOverBestScoreLabelS = new Rect(-400, 623, 550, 90);
		rectGameOverBestScoreLabel = new Rect(0, 623, 550, 90);
		rectGameOverBestScoreS = new Rect(768, 623, 400, 90);
		rectGameOverBestScore = new Rect(482, 623, 150, 90);
		rectRetryS = new Rect(-400, 315, 520, 80);
		rectRetry = new Rect(120, 315, 520, 80);
		rectShareS = new Rect(768, 394, 520, 80);
		rectShare = new Rect(120, 394, 520, 80);
		rectRateS = new Rect(-400, 472, 520, 80);
		rectRate = new Rect(120, 472, 520, 80);
		rectPurchaseBoxS = new Rect(20, -90, 728, 90);
		rectPurchaseBox = new Rect(20, 40, 728, 90);
		rectPurchaseBox2S = new Rect(20, 1024, 728, 90);
		rectPurchaseBox2 = new Rect(20, 675, 728, 90);
		rectVehicleSelectS = new Rect(15, -90, 738, 90);
		rectVehicleSelect = new Rect(15, 61, 738, 90);
		rectVehicleSelectBuyS = new Rect(269, 1024, 222, 80);
		rectVehicleSelectBuy = new Rect(269, 681, 222, 80);
		rectVehicleSelectExitS = new Rect(20, 1024, 222, 80);
		rectVehicleSelectExit = new Rect(20, 929, 222, 80);
		vehicleLineupPos = new Vector3(0.0f, 0.0f, 0.0f);
		rectEarnBoxS = new Rect(5, -900, 758, 900);
		rectEarnBox = new Rect(5, 45, 758, 900);
		rectEarnTitleS = new Rect(15, -100, 738, 100);
		rectEarnTitle = new Rect(15, 46, 738, 100);
		rectEarnCoinsS = new Rect(542, -70, 70, 70);
		rectEarnCoins = new Rect(542, 862, 70, 70);
		rectEarnCoinsLabelS = new Rect(630, -70, 150, 70);
		rectEarnCoinsLabel = new Rect(630, 867, 150, 70);
		rectEarnCoins1S = new Rect(115, -40, 40, 40);
		rectEarnCoins1 = new Rect(115, 140, 40, 40);
		rectEarnCoins2S = new Rect(115, -40, 40, 40);
		rectEarnCoins2 = new Rect(115, 220, 40, 40);
		rectEarnCoins3S = new Rect(115, -40, 40, 40);
		rectEarnCoins3 = new Rect(115, 300, 40, 40);
		rectEarnCoins4S = new Rect(115, -40, 40, 40);
		rectEarnCoins4 = new Rect(115, 380, 40, 40);
		rectEarnCoins5S = new Rect(115, -40, 40, 40);
		rectEarnCoins5 = new Rect(115, 460, 40, 40);
		rectEarnCoins6S = new Rect(115, -40, 40, 40);
		rectEarnCoins6 = new Rect(115, 540, 40, 40);
		rectEarnCoins7S = new Rect(115, -40, 40, 40);
		rectEarnCoins7 = new Rect(115, 620, 40, 40);
		rectEarnCoins8S = new Rect(115, -40, 40, 40);
		rectEarnCoins8 = new Rect(115, 700, 40, 40);
		rectEarnCoins9S = new Rect(115, -40, 40, 40);
		rectEarnCoins9 = new Rect(115, 780, 40, 40);
		rectEarnPlaysS = new Rect(10, -60, 520, 60);
		rectEarnPlays = new Rect(10, 140, 520, 60);
		rectEarnPlaysBS = new Rect(533, -80, 230, 80);
		rectEarnPlaysB = new Rect(533, 130, 230, 80);
		rectEarnVideoS = new Rect(10, -60, 520, 60);
		rectEarnVideo = new Rect(10, 220, 520, 60);
		rectEarnVideoBS = new Rect(540, -80, 200, 80);
		rectEarnVideoB = new Rect(540, 200, 200, 80);
		rectEarnReferS = new Rect(10, -60, 520, 60);
		rectEarnRefer = new Rect(10, 300, 520, 60);
		rectEarnReferBS = new Rect(540, -80, 200, 80);
		rectEarnReferB = new Rect(540, 280, 200, 80);
		rectEarnShareS = new Rect(10, -60, 520, 60);
		rectEarnShare = new Rect(10, 380, 520, 60);
		rectEarnShareBS = new Rect(540, -80, 200, 80);
		rectEarnShareB = new Rect(540, 360, 200, 80);
		rectEarnRateS = new Rect(10, -60, 520, 60);
		rectEarnRate = new Rect(10, 460, 520, 60);
		rectEarnRateBS = new Rect(540, -80, 200, 80);
		rectEarnRateB = new Rect(540, 440, 200, 80);
		rectEarnBuy100S = new Rect(10, -60, 520, 60);
		rectEarnBuy100 = new Rect(10, 540, 520, 60);
		rectEarnBuy100BS = new Rect(540, -80, 200, 80);
		rectEarnBuy100B = new Rect(540, 520, 200, 80);
		rectEarnBuy200S = new Rect(10, -60, 520, 60);
		rectEarnBuy200 = new Rect(10, 620, 520, 60);
		rectEarnBuy200BS = new Rect(540, -80, 200, 80);
		rectEarnBuy200B = new Rect(540, 600, 200, 80);
		rectEarnBuy500S = new Rect(10, -60, 520, 60);
		rectEarnBuy500 = new Rect(10, 700, 520, 60);
		rectEarnBuy500BS = new Rect(540, -80, 200, 80);
		rectEarnBuy500B = new Rect(540, 680, 200, 80);
		rectEarnBuy1500S = new Rect(10, -60, 520, 60);
		rectEarnBuy1500 = new Rect(10, 780, 520, 60);
		rectEarnBuyS1500S = new Rect(153, -60, 520, 60);
		rectEarnBuyS1500 = new Rect(153, 780, 520, 60);
		rectEarnBuy1500BS = new Rect(540, -80, 200, 80);
		rectEarnBuy1500B = new Rect(540, 760, 200, 80);
		rectEarnMenuBS = new Rect(20, 1024, 195, 80);
		rectEarnMenuB = new Rect(20, 857, 195, 80);
		rectAboutBoxS = new Rect(87, -729, 593, 729);
		rectAboutBox = new Rect(87, 48, 593, 729);

        // Scroll window and content rects: a 2000-high content area shown through a 745-high
        // window.
        scrollPos.x = 124;
        scrollPos.y = 146;
        scrollPos.width = 518;
        scrollPos.height = 745;

        scrollView.x = 0;
        scrollView.y = 0;
        scrollView.width = 541;
        scrollView.height = 2000;


        // Enters the menu, which starts the menu music and restarts the HUD slide-in.
        setGameStatus(GAMEMODE.MAIN_MENU);
	}

	#region Game Interface Functions
	
	/// <summary>
	/// Runs per-frame work for the current mode only. Menus are drawn in OnGUI, so MAIN_MENU does
	/// nothing here.
	/// </summary>
	void Update()
	{
		// Order in PLAYING_GAME matters. Input is read first, then Logic spawns objects and tests
		// collisions, then everything moves for this frame unless Logic ended the game.
		switch(gameStatus)
		{
			case GAMEMODE.MAIN_MENU:	break;
			case GAMEMODE.PLAYING_GAME:	PlayerInput();
										Logic();
										if(gameStatus != GAMEMODE.PLAYING_GAME)break;
										MovePlayer();
										MoveRoad();
										MoveObjects();
										moveScenery();
										movePavement();
										moveBonus();
										break;
			// The select screen reads swipes or clicks, then eases the lineup and animates the
			// cars every frame.
			case GAMEMODE.PURCHASE_VEHICLE: inputLeftRight(); displaySelectVehicles(); break;
			// Leaving the earn screen when offline also clears loginScript.internetIsOn, which
			// greys out the menu's Earn button.
			case GAMEMODE.EARN:	if(Application.internetReachability == NetworkReachability.NotReachable)
								{
									loginScript.internetIsOn = false;
									setGameStatus(GAMEMODE.MAIN_MENU);
								}
								break;
		}
	}

	/// <summary>
	/// Draws every screen through DisplayHUD. The matrix lets all rects be written in the fixed
	/// 768x1024 layout whatever the screen size.
	/// </summary>
	void OnGUI()
	{
		GUI.skin = skin;
		// The GUI is laid out for 768x1024, so a 1536x2048 screen draws at 2x on both axes.
		float w = 768;
		float h = 1024;
		float screenHeight = Screen.height;
		float screenWidth = Screen.width;
		float scaleY = screenHeight/h;
		float scaleX = screenWidth/w;
		
		GUI.matrix = Matrix4x4.TRS(new Vector3(0f, 0f, 0f), Quaternion.identity, new Vector3(scaleX, scaleY, 1f));
		// While waitUp is set nothing is drawn, so no button can be hit until the finger that
		// changed the screen is lifted.
		if(waitUp)
		{
			if(Input.touchCount == 0 && !Input.GetMouseButton(0))
			{
				waitUp = false;
			}
			else return;
		}

		DisplayHUD();
	}
	
	/// <summary>
	/// Clears every spawned object and rebuilds the starting road, obstacles, scenery, bonuses and
	/// car without changing gameStatus. startGame must follow to begin a run.
	/// </summary>
	void resetGame()
	{
		destroyRoad();
		destroyAllObjects();
		destoryAllScenery();
		destoryAllBonus();

		peopleCount  = 0;
		propsCount   = 0;
		lampCount 	 = 0;
		stage     	 = 0;
		showStage  	 = 0;
		junction   	 = 0;
		junctionCount= 0;
		offset       = 0.0f;
		zombieKilledPlayer = false;
		playerKilledZombie = false;

		zombieCounter = 0;
		smokeCount = 0;

		create1stObsticles();
		create1stRoad();
		create1stScenery();
		create1stBonus();

		// The car is rebuilt last, from the current selectedVehicle.
		createPlayer();
	}

	/// <summary>
	/// Replaces the car with vehiclesArray[selectedVehicle] in the left lane and stores the choice,
	/// so deleteSelectVehicles will read back this vehicle.
	/// </summary>
	void createPlayer()
	{
		targetPlayerPos  = new Vector3(LEFT_POS_X, 0.0f,  DEPTH_POS);
		targetPlayerRot  = new Vector3(0.0f, 0.0f, 0.0f);
		// Destroying the previous model first keeps a single car under the player object.
		if(player_modelObj.model)Destroy (player_modelObj.model);
		targetPlayerPos  = new Vector3(LEFT_POS_X, 0.0f,  DEPTH_POS);
		targetPlayerRot  = new Vector3(0.0f, 0.0f, 0.0f);
		
		CreateVehicleModel3D(gameModels.vehiclesArray[selectedVehicle], targetPlayerPos, targetPlayerRot);
		CryptoPlayerPrefs.SetInt("selectedVehicle", selectedVehicle);
		CryptoPlayerPrefs.Save();
	}

	/// <summary>
	/// Resets per-run values and switches to PLAYING_GAME, or to the first-play help prompt. The
	/// road and car must already have been built by resetGame.
	/// </summary>
	void startGame()
	{
		playerSpeed   		= 0.0f;
		playerSpeedPos		= 0.0f;
		targetPlayerPos 	= new Vector3(LEFT_POS_X, 0.0f, DEPTH_POS);
		targetPlayerRot  	= new Vector3(0.0f, 0.0f, 0.0f);
		// MovePosition and MoveRotation put the car's rigidbody back in the left lane, facing
		// straight.
		player_modelObj.model.rigidbody.MovePosition(targetPlayerPos);
		player_modelObj.model.rigidbody.MoveRotation(Quaternion.Euler(targetPlayerRot));
		// The obstacle spawn chance starts at 30 in 500 per frame and rises from there in
		// AddObsticle.
		obsticleInterval	= 30.0f;
		bonusInterval 		= 0;
		score				= 0;
		bonusScore			= 0;
		stage				= 0;
		junction			= 0;
		zombieKilledPlayer 	= false;
		playerKilledZombie 	= false;
		
		// The tap that started the run is still down, so waitUp stops PlayerInput from turning its
		// release into a lane change.
		waitUp = true;
		setGameStatus(GAMEMODE.PLAYING_GAME);
	}
	
	/// <summary>
	/// Sets lighting for the mode. BONUS1 turns the headlights on and the main light off, while
	/// BONUS2 sets only the ambient colour and keeps whatever background colour the camera already
	/// had.
	/// </summary>
	void setGameType(GAMETYPE gameTypeSet)
	{
		gameType = gameTypeSet;
		if(gameType == GAMETYPE.NORMAL)
		{
			RenderSettings.ambientLight = new Color(0.5647059f, 0.5647059f, 0.5647059f);
			cameraMain.camera.backgroundColor = new Color(0.8470589f, 1.0f,0.227451f);
			carHeadlights.SetActive(false);
			mainLight.SetActive(true);
		}
		else
		if(gameType == GAMETYPE.BONUS1)
		{
			RenderSettings.ambientLight = Color.blue;
			cameraMain.camera.backgroundColor = new Color(0.015686275f, 0.011764707f, 0.27058825f);
			carHeadlights.SetActive(true);
			mainLight.SetActive(false);
		}
		else
		if(gameType == GAMETYPE.BONUS2)
		{
			RenderSettings.ambientLight = new Color(0.60784316f, 0.4901961f, 0.35686275f);
			carHeadlights.SetActive(false);
			mainLight.SetActive(true);
		}
		else
		if(gameType == GAMETYPE.BONUS3)
		{
			RenderSettings.ambientLight = new Color(0.9725491f, 0.18431373f, 0.3529412f);
			cameraMain.camera.backgroundColor = new Color(1.0f, 0.8313726f, 0.16078432f);
			carHeadlights.SetActive(false);
			mainLight.SetActive(true);
		}
	}

	// Called when player crashes
	void gameOver()
	{
		// The mode switch comes first, so the Update loop stops the run after this frame's Logic.
		waitUp = true;
		setGameStatus(GAMEMODE.FINISHED_GAME);
		int bs = CryptoPlayerPrefs.GetInt("bestScore",-1); 
		// bestScore briefly holds this run's total so it can be reported, then becomes the larger
		// of that total and the stored best. For example, with a stored 40 and a run of 35, the
		// event gets 35 and bestScore ends as 40.
		bestScore = score+bonusScore;
		kiiCloudScript.kiiEventGameOver(bestScore);
		if(bestScore > bs)
		{
			CryptoPlayerPrefs.SetInt("bestScore", bestScore);
			CryptoPlayerPrefs.Save();
		}
		else
		{
			bestScore = bs;	
		}

		#region Coins
		// Every tenth finished game gives one coin: coinsEarned goes from 9 to 10, so coins rises
		// by one and coinsEarned restarts at 0.
		timesPlayed++;
		CryptoPlayerPrefs.SetInt("timesPlayed", timesPlayed);
		coinsEarned++;
		if(coinsEarned >= 10)
		{
			coins++;
			coinsEarned = 0;
			CryptoPlayerPrefs.SetInt("coins", coins);
		}
		CryptoPlayerPrefs.SetInt("coinsEarned", coinsEarned);
		CryptoPlayerPrefs.Save();
		#endregion

		#region GameCenter
		// Only when online. The leaderboard gets bestScore, which is the all-time best rather than
		// this run, and each achievement whose threshold (above 50, 100, 150 or 200) it beats is
		// sent again on every game over.
		if(loginScript.internetIsOn)
		{
			gameCenterScript.sendScore(bestScore, gameType);
			if(bestScore > 50)
				gameCenterScript.sendAchievement1();

			if(bestScore > 100)
				gameCenterScript.sendAchievement2();

			if(bestScore > 150)
				gameCenterScript.sendAchievement3();
			
			if(bestScore > 200)
				gameCenterScript.sendAchievement4();
			
			gameCenterScript.sendAchievement5(timesPlayed);
		}
		#endregion
	}

	// Menu Vehicle selection
	void createSelectVehicles()
	{
		// Scenery is removed while the lineup is shown; deleteSelectVehicles rebuilds it.
		destoryAllScenery();
		
		for(int i=0;i<gameModels.vehiclesArray.Length;i++)
		{
			// Each car is placed from the same screen point and then spaced SELECT_GAP apart in x,
			// so vehicle 3 sits 12 units right of vehicle 0 inside vehicleLineup.
			Vector3 screenpos = Camera.main.ScreenToWorldPoint(new Vector3(0.5f, 0.5f, -1.0f));
			screenpos.x += i * SELECT_GAP;
			
			screenpos.y -= 18.0f;
			screenpos.z -= 14.0f;
			
			CreateSelectVehicleModel3D(gameModels.vehiclesArray[i], screenpos, new Vector3(0.0f, 0.0f, 0.0f));
		}
		// The lineup's target x is 4 - SELECT_GAP * selectedVehicle. With selected 3 the target is
		// -8, which puts vehicle 3 at local x 12 - 8 = 4.
		vehicleLineupPos.x = -SELECT_GAP * selectedVehicle;
		vehicleLineupPos.x += 4.0f;
		vehicleLineup.transform.localPosition = vehicleLineupPos;
	}
	// Menu Vehicle selection
	void deleteSelectVehicles()
	{
		// Undoes createSelectVehicles: scenery is rebuilt, lineup models are destroyed, the
		// container is re-centred and the stored vehicle is selected again.
		selectedVehicle = CryptoPlayerPrefs.GetInt("selectedVehicle", 0);
		// Rebuilds the scenery that createSelectVehicles removed.
		create1stScenery();
		for(int i=0;i<selectList.Count;i++)
		{
			Destroy(selectList[i]);
		}
		selectList.Clear();
		vehicleLineup.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
	}

	/// <summary>
	/// Each frame slides the lineup up to 0.75 units toward vehicleLineupPos. The selected car
	/// spins 1 degree and rises 0.75 per frame up to y 8. Every other car drops back to y 3.62 and
	/// spins 10 degrees per frame until its angle wraps past 360 and is reset to 0.
	/// </summary>
	void displaySelectVehicles()
	{
		vehicleLineup.transform.localPosition = Vector3.MoveTowards(vehicleLineup.transform.localPosition, vehicleLineupPos, 0.75f);
		foreach(GameObject go in selectList)
		{
			// Indexes selectList by selectedVehicle, so the index must stay within 0..Count-1;
			// inputLeftRight undoes any step past either end.
			if(go == selectList[selectedVehicle])
			{
				Vector3 rot = go.transform.eulerAngles;
				rot.y += 1.0f;
				if(rot.y > 360.0f)rot.y = 0.0f;
				go.transform.eulerAngles = rot;

				Vector3 pos = go.transform.localPosition;
				pos.y += 0.75f;
				if(pos.y > 8.0f)pos.y = 8.0f;
				go.transform.localPosition = pos;
			}
			else
			{
				Vector3 rot = go.transform.eulerAngles;
				if(rot.y != 0.0f)
				{
					rot.y += 10.0f;
					if(rot.y > 360.0f)rot.y = 0.0f;
					go.transform.eulerAngles = rot;
				}

				Vector3 pos = go.transform.localPosition;
				pos.y -= 0.75f;
				if(pos.y < 3.62f)pos.y = 3.62f;
				go.transform.localPosition = pos;
			}
		}
	}

	#endregion
}
