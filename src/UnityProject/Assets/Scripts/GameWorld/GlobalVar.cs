/*
 * Holds the game's shared constants and the static state for the level being played. Most fields
 * are fixed tables: bit flags for bombs, specials, colors, board cells and boosters, and small
 * integer codes whose values line up with positions in the skin and animation name arrays.
 * levelInit copies one tableInitialisers entry into the mutable level fields, so tableInitialisers
 * must hold that index and TASKS_STRING must be filled first. IsLevelBombed then reads level and
 * isInClashMode together with saved progress. createLevelsInfoContainer only calls a fixed series
 * of per-range builders in order.
 */
using System.Collections.Generic;
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using SmartLocalization;
using Parse;

public static partial class GlobalVar
{




    public static int[] LEVELS_BEFORE_RAMP = { 50, 100 };
    public static int[] LEVELS_WITH_TUTORIAL = { 1, 2, 3, 4, 5, 6, 10, 11, 17, 23, 26, 31 };
    public static int[] LEVELS_WITH_MAP_TUTORIAL = { 1 };

    public static RampLockWindow RampWindow;
    public static RampController RampControl;

    public static bool firstTimeLaunchedLevel1 = false;
    public static bool finishTheGame = true;

    public static bool firstTimeCurrentLevel = true;

    /// <summary>
    /// Read by IsLevelBombed; while false, that method returns false without querying requests or
    /// saved progress.
    /// </summary>
    public static bool isInClashMode = false;

    public static bool isBailedout = false;

    //CONTANTS
    public const string CLOVER_CHARMS_PAGE_ID = "YOUR_FACEBOOK_PAGE_ID";

    public const string EXTRA_LIFE_OBJECT_ID = "YOUR_EXTRA_LIFE_OBJECT_ID";
    public const string LEVEL_TRAP_OBJECT_ID = "YOUR_LEVEL_TRAP_OBJECT_ID";
    public const string TRAP_REMOVER_OBJECT_ID = "YOUR_TRAP_REMOVER_OBJECT_ID";
    public const string RAMP_KEY_OBJECT_ID = "YOUR_RAMP_KEY_OBJECT_ID";
    public const string DAILY_GIFT_OBJECT_ID = "YOUR_DAILY_GIFT_OBJECT_ID";


    public const string RELEASE_DATE = "2016-09-19";


    public const string SITE_DOMAIN = "https://www.games.example/";

    public const byte MAIN_MENU_LEVEL_INDEX = 1; //ID nivela Main_Menu
    public const byte LAST_LEVEL = 120;
    public const byte NUMB_OF_MOVES_TO_START_ALARM = 5;
    public const int START_ENABLING_CLOVER_GIFT_TUTORIAL_ON_LEVEL = 21;

    public const byte GOLD_PRIZE_FOR_FIRST_LOGIN = 20;

    public const byte LAST_MOVES_DEFUSE_KIT_BUTTON_DISABLER = 3;


    public const byte EXPLOSION_NUMBER_OF_FRAMES = 32; //32 Cadre in Explozie Clover


    // bombe
    public const byte NO_BOMB = 0;
    /// <summary>
    /// Each bomb value is a distinct power of two, so several can be held in one byte with bitwise
    /// OR and tested with AND.
    /// </summary>
    public const byte BOMB_VERTICAL = 1;
    public const byte BOMB_HORIZONTAL = 2;
    public const byte BOMB_UR = 4;
    public const byte BOMB_DR = 8;
    public const byte BOMB = 16;
    public const byte SUPER_BOMB = 32;
    /// <summary>
    /// Adds the four line directions, 2 + 1 + 4 + 8 = 15, which is the same as ORing them because
    /// no bits overlap; BOMB (16) and SUPER_BOMB (32) are not part of it.
    /// </summary>
    public const byte BOMB_STRIPED = BOMB_HORIZONTAL + BOMB_VERTICAL + BOMB_UR + BOMB_DR;


    //point system

    public const int POINTS_TO_CLOVELY = 400;
    public const int POINTS_TO_CHARMING = 800;
    public const int POINTS_TO_CLOVERFUL = 1200;

    public const int POINTS_FOR_REMAINING_MOVE = 3000;

    // Types for goal levels
    public const byte GOAL_POINTS_IN_MOVES = 0;
    /// <summary>
    /// Goal codes run 0 to 5, and levelInit uses the goal code as an index into TASKS_STRING, so
    /// that array needs at least 6 entries for every goal here to resolve.
    /// </summary>
    public const byte GOAL_POINTS_IN_TIME = 1;
    public const byte GOAL_DROP_PINECONES = 2;
    public const byte GOAL_CLEAR_MUD = 3;
    public const byte GOAL_COLLECT_THE_ORDERS = 4;

    public const byte GOAL_DESTROY_EVEL_CLOVERS = 5;

    //SKIN TABLE

    public const byte SKIN_BLUE = 0;
    /// <summary>
    /// Each SKIN_* value equals the position of its name in CLOVER_SKINS, for example SKIN_PINK = 5
    /// and CLOVER_SKINS[5] is "Pink". A new skin must be added in both places at matching
    /// positions.
    /// </summary>
    public const byte SKIN_PURPLE = 1;
    public const byte SKIN_YELLOW = 2;
    public const byte SKIN_GREEN = 3;
    public const byte SKIN_RED = 4;
    public const byte SKIN_PINK = 5;
    public const byte SKIN_SUPER = 6;
    public const byte SKIN_PINECONE = 7;
    public const byte SKIN_BUSH = 8;
    public const byte SKIN_BLUE_DIAG_LEFT = 9;
    public const byte SKIN_BLUE_DIAG_RIGHT = 10;
    public const byte SKIN_BLUE_HORIZONTAL = 11;
    public const byte SKIN_BLUE_VERTICAL = 12;
    public const byte SKIN_BLUE_BOMB = 13;
    public const byte SKIN_PURPLE_DIAG_LEFT = 14;
    public const byte SKIN_PURPLE_DIAG_RIGHT = 15;
    public const byte SKIN_PURPLE_HORIZONTAL = 16;
    public const byte SKIN_PURPLE_VERTICAL = 17;
    public const byte SKIN_PURPLE_BOMB = 18;
    public const byte SKIN_YELLOW_DIAG_LEFT = 19;
    public const byte SKIN_YELLOW_DIAG_RIGHT = 20;
    public const byte SKIN_YELLOW_HORIZONTAL = 21;
    public const byte SKIN_YELLOW_VERTICAL = 22;
    public const byte SKIN_YELLOW_BOMB = 23;
    public const byte SKIN_GREEN_DIAG_LEFT = 24;
    public const byte SKIN_GREEN_DIAG_RIGHT = 25;
    public const byte SKIN_GREEN_HORIZONTAL = 26;
    public const byte SKIN_GREEN_VERTICAL = 27;
    public const byte SKIN_GREEN_BOMB = 28;
    public const byte SKIN_PINK_DIAG_LEFT = 29;
    public const byte SKIN_PINK_DIAG_RIGHT = 30;
    public const byte SKIN_PINK_HORIZONTAL = 31;
    public const byte SKIN_PINK_VERTICAL = 32;
    public const byte SKIN_PINK_BOMB = 33;
    public const byte SKIN_RED_DIAG_LEFT = 34;
    public const byte SKIN_RED_DIAG_RIGHT = 35;
    public const byte SKIN_RED_HORIZONTAL = 36;
    public const byte SKIN_RED_VERTICAL = 37;
    public const byte SKIN_RED_BOMB = 38;
    /// <summary>
    /// The O and T variants come in color pairs, two consecutive slots per color, in the same color
    /// order as the striped groups above.
    /// </summary>
    public const byte SKIN_BLUE_O = 39;
    public const byte SKIN_BLUE_T = 40;
    public const byte SKIN_PURPLE_O = 41;
    public const byte SKIN_PURPLE_T = 42;
    public const byte SKIN_YELLOW_O = 43;
    public const byte SKIN_YELLOW_T = 44;
    public const byte SKIN_GREEN_O = 45;
    public const byte SKIN_GREEN_T = 46;
    public const byte SKIN_PINK_O = 47;
    public const byte SKIN_PINK_T = 48;
    public const byte SKIN_RED_O = 49;
    public const byte SKIN_RED_T = 50;
    public const byte SKIN_EVIL = 51;

    public const byte SKIN_BLUE_U = 52;
    public const byte SKIN_PURPLE_U = 53;
    public const byte SKIN_YELLOW_U = 54;
    public const byte SKIN_GREEN_U = 55;
    public const byte SKIN_PINK_U = 56;
    public const byte SKIN_RED_U = 57;

    /// <summary>
    /// 58 names, positions 0 to 57, matching SKIN_BLUE through SKIN_RED_U. Base colors put Red (4)
    /// before Pink (5), but the striped groups put Pink (29 to 33) before Red (34 to 38), and the
    /// constants follow that same order.
    /// </summary>
    public static string[] CLOVER_SKINS = { "Blue", "Purple", "Yellow", "Green", "Red", "Pink", "Special", "Pinecone", "Bush",
    "Blue_Diag-Left", "Blue_Diag-Right", "Blue_Horizontal", "Blue_Vertical", "Bomb-Blue",
 "Purple_Diag-Left", "Purple_Diag-Right", "Purple_Horizontal", "Purple_Vertical", "Bomb-Purple",
 "Yellow_Diag-Left", "Yellow_Diag-Right", "Yellow_Horizontal", "Yellow_Vertical", "Bomb-Yellow",
 "Green_Diag-Left", "Green_Diag-Right", "Green_Horizontal", "Green_Vertical", "Bomb-Green",
 "Pink_Diag-Left", "Pink_Diag-Right", "Pink_Horizontal", "Pink_Vertical", "Bomb-Pink",
 "Red_Diag-Left", "Red_Diag-Right", "Red_Horizontal", "Red_Vertical", "Bomb-Red",
 "Blue_O", "Blue_T",
 "Purple_O", "Purple_T",
 "Yellow_O", "Yellow_T",
 "Green_O", "Green_T",
 "Pink_O", "Pink_T",
 "Red_O", "Red_T",
 "Evil",
 "Blue_U",
 "Purple_U",
 "Yellow_U",
 "Green_U",
 "Pink_U",
 "Red_U"
    };


    /// <summary>
    /// 46 names, positions 0 to 45, matching the ANIMATION_* constants below;
    /// ANIMATION_BUSH_POP_ALL = 45 selects the last name.
    /// </summary>
    public static string[] CLOVER_ANIMATIONS = {"Bush_idle" , "Bush_idle-noShrooms", "Bush_idle-noStump", "Bush_none", "Bush_pop-01_Shrooms", "Bush_pop-02_Stump", "Bush_pop-03_Grass"
   , "act_dropIn", "hold-01_opnEyes", "hold-02_bounce_lvl1", "hold-02_bounce_lvl2", "hold-02_bounce_lvl3-2", "hold-02_bounce_lvl4-2", "hold-02_shakeLeftRight", "idle-01_none",
    "idle-03_lookRight", "idle-04_hint", "idle-05_nod", "idle-06_shrug", "idle-07_breathing", "act_explosion_01", "act_explosion_02",
    "Special-act_explosion_01", "Special-act_explosion_02", "act_MegaExp01-Hor", "act_MegaExp02-Vert",
   "act_MegaExp03-HorVert", "act_MegaExp04-DiagLeft", "act_MegaExp04-DiagRight", "act_MegaExp06-Cross", "act_MegaExp04-DiagLeftHOR","act_MegaExp04-DiagLeftVERT"
   , "act_MegaExp04-DiagRightHOR","act_MegaExp04-DiagRightVERT", "idle_dropIn", "idle-08_IceShrug", "idle-01_evilBlink", "act_popOut",
    "idle-01_none-Helm", "idle-01_none-HelmGoggles", "idle-01_evilBlink-Helm", "idle-01_evilBlink-HelmGoggles", "act_EvilExplosion_helmet","act_EvilExplosion_goggles","act_EvilExplosion_all"
   ,"Bush_pop-04_All"};


    /// <summary>
    /// Indexed by the ANIMATION_ICE_* codes, which reuse 0 to 2 and so overlap numerically with the
    /// clover animation codes; each code is meaningful only against its own array.
    /// </summary>
    public static string[] ICE_ANIMATIONS = { "idle", "idle_glowSwap", "Crash" };

    public const byte ANIMATION_BUSH_IDLE = 0;
    public const byte ANIMATION_BUSH_IDLE_NO_SHROOMS = 1;
    public const byte ANIMATION_BUSH_IDLE_NO_STUMP = 2;
    public const byte ANIMATION_BUSH_NONE = 3;
    public const byte ANIMATION_BUSH_POP_01_SHROOMS = 4;
    public const byte ANIMATION_BUSH_POP_02_STUMP = 5;
    public const byte ANIMATION_BUSH_POP_03_GRASS = 6;

    public const byte ANIMATION_ACT_DROP_IN = 7;
    public const byte ANIMATION_HOLD_01_OPN_EYES = 8;
    public const byte ANIMATION_HOLD_02_BOUNCE_LVL1 = 9;
    public const byte ANIMATION_HOLD_02_BOUNCE_LVL2 = 10;
    public const byte ANIMATION_HOLD_02_BOUNCE_LVL3 = 11;
    public const byte ANIMATION_HOLD_02_BOUNCE_LVL4 = 12;
    public const byte ANIMATION_HOLD_02_SHAKE_LEFT_RIGHT = 13;
    public const byte ANIMATION_IDLE_01_NONE = 14;
    public const byte ANIMATION_IDLE_03_LOOK_RIGHT = 15;
    public const byte ANIMATION_IDLE_04_HINT = 16;
    public const byte ANIMATION_IDLE_05_NOD = 17;
    public const byte ANIMATION_IDLE_06_SHRUG = 18;
    public const byte ANIMATION_IDLE_07_BREATHING = 19;
    public const byte ANIMATION_ACT_EXPLOSION_01 = 20;
    public const byte ANIMATION_ACT_EXPLOSION_02 = 21;
    public const byte ANIMATION_SPECIAL_ACT_EXPLOSION_01 = 22;
    public const byte ANIMATION_SPECIAL_ACT_EXPLOSION_02 = 23;
    public const byte ANIMATION_ACT_MEGA_EXPLOSION_HOR = 24;
    public const byte ANIMATION_ACT_MEGA_EXPLOSION_VERT = 25;
    public const byte ANIMATION_ACT_MEGA_EXPLOSION_HOR_VERT = 26;
    public const byte ANIMATION_ACT_MEGA_EXPLOSION_DIAG_LEFT = 27;
    public const byte ANIMATION_ACT_MEGA_EXPLOSION_DIAG_RIGHT = 28;
    public const byte ANIMATION_ACT_MEGA_EXPLOSION_CROSS = 29;

    public const byte ANIMATION_ACT_MEGA_EXPLOSION_DIAG_LEFT_HOR = 30;
    public const byte ANIMATION_ACT_MEGA_EXPLOSION_DIAG_LEFT_VERT = 31;
    public const byte ANIMATION_ACT_MEGA_EXPLOSION_DIAG_RIGHT_HOR = 32;
    public const byte ANIMATION_ACT_MEGA_EXPLOSION_DIAG_RIGHT_VERT = 33;

    public const byte ANIMATION_IDLE_DROP_IN = 34;
    public const byte ANIMATION_ICE_SHRUG = 35;
    public const byte ANIMATION_EVIL_BLINK = 36;
    public const byte ANIMATION_POP_OUT = 37;

    /// <summary>
    /// Shares position 14 with ANIMATION_IDLE_01_NONE, so both codes select the same "idle-01_none"
    /// entry.
    /// </summary>
    public const byte ANIMATION_IDLE_EVIL = 14;/*ANIMATION_IDLE_01_NONE*/
    public const byte ANIMATION_IDLE_EVIL_HELM = 38;
    public const byte ANIMATION_IDLE_EVIL_HELM_GOGGLES = 39;
    public const byte ANIMATION_EVIL_BLINK_HELM = 40;
    public const byte ANIMATION_EVIL_BLINK_HELM_GOGGLES = 41;
    public const byte ANIMATION_EVIL_EXPLOSION_HELM = 42;
    public const byte ANIMATION_EVIL_EXPLOSION_GOOGLES = 43;
    public const byte ANIMATION_EVIL_EXPLOSION_ALL = 44;
    public const byte ANIMATION_BUSH_POP_ALL = 45;
   
    public const byte ANIMATION_ICE_IDLE = 0;
    public const byte ANIMATION_ICE_IDLE_GLOW = 1;
    public const byte ANIMATION_ICE_CRASH = 2;

    /// <summary>
    /// Two entries each, indexed by the SKIN_MUD_* and ANIMATION_MUD_* codes that follow.
    /// </summary>
    public static string[] MUD_SKINS = { "Light" ,"Dark"};
    public static string[] MUD_ANIMATIONS = { "idle", "act_MudCrash" };

    public const byte SKIN_MUD_ONE_LAYER = 0;
    public const byte SKIN_MUD_TWO_LAYERS = 1;

    public const byte ANIMATION_MUD_IDLE = 0;
    public const byte ANIMATION_MUD_POP = 1;

    /// <summary>
    /// These flags are powers of two up to 1024, beyond the 255 that a byte can hold, so they are
    /// int rather than byte. Flags combine by OR; a value of 3 carries both the PINECONE and FROZEN
    /// bits.
    /// </summary>
    public const int IS_SPECIAL_PINECONE = 1;
	public const int IS_SPECIAL_FROZEN = 2;
    public const int IS_SPECIAL_BLOCKER_ONE_LAYER = 4;
    public const int IS_SPECIAL_BLOCKER_TWO_LAYERS = 8;
    public const int IS_SPECIAL_BLOCKER_THREE_LAYERS = 16;
    public const int IS_SPECIAL_T = 32;
    public const int IS_SPECIAL_O = 64;
    public const int IS_SPECIAL_EVIL_CLOVER_ONE_LAYER = 128;
    public const int IS_SPECIAL_EVIL_CLOVER_TWO_LAYERS = 256;
    public const int IS_SPECIAL_EVIL_CLOVER_THREE_LAYERS = 512;
    public const int IS_SPECIAL_U = 1024;


    /// <summary>
    /// Single-bit booster codes from 1 to 16, all within a byte; inGameBooster below starts at 0,
    /// which holds none of these bits.
    /// </summary>
    public const byte IN_GAME_BOOSTER_SHUFFLE_CLOVERS = 1;
    public const byte IN_GAME_BOOSTER_CHANGE_CLOVERS = 2;
    public const byte IN_GAME_BOOSTER_REMOVE_ONE_CLOVER = 4;
    public const byte IN_GAME_BOOSTER_REMOVE_ONE_COLOR = 8;
    public const byte IN_GAME_BOOSTER_REMOVE_ALL_OBSTACLES = 16;

    //ACHIEVMENTS
    public const int ACHIEVMENT_BREAK_THE_ICE_LIMIT = 50;
    public const int ACHIEVMENT_CLEAR_THE_MUD_LIMIT = 30;
    public const int ACHIEVMENT_DROP_THE_PINECONES_LIMIT = 15;

    /// <summary>
    /// Ascending thresholds, 3, 4, 6 and 8, so a count that reaches a higher threshold also meets
    /// every lower one.
    /// </summary>
    public const int AMMOUNT_TO_MATCH = 3;
    public const int AMMOUNT_TO_STRIPED = 4;
    public const int AMMOUNT_TO_BOMB = 6;
    public const int AMMOUNT_TO_SUPER_BOMB = 8;

    //LEVEL
    public const float MAX_SQUARE_EUCLIDIAN_DISTANCE = 2.05f;

    public const int POINTS_FOR_BOMB = 400;
    public const int POINTS_FOR_SIDE_EFFECT = 20;


    public static string[] TASKS_STRING;

    public static string task_string;

    public const float BACKGROUND_SCALE_PORTRAIT = 0.71f;
    public const float BACKGROUND_SCALE_LANDSCAPE = 0.71f;
    public const float K_ORTOGRAPHIC_SIZE_PORTRAIT = 3.89f;
    public const float N_ORTOGRAPHIC_SIZE_PORTRAIT = 0.49f;
    public const float ORTOGRAPHIC_SIZE_LANDSCAPE = 4.26f;


    /// <summary>
    /// numberOfColors starts at MAX_NUMBER_OF_COLORS until levelInit replaces it with the level's
    /// own value.
    /// </summary>
    public const byte MAX_GRID_SIZE = 8;
    public const byte MAX_NUMBER_OF_COLORS = 6;

    /// <summary>
    /// Board-cell flags are distinct powers of two, so one byte can hold several at once.
    /// </summary>
    public const byte BOARD_INFO_NORMAL = 1;
    public const byte BOARD_INFO_HOLE = 2;
    public const byte BOARD_INFO_MUD_ONE_LAYER = 4;
    public const byte BOARD_INFO_MUD_TWO_LAYERS = 8;

    public const byte COLOR_NO_COLOR = 0;
    /// <summary>
    /// The six playable colors are each a single bit from 1 to 32. COLOR_ANY_COLOR = 255 has all
    /// eight bits set, so ANDing it with any color code other than COLOR_NO_COLOR gives a non-zero
    /// result.
    /// </summary>
    public const byte COLOR_BLUE = 1;
    public const byte COLOR_PURPLE = 2;
    public const byte COLOR_YELLOW = 4;
    public const byte COLOR_GREEN = 8;
    public const byte COLOR_RED = 16;
    public const byte COLOR_PINK = 32;
    public const byte COLOR_SUPER = 64;
    public const byte COLOR_SPECIAL = 128;
    public const byte COLOR_ANY_COLOR = 255;

    /// <summary>
    /// Each code is the angle divided by 45, for example 135 degrees is 3; the codes run 0 to 7
    /// counter to nothing else here and wrap after 315.
    /// </summary>
    public const byte DIRECTION_0_DEGREES = 0;
    public const byte DIRECTION_45_DEGREES = 1;
    public const byte DIRECTION_90_DEGREES = 2;
    public const byte DIRECTION_135_DEGREES = 3;
    public const byte DIRECTION_180_DEGREES = 4;
    public const byte DIRECTION_225_DEGREES = 5;
    public const byte DIRECTION_270_DEGREES = 6;
    public const byte DIRECTION_315_DEGREES = 7;

    public const float PERCENTAGE_OF_TIME_ANIMATION = 0.5f;

    /// <summary>
    /// Grid size, color count, moves, goal and targets are all overwritten together by levelInit
    /// from the chosen tableInitialisers entry.
    /// </summary>
    public static byte gridHeight;
    public static byte gridWidth;

    public static byte numberOfColors = MAX_NUMBER_OF_COLORS; //itherated version
    public static byte moves;
    public static int target;
    public static int target2;
    public static int target3;
    public static byte goal;
    /// <summary>
    /// Derived in levelInit rather than copied: the number of pinecone generator points plus the
    /// number of initial pinecone positions.
    /// </summary>
    public static byte targetedNumberOfPinecones;
    /// <summary>
    /// Derived in levelInit as the number of mudItems entries.
    /// </summary>
    public static byte targetedNumberOfMud;
    public static bool isGrayscale; /*ClashMode variable*/
    public static bool isRetryKeyPressed = false;

    public static int averagePointsPerMove;

    public static int level;

    //boosters
    public static bool preStartBoosterFiveMoreMoves;
    public static bool preStartBoosterFivePowerMoves;
    public static bool preStartBoosterExtraSuperClover;

    /// <summary>
    /// As a C# event, it can be raised only from code inside GlobalVar; other classes can only add
    /// or remove handlers.
    /// </summary>
    public static event Action<Type, List<object>> OpenWindowEvent;

    public static Delegate[] eventHandlers = null;

    public static int[] BOOSTER_UNLOCK_LEVELS = new int[] { 0, 6, 11, 17,23 }; /*firstTime and unlock, UnMove, 5MOVE ,Extra Clover*/
    public static int[] PRESTART_BOOSTER_UNLOCK_LEVELS = new int[] { 4, 7, 19 }; //unlock, 5Move, PowerMove respectively


    public static byte TOT_UNLOCK_LEVEL = 6;
    public static byte SUPER_SPIN_UNLOCK_LEVEL = 4;


    public static int[] POINTS_ACHIEVMENTS_LEVELS = { 50000, 100000, 200000 };



    /// <summary>
    /// Starts at 0, which holds none of the IN_GAME_BOOSTER_* bits.
    /// </summary>
    public static byte inGameBooster = (byte)0;

    public static byte boostedCloversCount = (byte)0;
    public static Vector2 positionFirstBoostedClover = Vector2.zero;
    public static List<Vector2> holes = new List<Vector2>();

    /// <summary>
    /// levelInit replaces these lists with new copies for each level, so a reference kept from
    /// before a levelInit call still points at the previous level's list.
    /// </summary>
    public static List<ColoredField> coloredFields = new List<ColoredField>();
    public static List<Vector3> initialPineconesPositions = new List<Vector3>();

    public static List<Vector2> pineconesPointsGenerator = new List<Vector2>();

    public static List<Vector2> frozenItems = new List<Vector2>();
    public static List<Vector3> mudItems = new List<Vector3>();

    public static List<Vector2> emptyFields = new List<Vector2>();

    public static List<Vector3> stumps = new List<Vector3>();

    public static List<Vector3> stonedClovers = new List<Vector3>();
    public static List<Vector3> orderedClovers = new List<Vector3>();
    public static List<Vector3> ordersToCollect = new List<Vector3>();

    public static List<TableInitialiser> tableInitialisers = new List<TableInitialiser>();


    public static GameObject postGameSuccess;
    public static GameObject postGameFailed;

    public static int MAX_GIFTS_COUNT = 3;

    /// <summary>
    /// 25 hours, built as 25 hours, 0 minutes, 0 seconds.
    /// </summary>
    public static TimeSpan MAX_UNLIMITED_LIFE_TIMESPAN_VALUE = new TimeSpan(25, 0, 0);

    public static int RetryCountAfterCommunicationError = 5;

    public static bool firstTimeMainMenu = true;
    public static DateTime FAILED_TO_GET_INTERNET_TIME = new DateTime(2008, 01, 01, 06, 32, 0);

    public static BackKeyPressHandler backKeyPressHandler;

    public const string zoneIdKey_KeepPlaying = "Continue";
    public const string zoneIdKey_ExtraLives = "Life";

    public const byte MAX_NUMBER_OF_LIVES = 5;
    public const byte NUMBER_OF_MINUTES_TO_REFILL = 30;


    /// <summary>
    /// Takes a zero-based index into tableInitialisers and copies that entry into the static level
    /// fields. tableInitialisers must hold index i, or the indexer throws, and TASKS_STRING must be
    /// assigned and long enough for the entry's goal.
    /// </summary>
    public static void levelInit(int i)
	{
		// Stores a one-based level number: index 0 becomes level 1, index 11 becomes level 12.
		// IsLevelBombed compares against this one-based value.
		level = i+1;
		numberOfColors = tableInitialisers [i].numberOfColors;
		gridWidth = tableInitialisers [i].gridWidth;
		gridHeight = tableInitialisers [i].gridHeight;
		moves = tableInitialisers [i].moves;
        isGrayscale = tableInitialisers[i].isGrayscale;

        averagePointsPerMove = tableInitialisers[i].averagePointsPerMove;
        goal = tableInitialisers[i].goal;
        // Depends on goal having just been set from the same entry, so this line must stay after
        // the goal assignment.
        task_string = TASKS_STRING[goal];

		// Each list is copied into a new List, so adding or removing entries during play leaves
		// the tableInitialisers lists unchanged, and calling levelInit again with the same index
		// starts again from the stored layout.
		holes = new List<Vector2>(tableInitialisers [i].holes);
		coloredFields = new List<ColoredField>(tableInitialisers [i].coloredFields);
		initialPineconesPositions = new List<Vector3>(tableInitialisers [i].initialPineconesPositions);
		pineconesPointsGenerator = new List<Vector2>(tableInitialisers [i].pineconesPointsGenerator);
		// Sums the list counts after both copies are made, for example 2 generator points plus 3
		// initial pinecones gives 5. The byte cast wraps in the default unchecked context, so a
		// total of 256 would become 0.
		targetedNumberOfPinecones = (byte)(pineconesPointsGenerator.Count + initialPineconesPositions.Count);
		frozenItems = new List<Vector2>(tableInitialisers [i].frozenItems);
        mudItems = new List<Vector3>(tableInitialisers[i].mudItems);
		// Counts entries only, so every mudItems entry adds exactly one to the target whatever its
		// values; the same byte wrap applies above 255.
		targetedNumberOfMud = (byte)mudItems.Count;
		emptyFields = new List<Vector2>(tableInitialisers [i].emptyFields);
		stumps = new List<Vector3>(tableInitialisers [i].stumps);

		orderedClovers = new List<Vector3>(tableInitialisers[i].orderedClovers);
		stonedClovers = new List<Vector3> (tableInitialisers [i].stonedClovers);

		ordersToCollect = new List<Vector3>(tableInitialisers[i].ordersToCollect);
		// The three targets are copied as stored; nothing here checks their order or range.
		target = tableInitialisers [i].target;
        target2 = tableInitialisers[i].target2;
        target3 = tableInitialisers[i].target3;
	}

    /// <summary>
    /// Returns true only when all three conditions hold: clash mode is on, at least one
    /// ClashModeBomb request is pending, and the current level is the first one past the saved
    /// scores. For example, with 12 entries in scoresByLevel, only level 13 can count as bombed.
    /// The &amp;&amp; operators short-circuit, so when clash mode is off neither the requests nor
    /// the saved state are read.
    /// </summary>
    public static bool IsLevelBombed()
    {
        if (isInClashMode && GetFacebookRequests(FacebookRequestType.ClashModeBomb).Count > 0 && level == GameStateSaver.current.savedProperties.scoresByLevel.Count + 1)
        {
            return true;
        }
        return false;
    }



    /// <summary>
    /// Has no initializer, so it stays null until some code assigns it.
    /// </summary>
    public static Dictionary<FacebookRequestType, MessageStrings> MessagesStrings;

    /// <summary>
    /// Calls the ten range builders in ascending order, from levels 1 to 15 through levels 136 to
    /// 150, and does nothing else.
    /// </summary>
    public static void createLevelsInfoContainer()
    {
        CreateLevelsInfoFrom1To15();
        CreateLevelsInfoFrom16To30();
        CreateLevelsInfoFrom31To45();
        CreateLevelsInfoFrom46To60();
        CreateLevelsInfoFrom61To75();
        CreateLevelsInfoFrom76To90();
        CreateLevelsInfoFrom91To105();
        CreateLevelsInfoFrom106To120();
        CreateLevelsInfoFrom121To135();
        CreateLevelsInfoFrom136To150();
    }
}
