/*
 * Runs one level of a swipe-to-match board. Awake and init size the grid arrays from GlobalVar;
 * Start builds the background tiles, corner mask patches, mud and colored fields; StartGame fills
 * the board and lets Update run. A swipe arrives through onCloverEntered and ends in onSwipeEnd,
 * which may turn the last clover into a bomb and calls removeSwiped to mark everything that
 * explodes. Update then spends the move, scores and clears matched cells, moves clovers down,
 * refills from the top, shuffles when no chain of three exists, and shows hints. State is shared
 * through cloverMatrix (cell to clover), boardInfo (cell flags), the clovers list and many flags
 * that Update reads to choose what runs each frame; once isFinished ends the level, the remaining
 * moves become bombs before the goal decides success or failure.
 */
using DarkTonic.MasterAudio;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class Board : MonoBehaviour
{
    #region CONSTANTS
    private const float TIME_BETWEEN_EXPLOSIONS = 1.3f;         // time between explosions in seconds (AfterMoves explosion rate)
    private const float SCALE_PORTRAIT = 1.0f;                  // initial size of gem objects in portrait mode
    private const float SCALE_LANDSCAPE = 1.0f;                 // initial size of gem objects in landscape mode
    /// <summary>
    /// Local scale given to every corner mask patch in Start.
    /// </summary>
    private const float PATCH_SIZE = 2.2f;

    private const float SWAP_FALLING = 0.1f;                    // speed of animation gems falling
    private const float SWAP_SHUFFLE = 0.1f;                    // speed of animation shuffling
    private const float TIME_TO_HINT = 10f;                     // time passed since last player move before hints appears
    private const float TIME_TO_PERIODIC_HINT = 5f;				// time passed since hints have appeared before hints appears again
    private const byte MAX_NUMBER_TO_DISABLE_HINT = 5;          // connected group bigger than this needs no hint

    public float swapRate;                                      // parameter in calculating time for animations (smaller parameter result in longer animations)
    public GameObject loseWarning;
    public AnimateCongratulationTexts congratulationsTextHolder;    // GameObject containing line and LoseLife animations
    public AnimateCongratulationTexts congratsCloverPowerHolder;    // GameObject containing LineName animation
    public float startTime;                                         // time for Clowney & for combined bombs delay
    public string swipingColor;                                 // color clover selected on start of combining

    /// <summary>
    /// Tints for the turbo trimmer row glows, chosen by colorizeGlow from a clover's color bit.
    /// </summary>
    private Color BLUE_HALO = new Color(0.0f, 0.345098f, 0.6392157f);
    private Color GREEN_HALO = new Color(0.1647059f, 0.6392157f, 0.0f);
    private Color PINK_HALO = new Color(1.0f, 0.5843138f, 0.854902f);
    private Color PURPLE_HALO = new Color(0.3058824f, 0.0f, 0.6392157f);
    private Color RED_HALO = new Color(0.9529412f, 0.2784314f, 0.1960784f);
    private Color YELLOW_HALO = new Color(0.8f, 0.6f, 0.09803922f);

    //Constants for initial clover scale
    private float scale;                                        // initial scale of clovers (temporary)

    /// <summary>
    /// CONGRATULATIONS_TEXTS entries are appended to this path, so index TEXT_CLOVELY (2) loads
    /// Background/CongratulationsText/Clovely.
    /// </summary>
    private const string CONGRATULATIONS_TEXTS_DEFAULT_LOCATION = "Background/CongratulationsText";
    private readonly string[] CONGRATULATIONS_TEXTS = new string[] { "/Cloverful", "/Charming", "/Clovely", "/Clover-clash", "/Shuffling" };
    /// <summary>
    /// Indices into CONGRATULATIONS_TEXTS, passed to congratulationsTextPositionAndStartAnimation.
    /// </summary>
    private const byte TEXT_CLOVERFUL = 0;
    private const byte TEXT_CHARMING = 1;
    private const byte TEXT_CLOVELY = 2;
    private const byte TEXT_CLOVER_CLASH = 3;
    private const byte TEXT_SHUFFLING = 4;

    /// <summary>
    /// Local offset that centres the grid. init sets it to (1 - size) / 2 * scale, so with 8
    /// columns and scale 1 it is -3.5: cell 0 sits at -3.5 and cell 7 at 3.5.
    /// </summary>
    private float BOARD_POSITION_X;
    private float BOARD_POSITION_Y;
    #endregion

    /// <summary>
    /// Centre of the grid in cell units. During a shuffle every movable clover flies here first,
    /// then returns to its own cell on a second leg.
    /// </summary>
    private Vector3 middleOfTheBoard;

    /// <summary>
    /// Subtracted from TIME_BETWEEN_EXPLOSIONS in analyzeMovesLeft. With 1.1 the next converted
    /// move follows after 0.2 s. With 0.5, which calculateScoreBarImagePosition sets after a score
    /// marker is crossed, it follows after 0.8 s.
    /// </summary>
    public const float MOVE_WAIT_SHORT = 1.1f;
    public const float MOVE_WAIT_LONG = 0.5f;

    /// <summary>
    /// World positions that transformOrientation and resetOrientation give the Game object.
    /// </summary>
    private Vector3 gamePositionLandscape = new Vector3(1.535f, 0f, 0f);
    private Vector3 gamePositionPortrait = new Vector3(0f, 0f, 0f);
    #region BOARD STATE
    //Properties

    public float timeFromLastMove = 0f;                         // time passed since last move (for hints and shuffle)
    public Vector3 combinedExplosion = Vector3.zero;            // position for start explosion and z-axis indicates type of combined bombs

    /// <summary>
    /// Local scale given to each background tile and edge frame in Start.
    /// </summary>
    private Vector3 boardBackgroundScale = new Vector3(1.08f, 1.08f, 1f);

    public List<Clover> clovers = new List<Clover>();           // list of all clovers on board (not null clovers)                
    public List<Clover> removedClovers = new List<Clover>();    // removed clovers count
    public List<Clover> cloversToHint = new List<Clover>();     // two clovers wich will indicates that move is possible

    private static byte gridWidth;                              // board width based on [GlobalVar.gridWidth] static value               
    private static byte gridHeight;                             // board height based on [GlobalVar.gridHeight] static value
    public byte movesLeft;                                      // number of moves left - based on [GlobalVar.moves] static value
    public int targetScore;                                     // target score - based on [GlobalVar.target] static value 
    public int goal;                                            // task value of the level - based on [GlobalVar.goal] static value
    public byte numberOfPineconesLeft;                          // number of pincones to clear, based on [GlobalVar.targetedNumberOfPinecones]
    public byte numberOfMudLeft;                                // number of mud cells to clear, based on [GlobalVar.targetedNumberOfMud]

    public byte generatedNumberOfPinecones = 0;                 // number of generated pincones for board refiling
    public byte generatedNumberOfTOTs = 0;                      // number of generated TOT for board refiling
    public byte numberOfExplosionFrames = 0;					// number of explosion animation frames

    public List<int> generatePinecone = new List<int>();      // list of generated pinecond for current refiling
    public byte generateTOT = 0;                              // number of generated TOT for current refiling
    private bool cloverTextDoneAnimating = false;               // trigger for clover text animation
    [HideInInspector]
    public byte initialMoves;                                   // number of initial moves - based on [GlobalVar.moves] static value

    /// <summary>
    /// Moves-left thresholds at which a TOT is promised. init fills it with 85, 70, 55 and 40
    /// percent of the starting moves, cut down to whole moves.
    /// </summary>
    private byte[] movesLeftForTOT;                             // number of moves left for TOT to appear

    private int pointsPerSwiped;                                // value of points per clover in current move
    private int pointsForClover;                                // value of points per base move
    public int colorOfTOT;                                    // color for next TOT

    public GameObject spineHORSESHOES;                          // gameobject for HorseShoes

    /// <summary>
    /// Values in use: 2 marks a hole, and Start sets every other cell to 1. Mud ORs in 4 for a
    /// single layer and 8 for a double one. topOfTheColumn and the row and column helpers test bit
    /// 1.
    /// </summary>
    public byte[,] boardInfo;                                   // information with collection of flags (matrix contains for each cell second from right flags [cell status] and right [cell type])
    /// <summary>
    /// Indexed by detectColorForIndex. Update decrements an entry for every matched clover it
    /// clears, and improveShuffle skips colors that have fewer than 3 on the board.
    /// </summary>
    public byte[] boardState;                                   // storing contents and number for each board color (red, blue, yellow, purple, green, pink)
    private byte[] columnCapacity;                              // number of empty cells in column
    public byte[] columnTop;                                    // top position for column in board
    public byte[] columnBottom;                                 // bottom position for column in board
    public byte[] rowMostRight;                                 // board width in the selected row
    public byte[] rowMostLeft;                                  // board start width in the selected row
    /// <summary>
    /// Maps grid cell (x, y) to the clover in it. It is null for holes and for cells emptied by
    /// explosions until fillTheBoard or the falling passes fill them.
    /// </summary>
    public Clover[,] cloverMatrix;                              // clovers on board
    public GameObject mudPrefab;                                // prefab for mud cells
    public Transform electricityPrefab;                         // prefab for electricity edges of colored fields
    /// <summary>
    /// analyzeExplosion copies the second swiped bomb's position, neighbours and color into this
    /// clover and gives it other bomb types, so singleBombAnalyze can fire extra lines from that
    /// spot.
    /// </summary>
    private Clover helperClover;                                // temporary clover for counting in double swipe bomb action
    #endregion

    #region KEEP VALUES - PROPERTIES

    public bool isMatched = false;                              // set if there are simple matches and explosions moves need to be calculated
    public bool isSwiping = false;                              // set when swiping
    public bool isRemoved = false;                              // set if bombs are exploded
    public bool isShuffled = false;                             // set when shuffle option is applied and while shuffle is performed
    public bool twoBombs = false;                               // set when swiped two bombs in the same move
    public bool failedEnd = false;                              // set when failed to perform level task
    public bool successEnd = false;                             // seit when task is performed
    public bool isLevelFinished = false;                        // set at end level before moves analyze
    public bool isAnimatingExplosion = false;                   // set while explosion is performed
    public bool turboTrimmerActivated = false;              // set when turbo trimmer does tran-cuter-lines
    public bool removeReady = false;                            // set when there are swiped 3 clovers (for bomb power preview)
    public bool isRotated = false;                              // set when orientation is landscape
    public bool failedOrPaused = false;                         // set when player dies or pauses the game
    public bool finishedAnalyzeMovesLeft = false;               // set when end level conversion of moves left to explosions is finished
    public bool isStarted = true;                               // set until the first match on the board
    public bool finishedTOT = true;                             // cleared while the HORSESHOES sequence runs

    private bool repeatIsMatched = false;                       // set when there are more bombs swiped and there is no color way to compensate them
    private bool turboTrimmerActivatedHandler = false;          // set by turbo trimmer for next move analyze
    private bool trigerClowneyTutorial = false;                 // set when the super clover tutorial should be shown
    private byte lastSwipedWasBomb = 0;                         // type of bomb last swiped
    private byte lastSwipedWasColor = 255;                      // color of the last swiped clover
    private bool improveShuffleChecked = false;                 // check if shuffle triggers failed ending of level

    #endregion

    #region KEEP REFERENCES - CONTAINERS
    /// <summary>
    /// The third index is the layer: 0 the tile, 1 the first mud layer, 2 the second mud layer, 3
    /// the edge frame.
    /// </summary>
    public GameObject[,,] boardBackground = null;               // visual part of the board background
    private Transform boardBackgroundContainer = null;          // visual parent of the boardBackground
    /// <summary>
    /// One larger than the grid in each direction, because the patches sit on cell corners at (i -
    /// 0.5, j - 0.5), including the outer ones.
    /// </summary>
    public GameObject[,] gridMask = null;                       // visual part of the mask for holes
    public GameObject[,,] paths;                                // visual part for path analyze
    private GameObject turboTrimmersParent;                     // turbo trimmers 
    public GameObject arrowOnHole;                              // arrows on holes of level 4
    public GameObject cloverBullet;                             // clover bullets of level 4 (end analyze)         
    public GameObject turboTrimmerPrefab;                       // prefab for turbo trimmer
    public Transform trimmerGlowsParent;                        // white glows on selected trimmer row
    public List<GameObject> swipedPaths = new List<GameObject>();  // visual part - simple path between two matched clovers
    #endregion
    /// <summary>
    /// Index 0 is the number needed and 1 the color bit, with 255 meaning any color. Index 2 is the
    /// kind: 0 any clover, 15 striped, 16 a clover for which isBombClover holds, 31 a line bomb
    /// combined with a radial bomb, 32 super. Index 3 is the count so far.
    /// </summary>
    public List<byte[]> counters = new List<byte[]>();         // counter for level with multiple tasks, storing for tasks: number to collect, color to reference, type of reference, counted value
    /// <summary>
    /// The key is x * 8 + y, decoded by analyzeMovesLeft as key / 8 and key % 8; cell (2, 3) gives
    /// 19. The decoding is exact only while y stays below 8.
    /// </summary>
    public Dictionary<int, byte> fieldColors = new Dictionary<int, byte>(); // position and color of the colored field
    /// <summary>
    /// (-1, -1, -1) means no trimmer sweep is running. FixedUpdate moves the trimmers only while
    /// the start position differs from it.
    /// </summary>
    private Vector3 turboTrimmersStartPos = new Vector3(-1f, -1f, -1f);
    private Vector3 turboTrimmersEndPos = new Vector3(-1f, -1f, -1f);
    /// <summary>
    /// Time.time when the current sweep began; moveTurboTrimmer measures the Lerp from it.
    /// </summary>
    private float turboTrimmerActivationTime;

    private GameObject endGameCloverClash;                          // endGameCloverClash prefab (CLOVER CLASH)
    private GameObject endGameWellDone;                             // endGameWellDone prefab (WELL DONE)

    private bool TOTeligibleLevel = false;                          // check if level is high enough to promise TOT

    public string target = string.Empty;                            // TEXT for target

    /// <summary>
    /// Resource names under Background/CongratulationsText2/. loadImagesInRam preloads them, and
    /// the combined-bomb texts use them.
    /// </summary>
    private readonly string[] CONGRATULATIONS_TEXTS_2 = { "MegaBlast", "mb_clovers", "cp_expl", "mb_ptc", "sc_stripes", "StripeCraze", "sc_clovers", "sc_ptc", "CloverPower", "cp_clovers", "cp_ptc", "ClowneyPtc", "Clowneys", "ClowneyText" };
    /// <summary>
    /// Set in every frame where clovers moved or were refilled. The super clover tutorial opens
    /// only on a frame where it stays false.
    /// </summary>
    bool wasMovement = true;
    /// <summary>
    /// Between moves it holds the running total. Update briefly turns it into the gain of the move
    /// to choose a congratulation text.
    /// </summary>
    private int score = 0;                  // score amount for the end of the move.
    /// <summary>
    /// Moves left in which addToScore doubles points. StartGame sets it to 5 when the booster was
    /// bought before the level, and Update counts it down after each finished move.
    /// </summary>
    private byte fivePowerMovesCount = 0;   // power plugins moves count
    private float nextMoveWaitTime;         // removal explossion generators wait times after moves (short - less than a second, long - more than a second)

    private Transform inGameMenuCanvas;
    private InGameMenu inGameMenu;
    /// <summary>
    /// Set in init for levels listed in GlobalVar.LEVELS_WITH_TUTORIAL. toPlayTutorial also checks
    /// the saved scores before a tutorial actually plays.
    /// </summary>
    public bool isTutorialGuided = false;
    /// <summary>
    /// Set when Tutorial.showTutorial is started after the first clover lands, so it starts only
    /// once.
    /// </summary>
    private bool isTutorialSet = false;
    /// <summary>
    /// Update returns at once until StartGame sets this.
    /// </summary>
    private bool gameIsStarted = false;
    float aspectRatio;

    [Header("Sprites")]
    public Sprite BackgroundGrid;
    public Sprite BackgroundGridDark;
    public Sprite BackgroundGridLight;
    public Sprite MaskCross;
    public Sprite GridBlue;
    public Sprite GridGreen;
    public Sprite GridPink;
    public Sprite GridPurple;
    public Sprite GridRed;
    public Sprite GridYellow;
    public Sprite MaskHalf;
    public Sprite CloverClashOnEnd;

    [Header("Prefabs")]
    public GameObject CC_Anim_EndLevel;
    public GameObject WellDonePos;
    public GameObject HorseShoesWindow;

    /// <summary>
    /// Environment.TickCount snapshot that SetTime takes and LogTime measures against.
    /// </summary>
    private int ticks;
    private GameObject background;
    private GameObject game;

    // Seting board position based on X item count
    public Vector3 boardOffset
    {
        get
        {
            // Adds the root's world position, so the offset follows the whole game hierarchy; z is
            // always 0.
            float yOffset = transform.root.transform.position.y;
            float zOffset = 0;

            return new Vector3(BOARD_POSITION_X + transform.root.transform.position.x, BOARD_POSITION_Y + yOffset, zOffset);
        }
    }

    /// <summary>
    /// Clovers in the order they were swiped. Index 0 is where the swipe began, and the last entry
    /// is where a created bomb is placed.
    /// </summary>
    public List<Clover> swipedClovers { get; set; }
    /// <summary>
    /// Filled only by findBranchingNodes.
    /// </summary>
    private List<Clover> branchingClovers = new List<Clover>();
    /// <summary>
    /// Longest hint path found so far by addHintedCloversNeighbours. It is ordered as
    /// bestPathFinder builds it, from the far end back to the start.
    /// </summary>
    private List<Clover> bestCloversPath = new List<Clover>();
    /// <summary>
    /// Shared stack for anyPathFinder. It holds the chain currently being tried and is cleared
    /// whenever a search starts at depth 0.
    /// </summary>
    private List<Clover> cloversForPossibleMove = new List<Clover>();

    // Sorts paths from the longest to the shortest
    private static int comparePathLengths(List<Clover> first, List<Clover> second)
    {
        // Descending order: a longer list compares as smaller, so after Sort index 0 holds the
        // longest path.
        return first.Count < second.Count ? 1 : (first.Count == second.Count ? 0 : -1);
    }

    // Sorts best paths from the longest to the shortest
    private static int compareBestPathLengths(List<Clover> first, List<Clover> second)
    {
        // Same descending order as comparePathLengths, used when bestPathFinder sorts its
        // branches.
        return first.Count < second.Count ? 1 : (first.Count == second.Count ? 0 : -1);
    }

    #region Unity method -> awakes object in game
    // Runs before Start method
    // Use this method to reference any game objects you reference outside this class
    private void Awake()
    {
        // helperClover is taken from the pool before init, so analyzeExplosion always has it. It
        // is parented under the board and not rendered, and returnCloversToPool gives it back at
        // level end.
        helperClover = CloversPool.GetClover(false);
        helperClover.transform.parent = gameObject.transform;
        helperClover.isRendering = false;
        helperClover.name = "HelperClover";

        // InGameCanvas must exist in the scene when the board awakes. Start and every UI update
        // method go through inGameMenu.
        inGameMenuCanvas = GameObject.Find("InGameCanvas").transform;
        inGameMenu = inGameMenuCanvas.GetComponent<InGameMenu>();

        // init must run here, before Start, because Start writes into boardState, boardInfo,
        // columnCapacity and the background arrays that init allocates.
        init();
    }
    #endregion

    //Benchmark function - starts a timer
    private void SetTime()
    {
        ticks = Environment.TickCount;
    }
    //Benchmark function - Logs the message and elapsed time in miliseconds
    private void LogTime(string message)
    {
        Debug.Log(message + " - " + (Environment.TickCount - ticks));
        SetTime();
    }

    #region Unity method -> first render of object on screen
    // Runs after the Awake method  
    // Use for initiating variables and game objects on board
    private void Start()
    {
        SetTime();

        // BackgroundImage is used as a template. Every tile, edge frame, corner patch and swipe
        // segment is a copy of it with another sprite.
        background = GameObject.Find("BackgroundImage");

        // Pinecone and TOT bookkeeping is reset, so a new level starts with nothing promised.
        generatedNumberOfPinecones = 0;
        generatedNumberOfTOTs = 0;
        generatePinecone = new List<int>();
        generateTOT = 0;

        isAnimatingExplosion = false;

        // TOTs can appear only above GlobalVar.TOT_UNLOCK_LEVEL, on levels not yet in
        // TOTreachedLevels; explodingInProgres adds the level once the horseshoes are collected.
        if (!GameStateSaver.current.savedProperties.TOTreachedLevels.Contains(GlobalVar.level) && GlobalVar.level > GlobalVar.TOT_UNLOCK_LEVEL)
        {
            TOTeligibleLevel = true;
        }

        inGameMenu.SetTaskImage(true);

        for (int i = 0; i < boardState.Length; i++)
        {
            boardState[i] = 0;
        }

        // All background objects go under one container. Start parks it to the side and StartGame
        // moves it back to the origin.
        boardBackgroundContainer = new GameObject().transform;
        boardBackgroundContainer.gameObject.name = "BoardBackground";
        boardBackgroundContainer.parent = transform;

        // Holes are marked with 2 first. The tile loop below skips cells that hold 2 and marks
        // every other cell with 1.
        foreach (Vector2 hole in GlobalVar.holes)
        {
            boardInfo[Mathf.RoundToInt((float)hole.x), Mathf.RoundToInt((float)hole.y)] = 2;

			//Instantiate arrows if level is 4
			if ((GlobalVar.level == 4) && (hole.x >= 2 || hole.y >= 2) && (hole.x <= 5 || hole.y <= 5)) {
                // Arrows go on level 4 holes, skipping holes with both coordinates under 2 and
                // holes with both above 5. For example, (0, 1) and (6, 7) are skipped, while (1,
                // 6) gets an arrow.
                GameObject arrow = Instantiate(arrowOnHole, new Vector3(scale * hole.x, scale * hole.y, 1), Quaternion.identity) as GameObject;
                arrow.transform.parent = boardBackgroundContainer;
                arrow.transform.localScale = new Vector3(0.5f, 0.5f, 1f);
                arrow.name = "Arrow";
            }
        }

        // Preloads the combined-bomb text sprites before play begins.
        loadImagesInRam();
        // The loops run one past the grid in both directions because gridMask has a patch on every
        // cell corner, including the outer edge; tiles are only made inside the grid.
        for (int i = 0; i <= gridWidth; i++)
        {
            for (int j = 0; j <= gridHeight; j++)
            {
                if (i < gridWidth && j < gridHeight && boardInfo[i, j] != 2)
                {
                    // columnCapacity ends up holding the number of playable cells in each column.
                    columnCapacity[i]++;
                    boardInfo[i, j] = 1;

                    boardBackground[i, j, 0] = Instantiate(background, new Vector3(scale * i, scale * j, 1f), Quaternion.identity) as GameObject;
                    boardBackground[i, j, 0].transform.parent = boardBackgroundContainer;
                    boardBackground[i, j, 0].transform.localScale = boardBackgroundScale;

                    // Layer 3 is the edge frame drawn at z 1.05, just behind the tile at z 1.
                    boardBackground[i, j, 3] = Instantiate(background, new Vector3(scale * i, scale * j, 1.05f), Quaternion.identity) as GameObject;
                    boardBackground[i, j, 3].transform.parent = boardBackgroundContainer;
                    boardBackground[i, j, 3].transform.localScale = boardBackgroundScale;
                    boardBackground[i, j, 3].GetComponent<SpriteRenderer>().sprite = BackgroundGrid;
                    boardBackground[i, j, 3].name = "FieldEdge";
                    boardBackground[i, j, 3].isStatic = true;

                    // Checkerboard: cells where x + y is even get the dark tile, so (0, 0) is dark
                    // and (1, 0) is light.
                    if ((i + j) % 2 == 0) {
                        boardBackground[i, j, 0].GetComponent<SpriteRenderer>().sprite = BackgroundGridDark;
                    }
                    else {
                        boardBackground[i, j, 0].GetComponent<SpriteRenderer>().sprite = BackgroundGridLight;
                    }

                    boardBackground[i, j, 0].name = "BoardBackground";
                    boardBackground[i, j, 0].isStatic = true;
                }

                // Each patch sits on the bottom-left corner of cell (i, j). The mask pass below
                // hides or turns it depending on which of the cells around that corner are holes.
                gridMask[i, j] = Instantiate(background, new Vector3(scale * (i - 0.5f), scale * (j - 0.5f), MOVE_WAIT_SHORT), Quaternion.identity) as GameObject;
                gridMask[i, j].transform.parent = boardBackgroundContainer;
                gridMask[i, j].GetComponent<SpriteRenderer>().sprite = MaskCross;
                gridMask[i, j].transform.localScale = new Vector3(PATCH_SIZE, PATCH_SIZE, 1f);
				gridMask[i,j].name = "Patch";
				gridMask[i,j].isStatic=true;
            }
        }
        // Each mud item carries the cell in x and y and the mud flags in z, which are ORed into
        // boardInfo. Mud placed on a hole is ignored.
        foreach (Vector3 mudItem in GlobalVar.mudItems)
        {
            int i = Mathf.RoundToInt(mudItem.x);
            int j = Mathf.RoundToInt(mudItem.y);

            if (boardInfo[i, j] != 2)
            {
                // For example, a playable cell holding 1 with z 8 becomes 9. analyzeMud later
                // turns 9 into 5 and then into 1.
                boardInfo[i, j] |= (byte)Mathf.RoundToInt(mudItem.z);
                boardBackground[i, j, 1] = Instantiate(mudPrefab, new Vector3(scale * i, scale * j, .7f), Quaternion.identity) as GameObject;
                boardBackground[i, j, 1].transform.parent = boardBackgroundContainer;
                boardBackground[i, j, 1].GetComponentInChildren<Mud>().idleMudLayerAnimation(4);

                // double mud
                if ((boardInfo[i, j] & 8) == 8)
                {
                    // A second mud object at z 0.6, in front of the first, stands for the upper
                    // layer that analyzeMud pops first.
                    boardBackground[i, j, 2] = Instantiate(mudPrefab, new Vector3(scale * i, scale * j, .6f), Quaternion.identity) as GameObject;
                    boardBackground[i, j, 2].transform.parent = boardBackgroundContainer;
                    boardBackground[i, j, 2].GetComponentInChildren<Mud>().idleMudLayerAnimation(8);
                }
            }
        }

        // Colored fields tint the tile and are recorded in fieldColors, which analyzeColorChange
        // uses to repaint clovers that land there. Color 0x40 hides the tile sprite instead of
        // tinting it.
        foreach (ColoredField field in GlobalVar.coloredFields)
        {
            int i = Mathf.RoundToInt(field.Position.x);
            int j = Mathf.RoundToInt(field.Position.y);
            byte coloring = field.Color;

            if (boardInfo[i,j]!=2) {
                switch (coloring) {
                    case 0x01:
                        boardBackground[i, j, 0].GetComponent<SpriteRenderer>().sprite = GridBlue;
                        break;
                    case 0x8:
                        boardBackground[i, j, 0].GetComponent<SpriteRenderer>().sprite = GridGreen;
                        break;
                    case 0x20:
                        boardBackground[i, j, 0].GetComponent<SpriteRenderer>().sprite = GridPink;
                        break;
                    case 0x02:
                        boardBackground[i, j, 0].GetComponent<SpriteRenderer>().sprite = GridPurple;
                        break;
                    case 0x10:
                        boardBackground[i, j, 0].GetComponent<SpriteRenderer>().sprite = GridRed;
                        break;
                    case 0x04:
                        boardBackground[i, j, 0].GetComponent<SpriteRenderer>().sprite = GridYellow;
                        break;
                    case 0x40:
                        boardBackground[i, j, 0].GetComponent<SpriteRenderer>().enabled = false;
                        break;
                }
                // Same x * 8 + y key that analyzeColorChange and analyzeMovesLeft use.
                fieldColors[i * 8 + j] = coloring;
            }
        }
        // defineElectricityFieldEdge reads fieldColors[currentX * 8 + currentY] directly, so the
        // current cell must be a colored field.
        System.Action<int, int, int, int> electricityFieldEdge = defineElectricityFieldEdge;
        Sprite maskSprite = MaskHalf;
        // Column tops and bottoms and row extents are cached here because fillTheBoard, the turbo
        // trimmer and the pinecone check read them every frame. The same loop then sets each
        // corner patch.
        for (int i = 0; i <= gridWidth; i++)
        {
            if (i < gridWidth)
            {
                columnTop[i] = (byte)topOfTheColumn(i);
                columnBottom[i] = (byte)bottomOfTheColumn(i);
            }
            for (int j = 0; j <= gridHeight; j++)
            {
                if (j < gridHeight)
                {
                    rowMostLeft[j] = (byte)mostLeftInTheRow(j);
                    rowMostRight[j] = (byte)mostRightInTheRow(j);
                }

                #region Mask for board frame detection

                // Holes away from the outer ring. Each of the four corner patches around the hole
                // is hidden when two of the other three cells sharing that corner are also holes.
                // Otherwise it becomes a half mask rotated toward the neighbouring hole.
                if (i < gridWidth - 1 && i > 0 && j < gridHeight - 1 && j > 0)
                {
                    // The bottom-left corner, gridMask[i, j], comes first; it is shared with cells
                    // (i-1, j), (i, j-1) and (i-1, j-1).
                    if (boardInfo[i, j] == 2)
                    {
                        //check empty corners
                        if ((boardInfo[i, j - 1] == 2 && boardInfo[i - 1, j - 1] == 2) || (boardInfo[i, j - 1] == 2 && boardInfo[i - 1, j] == 2) || (boardInfo[i - 1, j - 1] == 2 && boardInfo[i - 1, j] == 2))
                            gridMask[i, j].GetComponent<SpriteRenderer>().enabled = false;
                        //clockwise
                        else if (boardInfo[i, j - 1] == 2)
                        {
                            gridMask[i, j].GetComponent<SpriteRenderer>().sprite = maskSprite;
                        }
                        else if (boardInfo[i - 1, j] == 2)
                        {
                            gridMask[i, j].GetComponent<SpriteRenderer>().sprite = maskSprite;
                            gridMask[i, j].transform.rotation = Quaternion.Euler(0, 0, 90);
                        }

                        // Top-left corner, gridMask[i, j+1], shared with (i-1, j), (i, j+1) and
                        // (i-1, j+1).
                        if ((boardInfo[i, j + 1] == 2 && boardInfo[i - 1, j] == 2) || (boardInfo[i, j + 1] == 2 && boardInfo[i - 1, j + 1] == 2) || (boardInfo[i - 1, j] == 2 && boardInfo[i - 1, j + 1] == 2))
                            gridMask[i, j + 1].GetComponent<SpriteRenderer>().enabled = false;
                        else if (boardInfo[i, j + 1] == 2)
                        {
                            gridMask[i, j + 1].GetComponent<SpriteRenderer>().sprite = maskSprite;
                        }
                        else if (boardInfo[i - 1, j] == 2)
                        {
                            gridMask[i, j + 1].GetComponent<SpriteRenderer>().sprite = maskSprite;
                            gridMask[i, j + 1].transform.rotation = Quaternion.Euler(0, 0, 270);
                        }

                        // Top-right corner, gridMask[i+1, j+1], shared with (i+1, j), (i, j+1) and
                        // (i+1, j+1).
                        if ((boardInfo[i, j + 1] == 2 && boardInfo[i + 1, j] == 2) || (boardInfo[i, j + 1] == 2 && boardInfo[i + 1, j + 1] == 2) || (boardInfo[i + 1, j] == 2 && boardInfo[i + 1, j + 1] == 2))
                            gridMask[i + 1, j + 1].GetComponent<SpriteRenderer>().enabled = false;
                        else if (boardInfo[i, j + 1] == 2)
                        {
                            gridMask[i + 1, j + 1].GetComponent<SpriteRenderer>().sprite = maskSprite;
                            gridMask[i + 1, j + 1].transform.rotation = Quaternion.Euler(0, 0, 180);
                        }
                        else if (boardInfo[i + 1, j] == 2)
                        {
                            gridMask[i + 1, j + 1].GetComponent<SpriteRenderer>().sprite = maskSprite;
                            gridMask[i + 1, j + 1].transform.rotation = Quaternion.Euler(0, 0, 270);
                        }

                        // Bottom-right corner, gridMask[i+1, j], shared with (i+1, j), (i, j-1)
                        // and (i+1, j-1).
                        if ((boardInfo[i, j - 1] == 2 && boardInfo[i + 1, j] == 2) || (boardInfo[i, j - 1] == 2 && boardInfo[i + 1, j - 1] == 2) || (boardInfo[i + 1, j] == 2 && boardInfo[i + 1, j - 1] == 2))
                            gridMask[i + 1, j].GetComponent<SpriteRenderer>().enabled = false;
                        else if (boardInfo[i, j - 1] == 2)
                        {
                            gridMask[i + 1, j].GetComponent<SpriteRenderer>().sprite = maskSprite;
                            gridMask[i + 1, j].transform.rotation = Quaternion.Euler(0, 0, 180);
                        }
                        else if (boardInfo[i + 1, j] == 2)
                        {
                            gridMask[i + 1, j].GetComponent<SpriteRenderer>().sprite = maskSprite;
                            gridMask[i + 1, j].transform.rotation = Quaternion.Euler(0, 0, 90);
                        }
                    }
                }

                #endregion Mask for board frame detection
                #region Mask for board holes detection
                // Left edge of the outer ring. The grid's own corner patches are hidden. Between
                // two playable cells the edge patch becomes a half mask turned 180 degrees. Where
                // both neighbouring cells are holes, the edge patch is hidden and the patch one
                // step inside takes the half mask.
                if (i == 0)
                {
                    if (j == 0)
                    {
                        gridMask[i, j].GetComponent<SpriteRenderer>().enabled = false;
                        if ((boardInfo[i, j + 1] == 2 && boardInfo[i + 1, j] == 2) || (boardInfo[i, j + 1] == 2 && boardInfo[i + 1, j + 1] == 2) || (boardInfo[i + 1, j] == 2 && boardInfo[i + 1, j + 1] == 2))
                            gridMask[i + 1, j + 1].GetComponent<SpriteRenderer>().enabled = false;
                        else if (boardInfo[i, j + 1] == 2)
                        {
                            gridMask[i + 1, j + 1].GetComponent<SpriteRenderer>().sprite = maskSprite;
                            gridMask[i + 1, j + 1].transform.rotation = Quaternion.Euler(0, 0, 180);
                        }
                        else if (boardInfo[i + 1, j] == 2)
                        {
                            gridMask[i + 1, j + 1].GetComponent<SpriteRenderer>().sprite = maskSprite;
                            gridMask[i + 1, j + 1].transform.rotation = Quaternion.Euler(0, 0, 270);
                        }
                    }
                    else if (j == gridHeight)
                    {
                        gridMask[i, j].GetComponent<SpriteRenderer>().enabled = false;
                        // Top-left grid corner: j equals gridHeight here, so the cells below this
                        // corner are in row j - 1. The patch one step inside, gridMask[1, j - 1],
                        // is hidden or half-masked from the holes around it.
                        if ((boardInfo[i, j - 2] == 2 && boardInfo[i + 1, j - 1] == 2) || (boardInfo[i, j - 2] == 2 && boardInfo[i + 1, j - 2] == 2) || (boardInfo[i + 1, j - 1] == 2 && boardInfo[i + 1, j - 2] == 2))
                            gridMask[i + 1, j - 1].GetComponent<SpriteRenderer>().enabled = false;
                        else if (boardInfo[i, j - 2] == 2)
                        {
                            gridMask[i + 1, j - 1].GetComponent<SpriteRenderer>().sprite = maskSprite;
                            gridMask[i + 1, j - 1].transform.rotation = Quaternion.Euler(0, 0, 180);
                        }
                        else if (boardInfo[i + 1, j - 1] == 2)
                        {
                            gridMask[i + 1, j - 1].GetComponent<SpriteRenderer>().sprite = maskSprite;
                            gridMask[i + 1, j - 1].transform.rotation = Quaternion.Euler(0, 0, 90);
                        }
                    }
                    else if (boardInfo[i, j] != 2 && boardInfo[i, j - 1] != 2)
                    {
                        gridMask[i, j].GetComponent<SpriteRenderer>().sprite = maskSprite;
                        gridMask[i, j].transform.rotation = Quaternion.Euler(0, 0, 180);
                    }
                    else
                    {
                        gridMask[i, j].GetComponent<SpriteRenderer>().enabled = false;
                        if (boardInfo[i, j] == 2 && boardInfo[i, j - 1] == 2)
                        {
                            gridMask[i + 1, j].GetComponent<SpriteRenderer>().sprite = maskSprite;
                            gridMask[i + 1, j].transform.rotation = Quaternion.Euler(0, 0, 180);
                        }
                    }
                }
                // The right edge mirrors the left edge, except that its half mask is not rotated.
                if (i == gridWidth)
                {
                    if (j == 0)
                    {
                        gridMask[i, j].GetComponent<SpriteRenderer>().enabled = false;
                        if ((boardInfo[i - 1, j + 1] == 2 && boardInfo[i - 2, j] == 2) || (boardInfo[i - 1, j + 1] == 2 && boardInfo[i - 2, j + 1] == 2) || (boardInfo[i - 2, j] == 2 && boardInfo[i - 2, j + 1] == 2))
                            gridMask[i - 1, j + 1].GetComponent<SpriteRenderer>().enabled = false;
                        else if (boardInfo[i - 1, j + 1] == 2)
                        {
                            gridMask[i - 1, j + 1].GetComponent<SpriteRenderer>().sprite = maskSprite;
                        }
                        else if (boardInfo[i - 2, j] == 2)
                        {
                            gridMask[i - 1, j + 1].GetComponent<SpriteRenderer>().sprite = maskSprite;
                            gridMask[i - 1, j + 1].transform.rotation = Quaternion.Euler(0, 0, 270);
                        }
                    }
                    else if (j == gridHeight)
                    {
                        gridMask[i, j].GetComponent<SpriteRenderer>().enabled = false;
                        if ((boardInfo[i - 1, j - 2] == 2 && boardInfo[i - 2, j - 2] == 2) || (boardInfo[i - 1, j - 2] == 2 && boardInfo[i - 2, j - 1] == 2) || (boardInfo[i - 2, j - 2] == 2 && boardInfo[i - 2, j - 1] == 2))
                            gridMask[i - 1, j - 1].GetComponent<SpriteRenderer>().enabled = false;
                        else if (boardInfo[i - 1, j - 2] == 2)
                        {
                            gridMask[i - 1, j - 1].GetComponent<SpriteRenderer>().sprite = maskSprite;
                        }
                        else if (boardInfo[i - 2, j - 1] == 2)
                        {
                            gridMask[i - 1, j - 1].GetComponent<SpriteRenderer>().sprite = maskSprite;
                            gridMask[i - 1, j - 1].transform.rotation = Quaternion.Euler(0, 0, 90);
                        }
                    }
                    else if (boardInfo[i - 1, j] != 2 && boardInfo[i - 1, j - 1] != 2)
                    {
                        gridMask[i, j].GetComponent<SpriteRenderer>().sprite = maskSprite;
                    }
                    else
                    {
                        gridMask[i, j].GetComponent<SpriteRenderer>().enabled = false;
                        if (boardInfo[i - 1, j] == 2 && boardInfo[i - 1, j - 1] == 2)
                        {
                            gridMask[i - 1, j].GetComponent<SpriteRenderer>().sprite = maskSprite;
                        }
                    }
                }
                // Bottom edge, without the two grid corners: a half mask turned 270 degrees
                // between two playable cells.
                if (j == 0 && i != 0 && i != gridWidth)
                {
                    if (boardInfo[i, j] != 2 && boardInfo[i - 1, j] != 2)
                    {
                        gridMask[i, j].GetComponent<SpriteRenderer>().sprite = maskSprite;
                        gridMask[i, j].transform.rotation = Quaternion.Euler(0, 0, 270);
                    }
                    else
                    {
                        gridMask[i, j].GetComponent<SpriteRenderer>().enabled = false;
                        if (boardInfo[i, j] == 2 && boardInfo[i - 1, j] == 2)
                        {
                            gridMask[i, j + 1].GetComponent<SpriteRenderer>().sprite = maskSprite;
                            gridMask[i, j + 1].transform.rotation = Quaternion.Euler(0, 0, 270);
                        }
                    }
                }
                // Top edge: a half mask turned 90 degrees. The cells under a top-edge patch are in
                // row j - 1.
                if (j == gridHeight && i != 0 && i != gridWidth)
                {
                    if (boardInfo[i, j - 1] != 2 && boardInfo[i - 1, j - 1] != 2)
                    {
                        gridMask[i, j].GetComponent<SpriteRenderer>().sprite = maskSprite;
                        gridMask[i, j].transform.rotation = Quaternion.Euler(0, 0, 90);
                    }
                    else
                    {
                        gridMask[i, j].GetComponent<SpriteRenderer>().enabled = false;
                        if (boardInfo[i, j - 1] == 2 && boardInfo[i - 1, j - 1] == 2)
                        {
                            gridMask[i, j - 1].GetComponent<SpriteRenderer>().sprite = maskSprite;
                            gridMask[i, j - 1].transform.rotation = Quaternion.Euler(0, 0, 90);
                        }
                    }
                }

                #endregion Mask for board holes detection
            }
        }

        // Starting moves, score and target are shown before play.
        updateMovesUI();
        updateScoreUI();
        updateTargetUI();

        // Starts the hint timer.
        timeFromLastMove = Time.time;

        game = GameObject.Find("Game");
        // game must be found before this call, because transformOrientation and resetOrientation
        // move it.
        GlobalVar.checkOrientation(Camera.main.aspect < 1 , transformOrientation, resetOrientation, true);

        // LateInit creates the end-level animation objects two seconds later.
        base.StartCoroutine(LateInit());

        inGameMenu.DecreaseLoadingCountdown();
        // The board and its background are parked 20 units to the right until StartGame brings
        // them back.
        boardBackgroundContainer.position = new Vector3(20f, 0f, 0f);
        transform.localPosition = new Vector3(20f, 0f, 0f);

        // The first moves-left conversion uses the short wait.
        nextMoveWaitTime = MOVE_WAIT_SHORT;
    }
    #endregion

    /// <summary>
    /// Creates one swipe segment between cell (x, y) and its neighbour in the given direction. It
    /// is stretched 1.5 times along its x axis, and pathQuaternion turns that axis toward the
    /// neighbour.
    /// </summary>
    GameObject instantiatePath(int x, int y, byte direction)
    {
        GameObject newGobject = Instantiate(background, Vector3.zero, Quaternion.identity) as GameObject;
        newGobject.transform.parent = gameObject.transform;
        newGobject.transform.localPosition = pathPosition(x, y, direction);
        newGobject.transform.localRotation = pathQuaternion(x, y, direction);
        newGobject.transform.localScale = new Vector3(1.5f, 1f, 1f);

        return newGobject;
    }
    /// <summary>
    /// Direction codes follow lastSwipeDirection, counterclockwise from the right: 0 right, 2 up, 4
    /// left, 6 down, odd values diagonals. The segment centre is half a cell from (x, y) toward the
    /// neighbour, so direction 1 from (2, 3) gives (2.5, 3.5) with scale 1.
    /// </summary>
    Vector3 pathPosition(int x, int y, int direction)
    {
        switch (direction)
        {
            case 0:
                return new Vector3(scale * (x + 0.5f), scale * y, .5f);
            case 1:
                return new Vector3(scale * (x + 0.5f), scale * (y + 0.5f), .5f);
            case 2:
                return new Vector3(scale * x, scale * (y + 0.5f), .5f);
            case 3:
                return new Vector3(scale * (x - 0.5f), scale * (y + 0.5f), .5f);
            case 4:
                return new Vector3(scale * (x - 0.5f), scale * y, .5f);
            case 5:
                return new Vector3(scale * (x - 0.5f), scale * (y - 0.5f), .5f);
            case 6:
                return new Vector3(scale * x, scale * (y - 0.5f), .5f);
            case 7:
                return new Vector3(scale * (x + 0.5f), scale * (y - 0.5f), .5f);
            default:
                return Vector3.zero;
        }
    }
    /// <summary>
    /// Opposite directions share a rotation: 0 and 4 lie flat, 1 and 5 sit at 45 degrees, 2 and 6
    /// at 90, 3 and 7 at 135.
    /// </summary>
    Quaternion pathQuaternion(int x, int y, int direction)
    {
        switch (direction)
        {
            case 0:
            case 4:
                return Quaternion.Euler(0, 0, 0);
            case 1:
            case 5:
                return Quaternion.Euler(0, 0, 45);
            case 2:
            case 6:
                return Quaternion.Euler(0, 0, 90);
            case 3:
            case 7:
                return Quaternion.Euler(0, 0, 135);
            default:
                return Quaternion.identity;
        }
    }


    #region Initate board for new level
    // Called from Awake
    public void init()
    {
        // swipedClovers must exist before any input arrives.
        swipedClovers = new List<Clover>();
        isSwiping = false;

        // Grid size and level values are copied from GlobalVar. gridWidth and gridHeight are
        // static, so every Board shares them.
        gridWidth = GlobalVar.gridWidth;
        gridHeight = GlobalVar.gridHeight;
        movesLeft = GlobalVar.moves;
        initialMoves = GlobalVar.moves;
        // With 25 starting moves the thresholds are 21, 17, 13 and 10: 21.25, 17.5, 13.75 and 10
        // cut down by the byte cast.
        movesLeftForTOT = new byte[] { (byte)(initialMoves * 0.85), (byte)(initialMoves * 0.7), (byte)(initialMoves * 0.55), (byte)(initialMoves * 0.4) };
        targetScore = GlobalVar.target;

        updateTargetUI();

        numberOfPineconesLeft = GlobalVar.targetedNumberOfPinecones;
        numberOfMudLeft = GlobalVar.targetedNumberOfMud;
        // All per-level arrays are sized here from the grid. boardState has 8 slots, though
        // improveShuffle only walks indices 0 to 5.
        columnCapacity = new byte[gridWidth];
        columnTop = new byte[gridWidth];
        columnBottom = new byte[gridWidth];
        rowMostLeft = new byte[gridHeight];
        rowMostRight = new byte[gridHeight];
        boardState = new byte[8];
        boardBackground = new GameObject[gridWidth, gridHeight, 4];
        gridMask = new GameObject[gridWidth + 1, gridHeight + 1];
        boardInfo = new byte[gridWidth, gridHeight];
        cloverMatrix = new Clover[gridWidth, gridHeight];
        swapRate = SWAP_FALLING;
        // isRotated starts true when the camera aspect is below 1. checkOrientation is given both
        // initializeOrientation methods, and each of them sets scale.
        isRotated = Camera.main.aspect < 1;

        GlobalVar.checkOrientation(isRotated, initializeOrientationLandscape, initializeOrientationPortrait, true);

        // Must come after scale is set above; see BOARD_POSITION_X for the worked value.
        BOARD_POSITION_X = (1 - gridWidth) / 2.0f * scale;
        BOARD_POSITION_Y = (1 - gridHeight) / 2.0f * scale;

        // For an 8 by 9 grid the middle is (3.5, 4, 0).
        middleOfTheBoard = new Vector3((gridWidth - 1) / 2.0f, (gridHeight - 1) / 2.0f, 0);

        // One trimmer set is created per level and reused by every useTurboTrimmer call.
        // FixedUpdate parks it away from the board between sweeps.
        turboTrimmersParent = Instantiate(turboTrimmerPrefab);

        if (GlobalVar.LEVELS_WITH_TUTORIAL.Contains(GlobalVar.level))
        {
            isTutorialGuided = true;
        }
    }
    #endregion

    /// <summary>
    /// Loads each combined-bomb text with Resources.Load and drops the result, so the assets are in
    /// memory before the first combo.
    /// </summary>
    void loadImagesInRam()
    {
        string path = "Background/CongratulationsText2/";
        foreach (string text in CONGRATULATIONS_TEXTS_2)
            Resources.Load(path + text);
    }

    /// <summary>
    /// Coroutine for the five-more-moves booster. It clears preStartBoosterFiveMoreMoves at once,
    /// so startshowFiveBoosterMoves cannot start it again. It then blocks taps while polling every
    /// 0.1 s until movesLeft has risen by 5, or by 4 when decreaseCounter is true. Starting at 20,
    /// it waits for 25.
    /// </summary>
    IEnumerator showFiveBoosterMoves(bool decreaseCounter)
    {
        GlobalVar.preStartBoosterFiveMoreMoves = false;
        int movesToStop = movesLeft + (decreaseCounter ? 4 : 5);
        InGameMenu.Instance.movesLeftAnimator.Play("Still");
        InGameMenu.Instance.movesLeftAnimator.SetBool("isIncreasing", true);

        // isForbidenToTap is static on Clover, so this blocks input on every clover at once.
        Clover.isForbidenToTap = true;
        while(movesToStop > movesLeft)
        {
            yield return new WaitForSeconds(0.1f);
        }
        Clover.isForbidenToTap = false;

        InGameMenu.Instance.movesLeftAnimator.SetBool("isIncreasing", false);
        InGameMenu.Instance.movesLeftAnimator.StopPlayback();
    }

    /// <summary>
    /// Entry point when play begins. In a tutorial level the tutorial fills the board, and the
    /// booster waits for the tutorial to close; otherwise the board is filled now and the booster
    /// starts at once.
    /// </summary>
    public void StartGame()
    {
        GlobalVar.checkOrientation(isRotated, transformOrientation, resetOrientation, true);
        base.GetComponentInParent<GameUI>().StartGame();

        if (toPlayTutorial())
        {
            setTutorial();
            Tutorial.instance.OnTutorialClosed += startshowFiveBoosterMoves;
        }
        else
        {
            fillTheBoard();
            startshowFiveBoosterMoves();
        }

        // Every clover's movement start time is reset, so moves that began during the intro are
        // timed from now.
        for (int i = 0; i < gridWidth; i++)
        {
            for (int j = 0; j < gridHeight; j++)
            {
                Clover targetClover = cloverMatrix[i, j];
                if (targetClover != null)
                {
                    targetClover.startTime = Time.time;
                }
            }
        }

        // GrayscaleCamera must exist; SendMessage reaches its OnGameStarted handler.
        GameObject.Find("GrayscaleCamera").SendMessage("OnGameStarted");
        gameIsStarted = true;
        timeFromLastMove = Time.time;
        boardBackgroundContainer.localPosition = Vector3.zero;

        // The back key on the board opens the lose-life warning through backButtonOnBoard.
        GlobalVar.backKeyPressHandler.PushListener(backButtonOnBoard, BackKeyPressHandler.State.Window);

        // The power-moves booster is consumed here. Update counts fivePowerMovesCount down, and
        // addToScore doubles points while it is above 0.
        if (GlobalVar.preStartBoosterFivePowerMoves)
        {
            fivePowerMovesCount = 5;
            GlobalVar.preStartBoosterFivePowerMoves = false;
        }
        else
        {
            fivePowerMovesCount = 0;
        }

        // Start parked the board at x 20; it returns one frame later.
        base.StartCoroutine(returnBoardPosition());
    }

    /// <summary>
    /// Also the handler for Tutorial.OnTutorialClosed. It unsubscribes itself first, so closing the
    /// tutorial starts the booster only once.
    /// </summary>
    private void startshowFiveBoosterMoves(bool decreaseCounter = false)
    {
        if (Tutorial.instance != null)
        {
            Tutorial.instance.OnTutorialClosed -= startshowFiveBoosterMoves;
        }

        if (GlobalVar.preStartBoosterFiveMoreMoves)
        {
            base.StartCoroutine(showFiveBoosterMoves(decreaseCounter));
        }
    }

    /// <summary>
    /// Waits for the end of the current frame before putting the board at its centred offset.
    /// </summary>
    IEnumerator returnBoardPosition()
    {
        yield return new WaitForEndOfFrame();
        transform.localPosition = new Vector3(BOARD_POSITION_X, BOARD_POSITION_Y, 0f);
    }

    /// <summary>
    /// Acts only when clickingOnMenusAllowed. It opens the lose-life warning and holds the board
    /// with failedOrPaused until the window's close event runs EndGameCancel.
    /// </summary>
    void backButtonOnBoard()
    {
        if (clickingOnMenusAllowed())
        {
            EndGame.onPurposeEndLevel = true;

            GameObject warning = Instantiate(loseWarning);
            warning.name = "LoseLifeWarning";

            EndGame warningController = warning.GetComponent<EndGame>();
            warningController.Title = LocalisationController.getStringForCurrentLanguage(EndGameKeys.EndGame_WillLoseLife.ToString());
            warningController.WindowClosed += EndGameCancel;

            failedOrPaused = true;
        }
    }

    /// <summary>
    /// Waits 2 s, then creates the CLOVER CLASH and WELL DONE objects under the board's parent.
    /// Update reads endGameCloverClash every frame once gameIsStarted is set.
    /// </summary>
    IEnumerator LateInit()
    {
        yield return new WaitForSeconds(2.0f);

        endGameCloverClash = Instantiate(CC_Anim_EndLevel);
        endGameCloverClash.transform.parent = transform.parent;
        endGameCloverClash.transform.localPosition = Vector2.zero;

        endGameWellDone = Instantiate(WellDonePos);
        endGameWellDone.transform.parent = transform.parent;
        endGameWellDone.transform.localPosition = Vector2.zero;
    }

    #region Resolution checking - landscape & portrait
    /// <summary>
    /// Sets scale for landscape. If Camera.main is null the exception is caught, and isRotated
    /// keeps its value.
    /// </summary>
    public void initializeOrientationLandscape()
    {
        try
        {
            isRotated = Camera.main.aspect > 1;
        }
        catch (Exception)
        {

        }

        //scaling
        scale = SCALE_LANDSCAPE;
    }
    /// <summary>
    /// Sets scale for portrait, with the same guard against a missing Camera.main.
    /// </summary>
    public void initializeOrientationPortrait()
    {
        try
        {
            isRotated = Camera.main.aspect < 1;
        }
        catch (Exception)
        {

        }

        //scaling
        scale = SCALE_PORTRAIT;
    }
    #endregion

    /// <summary>
    /// Moves the trimmers every physics step while a sweep runs. When they reach the end position,
    /// they are parked at (15, 15, 15), told to go idle, and the row glows are switched off.
    /// </summary>
    private void FixedUpdate()
    {
        if (turboTrimmersStartPos != new Vector3(-1f, -1f, -1f))
        {
            moveTurboTrimmer();

            if (turboTrimmersEndPos == turboTrimmersParent.transform.position)
            {
                turboTrimmersStartPos = new Vector3(-1f, -1f, -1f);
                turboTrimmersParent.transform.position = new Vector3(15f, 15f, 15f);

                Transform trimmerOne = turboTrimmersParent.transform.Find("TurboTrimmer1");
                trimmerOne.GetComponent<Animator>().SetTrigger("goToIdle");

                Transform trimmerTwo = turboTrimmersParent.transform.Find("TurboTrimmer2");
                trimmerTwo.GetComponent<Animator>().SetTrigger("goToIdle");

                Transform trimmerThree = turboTrimmersParent.transform.Find("TurboTrimmer3");
                trimmerThree.GetComponent<Animator>().SetTrigger("goToIdle");

                SpriteRenderer[] selectedRows = trimmerGlowsParent.GetComponentsInChildren<SpriteRenderer>();

                foreach (SpriteRenderer row in selectedRows)
                    row.gameObject.SetActive(false);

                trimmerGlowsParent.gameObject.SetActive(false);
            }
        }
    }

    // Main game loop - analyzes matches, moves clovers, refills the board and checks the level end
    private void Update()
    {
        // Nothing runs before StartGame; endGameCloverClash is only created by LateInit.
        if (!gameIsStarted)
        {
            return;
        }

        // Neighbour lists are rebuilt every frame, before anything below reads them.
        detectNeighbours();

        // Once the CLOVER CLASH or shuffle banner stops playing it is hidden, and
        // cloverTextDoneAnimating lets the end-level sequence go on.
        if (!endGameCloverClash.GetComponent<Animation>().isPlaying)
        {
            cloverTextDoneAnimating = true;
            endGameCloverClash.SetActive(false);
        }

        // Orientation changes are not applied while a trimmer sweep runs.
        if (!turboTrimmerActivated)
        {
            GlobalVar.checkOrientation(isRotated, transformOrientation, resetOrientation, false);
        }

        // Move resolution. It runs while isMatched is set, first after a swipe, booster or
        // end-level bomb has marked clovers.
        if (isMatched)
        {
            if (isStarted)
            {
                isStarted = false;
            }

            swapRate = SWAP_FALLING;

            // A deferred trimmer pass from the previous frame switches trimmer mode back on, so
            // the cells left over are handled as trimmer hits.
            if (repeatIsMatched)
            {
                turboTrimmerActivated = true;
                turboTrimmerActivatedHandler = true;
                repeatIsMatched = false;
            }

            // While isAnimatingExplosion stays set, every frame returns here. explodingInProgres
            // runs on the first such frame only, because it raises numberOfExplosionFrames.
            if (isAnimatingExplosion)
            {
                if (numberOfExplosionFrames == 0)
                {
                    explodingInProgres();
                }
                return;
            }

            // In a guided tutorial, each resolved move advances the tutorial one step.
            if (toPlayTutorial())
            {
                if (GlobalVar.level == 1 && Tutorial.instance.getStep() == 1)
                {
                    Tutorial.instance.changeColor = true;
                }
                Tutorial.instance.stepDone(true);
            }

            // One move is spent per resolution pass. At 3 moves left the defuse button is
            // disabled.
            if (movesLeft != 0)
            {
                movesLeft--;

                if (movesLeft == 3)
                {
                    inGameMenu.disableDefuseButton();
                }
            }

            // The alarm switches on at 5 moves or fewer and off at 0 or at level end.
            checkAndEnableMovesAlarmAnimation();
            updateMovesUI();
            checkAndDisableMovesAlarmAnimation();

            // score for the bomb created by the last swiped clover
            if (swipedClovers.Count > 3 && swipedClovers.Last().isBomb != 0 && !swipedClovers.Last().isFrozen())
            {
                // A swipe of 4 or more leaves a bomb on its last clover, which is not cleared, so
                // it is scored here. It earns 400 when it was already a bomb, otherwise
                // pointsPerSwiped. In goal 4 it also counts against the orders.
                Vector2 lastPosition = findCloverInMatrix(swipedClovers.Last());

                if (GlobalVar.goal == 4)
                {
                    updateCountersBasedOnWasBomb(lastSwipedWasBomb, lastSwipedWasColor);
                }

                addToScore(Mathf.RoundToInt(lastPosition.x), Mathf.RoundToInt(lastPosition.y), lastSwipedWasBomb == 0);
            }

            // Reset so the next move starts with no remembered bomb; 255 stands for no color.
            lastSwipedWasBomb = 0;
            lastSwipedWasColor = 255;

            // Clears every matched cell by its kind. Frozen clovers melt, stumps and evil clovers
            // lose a layer, and plain clovers are removed while the column above collapses into
            // the gap.
            for (int i = 0; i < cloverMatrix.GetLength(0); i++)
            {
                for (int j = 0; j < cloverMatrix.GetLength(1); j++)
                {
                    Clover clover = cloverMatrix[i, j];

                    if (clover == null || !clover.isMatched)
                    {
                        continue;
                    }

                    // During a trimmer sweep, a clover still playing its explosion stays matched
                    // for the next frame, and repeatIsMatched keeps this block running.
                    if (turboTrimmerActivated && clover.isAnimatingExplosionInProgress())
                    {
                        repeatIsMatched = true;
                        continue;
                    }

                    // Trimmer hits are counted here for goal 4, because explodingInProgres skips
                    // clovers while a trimmer is active.
                    if (turboTrimmerActivated)
                    {
                        if (GlobalVar.goal == 4)
                        {
                            updateCounters(clover);
                        }
                        turnTrimmerGlowOff(i);
                    }

                    // Each cleared cell removes one clover of its color from boardState.
                    boardState[clover.detectColorForIndex()]--;

                    if (clover.isFrozen())
                    {
                        meltFrozen(i, j);
                    }
                    else if (clover.isStumpBlocker())
                    {
                        analyzeStump(i, j);
                    }
                    else if (clover.isEvilClover())
                    {
                        analyzeEvil(i, j);
                    }
                    else
                    {
                        findAndProcessAllMatchedAbove(i, j);
                    }
                }
            }

            // pinecones promised by the reached score
            if (GlobalVar.goal == 2 || GlobalVar.goal == 5)
            {
                // pineconesPointsGenerator holds (score threshold, value) pairs in order. Each
                // threshold the score has passed promises one pinecone, and
                // generatedNumberOfPinecones remembers how many are already promised. With
                // thresholds 1000 and 3000 and a score of 1500, one is promised now and the next
                // once the score exceeds 3000.
                for (int i = generatedNumberOfPinecones; i < GlobalVar.pineconesPointsGenerator.Count; i++)
                {
                    if (base.GetComponentInParent<GameUI>().score <= GlobalVar.pineconesPointsGenerator[i].x)
                    {
                        break;
                    }

                    generatedNumberOfPinecones++;
                    generatePinecone.Add(Mathf.RoundToInt(GlobalVar.pineconesPointsGenerator[i].y));
                }
            }

            // TOTs promised by the moves left
            if (!isLevelFinished && TOTeligibleLevel)
            {
                // Each movesLeftForTOT threshold reached promises one TOT. With thresholds 21, 17,
                // 13 and 10 and movesLeft at 17, the first two are promised.
                for (int i = generatedNumberOfTOTs; i < movesLeftForTOT.Length; i++)
                {
                    if (movesLeft > movesLeftForTOT[i])
                    {
                        break;
                    }

                    generateTOT++;
                    generatedNumberOfTOTs++;
                }
            }

            // points gained in this move
            score = base.GetComponentInParent<GameUI>().score - score;

            // A gain of 1200 or more shows Cloverful, 800 Charming and 400 Clovely; nothing is
            // shown during the end sequence.
            if (!isLevelFinished)
            {
                if (score >= 1200)
                {
                    congratulationsTextPositionAndStartAnimation(TEXT_CLOVERFUL);
                }
                else if (score >= 800)
                {
                    congratulationsTextPositionAndStartAnimation(TEXT_CHARMING);
                }
                else if (score >= 400)
                {
                    congratulationsTextPositionAndStartAnimation(TEXT_CLOVELY);
                }
            }

            // Marks movement, so the super clover tutorial waits for the board to settle.
            wasMovement = true;

            // On a deferred trimmer pass, isMatched stays set and this pass's decrement is undone,
            // because the next pass decrements again; the move is charged once. Otherwise the move
            // ends here and one power move is used up.
            if (repeatIsMatched)
            {
                movesLeft++;
            }
            else
            {
                numberOfExplosionFrames = 0;
                isMatched = false;

                if (fivePowerMovesCount != 0)
                {
                    fivePowerMovesCount--;
                }
            }

            // Back to the running total, ready for the next move's difference.
            score = base.GetComponentInParent<GameUI>().score;
            swipedClovers.Clear();
            updateScoreUI();
            updateTargetUI();
        }

        // Runs every frame, so finished congratulation texts hide and a paused HORSESHOES
        // animation can go on.
        deactivateCongratulationsTextAndSyncWithHORSESHOES();

        // Animates every clover that has a fromPos; (-1, -1, -1) means the clover is at rest.
        for (int i = 0; i < gridWidth; i++)
        {
            for (int j = 0; j < gridHeight; j++)
            {
                Clover clover = cloverMatrix[i, j];

                if (clover == null || clover.fromPos == new Vector3(-1f, -1f, -1f))
                {
                    continue;
                }

                moveClover(clover, clover.toPos, clover.fromPos);

                if (clover.transform.localPosition == clover.toPos)
                {
                    if (toPlayTutorial() && !isTutorialSet)
                    {
                        base.StartCoroutine(Tutorial.instance.showTutorial(0.2f, 0f, 0f));
                        isTutorialSet = true;
                    }

                    // A clover can travel in two legs. When its first destination is not its own
                    // cell, such as the board centre during a shuffle, a second leg starts from
                    // there to (i, j).
                    if (clover.toPos != new Vector3(i, j, 0))
                    {
                        clover.fromPos = clover.toPos;
                        clover.toPos = new Vector3(i, j, 0);
                        clover.startTime = Time.time;
                    }
                    else
                    {
                        clover.fromPos = new Vector3(-1f, -1f, -1f);

                        if (!clover.isStumpBlocker())
                        {
                            clover.cloverAnimationSetInstant(GlobalVar.CLOVER_ANIMATIONS[7], false);
                        }
                    }

                    // A clover landing on a colored field is repainted.
                    analyzeColorChange(i, j);
                }
            }
        }

        // Runs every frame; fillTheBoard acts only on columns whose top cell is empty.
        fillTheBoard();

        // Once nothing is moving or being swiped, the falling passes run. The diagonal slides are
        // tried only when no straight fall happened, since || stops at the first true result.
        if (!DetermineBoardState() && !isSwiping && !isAnimatingExplosion)
        {
            if (checkMovesDown() || checkMovesDownRight() || checkMovesDownLeft())
            {
                wasMovement = true;
                swapRate = SWAP_FALLING;
            }
            else
            {
                wasMovement = false;
            }
        }

        // no possible move - shuffle
        if (!failedOrPaused && !DetermineBoardState() && !isAnimatingExplosion && !failedEnd && !successEnd && movesLeft != 0 && !DoesBoardContainMatches() && finishedTOT)
        {
            // Shuffles when the board is settled, no end or pause state is active, moves remain,
            // no match exists and no HORSESHOES sequence is running. failedOrPaused holds input
            // until the shuffle settles.
            failedOrPaused = true;
            shuffleTheBoard(false);
            wasMovement = false;
        }

        // After a shuffle, one improveShuffle attempt is made if it produced no match. When
        // clovers settle, the shuffle flags clear and input resumes.
        if (isShuffled)
        {
            if (!improveShuffleChecked && !DoesBoardContainMatches())
            {
                improveShuffle();
                improveShuffleChecked = true;
            }
            else if (!DetermineBoardState())
            {
                improveShuffleChecked = false;
                isShuffled = false;
                failedOrPaused = false;
            }
        }

        // Pinecones are taken off when they rest in their column's bottom cell, in goal 2 only.
        if (GlobalVar.goal == 2)
        {
            checkForPineconesInBottomRow();
        }

        // End-level sequence after isFinished. Texts are hidden and the CLOVER CLASH banner
        // starts, the moves left are converted, and about 0.5 s after the last explosion success
        // or failure is decided.
        if (isLevelFinished && !failedEnd && !successEnd)
        {
            checkAndDisableMovesAlarmAnimation();

            // startTime is still 0 before the banner; this frame ends here while texts are still
            // leaving.
            if (startTime == 0 && deactivateCongratulationsTextAndSyncWithEndLevelCCAnimation())
            {
                return;
            }

            if (!endGameCloverClash.GetComponent<Animation>().isPlaying)
            {
                cloverTextDoneAnimating = true;
                endGameCloverClash.SetActive(false);
            }

            if (cloverTextDoneAnimating)
            {
                if (!finishedAnalyzeMovesLeft)
                {
                    analyzeMovesLeft();
                }
                else if (Time.time - startTime > TIME_BETWEEN_EXPLOSIONS - 0.8f)
                {
                    if (isGoalAttained())
                    {
                        // Success first shows WELL DONE and returns. Later frames return while its
                        // animator is in state wd 4, and otherwise finish the level.
                        if (!endGameWellDone.activeInHierarchy)
                        {
                            endGameWellDone.SetActive(true);
                            return;
                        }

                        if (endGameWellDone.GetComponentInChildren<Animator>().GetCurrentAnimatorStateInfo(0).IsName("wd 4"))
                        {
                            return;
                        }

                        succesfullTarget();

                        // successGame is called only when GlobalVar.finishTheGame is set.
                        if (GlobalVar.finishTheGame)
                        {
                            base.GetComponentInParent<GameUI>().successGame();
                        }
                    }
                    else
                    {
                        failedTarget();
                        base.GetComponentInParent<GameUI>().failedGame();
                    }
                }
            }
        }

        // The level end is checked only when no end state is set and no HORSESHOES sequence is
        // running.
        if (!failedEnd && !successEnd && finishedTOT && !isLevelFinished)
        {
            isFinished();

            // The super clover tutorial opens on the first frame without movement after a first
            // super clover was made.
            if (trigerClowneyTutorial && !isLevelFinished && !wasMovement)
            {
                instantiateClowneyTutorial();
            }
        }

        // hints
        if (!isSwiping && !failedOrPaused && !successEnd)
        {
            // After TIME_TO_HINT (10 s) without a move, hint clovers are chosen and animated, and
            // they repeat every TIME_TO_PERIODIC_HINT (5 s). When findCloversToHint leaves the
            // list empty, the 10 s wait simply starts again.
            if (cloversToHint.Count == 0 && Time.time - timeFromLastMove > TIME_TO_HINT)
            {
                findCloversToHint();

                foreach (Clover hinted in cloversToHint)
                {
                    hinted.cloverAnimationHintInstant();
                }

                timeFromLastMove = Time.time;
            }
            else if (cloversToHint.Count != 0 && Time.time - timeFromLastMove > TIME_TO_PERIODIC_HINT)
            {
                foreach (Clover hinted in cloversToHint)
                {
                    hinted.cloverAnimationHintInstant();
                }

                timeFromLastMove = Time.time;
            }
        }
    }

    private void OnDestroy()
    {
        // GlobalVar.inGameBooster is static, so it is reset here when the board goes away.
        GlobalVar.inGameBooster = 0;
    }

    // Hide finished congratulation texts and let the HORSESHOES animation continue when they are gone
    private void deactivateCongratulationsTextAndSyncWithHORSESHOES()
    {
        // Only one branch runs per frame. A falling simple text is deactivated, or else a finished
        // combo text. When both holders are idle, the HORSESHOES skeleton that explodingInProgres
        // paused at TimeScale 0 runs again.
        if (congratulationsTextHolder.getTriggerState() && congratulationsTextHolder.checkStateNameOnLayer("TextFall", 0))
        {
            congratulationsTextHolder.deactivate();
        }
        else if (congratsCloverPowerHolder.getTriggerState() && congratsCloverPowerHolder.checkStateNameOnLayer("Congratulation_02", 0))
        {
            congratsCloverPowerHolder.deactivate();
        }
        else if (!congratulationsTextHolder.getTriggerState() && congratulationsTextHolder.checkStateNameOnLayer("TextIdle", 0)
            && !congratsCloverPowerHolder.getTriggerState() && congratsCloverPowerHolder.checkStateNameOnLayer("TextIdle", 0)
            && spineHORSESHOES != null && spineHORSESHOES.activeInHierarchy)
        {
            SkeletonAnimation skeletonAnimation = spineHORSESHOES.GetComponent<SkeletonAnimation>();
            if (skeletonAnimation != null)
            {
                skeletonAnimation.state.TimeScale = 1f;
            }
        }
    }

    // Hide congratulation texts before the end level animation, returns true while some text is still shown
    private bool deactivateCongratulationsTextAndSyncWithEndLevelCCAnimation()
    {
        // A holder that is still triggered or in its exit state keeps this returning true. Unlike
        // the HORSESHOES check this uses ||, so a triggered holder is deactivated at once.
        if (congratulationsTextHolder.getTriggerState() || congratulationsTextHolder.checkStateNameOnLayer("TextFall", 0))
        {
            congratulationsTextHolder.deactivate();
            return true;
        }

        if (congratsCloverPowerHolder.getTriggerState() || congratsCloverPowerHolder.checkStateNameOnLayer("Congratulation_02", 0))
        {
            congratsCloverPowerHolder.deactivate();
            return true;
        }

        // With both texts gone the banner starts, and startTime becomes non-zero, so Update does
        // not call this again.
        cloverTextDoneAnimating = true;
        playEndLevelAnimation();
        startTime = Time.time;
        return false;
    }

    private void OnApplicationFocus(bool pauseStatus)
    {
        // Unity passes false when the application loses focus. In that case, unless the scratch
        // card is open, scale and layout are applied again for the current aspect.
        if (!pauseStatus && !ScratchCardController.instance.gameObject.activeInHierarchy)
        {
            GlobalVar.checkOrientation(isRotated, initializeOrientationLandscape, initializeOrientationPortrait, true);
            GlobalVar.checkOrientation(Camera.main.aspect < 1, transformOrientation, resetOrientation, true);
        }
    }

    public bool clickingOnMenusAllowed()
    {
        // Menus and boosters may act only while the board is idle: no swipe, explosion, shuffle,
        // pause or end, and at least one move left.
        return !isSwiping && !failedEnd && !successEnd && !isAnimatingExplosion && movesLeft != 0 && !isShuffled && !failedOrPaused;
    }

    // Reset all clovers and give them back to the pool
    public void returnCloversToPool()
    {
        // Before pooling, special states are stripped. Evil clovers lose isSpecial. A clover with
        // an iceCoverSpine loses it along with isSpecial and isBomb. Super bombs and stumps get a
        // normal spine back, so a reused clover starts out plain.
        foreach (Clover clover in clovers)
        {
            clover.transform.position = new Vector3(-15f, -15f, 0f);

            if (clover.isEvilClover())
            {
                clover.isSpecial = 0;
            }

            if (clover.iceCoverSpine != null)
            {
                clover.isSpecial = 0;
                clover.isBomb = 0;
                Destroy(clover.iceCoverSpine);
            }

            if (clover.isBomb == 32 || clover.isStumpBlocker())
            {
                clover.isSpecial = 0;
                clover.isBomb = 0;
                Destroy(clover.cloverSpine);
                clover.setPrefabClover(CloversPool.GetCloverSpine());
            }

            CloversPool.ReturnClover(clover);
        }

        foreach (Clover clover in removedClovers)
        {
            if (clover.isEvilClover())
            {
                clover.isSpecial = 0;
            }

            if (clover.iceCoverSpine != null)
            {
                clover.isSpecial = 0;
                clover.isBomb = 0;
                Destroy(clover.iceCoverSpine);
            }

            if (clover.isBomb == 32 || clover.isStumpBlocker())
            {
                clover.isSpecial = 0;
                clover.isBomb = 0;
                Destroy(clover.cloverSpine);
                clover.setPrefabClover(CloversPool.GetCloverSpine());
            }

            CloversPool.ReturnClover(clover);
        }

        // helperClover goes back too, reset to look like an ordinary pooled clover.
        CloversPool.ReturnClover(helperClover);
        helperClover.neighbours.Clear();
        helperClover.name = "Clover(Clone)";
        helperClover.cloverSpine.GetComponent<MeshRenderer>().enabled = true;
    }

    // Show congratulation text for the move (simple text or combined bombs text)
    private void congratulationsTextPositionAndStartAnimation(byte text)
    {
        // Without a combined explosion, a simple text from CONGRATULATIONS_TEXTS is shown.
        // Otherwise combinedExplosion.z chooses a combo text.
        List<SpritePathAndIdentifier> sprites = new List<SpritePathAndIdentifier>();

        if (combinedExplosion == Vector3.zero)
        {
            sprites.Add(new SpritePathAndIdentifier(0, CONGRATULATIONS_TEXTS_DEFAULT_LOCATION + CONGRATULATIONS_TEXTS[text]));
            congratulationsTextHolder.activate(sprites);
            MasterAudio.PlaySound("LepClovelyShort");
        }
        else
        {
            string path = "Background/CongratulationsText2/";
            byte combinedValue = (byte)combinedExplosion.z;

            // 16 is two radial bombs. A low nibble with an empty high nibble is two line bombs,
            // such as 1 | 2 = 3. A low nibble plus 16 is a line bomb with a radial bomb, such as
            // 17. 32 is two super bombs. Other values, such as 48 or 33, add no text.
            if (combinedValue == 16)
            {
                MasterAudio.PlaySound("combo", 1f, 1f, 0f, "CC_jeee");
                sprites.Add(new SpritePathAndIdentifier(0, null));
                sprites.Add(new SpritePathAndIdentifier(1, path + "MegaBlast"));
                sprites.Add(new SpritePathAndIdentifier(2, path + "mb_clovers"));
                sprites.Add(new SpritePathAndIdentifier(3, path + "cp_expl"));
                sprites.Add(new SpritePathAndIdentifier(4, path + "mb_ptc"));
                congratsCloverPowerHolder.activate(sprites);
            }
            else if ((combinedValue & 0x0F) != 0 && (combinedValue & 0xF0) == 0)
            {
                MasterAudio.PlaySound("combo", 1f, 1f, 0f, "CC_aaa");
                sprites.Add(new SpritePathAndIdentifier(0, path + "sc_stripes"));
                sprites.Add(new SpritePathAndIdentifier(1, path + "StripeCraze"));
                sprites.Add(new SpritePathAndIdentifier(2, path + "sc_clovers"));
                sprites.Add(new SpritePathAndIdentifier(3, path + "cp_expl"));
                sprites.Add(new SpritePathAndIdentifier(4, path + "sc_ptc"));
                congratsCloverPowerHolder.activate(sprites);
            }
            else if ((combinedValue & 0x0F) != 0 && (combinedValue & 0x10) != 0)
            {
                MasterAudio.PlaySound("combo", 1f, 1f, 0f, "CC_uuu");
                sprites.Add(new SpritePathAndIdentifier(0, null));
                sprites.Add(new SpritePathAndIdentifier(1, path + "CloverPower"));
                sprites.Add(new SpritePathAndIdentifier(2, path + "cp_clovers"));
                sprites.Add(new SpritePathAndIdentifier(3, path + "cp_expl"));
                sprites.Add(new SpritePathAndIdentifier(4, path + "cp_ptc"));
                congratsCloverPowerHolder.activate(sprites);
            }
            else if (combinedValue == 32)
            {
                MasterAudio.PlaySound("CC_aplauz");
                sprites.Add(new SpritePathAndIdentifier(0, null));
                sprites.Add(new SpritePathAndIdentifier(1, path + "ClowneyText"));
                sprites.Add(new SpritePathAndIdentifier(2, path + "Clowneys"));
                sprites.Add(new SpritePathAndIdentifier(3, path + "cp_expl"));
                sprites.Add(new SpritePathAndIdentifier(4, path + "ClowneyPtc"));
                congratsCloverPowerHolder.activate(sprites);
            }
        }

        // The end-level sequence waits until this flag is set again.
        cloverTextDoneAnimating = false;
    }

    // Fill the random cells of the board
    private void fillTheBoard()
    {
        // Restarts the benchmark timer.
        SetTime();

        // movesNumberToFill[i] counts the clovers added to column i in this call. Each new clover
        // spawns that many cells above the top, so the new ones stack up above the board.
        byte[] movesNumberToFill = new byte[gridWidth];
        List<int> columnsToRefill = new List<int>();

        for (int i = 0; i < gridWidth; i++)
		{
            // A column with no playable cell gets topOfTheColumn -1, which the byte cast stores as
            // 255, so it is skipped here.
            if (columnTop[i] < 0 || columnTop[i] > 8) { continue; }

			// Only an empty top cell starts a refill of the column.
			if (cloverMatrix[i, columnTop[i]] == null)
			{
                if (!columnsToRefill.Contains(i))
                {
                    columnsToRefill.Add(i);
                }

                wasMovement = true;
                Clover clover;

				// Clovers removed earlier, such as dropped pinecones, are reused before new ones
				// come from the pool.
				if (removedClovers.Count == 0)
				{
                    clover = CloversPool.GetClover(false);
                    clover.transform.position = new Vector3(i, columnTop[i] + movesNumberToFill[i] + 1, 0);
                    cloverMatrix[i, columnTop[i]] = clover;
                    clovers.Add(cloverMatrix[i, columnTop[i]]);
                    clover.transform.parent = gameObject.transform;
                }
				else
				{
                    clover = removedClovers[0];
                    clover.isRendering = true;
                    cloverMatrix[i, columnTop[i]] = clover;
                    removedClovers.Remove(clover);
                    clovers.Add(clover);
                }

                // Finds the lowest free cell the new clover can fall to.
                Vector2 finalPosition = findFinalPosition(i, columnTop[i]);

				if (!isStarted)
				{
                    clover.fromPos = new Vector3(i, columnTop[i] + movesNumberToFill[i] + 1, 0);
                    clover.transform.localPosition = clover.fromPos;
                }

                clover.startTime = Time.time;
                clover.cloverAnimationSetInstant(GlobalVar.CLOVER_ANIMATIONS[34], true);

				// If that cell is below the top, the clover's references move there and i--
				// repeats the same column, so the emptied top is filled again. With top 7, cells 5
				// to 7 empty and a clover at 4: the first goes to 5 from y 8, the second to 6 from
				// 9, and the third stays at 7, spawning at 10.
				if (finalPosition != new Vector2(-1, -1))
				{
                    if (finalPosition.y - columnTop[i] < -0.05)
                    {
                        cloverMatrix[i, columnTop[i]].toPos = new Vector3(i, Mathf.RoundToInt(finalPosition.y), 0);
                        cloverMatrix[i, columnTop[i]].changePositionAndReferences(i, columnTop[i] + movesNumberToFill[i] + 1, i, Mathf.RoundToInt(finalPosition.y));
                        movesNumberToFill[i]++;
                        i--;
                    }
				}
				else
				{
                    cloverMatrix[i, columnTop[i]].toPos = new Vector3(i, columnTop[i], 0);
                    movesNumberToFill[i]++;
                }

				// At level start, clovers drop from a full board height above their target instead
				// of stacking above the top.
				if (isStarted)
				{
                    clover.fromPos = clover.toPos + new Vector3(0, gridHeight, 0);
                    clover.transform.localPosition = clover.fromPos;
                }

                clover.InitializeClover();
            }
        }

        // Promised pinecones and TOTs are placed on clovers added in this call, so they enter from
        // the top like the rest.
        if (generatePinecone.Count != 0 || generateTOT != 0)
        {
            byte allMovesNumberToFill = 0;

            foreach (int i in columnsToRefill)
            {
                allMovesNumberToFill += movesNumberToFill[i];
            }

            if (allMovesNumberToFill > 0)
            {
                // changes[k] counts how many new clovers in columnsToRefill[k] were already
                // converted. The next conversion in that column uses the cell that many below its
                // top.
                byte[] changes = new byte[columnsToRefill.Count];

                for (int i = generatePinecone.Count; i > 0; i--)
                {
                    if (allMovesNumberToFill > 0)
                    {
                        // Takes the column with the fewest conversions, so pinecones spread across
                        // columns. A column whose new clovers are used up gets 100, so it stops
                        // being the smallest.
                        int minValueInChanges = Array.IndexOf(changes, changes.Min());
                        int randomRefillColumn = columnsToRefill[minValueInChanges];
                        if (columnTop[randomRefillColumn] < 0 || columnTop[randomRefillColumn] > 8) { continue; }
                        int randomRefillColumnTop = columnTop[randomRefillColumn] - changes[minValueInChanges];

                        // Goal 2 converts with the fixed value 1; goal 5 uses the value promised
                        // from pineconesPointsGenerator.
                        if (GlobalVar.goal == 2)
                        {
                            cloverMatrix[randomRefillColumn, randomRefillColumnTop].createClover(255, 1, false);
                        }
                        else if(GlobalVar.goal == 5)
                        {
                            cloverMatrix[randomRefillColumn, randomRefillColumnTop].createClover(255, generatePinecone[i-1], false);
                        }

                        // The converted clover restarts above its column, so it falls in with the
                        // others.
                        cloverMatrix[randomRefillColumn, randomRefillColumnTop].fromPos = new Vector3(randomRefillColumn, columnTop[randomRefillColumn] + movesNumberToFill[randomRefillColumn] + 1, cloverMatrix[randomRefillColumn, columnTop[randomRefillColumn]].transform.localPosition.z);
                        cloverMatrix[randomRefillColumn, randomRefillColumnTop].transform.localPosition = new Vector3(randomRefillColumn, columnTop[randomRefillColumn] + movesNumberToFill[randomRefillColumn] + 1, 0);
                        cloverMatrix[randomRefillColumn, randomRefillColumnTop].toPos = new Vector3(randomRefillColumn, randomRefillColumnTop, 0);
                        cloverMatrix[randomRefillColumn, randomRefillColumnTop].startTime = Time.time;
                        allMovesNumberToFill--;
                        generatePinecone.RemoveAt(i-1);

                        movesNumberToFill[randomRefillColumn]--;
                        changes[minValueInChanges]++;

                        if (movesNumberToFill[randomRefillColumn] == 0)
                        {
                            changes[minValueInChanges] = 100;
                        }
                    }
                }

                if (generateTOT != 0)
                {
                    // The TOT color is drawn once, when the first TOT of the level is generated.
                    if (generatedNumberOfTOTs == 1)
                    {
                        colorOfTOT = UnityEngine.Random.Range(0, (int)GlobalVar.numberOfColors);
                    }
                    for (int i = generateTOT; i > 0; i--)
                    {
                        if (allMovesNumberToFill > 0)
                        {
                            // TOT columns are picked at random. A column leaves the list once all
                            // its new clovers have been used.
                            int randomRefillColumnIndex = UnityEngine.Random.Range(0, columnsToRefill.Count);
                            int randomRefillColumn = columnsToRefill[randomRefillColumnIndex];
                            if (columnTop[randomRefillColumn] < 0 || columnTop[randomRefillColumn] > (gridWidth - 1)) { continue; }
                            int randomRefillColumnTop = columnTop[randomRefillColumn] - changes[randomRefillColumnIndex];
                            if (randomRefillColumnTop < 0 || randomRefillColumnTop > (gridHeight - 1)) { continue; }

                            // If the chosen cell is empty, placing TOTs stops for this call; the
                            // rest stay in generateTOT for a later refill.
                            if (cloverMatrix[randomRefillColumn, randomRefillColumnTop] != null)
                            {
                                cloverMatrix[randomRefillColumn, randomRefillColumnTop].createClover(255, 1024, false);
                            }
                            else
                            {
                                break;
                            }

                            cloverMatrix[randomRefillColumn, randomRefillColumnTop].fromPos = new Vector3(randomRefillColumn, columnTop[randomRefillColumn] + movesNumberToFill[randomRefillColumn] + 1, cloverMatrix[randomRefillColumn, columnTop[randomRefillColumn]].transform.localPosition.z);
                            cloverMatrix[randomRefillColumn, randomRefillColumnTop].transform.localPosition = new Vector3(randomRefillColumn, columnTop[randomRefillColumn] + movesNumberToFill[randomRefillColumn] + 1, 0);
                            cloverMatrix[randomRefillColumn, randomRefillColumnTop].toPos = new Vector3(randomRefillColumn, randomRefillColumnTop, 0);
                            cloverMatrix[randomRefillColumn, randomRefillColumnTop].startTime = Time.time;

                            allMovesNumberToFill--;
                            generateTOT--;
                            movesNumberToFill[randomRefillColumn]--;
                            changes[randomRefillColumnIndex]++;

                            if (movesNumberToFill[randomRefillColumn] == 0)
                            {
                                columnsToRefill.RemoveAt(randomRefillColumnIndex);
                            }
                        }
                    }
                }
            }
        }
    }
    //Check if goal is attained - at end level analyze state
    private bool isGoalAttained()
    {
        // Goals 0 and 1 need only the target score. Goals 2 and 5 also need no pinecones left, 3
        // needs no mud left and 4 needs every order collected. Any other goal never succeeds.
        switch (GlobalVar.goal)
        {
            case 1:
            case 0: if (targetScore <= base.GetComponentInParent<GameUI>().score) { return true; } else { return false; };
            case 2:
            case 5: if (numberOfPineconesLeft == 0 && targetScore <= base.GetComponentInParent<GameUI>().score) { return true; } else { return false; }
            case 3: if (numberOfMudLeft == 0 && targetScore <= base.GetComponentInParent<GameUI>().score) { return true; } else { return false; }
            case 4: if (areOrdersCollected() && targetScore <= base.GetComponentInParent<GameUI>().score) { return true; } else { return false; }
            default: return false;
        }
    }

    /// <summary>
    /// goal 4 - check if all orders are collected
    /// </summary>
    /// <returns></returns>
    public bool areOrdersCollected()
    {
        // True when every order's count has reached its needed number; an empty counters list
        // counts as collected.
        foreach (byte[] order in counters)
        {
            // counted value < number to collect
            if (order[3] < order[0])
                return false;
        }

        return true;
    }

    // Used in Update method
    private bool isFinished()
    {
        // Ends the level when the moves run out or the goal's own objective is met, which for
        // goals 0 and 1 is the target score. Finishing sets failedOrPaused to stop input and
        // isLevelFinished to start the end sequence.
        switch (GlobalVar.goal)
        {
            case 1: if (movesLeft == 0 || targetScore <= base.GetComponentInParent<GameUI>().score) { failedOrPaused = true; isLevelFinished = true; return true; } else { return false; }
            case 0: if (movesLeft == 0 || targetScore <= base.GetComponentInParent<GameUI>().score) { failedOrPaused = true; isLevelFinished = true; return true; } else { return false; }
            case 2:
            case 5: if (movesLeft == 0 || numberOfPineconesLeft == 0) { failedOrPaused = true; isLevelFinished = true; return true; }
                    else { return false; }
            case 3: if (movesLeft == 0 || numberOfMudLeft == 0) { failedOrPaused = true; isLevelFinished = true; return true; }
                    else { return false; }
            case 4: if (movesLeft == 0 || areOrdersCollected()) { failedOrPaused = true; isLevelFinished = true; return true; }
                    else { return false; }
            default: if (movesLeft == 0) { failedOrPaused = true; isLevelFinished = true; return true; } else { return false; }
        }
    }

    // Setting failed target if some of winner conditions is not reached (i.e. not catched pinecones)
    public void failedTarget()
    {

        // When the collection part was met, GlobalVar.goal is rewritten to 0, so later readers
        // treat the failure as score-only.
        switch (GlobalVar.goal)
        {
            case 2:
            case 5: if (numberOfPineconesLeft == 0) { GlobalVar.goal = 0; } break;
            case 3: if (numberOfMudLeft == 0) { GlobalVar.goal = 0; } break;
            case 4: if (areOrdersCollected()) { GlobalVar.goal = 0; } break;
        }
        failedEnd = true;
        // Clearing isLevelFinished stops Update's end sequence.
        isLevelFinished = false;
    }
    //Setting successful target
    public void succesfullTarget()
    {
        successEnd = true;
        failedOrPaused = true;

        endGameWellDone.SetActive(false);
    }
    //Initial explosion of bombs at end level analyze
    public bool findBombsAndExplode()
    {
        // Explodes the first bomb in clovers and returns true, or returns false when none is left,
        // which finishes analyzeMovesLeft. A super bomb gets a random color: Range(0, n - 0.01)
        // cut down by the byte cast gives 0 to n - 1 (0 to 5 with 6 colors), and 1 << index gives
        // that color's bit.
        foreach (Clover clover in clovers)
        {
            if (clover.isBomb != 0)
            {
                clover.isMatched = true;

                // super bomb
                if (clover.isBomb == 32)
                {
                    byte allBombColors = (byte)UnityEngine.Random.Range(0, GlobalVar.numberOfColors - 0.01f);
                    swipingColor = clover.colorToString((byte)(1 << allBombColors));
                    swipedClovers.Add(clover);
                }

                singleBombAnalyze(clover, true);
                isAnimatingExplosion = true;
                isMatched = true;

                return true;
            }
        }
        return false;
    }
    #region Resolution changes funcions - landscape & portrait
    // Transform changing from portrait to landscape mode
    public void transformOrientation()
    {
        // isRotated is flipped on every call, so this method and resetOrientation must alternate.
        game.transform.position = gamePositionLandscape;
        calculateScoreBarImagePosition(0);

        isRotated = !isRotated;

        if (isTutorialGuided && isTutorialSet) Tutorial.instance.setToLandscape();
    }
    // Transform changing from landscape to portrait mode
    public void resetOrientation()
    {
        game.transform.position = gamePositionPortrait;
        calculateScoreBarImagePosition(0);

        isRotated = !isRotated;

        if (isTutorialGuided && isTutorialSet) Tutorial.instance.setToPortrait();
    }
    #endregion

    private void calculateScoreBarImagePosition(int pointsLastMove)
    {
        // Fills the score bar as score / target. A marker fires for each of target, target2 and
        // target3 crossed by the last pointsLastMove points. With target 5000, 30 points taking
        // the score from 4980 to 5010 fires marker 1. Any marker makes the next moves-left
        // conversion wait longer.
        inGameMenu.UpdateScoreBar((float)base.GetComponentInParent<GameUI>().score / (float)targetScore);

        bool printOut = false;

        if (base.GetComponentInParent<GameUI>().score >= targetScore && base.GetComponentInParent<GameUI>().score - pointsLastMove < targetScore)
        {
            printOut = true;
            inGameMenu.cloverMarkerActivate(1);
            MasterAudio.PlaySound("pot_of_gold", 1f, 1f, 0, "pot_of_gold_01");
            
        }
        if (base.GetComponentInParent<GameUI>().score >= GlobalVar.target2 && base.GetComponentInParent<GameUI>().score - pointsLastMove < GlobalVar.target2)
        {
            printOut = true;
            inGameMenu.cloverMarkerActivate(2);
            MasterAudio.PlaySound("pot_of_gold", 1f, 1f, 0, "pot_of_gold_02");
        }
        if (base.GetComponentInParent<GameUI>().score >= GlobalVar.target3 && base.GetComponentInParent<GameUI>().score - pointsLastMove < GlobalVar.target3)
        {
            printOut = true;
            inGameMenu.cloverMarkerActivate(3);
            MasterAudio.PlaySound("pot_of_gold", 1f, 1f, 0, "pot_of_gold_03");
        }

        if (printOut)
        {
            nextMoveWaitTime = MOVE_WAIT_LONG;
        }
    }

    // Used in Update method while explosions are animated
    public void explodingInProgres()
    {
        // Counts matched TOT horseshoes and starts each matched clover's explosion. For goal 4 it
        // counts orders, skipping clovers parked at (-10, -10) by copyTOTClover, frozen clovers,
        // and every clover during a trimmer sweep, which Update counts instead.
        byte numberOfHorseShoes = 0;
        foreach (Clover clover in clovers)
        {
            if (clover.isMatched)
            {
                #region COUNT HORSE SHOES
                if (clover.isHorseshueTOT())                            // count HORSESHOES for level end
                {
                    numberOfHorseShoes++;
                }
                #endregion

                clover.turnExplosionOn();
                if ((GlobalVar.goal == 4) && (clover.transform.position != new Vector3(-10f, -10f, 0f)) && (!clover.isFrozen()) && (!turboTrimmerActivated))
                {
                    updateCounters(clover);
                }
            }
        }

        if ((GlobalVar.goal == 4) && (combinedExplosion != Vector3.zero))
        {
            updateCountersForCombinedExplosions();
        }

        #region HorseshoesTOT
        // Three or more horseshoes in one explosion start the HORSESHOES sequence. The level is
        // saved as reached, and the skeleton is created paused at TimeScale 0 until the texts
        // clear. While finishedTOT is false, shuffles and the level-end check wait.
        if (numberOfHorseShoes >= 3 && !isLevelFinished)                            // 3 and above HORSESHOES for level end
        {
            finishedTOT = false;

            GameStateSaver.current.savedProperties.TOTreachedLevels.Add(GlobalVar.level);
            GameStateSaver.current.savedProperties.TOTcount++;
            SaveLoad.Save();

            // spineHORSESHOES now refers to the instance, which checkForHORSESHOUESAnimationEnd
            // destroys.
            spineHORSESHOES = Instantiate(spineHORSESHOES);
            spineHORSESHOES.transform.parent = game.transform;
            spineHORSESHOES.transform.localPosition = new Vector3(0f, 0f, -3f);

            SkeletonAnimation skeletonAnimation = spineHORSESHOES.GetComponent<SkeletonAnimation>();
            if (skeletonAnimation != null)
            {
                // Removing the handler before adding it leaves exactly one Complete handler.
                skeletonAnimation.state.Complete -= checkForHORSESHOUESAnimationEnd;
                skeletonAnimation.state.Complete += checkForHORSESHOUESAnimationEnd;
                skeletonAnimation.state.TimeScale = 0f;
            }

            failedOrPaused = true;
        }
        #endregion

        // Marks this explosion as handled, so Update does not call this again while it animates.
        numberOfExplosionFrames++;
    }

    /// <summary>
    /// goal 4 - count the exploded clover in the matching orders
    /// </summary>
    private void updateCounters(Clover clover)
    {
        // Adds the clover to every order whose color matches, with 255 matching any color, and
        // whose kind fits: 0 any clover, 16 isBombClover, 15 striped, 32 super. One clover can
        // count toward several orders.
        foreach (byte[] counter in counters)
        {
            if (counter[1] == clover.detectColor() || counter[1] == 255)
            {
                if (counter[2] == 0)
                {
                    counter[3]++;
                }
                else if (counter[2] == 16 && clover.isBombClover())
                {
                    counter[3]++;
                }
                else if (counter[2] == 15 && clover.isStripedClover())
                {
                    counter[3]++;
                }
                else if (counter[2] == 32 && clover.isSuperBomb())
                {
                    counter[3]++;
                }
            }
        }
    }

    /// <summary>
    /// goal 4 - count the bomb created from the last swiped clover
    /// </summary>
    private void updateCountersBasedOnWasBomb(byte wasBomb, byte wasColor)
    {
        // Same rules as updateCounters, applied to the bomb type and color the last swiped clover
        // had before onSwipeEnd changed it. Kind 15 accepts any line bit in the low nibble.
        foreach (byte[] counter in counters)
        {
            if (counter[1] == wasColor || counter[1] == 255)
            {
                if (counter[2] == 0)
                {
                    counter[3]++;
                }
                else if (counter[2] == 16 && wasBomb == 16)
                {
                    counter[3]++;
                }
                else if (counter[2] == 15 && (wasBomb & 0x0F) != 0)
                {
                    counter[3]++;
                }
                else if (counter[2] == 32 && wasBomb == 32)
                {
                    counter[3]++;
                }
            }
        }
    }

    /// <summary>
    /// goal 4 - count combined bombs explosion
    /// </summary>
    private void updateCountersForCombinedExplosions()
    {
        // Only orders with color 0 take combined explosions. Kind 16 means two radial bombs, 15
        // two line bombs, 31 a line bomb with a radial bomb, 32 two super bombs; these are the
        // same tests the combo texts use.
        byte combinedValue = (byte)combinedExplosion.z;

        foreach (byte[] counter in counters)
        {
            if (counter[1] != 0)
            {
                continue;
            }

            switch (counter[2])
            {
                case 16:
                    if (combinedValue == 16)
                        counter[3]++;
                    break;
                case 15:
                    if ((combinedValue & 0x0F) != 0 && (combinedValue & 0xF0) == 0)
                        counter[3]++;
                    break;
                case 31:
                    if ((combinedValue & 0x0F) != 0 && (combinedValue & 0x10) != 0)
                        counter[3]++;
                    break;
                case 32:
                    if (combinedValue == 32)
                        counter[3]++;
                    break;
            }
        }
    }

    /// <summary>
    /// Called every frame of the end sequence. With moves left and the board settled, it spends one
    /// move per interval for 3000 points and turns a random plain clover into a column bomb, hit by
    /// a bullet from the moves counter. With no moves left, it explodes one bomb every 1.3 s until
    /// none remain.
    /// </summary>
    public void analyzeMovesLeft()
    {
        if (!DetermineBoardState() && movesLeft != 0)
        {
            foreach (int key in fieldColors.Keys)
            {
                int x = key / 8;
                int y = key % 8;

                Transform electricity = boardBackground[x, y, 0].transform.Find("Electricity");
                if (electricity != null)
                {
                    Destroy(electricity.gameObject);
                }
            }

            // With fieldColors empty, analyzeColorChange no longer repaints clovers during the end
            // sequence.
            fieldColors.Clear();

            swapRate = SWAP_FALLING;

            // The interval is 1.3 - 1.1 = 0.2 s normally, or 1.3 - 0.5 = 0.8 s after a score
            // marker; the wait goes back to short on every conversion.
            if (Time.time - startTime > TIME_BETWEEN_EXPLOSIONS - nextMoveWaitTime)
            {
                nextMoveWaitTime = MOVE_WAIT_SHORT;
                startTime = Time.time;
                movesLeft--;

                updateMovesUI();

                bool assigned = false;

                base.GetComponentInParent<GameUI>().AddScore(3000);
                score += 3000;

                updateScoreUI();

                calculateScoreBarImagePosition(3000);
                int i, j;

                // Tries random cells until it finds a plain clover that is not already a bomb.
                do
                {
                    i = UnityEngine.Random.Range(0, gridWidth);
                    j = UnityEngine.Random.Range(0, gridHeight);
                    if (cloverMatrix[i, j] != null && cloverMatrix[i, j].isSpecial == 0 && cloverMatrix[i, j].isBomb == 0)
                    {
                        cloverMatrix[i, j].isBomb = 1;
                        assigned = true;
                    }
                }
                while (!assigned);

                GameObject bulletGameobject = Instantiate(cloverBullet, inGameMenu.GetMovesLeftPosition(), Quaternion.identity) as GameObject;
                AnimateBonusCloverBullet bullet = bulletGameobject.GetComponent<AnimateBonusCloverBullet>();
                bullet.originatePosition = inGameMenu.GetMovesLeftPosition();
                bullet.destination = cloverMatrix[i, j].transform.position;
                bullet.startTime = Time.time;
                bullet.xCoord = i;
                bullet.yCoord = j;

                // When the bullet lands on the stored coordinates, it is destroyed and the target
                // clover shows its explosion effect and halo.
                bullet.onDestinationReached += (int targetX, int targetY) =>
                {
                    Destroy(bullet.gameObject);
                    cloverMatrix[targetX, targetY].transform.Find("ExplosionEffect").gameObject.SetActive(true);
                    cloverMatrix[targetX, targetY].transform.Find("PopUpHalo").gameObject.SetActive(true);
                    cloverMatrix[targetX, targetY].cloverAnimationSetInstant(GlobalVar.CLOVER_ANIMATIONS[37], false);
                    DarkTonic.MasterAudio.MasterAudio.PlaySound("LepEnd");
                };

                bullet.destinationReached = false;
            }
        }
        //when there are no more moves, convert remaining objects and bonuses to explosions (from left to right, bottom to top)
        else if (!DetermineBoardState() && movesLeft == 0)
        {
            swapRate = SWAP_FALLING;

            // startTime 0 lets the first bomb go at once.
            if (startTime == 0 || Time.time - startTime > TIME_BETWEEN_EXPLOSIONS)
            {
                if (findBombsAndExplode())
                {
                    startTime = Time.time;
                }
                else
                {
                    finishedAnalyzeMovesLeft = true;
                }
            }
        }
    }
    #region Remove colors and objects
    public void removeOneColor(int colorToBeRemoved)
    {
        // Booster: marks every plain or evil clover of the given color bit to explode, along with
        // stumps next to them. movesLeft++ offsets the move Update spends on resolving it.
        failedOrPaused = true;
        for (int i = 0; i < cloverMatrix.GetLength(0); i++)
        {
            for (int j = 0; j < cloverMatrix.GetLength(1); j++)
            {
                if (cloverMatrix[i, j] != null)
                {
                    if ((cloverMatrix[i, j].isSpecial == 0 || cloverMatrix[i, j].isEvilClover()) && cloverMatrix[i, j].detectColor() == colorToBeRemoved)
                    {
                        markStump(i, j);
                        cloverMatrix[i, j].isMatched = true;
                    }
                }
            }
        }

        movesLeft++;
        isMatched = true;
        isAnimatingExplosion = true;
        InGameMenu.Instance.activeBoosterAnimator.SetBool("isBoosterActive", false);
    }

    #region Turbo trimmers
    public void useTurboTrimmer(Clover clover)
    {
        // Turbo trimmer booster. Three trimmer colliders cover the clover's row and the rows above
        // and below, and glows light the row's cells in each clover's color. FixedUpdate then
        // sweeps the set from just right of the screen to past its left edge, at the clover's
        // height plus 1.34.
        int row = (int)clover.yCoord;

        trimmerGlowsParent.localPosition = new Vector3(0f, row, 0f);

        Transform trimmerOne = turboTrimmersParent.transform.Find("TurboTrimmer1");
        TurboTrimmerColliderHandler turboTrimmerOneHandler = trimmerOne.GetComponent<TurboTrimmerColliderHandler>();
        turboTrimmerOneHandler.row = row + 1;
        trimmerOne.GetComponent<Animator>().SetTrigger("goToTurbo");

        Transform trimmerTwo = turboTrimmersParent.transform.Find("TurboTrimmer2");
        TurboTrimmerColliderHandler turboTrimmerTwoHandler = trimmerTwo.GetComponent<TurboTrimmerColliderHandler>();
        turboTrimmerTwoHandler.row = row;
        trimmerTwo.GetComponent<Animator>().SetTrigger("goToTurbo");

        Transform trimmerThree = turboTrimmersParent.transform.Find("TurboTrimmer3");
        TurboTrimmerColliderHandler turboTrimmerThreeHandler = trimmerThree.GetComponent<TurboTrimmerColliderHandler>();
        turboTrimmerThreeHandler.row = row - 1;
        trimmerThree.GetComponent<Animator>().SetTrigger("goToTurbo");

        turboTrimmerActivated = true;

        // Walks the row up to its rightmost playable cell. Holes get no glow, and empty playable
        // cells get a white one.
        for (int i = 0; i <= rowMostRight[row]; i++)
        {
            Clover column = cloverMatrix[i, row];
            if (column != null)
            {
                column.cloverAnimationSetInstant(GlobalVar.CLOVER_ANIMATIONS[8], false);
            }

            if (boardInfo[i, row] != 2)
            {
                GameObject glow = trimmerGlowsParent.Find("SelectedRowGlow " + i).gameObject;
                glow.SetActive(true);

                if (column != null)
                    colorizeGlow(glow, column.detectColor());
                else
                    colorizeGlow(glow, 255);
            }
        }

        // Screen edges in world space at the top of the viewport; only their x is used.
        Vector3 rightSide = Camera.main.ViewportToWorldPoint(new Vector3(1f, 1f, 0f));
        Vector3 leftSide = Camera.main.ViewportToWorldPoint(new Vector3(0f, 1f, 0f));
        float turboTrimmerStartPositionX = rightSide.x + 4.27444f;
        float turboTrimmerEndPositionX = leftSide.x - 7.156856f;

        turboTrimmerActivationTime = Time.time;

        turboTrimmersParent.transform.position = turboTrimmersStartPos = new Vector3(turboTrimmerStartPositionX, clover.transform.position.y + 1.34f, 0f);
        turboTrimmersEndPos = new Vector3(turboTrimmerEndPositionX, clover.transform.position.y + 1.34f, 0f);
        trimmerGlowsParent.gameObject.SetActive(true);
    }

    /// <summary>
    /// Maps a color bit to its halo tint; 255 and other values give white.
    /// </summary>
    void colorizeGlow(GameObject objectWithSpriteToColorize, byte colorIndex)
    {
        Color color;
        switch(colorIndex)
        {
            case 16: color = RED_HALO; break;
            case 1: color = BLUE_HALO; break;
            case 8: color = GREEN_HALO; break;
            case 2: color = PURPLE_HALO; break;
            case 32: color = PINK_HALO; break;
            case 4: color = YELLOW_HALO; break;
            default: color = Color.white; break;
        }
        objectWithSpriteToColorize.GetComponent<SpriteRenderer>().color = color;
    }

    void turnTrimmerGlowOff(int column)
    {
        GameObject glow = trimmerGlowsParent.Find("SelectedRowGlow " + column).gameObject;
        glow.SetActive(false);
    }
    #endregion

    public void removeOneClover(Clover g)
    {
        // Booster that removes one clover: stumps next to it are hit. A move is refunded only when
        // no resolution is pending, since Update spends one move per resolution.
        failedOrPaused = true;
        Vector2 findposition = findCloverInMatrix(g);
        if (findposition != new Vector2(-1, -1))
        {
            markStump((int)findposition.x, (int)findposition.y);
        }
        if (!isMatched)
            movesLeft++;
        isMatched = true;
        isAnimatingExplosion = true;
        InGameMenu.Instance.activeBoosterAnimator.SetBool("isBoosterActive", false);
    }

    public void removeObstacles()
    {
        // Marks every frozen clover and stump for one hit. If any exist, a free resolution pass
        // starts; the booster is used up either way.
        byte numberOfFrozenAndStumps = 0;

        for (int x = 0; x < cloverMatrix.GetLength(0); x++)
        {
            for (int y = 0; y < cloverMatrix.GetLength(1); y++)
            {
                if (cloverMatrix[x, y] != null && cloverMatrix[x, y].isFrozenOrStumpBlocker())
                {
                    cloverMatrix[x, y].isMatched = true;
                    numberOfFrozenAndStumps++;
                }
            }
        }

        if (numberOfFrozenAndStumps != 0)
        {
            failedOrPaused = true;
            movesLeft++;
            isMatched = true;
            isAnimatingExplosion = true;
        }

        inGameMenu.StopBoosterGlowAnimation(GlobalVar.inGameBooster, true);
        GlobalVar.inGameBooster = 0;
        InGameMenu.Instance.activeBoosterAnimator.SetBool("isBoosterActive", false);
    }
    #endregion

    //Adding points for single clover move
    public void addToScore(int i, int j, bool normalClover = false)
    {
        // Points for one cleared clover at (i, j): 400 for a bomb, pointsPerSwiped for a clover in
        // the swipe, 20 otherwise. normalClover overrides this with pointsPerSwiped during a swipe
        // and 20 without one. Active power moves double the result, so a swiped clover in a
        // 4-clover swipe earns 30, or 60.
        if (cloverMatrix[i, j].isBomb != 0)
        {
            pointsForClover = 400;              // points per bomb
        }
        else if (swipedClovers.Contains(cloverMatrix[i, j]))
        {
            pointsForClover = pointsPerSwiped;
        }
        else
        {
            pointsForClover = 20;               // points per gem
        }

        if (normalClover)
        {
            if (swipedClovers.Count != 0)
            {
                pointsForClover = pointsPerSwiped;
            }
            else
            {
                pointsForClover = 20;
            }
        }

        if (fivePowerMovesCount != 0)
        {
            pointsForClover *= 2;
        }

		Clover clover = cloverMatrix[i, j];
		clover.AnimateScore(pointsForClover);
        base.GetComponentInParent<GameUI>().AddScore(pointsForClover);

        //Score calculation for score bar visualization
        calculateScoreBarImagePosition(pointsForClover);
    }

    //**Setup visual texts for number of moves and scores - used in start method, onAnalizeExplosion, explodingInProgres
    #region Update text indicators
    public void updateTargetUI()
    {
        // Goals 2, 5 and 3 pad counts below 9 with a leading space when aspectRatio is below 1.
        // Goal 4 shows its counts in separate task texts instead.
        switch (GlobalVar.goal)
        {
            case 0:
            case 1: target = GlobalVar.target.ToString(); break;
            case 2:
            case 5:
                if (numberOfPineconesLeft < 9 && aspectRatio < 1)
                {
                    target = " " + numberOfPineconesLeft.ToString();
                }
                else
                {
                    target = numberOfPineconesLeft.ToString();
                }
                break;
            case 3:
                if (numberOfMudLeft < 9 && aspectRatio < 1)
                {
                    target = " " + numberOfMudLeft.ToString();
                }
                else
                {
                    target = numberOfMudLeft.ToString();
                }
                break;
            case 4: target = string.Empty; updateMultipleTargetsUI(); break;
            default: break;
        }

        inGameMenu.UpdateTarget(target);
    }

    /// <summary>
    /// goal 4 - update every IngameTask category
    /// </summary>
    private void updateMultipleTargetsUI()
    {
        for (int i = 0; i < counters.Count; i++)
        {
            // Each task shows how many are still needed, never below 0; 10 needed with 12 counted
            // shows 0.
            inGameMenu.getTaskTextHolder(i).text = Mathf.Max(counters[i][0] - counters[i][3], 0).ToString();
        }
    }

    public void updateMovesUI()
    {
        inGameMenu.UpdateMovesLeft(movesLeft.ToString());
    }

    public void updateScoreUI()
    {
        inGameMenu.UpdateScore(score.ToString());
    }
    #endregion
    /// <summary>
    /// remove pinecone if is positioned on bottom of the column
    /// </summary>
    public void checkForPineconesInBottomRow()
    {
        // A pinecone at rest (fromPos at its sentinel) in the lowest playable cell of its column
        // is taken off. It joins removedClovers for reuse and moves off screen, the column above
        // collapses, and one pinecone of the goal is done. The saved pinecone counter posts an
        // achievement from 15 on.
        for (int i = 0; i < gridWidth; i++)
        {
            Clover clover = cloverMatrix[i, columnBottom[i]];

            if (clover != null && clover.isPinecone() && clover.fromPos == new Vector3(-1f, -1f, -1f))
            {
                clover.isMatched = true;

                if (++GameStateSaver.current.savedProperties.pineconesCounter >= 15)
                {
                    SocialActivities.Instance.GP_PostAchievements(Achievements._drop15PineCones, 100);
                }

                removedClovers.Add(clover);
                clover.transform.localPosition = new Vector3(-15f, -15f, 0f);
                findAndProcessAllMatchedAbove(i, columnBottom[i]);
                clover.isSpecial = 0;
                DarkTonic.MasterAudio.MasterAudio.PlaySound("LepCone1");

                numberOfPineconesLeft--;
                updateTargetUI();
            }
        }
    }
    /// <summary>
    /// set clover on 'remove ready position' and make releted changes in other clovers
    /// </summary>
    /// <param name="x">x - index in cloverMatrix</param>
    /// <param name="y">y - index in cloverMatrix</param>
    /// <returns>is necessary to add clovers on removed positions</returns>
    public bool findAndProcessAllMatchedAbove(int x, int y)
    {
        // Removes every matched plain clover from row y up to the column top; frozen, stump and
        // evil clovers stay. Pinecones earn no points. moveAllAboveRemoved then drops what is left
        // into the gaps, and the result says whether anything moved.
        for (int i = y; i <= columnTop[x]; i++)
		{
            if (cloverMatrix[x, i] != null)
			{
                if (!cloverMatrix[x, i].isFrozenOrStumpBlocker() && !cloverMatrix[x, i].isEvilClover() && cloverMatrix[x, i].isMatched)
				{
                    if (!cloverMatrix[x, i].isPinecone())
					{
                        addToScore(x, i, false);
                    }

                    clovers.Remove(cloverMatrix[x, i]);
                    cloverMatrix[x, i].isMatched = false;

                    cloverMatrix[x, i] = null;
                }
            }
        }
        return moveAllAboveRemoved(x, y);
    }

    public bool moveAllAboveRemoved(int x, int y)
    {
        bool result = false;
        // Works upward from y, so lower clovers settle first and the ones above see the cells they
        // left. Blockers and evil clovers are not moved.
        for (int i = y; i <= columnTop[x]; i++)
		{
            if (cloverMatrix[x, i] != null && !cloverMatrix[x, i].isFrozenOrStumpBlocker() && !cloverMatrix[x, i].isEvilClover())
			{
                Vector2 finalPosition = findFinalPosition(x, i);

				if (finalPosition != new Vector2(-1, -1))
				{
                    cloverMatrix[x, i].changePositionAndReferences(x, i, Mathf.RoundToInt(finalPosition.x), Mathf.RoundToInt(finalPosition.y));
                    result = true;
                }
            }
        }

        // Any collapse during a trimmer sweep marks the sweep to end; DetermineBoardState clears
        // it once the board settles.
        if (result && turboTrimmerActivated)
        {
            turboTrimmerActivatedHandler = true;
        }

        return result;
    }

    #region Shuffle
    public void shuffleTheBoard(bool isBoosterTriggered = false)
    {
        // Gathers every movable clover at the board centre, swaps colors among them at random, and
        // sets isShuffled. Update brings them back to their cells on a second leg and may call
        // improveShuffle.
        swapRate = SWAP_SHUFFLE;
        playShuffleAnimation();

        List<Clover> movableClovers = findMovableClovers();

        foreach (Clover clover in movableClovers)
        {
            clover.startTime = Time.time;
            clover.toPos = middleOfTheBoard;
            clover.fromPos = clover.transform.localPosition;
        }

        shuffleList(movableClovers);
        isShuffled = true;
        hintCloversReset();

        if (isBoosterTriggered)
        {
            inGameMenu.StopBoosterGlowAnimation(GlobalVar.inGameBooster, true);
            GlobalVar.inGameBooster = 0;
            InGameMenu.Instance.activeBoosterAnimator.SetBool("isBoosterActive", false);
        }
    }

    private List<Clover> findMovableClovers()
    {
        return clovers.FindAll(x => x.isMovableForShuffle());
    }

    // Swap colors of movable clovers in random order
    private void shuffleList(List<Clover> movableClovers)
    {
        // Fisher-Yates over colors: each position n, from the last down to 1, swaps with a random
        // k from 0 to n. Only color and bomb type move; the clovers keep their cells.
        System.Random random = new System.Random();
        int n = movableClovers.Count;

        while (n > 1)
        {
            n--;
            int k = random.Next(n + 1);
            changeCloversColors(movableClovers[n], movableClovers[k]);
        }
    }

    // If shuffle has not created any possible move, place clovers of one color together, otherwise the level is failed
    private void improveShuffle()
    {
        // Tries colors 0 to 5 in order and stops at the first that can form a chain; colors with
        // fewer than 3 on the board are skipped. With 3 or more movable clovers of the color, any
        // movable anchor is used. With fewer, the color's non-movable clovers serve as anchors. If
        // no color works, the game is failed.
        for (int colorIndex = 0; colorIndex < 6; colorIndex++)
        {
            if (boardState[colorIndex] < 3)
            {
                continue;
            }

            List<Clover> movablesInColor = findMovablesInColor(colorIndex);

            if (movablesInColor.Count >= 3)
            {
                if (findPlacesForMovableClovers(movablesInColor))
                {
                    return;
                }
            }
            else if (movablesInColor.Count > 0)
            {
                foreach (Clover anchor in findNonMovablesInColor(colorIndex))
                {
                    if (findPlacesForNonMovableClovers(anchor, movablesInColor))
                    {
                        return;
                    }
                }
            }
        }

        gameObject.GetComponentInParent<GameUI>().failedGame();
    }

    private List<Clover> findMovablesInColor(int colorIndex)
    {
        return clovers.FindAll(x => x.detectColor() == GlobalVar.colorBasedOnIndex(colorIndex) && x.isMovableForShuffle());
    }

    private List<Clover> findNonMovablesInColor(int colorIndex)
    {
        return clovers.FindAll(x => x.detectColor() == GlobalVar.colorBasedOnIndex(colorIndex) && !x.isMovableForShuffle());
    }

    private bool findPlacesForMovableClovers(List<Clover> movablesInColor)
    {
        // The anchor is the first movable clover with two movable neighbours, whatever its color.
        // If it is not of this color, it first takes the color of one movable clover.
        Clover anchor = clovers.Find(x => x.isMovableForShuffle() && x.hasTwoMovableNeighbours());

        if (anchor == null)
        {
            return false;
        }

        if (movablesInColor.Contains(anchor))
        {
            movablesInColor.Remove(anchor);
            moveToNeighbours(anchor, movablesInColor);
        }
        else
        {
            changeCloversColors(anchor, movablesInColor[0]);
            movablesInColor.RemoveAt(0);
            moveToNeighbours(anchor, movablesInColor);
        }

        return true;
    }

    private bool findPlacesForNonMovableClovers(Clover anchor, List<Clover> movablesInColor)
    {
        // Needs at least max(2 - same-colored neighbours, 1) spare movables of the color: 2 when
        // the anchor stands alone, 1 otherwise. Alone, it recolors two free neighbours, or one
        // neighbour plus one of that neighbour's movable neighbours. Otherwise it recolors one
        // free neighbour, or a movable cell next to a same-colored neighbour, to extend the chain.
        List<Clover> availableMovables = new List<Clover>(movablesInColor);
        List<Clover> sameColoredNeighbours = anchor.returnSameColoredNeighbours();

        foreach (Clover neighbour in sameColoredNeighbours)
        {
            availableMovables.Remove(neighbour);
        }

        List<Clover> startableSameColoredNeighbours = sameColoredNeighbours.FindAll(x => !x.isFrozen());
        List<Clover> freeNeighbours = anchor.neighbours.FindAll(x => x.isMovableForShuffle() && !startableSameColoredNeighbours.Contains(x));

        if (availableMovables.Count < Mathf.Max(2 - sameColoredNeighbours.Count, 1))
        {
            return false;
        }

        if (sameColoredNeighbours.Count == 0)
        {
            if (freeNeighbours.Count >= 2)
            {
                changeCloversColors(freeNeighbours[0], availableMovables[0]);
                changeCloversColors(freeNeighbours[1], availableMovables[1]);
                return true;
            }

            if (freeNeighbours.Count == 1)
            {
                List<Clover> secondNeighbours = freeNeighbours[0].listMovableNeighbours();

                if (secondNeighbours.Count > 0)
                {
                    changeCloversColors(secondNeighbours[0], availableMovables[0]);
                    changeCloversColors(freeNeighbours[0], availableMovables[1]);
                    return true;
                }
            }

            return false;
        }

        if (freeNeighbours.Count > 0)
        {
            changeCloversColors(freeNeighbours[0], availableMovables[0]);
            return true;
        }

        foreach (Clover neighbour in sameColoredNeighbours)
        {
            List<Clover> movableNeighbours = neighbour.listMovableNeighbours();

            if (movableNeighbours.Count > 0)
            {
                changeCloversColors(movableNeighbours[0], availableMovables[0]);
                return true;
            }
        }

        return false;
    }

    private void moveToNeighbours(Clover anchor, List<Clover> movablesInColor)
    {
        // Recolors 3 - n differently colored movable neighbours of the anchor, where n is its
        // count of same-colored neighbours; n = 1 gives two passes. Each pass moves the color of a
        // movable clover not yet next to the anchor onto such a neighbour.
        List<Clover> sameColoredNeighbours = anchor.returnSameColoredNeighbours();

        for (int i = 0; i < 3 - sameColoredNeighbours.Count; i++)
        {
            for (int j = 0; j < movablesInColor.Count; j++)
            {
                if (movablesInColor[j] != anchor && !sameColoredNeighbours.Contains(movablesInColor[j]))
                {
                    for (int k = 0; k < anchor.neighbours.Count; k++)
                    {
                        if (anchor.neighbours[k].color != anchor.color && anchor.neighbours[k].isMovableForShuffle())
                        {
                            changeCloversColors(anchor.neighbours[k], movablesInColor[j]);
                            movablesInColor.RemoveAt(j);
                            break;
                        }
                    }
                    break;
                }
            }
        }
    }
    #endregion

    private Clover findCloverOnCoord(int x, int y)
    {
        // Linear search by rounded coordinates; null when no clover is at (x, y).
        foreach (Clover clover in clovers)
        {
            if (Mathf.RoundToInt(clover.xCoord) == x && Mathf.RoundToInt(clover.yCoord) == y)
            {
                return clover;
            }
        }
        return null;
    }

    // Find exatct clover on board for swiped clover
    public Vector2 findCloverInMatrix(Clover g)
    {
        // Compares by reference. Returns (-1, -1) when the clover is not on the board, such as a
        // TOT copy parked at (-10, -10).
        for (int i = 0; i < cloverMatrix.GetLength(0); i++)
        {
            for (int j = 0; j < cloverMatrix.GetLength(1); j++)
            {
                if (cloverMatrix[i, j] != null && cloverMatrix[i, j] == g)
                {
                    return new Vector2(i, j);
                }
            }
        }
        return new Vector2(-1, -1);
    }

    public void changeClovers(Clover g, Clover h)
    {
        // Swap booster: both clovers animate to each other's position and trade matrix cells. If
        // either is not in the matrix, only the animation is set up.
        if (isTutorialGuided && Tutorial.instance != null && GlobalVar.level == GlobalVar.TOT_UNLOCK_LEVEL)
            Tutorial.instance.stepDone(false);
        swapRate = SWAP_SHUFFLE;
        g.toPos = h.transform.localPosition;
        h.toPos = g.transform.localPosition;
        g.fromPos = g.transform.localPosition;
        g.startTime = Time.time;
        h.fromPos = h.transform.localPosition;
        h.startTime = Time.time;

        Clover swappedClover;
        Vector2 findpositionG = findCloverInMatrix(g);
        Vector2 findpositionH = findCloverInMatrix(h);
        if (findpositionG != new Vector2(-1, -1) && findpositionH != new Vector2(-1, -1))
        {
            swappedClover = cloverMatrix[Mathf.RoundToInt(findpositionG.x), Mathf.RoundToInt(findpositionG.y)];
            cloverMatrix[Mathf.RoundToInt(findpositionG.x), Mathf.RoundToInt(findpositionG.y)] = cloverMatrix[Mathf.RoundToInt(findpositionH.x), Mathf.RoundToInt(findpositionH.y)];
            cloverMatrix[Mathf.RoundToInt(findpositionH.x), Mathf.RoundToInt(findpositionH.y)] = swappedClover;
        }
        InGameMenu.Instance.activeBoosterAnimator.SetBool("isBoosterActive", false);
        GameUI.instance.analyst.changeCloversCount++;
    }

    public void changeCloversColors(Clover g, Clover h)
    {
        // Swaps color and bomb type only; objects, positions and special states stay, and both
        // skins are refreshed.
        String hColor = g.color;
        g.color = h.color;
        h.color = hColor;

        Byte hBomb = g.isBomb;
        g.isBomb = h.isBomb;
        h.isBomb = hBomb;

        h.skinSelector();
        g.skinSelector();
    }

    public void drawBomb(Clover h)
    {
        // Shows the clover as a bomb: a super bomb (32) gets the special spine, other bombs a new
        // skin and animation. isMatched is cleared, so the bomb stays on the board.
        if (successEnd)
        {
            h.transform.Find("ExplosionEffect").gameObject.SetActive(true);
        }

        // not a super bomb
        if (h.isBomb != 32)
        {
            h.skinSelector();
            h.cloverAnimation = GlobalVar.CLOVER_ANIMATIONS[14];
        }
        else
        {
            Destroy(h.cloverSpine);
            h.setPrefabClover(CloversPool.GetCloverSpecialSpine());
        }

        h.isMatched = false;
    }

    /// <summary>
    /// Analyze what is the direction of the move if it's valid swipe (function makes last explicit direction based on last two swiped clovers)
    /// </summary>
    /// <param name="g">base clover in swipe</param>
    /// <param name="h">the last detected clover in swipe</param>
    /// <param name="draw">if true make changes on clovers</param>
    /// <returns>direction 0 - 7, counterclockwise from the right</returns>
    public byte lastSwipeDirection(Clover g, Clover h, bool draw)
    {
        // With draw, h also becomes the matching line bomb. A vertical step gives a column bomb
        // (1), a horizontal one a row bomb (2), up-right or down-left a rising diagonal (4), and
        // the rest a falling diagonal (8). With g at (2, 2) and h at (3, 1): x 1, y -1, the
        // product is negative, so direction 7 and bomb 8.
        float x = h.xCoord - g.xCoord;
        float y = h.yCoord - g.yCoord;
        // Differences below 0.1 are treated as zero.
        if (Mathf.Abs(x) < 0.1)
        {
            if (draw)
            {
                h.isBomb = 1;
                h.skinSelector();
                h.cloverAnimation = GlobalVar.CLOVER_ANIMATIONS[14];
                h.isMatched = false;
            }
            if (y > 0)
                return 2;
            else
                return 6;
        }
        if (Mathf.Abs(y) < 0.1)
        {
            if (draw)
            {
                h.isBomb = 2;
                h.skinSelector();
                h.cloverAnimation = GlobalVar.CLOVER_ANIMATIONS[14];
                h.isMatched = false;
            }
            if (x > 0)
                return 0;
            else
                return 4;
        }
        if (x * y > 0)
        {
            if (draw)
            {
                h.isBomb = 4;
                h.skinSelector();
                h.cloverAnimation = GlobalVar.CLOVER_ANIMATIONS[14];
                h.isMatched = false;
            }
            if (x > 0)
                return 1;
            else
                return 5;
        }
        else
        {
            if (draw)
            {
                h.isBomb = 8;
                h.skinSelector();
                h.cloverAnimation = GlobalVar.CLOVER_ANIMATIONS[14];
                h.isMatched = false;
            }
            if (x > 0)
                return 7;
            else
                return 3;
        }
    }

    // Detecting for all clovers their neighbours
    public void detectNeighbours()
    {
        // Each clover rebuilds its neighbours from its own cell; Update calls this every frame.
        for (int i = 0; i < cloverMatrix.GetLength(0); i++)
        {
            for (int j = 0; j < cloverMatrix.GetLength(1); j++)
            {
                if (cloverMatrix[i, j] != null)
                {
                    cloverMatrix[i, j].detectNeighbours(i, j);
                }
            }
        }
    }

    //***Analyzes matches after swipe - second move in analyst query
    public void removeSwiped()
    {
        // Points per swiped clover by swipe length: 3 gives 20, 4 gives 30, 5 to 7 give 40, and
        // anything else 60, including 8 or more and a two-bomb swipe of length 2.
        switch (swipedClovers.Count)
        {
            case 3: pointsPerSwiped = 20; break;
            case 4: pointsPerSwiped = 30; break;
            case 5:
            case 6:
            case 7: pointsPerSwiped = 40; break;
            default: pointsPerSwiped = 60; break;
        }

        for (int i = 0; i < cloverMatrix.GetLength(0); i++)
        {
            for (int j = 0; j < cloverMatrix.GetLength(1); j++)
            {
                // For each matched frozen, plain, TOT or evil clover, the stumps next to it are
                // hit. In mud levels, the mud under a clover that is not frozen is also cleared.
                if (cloverMatrix[i, j] != null && cloverMatrix[i, j].isMatched)
                {
                    if ((cloverMatrix[i, j].isFrozen() || cloverMatrix[i, j].isSpecial == 0 || cloverMatrix[i, j].isHorseshueTOT() || cloverMatrix[i, j].isEvilClover()))
                    {
                        markStump(i, j);

                        // mud goal
                        if (!cloverMatrix[i, j].isFrozen() && GlobalVar.goal == 3)
                        {
                            analyzeMud(i, j);
                        }
                    }
                }
            }
        }

        // Hands over to Update, which spends the move and plays the explosion.
        isMatched = true;
        isAnimatingExplosion = true;
        twoBombs = false;
        removeReady = false;
    }

    //Sorrounding area for special clover for match
    private void analyzeStump(int i, int j)
    {
        // Stumps earn points like other clovers. isSpecial 4 is a single-layer stump and is
        // destroyed. 8 and 16 lose a layer by halving (16, 8, 4), so a 16 needs three hits. A
        // trimmer destroys a layered stump at once when idleStage holds.
        addToScore(i, j, false);

        bool idleStage = cloverMatrix[i, j].cloverSkeleton.state.ToString() == GlobalVar.CLOVER_ANIMATIONS[45] ? true : false;
        
        cloverMatrix[i, j].isMatched = false;
        cloverMatrix[i, j].isSideAffected = 0;
        switch (cloverMatrix[i, j].isSpecial)
        {
            case 4:     // stump blocker
                if (turboTrimmerActivated)
                {
                    cloverMatrix[i, j].turnExplosionOn();
                }

                destroyStump(i, j);
                break;              
            case 8:
                if (turboTrimmerActivated && idleStage)
                {
                    destroyStump(i, j);
                }
                else 
                {
                    if (turboTrimmerActivated)
                    {
                        cloverMatrix[i, j].cloverAnimationSetInstant(GlobalVar.CLOVER_ANIMATIONS[5], false);
                    }

                    cloverMatrix[i, j].isSpecial >>= 1;
                }
                break;
            case 16:
                if (turboTrimmerActivated && idleStage)
                {
                    destroyStump(i, j);
                }
                else
                {
                    if (turboTrimmerActivated)
                    {
                        cloverMatrix[i, j].cloverAnimationSetInstant(GlobalVar.CLOVER_ANIMATIONS[4], false);
                    }

                    cloverMatrix[i, j].isSpecial >>= 1;
                }
                break;
        }
    }

    void destroyStump(int i, int j)
    {
        // The stump's cell is emptied first, so processing starts one row above it.
        cloverMatrix[i, j] = null;
        findAndProcessAllMatchedAbove(i, j + 1);
    }

    //Mark relative direction clovers and change their status from normal to special if they are so (or decrease lives)
    private void markStump(int i, int j)
    {
        // Only orthogonal neighbours count: a neighbour qualifies when it shares the column or the
        // row. Stumps of every layer (4, 8, 16) are marked, and analyzeStump later removes one
        // layer.
        foreach (Clover clover in cloverMatrix[i, j].neighbours)
        {
            if (Mathf.RoundToInt(clover.xCoord) == i || Mathf.RoundToInt(clover.yCoord) == j)
            {
                switch (clover.isSpecial)
                {
                    case 4:
                        clover.isMatched = true;
						DarkTonic.MasterAudio.MasterAudio.PlaySound("ExploPaper");
                        break;
                    case 8:
                        clover.isMatched = true;
						DarkTonic.MasterAudio.MasterAudio.PlaySound("ExploPaper");
                        break;
                    case 16:
                        clover.isMatched = true;
						DarkTonic.MasterAudio.MasterAudio.PlaySound("ExploPaper");
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Remove mud and decrease its position
    /// Double mud - remove the upper mud layer
    /// Single mud - set single mud position to void and set number of mud on board to one less  
    /// </summary>
    /// <param name="i">x position in cloverMatrix</param>
    /// <param name="j">y position in cloverMatrix</param>
    private void analyzeMud(int i, int j)
    {
        // Double mud (bit 8): XOR with 12 clears 8 and sets 4, turning 9 into 5, so one layer
        // remains. Single mud (bit 4) is cleared, the mud goal drops by one, and the saved counter
        // posts an achievement from 30 on.
        if ((boardInfo[i, j] & 8) == 8)
        {
            DarkTonic.MasterAudio.MasterAudio.PlaySound("ExploMud");
            boardInfo[i, j] ^= 12;
            boardBackground[i, j, 2].GetComponentInChildren<Mud>().popMudLayerAnimation(8);
        }
        else if ((boardInfo[i, j] & 4) == 4)
        {
            DarkTonic.MasterAudio.MasterAudio.PlaySound("ExploMud");
            numberOfMudLeft--;
            boardInfo[i, j] ^= 4;
            boardBackground[i, j, 1].GetComponentInChildren<Mud>().popMudLayerAnimation(4);

            if (++GameStateSaver.current.savedProperties.mudCounter >= 30)
            {
                SocialActivities.Instance.GP_PostAchievements(Achievements._clear30Muds, 100);
            }
        }
    }

    /// <summary>
    /// Change color of field and clovers - IN PROGRESS method every frame check it
    /// Only normal cover can swap color, otherwise only for clone
    /// </summary>
    /// <param name="i">position in fieldColors</param>
    /// <param name="j">position in fieldColors</param>
    private void analyzeColorChange(int i, int j)
    {
        // A plain or TOT clover landing on a cell in fieldColors is repainted to the field's color
        // with a halo; super bombs keep theirs.
        byte colorOnPos;
        if (fieldColors.TryGetValue(i * 8 + j, out colorOnPos))
        {
            if (cloverMatrix[i, j].isSpecial == 0 || cloverMatrix[i, j].isHorseshueTOT())
            {
                Clover cloverToChangeColor = cloverMatrix[i, j];
                if (cloverToChangeColor.isSuperBomb())
                    return;
                DarkTonic.MasterAudio.MasterAudio.PlaySound("LepEnd");
                cloverToChangeColor.StartHaloAnimation(colorOnPos);
                cloverToChangeColor.changeColor(colorOnPos);
                cloverToChangeColor.skinSelector();
            }
        }
    }
    /// <summary>
    /// Previews or cancels a two-bomb swipe. With sel, the two bombs' types are ORed into
    /// combinedValue and stored in combinedExplosion.z with the second bomb's position. The effects
    /// are then marked from the second bomb and from helperClover placed on it. Without sel, every
    /// marked clover except the first bomb is unmarked.
    /// </summary>
    public void analyzeExplosion(bool sel)
    {
        if (sel)
        {           
            swipedClovers[0].cloverAnimationSetInstant(GlobalVar.CLOVER_ANIMATIONS[10], true);
            swipedClovers[0].isMatched = true;
            swipedClovers[1].cloverAnimationSetInstant(GlobalVar.CLOVER_ANIMATIONS[10], true);
            swipedClovers[1].isMatched = true;
            helperClover.transform.position = swipedClovers[1].transform.position;
            helperClover.neighbours = new List<Clover>(swipedClovers[1].neighbours);
            helperClover.color = swipedClovers[1].color;
            helperClover.isBomb = swipedClovers[0].isBomb;

            // For example: row 2 | column 1 = 3 fires both lines, while two column bombs give 1,
            // so a row is added.
            int combinedValue = swipedClovers[0].isBomb | swipedClovers[1].isBomb;
            combinedExplosion = new Vector3(swipedClovers[1].transform.localPosition.x, swipedClovers[1].transform.localPosition.y, combinedValue);
            twoBombs = true;
            // Two different line bombs (3 to 12), or a line bomb with a super bomb (33 to 40):
            // each fires its own effect.
            switch (combinedValue)
            {
                //cross:
                case 3:
                case 5:
                case 6:
                case 9:
                case 10:
                case 12:
                case 33:
                case 34:
                case 36:
                case 40:
                    singleBombAnalyze(swipedClovers[1], true);
                    singleBombAnalyze(helperClover, true);
                    break;

                //multi:
                case 17:
                    // A line bomb with a radial bomb, or two equal line bombs: both fire, plus a
                    // line across the first one, a row for a column, a column for a row, and the
                    // other diagonal for a diagonal.
                    singleBombAnalyze(swipedClovers[1], true);
                    singleBombAnalyze(helperClover, true);
                    helperClover.isBomb = 2;
                    singleBombAnalyze(helperClover, true);
                    break;
                case 1:
                    singleBombAnalyze(swipedClovers[1], true);
                    helperClover.isBomb = 2;
                    singleBombAnalyze(helperClover, true);
                    break;
                case 18:
                    singleBombAnalyze(swipedClovers[1], true);
                    singleBombAnalyze(helperClover, true);
                    helperClover.isBomb = 1;
                    singleBombAnalyze(helperClover, true);
                    break;
                case 2:
                    singleBombAnalyze(swipedClovers[1], true);
                    helperClover.isBomb = 1;
                    singleBombAnalyze(helperClover, true);
                    break;
                case 24:
                    singleBombAnalyze(swipedClovers[1], true);
                    singleBombAnalyze(helperClover, true);
                    helperClover.isBomb = 4;
                    singleBombAnalyze(helperClover, true);
                    break;
                case 8:
                    singleBombAnalyze(swipedClovers[1], true);
                    helperClover.isBomb = 4;
                    singleBombAnalyze(helperClover, true);
                    break;
                case 20:
                    singleBombAnalyze(swipedClovers[1], true);
                    singleBombAnalyze(helperClover, true);
                    helperClover.isBomb = 8;
                    singleBombAnalyze(helperClover, true);
                    break;
                case 4:
                    singleBombAnalyze(swipedClovers[1], true);
                    helperClover.isBomb = 8;
                    singleBombAnalyze(helperClover, true);
                    break;

                //all:
                case 48:
                    // Radial with super: helperClover fires the swiping color, then both
                    // diagonals.
                    helperClover.isBomb = 32;
                    singleBombAnalyze(helperClover, true);
                    helperClover.isBomb = 8;
                    singleBombAnalyze(helperClover, true);
                    helperClover.isBomb = 4;
                    singleBombAnalyze(helperClover, true);
                    break;
                //radial:
                case 16:
                    // Two radial bombs. A straight swipe clears everything within chessboard
                    // distance 2 of the second bomb, a 5 by 5 square. A diagonal swipe clears
                    // everything within city-block distance 3.2, so up to three steps. Bombs
                    // caught in the area are chained.
                    byte direction = lastSwipeDirection(swipedClovers[0], swipedClovers[1], false);

                    if (direction != 1 && direction != 3 && direction != 5 && direction != 7)
                    {
                        foreach (Clover clover in clovers)
                        {
                            if (!clover.isPinecone() && swipedClovers[1] != clover && clover.distanceChessBoard(swipedClovers[1]) <= 2)
                            {
                                if (!swipedClovers.Contains(clover))
                                {
                                    clover.isSideAffected++;
                                }
                                if (!clover.isMatched)
                                {
                                    clover.cloverAnimationSetInstant(swipedClovers[0].cloverAnimation, true);
                                    clover.isMatched = true;

                                    if(clover.isBomb != 0)
                                    {
                                        singleBombAnalyze(clover, true);
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        foreach (Clover clover in clovers)
                        {
                            if (!clover.isPinecone() && swipedClovers[1] != clover && clover.distanceCityBlock(swipedClovers[1]) <= 3.2)
                            {
                                if (!swipedClovers.Contains(clover))
                                {
                                    clover.isSideAffected++;
                                }
                                if (!clover.isMatched)
                                {
                                    clover.cloverAnimationSetInstant(swipedClovers[0].cloverAnimation, true);
                                    clover.isMatched = true;
                                    if (clover.isBomb != 0)
                                    {
                                        singleBombAnalyze(clover, true);
                                    }
                                }
                            }
                        }
                    }

                    break;
                //two super bombs:
                case 32:
                    // Two super bombs mark every clover except pinecones.
                    foreach (Clover clover in clovers)
                    {
                        if (!clover.isPinecone())
                        {
                            clover.cloverAnimationSetInstant(swipedClovers[0].cloverAnimation, true);
                            clover.isMatched = true;
                        }
                    }
                    break;
                default: break;
            }
        }
        else
        {
            // Cancelling: the first bomb gets its animation back, and every other marked clover is
            // unmarked, its isSideAffected cleared and returned to idle.
            swipedClovers[0].cloverAnimation = GlobalVar.CLOVER_ANIMATIONS[8];
            foreach (Clover other in clovers)
            {
                if (!other.isPinecone() && other.isMatched && swipedClovers[0] != other)
                {
                    other.isMatched = false;
                    other.isSideAffected = 0;
                    other.cloverAnimationIdleInstant(true);
                }
            }
            twoBombs = false;
        }
        // helperClover is parked off the board again after every use.
        helperClover.transform.position = new Vector3(-15f, -15f, 0f);
    }

    /// <summary>
    /// Marks (sel true) or unmarks (sel false) the area of bomb g: 1 its column, 2 its row, 4 the
    /// diagonal where y - x is constant, 8 where y + x is constant, 16 its neighbours, 32 every
    /// clover of swipingColor. Pinecones are never hit, and bombs in the area are chained
    /// recursively. isSideAffected counts the bomb areas covering each clover outside the swipe,
    /// and analyzeSwipedClover reads it when the swipe backs up.
    /// </summary>
    public void singleBombAnalyze(Clover g, bool sel)
    {
        float comparingValue;
        switch (g.isBomb)
        {
            case 1:     // same column
                foreach (Clover other in clovers)
                {
                    if (!other.isPinecone() && Mathf.Abs(g.xCoord - other.xCoord) < 0.1 && g != other)
                    {
                        if (sel)
                        {
                            if (!swipedClovers.Contains(other))
                            {
                                other.isSideAffected++;
                            }
                            if (!other.isMatched)
                            {
                                if (!other.isStumpBlocker())
                                {
                                    other.cloverAnimationSwipeInstant(swipedClovers.Count);
                                }
                                other.isMatched = true;
                                if (other.isBomb != 0)
                                {
                                    singleBombAnalyze(other, true);
                                }
                            }
                        }
                        else
                        {
                            if (other.isSideAffected != 0 && !swipedClovers.Contains(other))
                            {
                                other.isSideAffected--;
                            }
                            if (!swipedClovers.Contains(other) && other.isMatched)
                            {
                                other.cloverAnimationIdleInstant(true);
                                other.isMatched = false;
                                if (other.isBomb != 0)
                                {
                                    singleBombAnalyze(other, false);
                                }
                            }
                        }
                    }
                }
                break;
            case 2:     // same row
                foreach (Clover other in clovers)
                {
                    if (!other.isPinecone() && Mathf.Abs(g.yCoord - other.yCoord) < 0.1 && g != other)
                    {
                        if (sel)
                        {
                            if (!swipedClovers.Contains(other))
                            {
                                other.isSideAffected++;
                            }
                            if (!other.isMatched)
                            {
                                if (!other.isStumpBlocker())
                                {
                                    other.cloverAnimationSwipeInstant(swipedClovers.Count);
                                }
                                other.isMatched = true;
                                if (other.isBomb != 0)
                                {
                                    singleBombAnalyze(other, true);
                                }
                            }
                        }
                        else
                        {
                            if (other.isSideAffected != 0 && !swipedClovers.Contains(other))
                            {
                                other.isSideAffected--;
                            }
                            if (!swipedClovers.Contains(other) && other.isMatched)
                            {
                                other.cloverAnimationIdleInstant(true);
                                other.isMatched = false;
                                if (other.isBomb != 0)
                                {
                                    singleBombAnalyze(other, false);
                                }
                            }
                        }
                    }
                }
                break;
            case 4:     // diagonal, bottom left to top right
                // With g at (2, 3) this gives 1, so (0, 1), (1, 2) and (4, 5) are on the line; the
                // tolerance is 0.2.
                comparingValue = g.yCoord - g.xCoord;
                foreach (Clover other in clovers)
                {
                    if (!other.isPinecone() && Mathf.Abs(other.yCoord - other.xCoord - comparingValue) < 0.2 && g != other)
                    {
                        if (sel)
                        {
                            if (!swipedClovers.Contains(other))
                            {
                                other.isSideAffected++;
                            }
                            if (!other.isMatched)
                            {
                                if (!other.isStumpBlocker())
                                {
                                    other.cloverAnimationSwipeInstant(swipedClovers.Count);
                                }
                                other.isMatched = true;
                                if (other.isBomb != 0)
                                {
                                    singleBombAnalyze(other, true);
                                }
                            }
                        }
                        else
                        {
                            if (other.isSideAffected != 0 && !swipedClovers.Contains(other))
                            {
                                other.isSideAffected--;
                            }
                            if (!swipedClovers.Contains(other) && other.isMatched)
                            {
                                other.cloverAnimationIdleInstant(true);
                                other.isMatched = false;
                                if (other.isBomb != 0)
                                {
                                    singleBombAnalyze(other, false);
                                }
                            }
                        }
                    }
                }
                break;
            case 8:     // diagonal, top left to bottom right
                // With g at (2, 3) this gives 5, so (0, 5) and (5, 0) are on the line.
                comparingValue = g.yCoord + g.xCoord;
                foreach (Clover other in clovers)
                {
                    if (!other.isPinecone() && Mathf.Abs(other.yCoord + other.xCoord - comparingValue) < 0.2 && g != other)
                    {
                        if (sel)
                        {
                            if (!swipedClovers.Contains(other))
                            {
                                other.isSideAffected++;
                            }
                            if (!other.isMatched)
                            {
                                if (!other.isStumpBlocker())
                                {
                                    other.cloverAnimationSwipeInstant(swipedClovers.Count);
                                }
                                other.isMatched = true;
                                if (other.isBomb != 0)
                                {
                                    singleBombAnalyze(other, true);
                                }
                            }
                        }
                        else
                        {
                            if (other.isSideAffected != 0 && !swipedClovers.Contains(other))
                            {
                                other.isSideAffected--;
                            }
                            if (!swipedClovers.Contains(other) && other.isMatched)
                            {
                                other.cloverAnimationIdleInstant(true);
                                other.isMatched = false;
                                if (other.isBomb != 0)
                                {
                                    singleBombAnalyze(other, false);
                                }
                            }
                        }
                    }
                }
                break;
            case 16:    // radial - neighbours
                // Uses only g.neighbours as detectNeighbours built them; there is no distance
                // test.
                foreach (Clover other in g.neighbours)
                {
                    if (!other.isPinecone() && g != other)
                    {
                        if (sel)
                        {
                            if (!swipedClovers.Contains(other))
                            {
                                other.isSideAffected++;
                            }
                            if (!other.isMatched)
                            {
                                if (!other.isStumpBlocker())
                                {
                                    other.cloverAnimationSwipeInstant(swipedClovers.Count);
                                }
                                other.isMatched = true;
                                if (other.isBomb != 0)
                                {
                                    singleBombAnalyze(other, true);
                                }
                            }
                        }
                        else
                        {
                            if (other.isSideAffected != 0 && !swipedClovers.Contains(other))
                            {
                                other.isSideAffected--;
                            }
                            if (!swipedClovers.Contains(other) && other.isMatched)
                            {
                                other.cloverAnimationIdleInstant(true);
                                other.isMatched = false;
                                if (other.isBomb != 0)
                                {
                                    singleBombAnalyze(other, false);
                                }
                            }
                        }
                    }
                }
                break;
            case 32:    // super bomb - all clovers of the swiping color
                foreach (Clover other in clovers)
                {
                    if (!other.isPinecone() && other.color == swipingColor && g != other)
                    {
                        if (sel)
                        {
                            if (!swipedClovers.Contains(other))
                            {
                                other.isSideAffected++;
                            }
                            if (!other.isMatched)
                            {
                                if (!other.isStumpBlocker())
                                {
                                    other.cloverAnimationSwipeInstant(swipedClovers.Count);
                                }
                                other.isMatched = true;
                                if (other.isBomb != 0)
                                {
                                    singleBombAnalyze(other, true);
                                }
                            }
                        }
                        else
                        {
                            if (other.isSideAffected != 0 && !swipedClovers.Contains(other))
                            {
                                other.isSideAffected--;
                            }
                            if (!swipedClovers.Contains(other) && other.isMatched)
                            {
                                other.cloverAnimationIdleInstant(true);
                                other.isMatched = false;
                                if (other.isBomb != 0)
                                {
                                    singleBombAnalyze(other, false);
                                }
                            }
                        }
                    }
                }
                break;
        }
    }

    private string colorOfPathAnalyze()
    {
        // Two line bombs: the path image is chosen by ORing both color bits, which gives a
        // different value for every pair since each color is one bit. Blue (1) with green (8)
        // gives 9. Anything else, such as a super color, gets PathSuper.
        int colors = swipedClovers[0].detectColor() | swipedClovers[1].detectColor();

        switch (colors)
        {
            case 9: return "Background/StripedPaths/BlueGreen";     //GlobalVar.BLUE | GlobalVar.GREEN:
            case 17: return "Background/StripedPaths/BlueRed";      // GlobalVar.BLUE | GlobalVar.RED:
            case 5: return "Background/StripedPaths/BlueYellow";    // GlobalVar.BLUE | GlobalVar.YELLOW:
            case 3: return "Background/StripedPaths/BluePurple";    // GlobalVar.BLUE | GlobalVar.PURPLE:
            case 33: return "Background/StripedPaths/BluePink";     // GlobalVar.BLUE | GlobalVar.PINK:
            case 24: return "Background/StripedPaths/GreenRed";     // GlobalVar.GREEN | GlobalVar.RED:
            case 12: return "Background/StripedPaths/GreenYellow";  // GlobalVar.GREEN | GlobalVar.YELLOW:
            case 10: return "Background/StripedPaths/GreenPurple";  // GlobalVar.GREEN | GlobalVar.PURPLE:
            case 40: return "Background/StripedPaths/GreenPink";    // GlobalVar.GREEN | GlobalVar.PINK:
            case 20: return "Background/StripedPaths/RedYellow";    // GlobalVar.RED | GlobalVar.YELLOW:
            case 18: return "Background/StripedPaths/RedPurple";    // GlobalVar.RED | GlobalVar.PURPLE:
            case 48: return "Background/StripedPaths/RedPink";      // GlobalVar.RED | GlobalVar.PINK:
            case 6: return "Background/StripedPaths/YellowPurple";  // GlobalVar.YELLOW | GlobalVar.PURPLE:
            case 36: return "Background/StripedPaths/YellowPink";   // GlobalVar.YELLOW | GlobalVar.PINK:
            case 34: return "Background/StripedPaths/PurplePink";   // GlobalVar.PURPLE | GlobalVar.PINK:
            case 1: return "Background/StripedPaths/PathBlue";      // GlobalVar.BLUE:
            case 16: return "Background/StripedPaths/PathRed";      // GlobalVar.RED:
            case 32: return "Background/StripedPaths/PathPink";     // GlobalVar.PINK:
            case 2: return "Background/StripedPaths/PathPurple";    // GlobalVar.PURPLE:
            case 4: return "Background/StripedPaths/PathYellow";    // GlobalVar.YELLOW:
            case 8: return "Background/StripedPaths/PathGreen";     // GlobalVar.GREEN:
            default: return "Background/StripedPaths/PathSuper";    // super
        }
    }

    /// <summary>
    /// Adding path in swiping - visual part of Swipe
    /// </summary>
    public void addSwipeLine()
    {
        // Draws a segment from the second-last swiped clover toward the last. The image follows
        // swipingColor, except that a super bomb followed by another clover uses that clover's
        // color, and two line bombs use colorOfPathAnalyze.
        string imageLocation = "Background/StripedPaths/Path" + swipingColor;

        if (swipedClovers.Count == 2 && swipedClovers[0].isBomb == 32 && swipedClovers[1].isBomb != 32)
        {
            imageLocation = "Background/StripedPaths/Path" + swipedClovers[1].color;
        }
        else if (swipedClovers[0].isBomb != 0 && swipedClovers[0].isBomb != 32 && swipedClovers[1].isBomb != 0 && swipedClovers[1].isBomb != 32)
        {
            imageLocation = colorOfPathAnalyze();
        }

        byte directionOfPath = lastSwipeDirection(swipedClovers[swipedClovers.Count - 2], swipedClovers[swipedClovers.Count - 1], false);

        Vector2 findposition = findCloverInMatrix(swipedClovers[swipedClovers.Count - 2]);
        int x = Mathf.RoundToInt(findposition.x);
        int y = Mathf.RoundToInt(findposition.y);

        swipedPaths.Add(instantiatePath(x,y, directionOfPath));
        swipedPaths[swipedPaths.Count - 1].GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>(imageLocation);
    }
    /// <summary>
    /// Remove path from swiping - visual part of Swipe
    /// </summary>
    /// <param name="i">swipingCount</param>
    public void removeSwipeLine(int i)
    {
        // Segment k joins swiped clovers k and k + 1, so removing clover i removes segment i - 1,
        // which is the last one while the swipe shrinks from its end.
        Destroy(swipedPaths[i - 1]);
        swipedPaths.RemoveAt(swipedPaths.Count - 1);
    }

    /// <summary>
    /// change only status idle to selected, simple match and bomb is Status selected for now (Status selected shows visual association)
    /// </summary>
    public void changeSwipeAnimationAndSound()
    {
        // Refreshes the swipe animation of every marked clover for the current swipe length;
        // stumps keep theirs.
        foreach (Clover other in clovers)
        {
            if (other.isMatched && !other.isStumpBlocker())
            {
                other.cloverAnimationSwipeInstant(swipedClovers.Count);
            }
        }
    }
    /// <summary>
    /// Add the clover to the swipe, or return the swipe back to it if it is already swiped
    /// </summary>
    /// <param name="g">entered clover</param>
    public void analyzeSwipedClover(Clover g)
    {
        // Entering a clover already in the swipe backs the swipe up to it. Later clovers are
        // dropped, unmarked unless a bomb area still covers them, and their own bomb areas are
        // released. Dropping below 3 clovers turns off every bomb preview.
        int index = swipedClovers.IndexOf(g);
        if (index != -1)
        {
            for (int i = swipedClovers.Count - 1; i > index; i--)
            {
                if (swipedClovers[i].isSideAffected == 0)
                {
                    swipedClovers[i].cloverAnimationIdleInstant(false);
                    swipedClovers[i].isMatched = false;
                    if (swipedClovers[i].isBomb != 0)
                    {
                        singleBombAnalyze(swipedClovers[i], false);
                    }
                }
                else
                {
                    swipedClovers[i].cloverAnimationSwipeInstant(index + 1);
                }
                swipedClovers.RemoveAt(i);
                changeSwipeAnimationAndSound();
                removeSwipeLine(i);
            }
            swipedClovers[index].cloverAnimationSwipeInstant(index + 1);
            if (swipedClovers.Count < 3)
            {
                removeReady = false;
                foreach (Clover c in swipedClovers)
                {
                    if (c.isBomb != 0)
                    {
                        singleBombAnalyze(c, false);
                    }
                }
            }
        }
        else
        {
            swipedClovers.Add(g);
            g.isMatched = true;
            changeSwipeAnimationAndSound();
            addSwipeLine();

            // Reaching 3 clovers turns on every swiped bomb's area once; after that, each bomb
            // that joins is previewed as it is added.
            if (swipedClovers.Count >= 3)
            {
                if (!removeReady)
                {
                    removeReady = true;
                    foreach (Clover c in swipedClovers)
                    {
                        if (c.isBomb != 0)
                        {
                            singleBombAnalyze(c, true);
                        }
                    }
                }
                else
                {
                    if (g.isBomb != 0)
                    {
                        singleBombAnalyze(g, true);
                    }
                }
            }
        }
    }
    //USE IN UPDATE METHOD - when mouse is over the clover
    public void onCloverEntered(Clover g)
    {
        // The swipe color comes from the first non-super clover once the swipe holds one clover,
        // so a swipe starting on a super bomb takes its color from the second.
        if (swipedClovers.Count == 1)
        {
            swipingColor = swipedClovers[detectSwipedColor()].color;
        }
        // Plain start: it accepts a neighbour of the last clover that has the swipe color or is a
        // super bomb, and any clover already in the swipe, which backs it up.
        if (swipedClovers[0].isBomb == 0)
        {
            if (((swipedClovers[swipedClovers.Count - 1].isNeghbourWith(g) && (swipingColor == g.color || g.isBomb == 32)) || swipedClovers.Contains(g)))
            {
                analyzeSwipedClover(g);
            }
            else
            {
                DarkTonic.MasterAudio.MasterAudio.PlaySound("WrongMove");
            }
        }
        else
        {
            // Bomb start: a neighbouring second bomb makes a two-bomb combination at once, and
            // going back to the first bomb cancels it. Otherwise the swipe goes on like a plain
            // one, but nothing more is accepted after a second bomb.
            if (swipedClovers[0].isBomb == 32 && swipedClovers.Count == 2)
            {
                swipingColor = swipedClovers[detectSwipedColor()].color;
            }
            if (swipedClovers.Count == 1 && g.isBomb != 0 && g != swipedClovers[0] && swipedClovers[swipedClovers.Count - 1].isNeghbourWith(g))
            {
                swipedClovers.Add(g);
                swipingColor = swipedClovers[detectSwipedColor()].color;
                addSwipeLine();
                analyzeExplosion(true);
            }
            else if (swipedClovers.Count == 2 && g == swipedClovers[0] && swipedClovers[1].isBomb != 0)
            {
                analyzeExplosion(false);
                swipedClovers[1].cloverAnimationAddAfterCurrent(0, GlobalVar.CLOVER_ANIMATIONS[14], true, 0f);
                swipedClovers.RemoveAt(1);
                changeSwipeAnimationAndSound();
                removeSwipeLine(1);
            }
            else if ((swipedClovers[swipedClovers.Count - 1].isNeghbourWith(g) && (swipingColor == g.color || g.isBomb == 32)) || swipedClovers.Contains(g) || (swipedClovers[0].isBomb == 32 && swipedClovers.Count == 1 && swipedClovers[0].isNeghbourWith(g)) )
            {
                if (swipedClovers.Count == 2)
                {
                    if (swipedClovers[1].isBomb == 0)
                    {
                        analyzeSwipedClover(g);
                    }
                    else
                    {
                        DarkTonic.MasterAudio.MasterAudio.PlaySound("WrongMove");
                    }
                }
                else
                {
                    analyzeSwipedClover(g);
                }
            }
            else
            {
                DarkTonic.MasterAudio.MasterAudio.PlaySound("WrongMove");
            }
        }
    }
    /// <summary>
    /// On each swipe end
    /// </summary>
    public void onSwipeEnd()
    {
        // Guided tutorials can reject the swipe; rejected clovers go back to their cells.
        if (isTutorialGuided && isTutorialSet)
        {
            if (!Tutorial.instance.approveSwipe(swipedClovers.Count))
            {
                foreach (Clover c in swipedClovers)
                {
                    c.isMatched = false;
                    c.transform.localPosition = new Vector3(c.xCoord, c.yCoord, 0);
                    c.cloverAnimation = GlobalVar.CLOVER_ANIMATIONS[14];
                }
                swipedClovers.Clear();
            }
            else if (swipedClovers.Count >0 )
            {
                Tutorial.instance.lastColoverInSwipeList(new Vector2(swipedClovers.Last().xCoord, swipedClovers.Last().yCoord));
            }
        }
        // With fewer than 3 clovers and no bomb pair nothing happens, and the clovers go back.
        if (swipedClovers.Count < 3 && !twoBombs)
        {
            foreach (Clover c in swipedClovers)
            {
                c.isMatched = false;
                c.transform.localPosition = new Vector3(c.xCoord, c.yCoord, 0);
                c.cloverAnimation = GlobalVar.CLOVER_ANIMATIONS[14];
            }
            swipedClovers.Clear();
        }

        if (swipedClovers.Count >= 3 || twoBombs)
        {
            // A valid move. The last clover's previous bomb type and color are recorded for
            // scoring. It may also become a bomb: 8 or more clovers make a super bomb and 6 or 7 a
            // radial bomb, both only above level 2, while 4 or more make a line bomb from the last
            // step's direction. So 7 clovers give a radial bomb on level 5 but a line bomb on
            // level 2.
            failedOrPaused = true;

            Clover last = swipedClovers[swipedClovers.Count - 1];
            if (last.isBomb != 0)
            {
                lastSwipedWasBomb = last.isBomb;
            }
            lastSwipedWasColor = last.detectColor();

            if (swipedClovers.Count >= 8 && GlobalVar.level > 2)
            {
                last.isBomb = 32;
                last.color = "Super";

				if (GameStateSaver.current.savedProperties.firstTimeSuperClover)
                {
                    trigerClowneyTutorial = true;
                }

                // A TOT last clover is copied to an off-board clover first, so its horseshoe is
                // still counted.
                if (last.isHorseshueTOT())
                {
                    copyTOTClover(last);
                    last.isSpecial = 0;
                }
                drawBomb(last);
                // The new super clover is counted in boardState under its new color index.
                boardState[last.detectColorForIndex()]++;
                checkFrozenAndStumpOnBomb(last);
            }
            else if (swipedClovers.Count >= 6 && GlobalVar.level > 2)
            {
                // A super bomb that ends a 6 or 7 swipe gets a normal spine and the swipe color
                // before its new bomb type.
                if (last.isBomb == 32)
                {
                    Destroy(last.cloverSpine);
                    last.setPrefabClover(CloversPool.GetCloverSpine());
                    last.color = swipingColor;
                }

                last.isBomb = 16;   // radial bomb

                if (last.isHorseshueTOT())
                {
                    copyTOTClover(last);
                    last.isSpecial = 0;
                }

                drawBomb(last);

                checkFrozenAndStumpOnBomb(last);
                analyzeColorChange((int)last.toPos.x, (int)last.toPos.y);
            }
            else if (swipedClovers.Count >= 4)
            {
                if (last.isBomb == 32)
                {
                    Destroy(last.cloverSpine);
                    last.setPrefabClover(CloversPool.GetCloverSpine());
                    last.color = swipingColor;
                }
                if (last.isHorseshueTOT())
                {
                    copyTOTClover(last);
                    last.isSpecial = 0;
                }

                lastSwipeDirection(swipedClovers[swipedClovers.Count - 2], last, true);
                checkFrozenAndStumpOnBomb(last);
                analyzeColorChange((int)last.toPos.x, (int)last.toPos.y);
            }

            // Hints are cleared, and the marked clovers are handed to removeSwiped.
            hintCloversReset();

            removeSwiped();

        }
        // Swipe segments are removed in every case.
        foreach (GameObject gO in swipedPaths)
            Destroy(gO);
        swipedPaths.Clear();

        isSwiping = false;
    }
    // Show the super clover tutorial
    private void instantiateClowneyTutorial()
    {
        // Opens the super clover tutorial once and saves that it was shown.
        trigerClowneyTutorial = false;
        Tutorial.instantiateTutorial(transform.parent, true);
        isTutorialGuided = isTutorialSet = true;
        GameStateSaver.current.savedProperties.firstTimeSuperClover = false;
        SaveLoad.Save();
    }
    private void copyTOTClover(Clover cloverTOT)
    {
        // Adds a matched copy with the TOT's isSpecial at (-10, -10), off the board, so
        // explodingInProgres counts the horseshoe while the original becomes a bomb. The goal 4
        // counters skip this position.
        Clover cl = CloversPool.GetClover(false);
        cl.isSpecial = cloverTOT.isSpecial;
        cl.isMatched = true;
        clovers.Add(cl);
        cl.cloverSkin = GlobalVar.CLOVER_SKINS[0];
        cl.transform.parent = gameObject.transform;
        cl.transform.localPosition = new Vector3(-10f, -10f, 0f);
    }
    private void checkFrozenAndStumpOnBomb(Clover cloverBomb)
    {
        // A new bomb clears the mud under it in mud levels, explodes itself if it is frozen, and
        // hits the stumps next to it.
        if (GlobalVar.goal == 3 && !cloverBomb.isFrozen())
            analyzeMud(Mathf.RoundToInt(cloverBomb.xCoord), Mathf.RoundToInt(cloverBomb.yCoord));
        if (cloverBomb.isFrozen())
            cloverBomb.isMatched = true;
        markStump(Mathf.RoundToInt(cloverBomb.xCoord), Mathf.RoundToInt(cloverBomb.yCoord));
    }
    private byte detectSwipedColor()
    {
        // Index of the first non-super swiped clover, or 0 when all are super.
        for (byte i = 0; i < swipedClovers.Count; i++)
        {
            if (swipedClovers[i].color != "Super")
                return i;
        }
        return 0;
    }

    #region Possible moves and hints
    /// <summary>
    /// Check if there is any possible move on the board (two neighbouring bombs or a path of three same colored clovers)
    /// </summary>
    public bool DoesBoardContainMatches()
    {
        // Two adjacent bombs always make a move.
        foreach (Clover clover in clovers)
        {
            if (clover.isBomb != 0)
            {
                foreach (Clover neighbour in clover.neighbours)
                {
                    if (neighbour.isBomb != 0)
                    {
                        return true;
                    }
                }
            }
        }

        // Clovers whose detectColor is 128 are left out. Components grow only from clovers with at
        // least two same-colored neighbours.
        List<Clover> coloredClovers = clovers.FindAll(clover => clover.detectColor() != 128);
        List<List<Clover>> connectedComponents = findAllConnectedComponents(coloredClovers);

        for (int i = 0; i < connectedComponents.Count; i++)
        {
            if (findValidPath(connectedComponents[i]))
            {
                return true;
            }
        }

        return false;
    }

    private List<List<Clover>> findAllConnectedComponents(List<Clover> cloversToSearchIn)
    {
        // Each clover with two or more same-colored neighbours seeds a component. Its members are
        // then removed from the remaining list, so no clover joins two components.
        List<List<Clover>> connectedComponents = new List<List<Clover>>();
        List<Clover> remainingClovers = new List<Clover>(cloversToSearchIn);

        for (int i = 0; i < remainingClovers.Count; i++)
        {
            if (remainingClovers[i].countSameColoredNeighbours() >= 2)
            {
                connectedComponents.Add(findConnectedComponent(remainingClovers[i], remainingClovers));
                remainingClovers.RemoveAll(x => connectedComponents[connectedComponents.Count - 1].Contains(x));
            }
        }

        return connectedComponents;
    }

    private List<Clover> findConnectedComponent(Clover seed, List<Clover> cloversToSearchIn)
    {
        // Breadth-first growth: the list itself is the queue, and only clovers of the seed's color
        // still in cloversToSearchIn are added.
        List<Clover> component = new List<Clover>();
        component.Add(seed);
        string seedColor = seed.color;

        for (int i = 0; i < component.Count; i++)
        {
            foreach (Clover neighbour in component[i].neighbours)
            {
                if (neighbour.color == seedColor && cloversToSearchIn.Contains(neighbour) && !component.Contains(neighbour))
                {
                    component.Add(neighbour);
                }
            }
        }

        return component;
    }

    private bool findValidPath(List<Clover> connectedComponent)
    {
        // A component has a move when a depth-first search from any of its non-frozen members
        // reaches three chained clovers.
        foreach (Clover clover in connectedComponent)
        {
            if (!clover.isFrozen())
            {
                Vector2 position = findCloverInMatrix(clover);

                if (anyPathFinder(Mathf.RoundToInt(position.x), Mathf.RoundToInt(position.y), 0, connectedComponent).Count > 2)
                {
                    return true;
                }
            }
        }

        return false;
    }

    // Looking for any path of three clovers starting on the given position
    private List<Clover> anyPathFinder(int x, int y, int depth, List<Clover> connectedComponent)
    {
        // Depth-first search on the shared cloversForPossibleMove stack. It pushes the current
        // clover and stops at three; otherwise it recurses into same-colored neighbours not yet
        // used on this branch, popping after each branch that fails. It returns as soon as the
        // stack holds three.
        if (depth == 0)
        {
            cloversForPossibleMove.Clear();
        }

        cloversForPossibleMove.Add(cloverMatrix[x, y]);

        if (cloversForPossibleMove.Count == 3)
        {
            return cloversForPossibleMove;
        }

        List<Clover> remainingClovers = new List<Clover>(connectedComponent);
        remainingClovers.Remove(cloverMatrix[x, y]);

        List<Clover> nextClovers = cloverMatrix[x, y].returnSameColoredNeighbours();
        for (int i = nextClovers.Count - 1; i >= 0; i--)
        {
            if (!remainingClovers.Contains(nextClovers[i]))
            {
                nextClovers.Remove(nextClovers[i]);
            }
        }

        List<List<Clover>> foundPaths = new List<List<Clover>>();
        foreach (Clover next in nextClovers)
        {
            Vector2 position = findCloverInMatrix(next);
            foundPaths.Add(anyPathFinder(Mathf.RoundToInt(position.x), Mathf.RoundToInt(position.y), depth + 1, remainingClovers));

            if (cloversForPossibleMove.Count == 3)
            {
                return cloversForPossibleMove;
            }

            cloversForPossibleMove.RemoveAt(cloversForPossibleMove.Count - 1);
        }

        foundPaths.Sort(comparePathLengths);

        if (foundPaths.Count == 0)
        {
            foundPaths.Add(new List<Clover>());
        }

        foundPaths[0].Add(cloverMatrix[x, y]);
        return foundPaths[0];
    }

    /// <summary>
    /// Find clovers for the hint (no hint when there is a big enough group of clovers)
    /// </summary>
    public bool findCloversToHint()
    {
        // When a connected group bigger than MAX_NUMBER_TO_DISABLE_HINT (5) already has a move, it
        // returns true without filling cloversToHint, so Update shows no hint.
        List<Clover> coloredClovers = clovers.FindAll(clover => clover.detectColor() != 128);
        List<List<Clover>> connectedComponents = findAllConnectedComponents(coloredClovers);

        for (int i = 0; i < connectedComponents.Count; i++)
        {
            if (connectedComponents[i].Count > MAX_NUMBER_TO_DISABLE_HINT && findValidPath(connectedComponents[i]))
            {
                return true;
            }
        }

        bestCloversPath.Clear();

        // Otherwise each clover tries to gather two neighbours of its color, or with detectColor
        // 64. Then addHintedCloversNeighbours grows that group and takes its longest path. Two
        // adjacent bombs are hinted directly.
        for (int i = 0; i < coloredClovers.Count; i++)
        {
            Clover clover = coloredClovers[i];
            int sameColored = 0;
            bool analyzed = false;

            cloversToHint.Clear();
            cloversToHint.Add(clover);

            for (int j = 0; j < clover.neighbours.Count; j++)
            {
                Clover neighbour = clover.neighbours[j];

                if (!analyzed && (clover.color == neighbour.color || neighbour.detectColor() == 64))
                {
                    cloversToHint.Add(neighbour);

                    if (++sameColored >= 2)
                    {
                        if (addHintedCloversNeighbours(clover.color))
                        {
                            return true;
                        }
                        analyzed = true;
                    }
                    continue;
                }

                if (clover.isBomb != 0 && neighbour.isBomb != 0)
                {
                    cloversToHint.Clear();
                    cloversToHint.Add(clover);
                    cloversToHint.Add(neighbour);
                    return true;
                }
            }
        }

        return false;
    }

    private bool addHintedCloversNeighbours(string hintColor)
    {
        // Grows cloversToHint to every connected clover of hintColor and runs bestPathFinder from
        // each non-frozen member, keeping the longest path. The path is hinted only when it is at
        // least 3 long.
        for (int i = 0; i < cloversToHint.Count; i++)
        {
            foreach (Clover neighbour in cloversToHint[i].neighbours)
            {
                if (neighbour.color == hintColor && !cloversToHint.Contains(neighbour))
                {
                    cloversToHint.Add(neighbour);
                }
            }
        }

        foreach (Clover hinted in cloversToHint)
        {
            if (!hinted.isFrozen())
            {
                List<Clover> path = bestPathFinder(Mathf.RoundToInt(hinted.xCoord), Mathf.RoundToInt(hinted.yCoord), cloversToHint);

                if (path.Count > bestCloversPath.Count)
                {
                    bestCloversPath.Clear();
                    bestCloversPath.AddRange(path);
                }
            }
        }

        cloversToHint.Clear();

        if (bestCloversPath.Count >= 3)
        {
            cloversToHint.AddRange(bestCloversPath);
            return true;
        }

        return false;
    }

    private void findBranchingNodes(List<Clover> listToSearchIn)
    {
        // Collects clovers with more than two same-colored neighbours for which isTroubleNode is
        // non-zero.
        foreach (Clover clover in listToSearchIn)
        {
            if (clover.countSameColoredNeighbours() > 2 && clover.isTroubleNode() != 0)
            {
                branchingClovers.Add(clover);
            }
        }
    }

    // Looking for the longest path starting on the given position
    private List<Clover> bestPathFinder(int x, int y, List<Clover> connectedComponent)
    {
        // Exhaustive depth-first search: every same-colored neighbour still in the group is tried.
        // The longest returned path gets the current clover appended, so the list runs from the
        // far end back to (x, y).
        List<Clover> remainingClovers = new List<Clover>(connectedComponent);
        remainingClovers.Remove(cloverMatrix[x, y]);

        List<Clover> nextClovers = cloverMatrix[x, y].returnSameColoredNeighbours();
        for (int i = nextClovers.Count - 1; i >= 0; i--)
        {
            if (!remainingClovers.Contains(nextClovers[i]))
            {
                nextClovers.Remove(nextClovers[i]);
            }
        }

        List<List<Clover>> foundPaths = new List<List<Clover>>();
        foreach (Clover next in nextClovers)
        {
            foundPaths.Add(bestPathFinder(Mathf.RoundToInt(next.xCoord), Mathf.RoundToInt(next.yCoord), remainingClovers));
        }

        foundPaths.Sort(compareBestPathLengths);

        if (foundPaths.Count == 0)
        {
            foundPaths.Add(new List<Clover>());
        }

        foundPaths[0].Add(cloverMatrix[x, y]);
        return foundPaths[0];
    }

    public void addCloversToHintManualy(List<Clover> hint)
    {
        // The old list is emptied before being replaced by the caller's own list object.
        cloversToHint.Clear();
        cloversToHint = hint;
    }
    #endregion

    #region Moves Analysis
    /// <summary>
    /// Check if some clover is still moving to its position on the board
    /// </summary>
    /// <returns>true while clovers are moving</returns>
    public bool DetermineBoardState()
    {
        Vector2 posOnBoard = Vector2.zero,
            posInMatrix = Vector2.zero;

        // True as soon as any clover's local position differs from its toPos.
        for (int i = 0; i < cloverMatrix.GetLength(0); i++)
        {
            for (int j = 0; j < cloverMatrix.GetLength(1); j++)
            {
                if (cloverMatrix[i, j] != null)
                {
                    posOnBoard = new Vector2(cloverMatrix[i, j].transform.localPosition.x, cloverMatrix[i, j].transform.localPosition.y);
                    posInMatrix = new Vector2(cloverMatrix[i, j].toPos.x, cloverMatrix[i, j].toPos.y);
                    if (posOnBoard != posInMatrix)
                    {
                        return true;
                    }
                }
            }
        }

        // On a settled board, a trimmer sweep that flagged itself for ending is switched off here,
        // so callers drive that reset every frame.
        if (turboTrimmerActivatedHandler)
        {
            turboTrimmerActivated = false;
            turboTrimmerActivatedHandler = false;
        }

        return false;
    }

    /// <summary>
    /// Called from update function - moves the clover from its start position towards its destination
    /// </summary>
    /// <param name="gemToMove">moving clover</param>
    /// <param name="toPos">destination</param>
    /// <param name="fromPos">start position</param>
    public void moveClover(Clover gemToMove, Vector3 toPos, Vector3 fromPos)
    {
        // Progress is elapsed time divided by swapRate times the distance in cells, so each cell
        // takes swapRate seconds; Lerp clamps at 1. Three cells with swapRate 0.1 take 0.3 s.
        float deltaTime = (Time.time - gemToMove.startTime) / (swapRate * Mathf.Abs((fromPos - toPos).magnitude));
        gemToMove.transform.localPosition = Vector3.Lerp(fromPos, toPos, deltaTime);
    }

    private void moveTurboTrimmer()
    {
        // Same timing rule as moveClover, over the whole sweep distance.
        float deltaTime = (Time.time - turboTrimmerActivationTime) / (swapRate * Mathf.Abs((turboTrimmersStartPos - turboTrimmersEndPos).magnitude));
        turboTrimmersParent.transform.position = Vector3.Lerp(turboTrimmersStartPos, turboTrimmersEndPos, deltaTime);
    }

    /// <summary>
    /// Finding final position for move down
    /// </summary>
    /// <param name="x"> x coordinate (position in board) of clover we want refill</param>
    /// <param name="y"> y coordinate (position in board) of clover we want refill</param>
    /// <returns>final position is always (x,y) which is free move int other case, if cannot find it return (-1,-1)</returns>
    public Vector2 findFinalPosition(int x, int y)
    {
        // Looks below (x, y) for the first occupied cell, then for the lowest empty playable cell
        // between it and y. With a clover at 0, cells 1 and 2 empty and a clover at 3,
        // findFinalPosition(x, 3) gives (x, 1). Blockers count as occupied, so nothing falls
        // through them.
        int firstCloverUnder = findFirstCloverBellow(x, y);
        int sideSpace = findFreeSpace(x, firstCloverUnder, y);
        if (sideSpace != -1)
            return new Vector2(x, sideSpace);
        return new Vector2(-1, -1);
    }

    /// <summary>
    /// Check for moving clovers down if there is empty space
    /// </summary>
    /// <returns>Fill move - empty space under</returns>
    private int findFreeSpace(int x, int y, int maxY)
    {
        // The search excludes both ends: it checks rows y + 1 to maxY - 1.
        for (int i = y + 1; i < maxY; i++)
        {
            if (cloverMatrix[x, i] == null && boardInfo[x, i] != 2)
            {
                return i;
            }
        }
        return -1;
    }

    /// <summary>
    /// Finding space for moving one column down
    /// </summary>
    /// <returns>position of the first clover below in the column</returns>
    private int findFirstCloverBellow(int x, int y)
    {
        // -1 when the column below is empty, which makes findFreeSpace search from row 0.
        for (int i = y - 1; i >= 0; i--)
        {
            if (cloverMatrix[x, i] != null)
            {
                return i;
            }
        }

        return -1;
    }
    #endregion

    //Building board area (visual backgroud for each gem seat)
    public int topOfTheColumn(int x)
    {
        // Highest cell whose boardInfo has bit 1 set; holes hold 2, so they never match. A column
        // of holes gives -1.
        for (int i = gridHeight - 1; i >= 0; i--)
        {
            if ((boardInfo[x, i] & 1) == 1)
            {
                return i;
            }
        }
        return -1;
    }

    private int bottomOfTheColumn(int x)
    {
        for (int i = 0; i < gridHeight; i++)
        {
            if ((boardInfo[x, i] & 1) == 1)
            {
                return i;
            }
        }
        return -1;
    }

    private int mostRightInTheRow(int y)
    {
        for (int i = gridWidth - 1; i >= 0; i--)
        {
            if ((boardInfo[i, y] & 1) == 1)
            {
                return i;
            }
        }
        return -1;
    }

    private int mostLeftInTheRow(int y)
    {
        for (int i = 0; i < gridWidth; i++)
        {
            if ((boardInfo[i, y] & 1) == 1)
            {
                return i;
            }
        }
        return -1;
    }

    /// <summary>
    /// Melt frozen blocker - it becomes a normal clover, or it is removed by the turbo trimmer
    /// </summary>
    /// <param name="i">x coord in matrix</param>
    /// <param name="j">y coord in matrix</param>
    private void meltFrozen(int i, int j)
    {
        // Frozen clovers earn points like normal ones, and the saved ice counter posts an
        // achievement from 50 on. A trimmer removes the clover and collapses the column above.
        // Otherwise the ice melts in place: the clover becomes plain, unmatched and at rest, and
        // the column is processed from its own row, where it stays.
        addToScore(i, j, true);

        if (++GameStateSaver.current.savedProperties.iceCounter >= 50)
        {
            SocialActivities.Instance.GP_PostAchievements(Achievements._breakIce50Times, 100);
        }

        if (turboTrimmerActivated)
        {
            cloverMatrix[i, j] = null;
            findAndProcessAllMatchedAbove(i, j + 1);
        }
        else
        {
            cloverMatrix[i, j].isSideAffected = 0;
            cloverMatrix[i, j].isMatched = false;
            cloverMatrix[i, j].fromPos = new Vector3(-1, -1, -1);
            cloverMatrix[i, j].isSpecial = 0;
            cloverMatrix[i, j].cloverAnimationIdleInstant(true);
            findAndProcessAllMatchedAbove(i, j);
        }
    }

    // Analyze matched evil clovers for surruonding area and special levels
    private void analyzeEvil(int i, int j)
    {
        // isSpecial 128 is destroyed. 256 and 512 lose a level by halving (512, 256, 128), or are
        // destroyed at once by a trimmer. moveAllAboveRemoved skips evil clovers, so a weakened
        // one drops to its final cell here.
        addToScore(i, j, false);

        cloverMatrix[i, j].isMatched = false;
        cloverMatrix[i, j].isSideAffected = 0;
        switch (cloverMatrix[i, j].isSpecial)
        {
            case 128:   // evil clover
                destroyEvilClover(i, j);
                break;
            case 256:
            case 512:
                if (turboTrimmerActivated)
                {
                    destroyEvilClover(i, j);
                }
                else
                {
                    cloverMatrix[i, j].isSpecial >>= 1;
                    cloverMatrix[i, j].cloverAnimationIdleInstant(false);
                    Vector2 finalPosition = findFinalPosition(i, j);
                    if (finalPosition != new Vector2(-1, -1))
                    {
                        cloverMatrix[i, j].changePositionAndReferences(i, j, Mathf.RoundToInt(finalPosition.x), Mathf.RoundToInt(finalPosition.y));
                        findAndProcessAllMatchedAbove(i, j);
                    }
                }
                break;
        }
    }

    private void destroyEvilClover(int i, int j)
    {
        // In goal 5, every destroyed evil clover counts as one pinecone toward the goal.
        cloverMatrix[i, j].isSpecial = 0;
        cloverMatrix[i, j] = null;
        findAndProcessAllMatchedAbove(i, j + 1);
        if (GlobalVar.goal == 5)
        {
            numberOfPineconesLeft--;
        }
    }

    // Move down if there is free cell in the board
    private bool checkMovesDown()
    {
        bool movesOK = false;
        // Rows start at 1 because row 0 cannot fall, and blockers stay. Each moved clover also
        // collapses its column.
        for (int i = 0; i < cloverMatrix.GetLength(0); i++)
        {
            for (int j = 1; j < cloverMatrix.GetLength(1); j++)
            {
                if (cloverMatrix[i, j] != null && !cloverMatrix[i, j].isFrozenOrStumpBlocker())
                {
                    Vector2 finalPosition = findFinalPosition(i, j);
                    if (finalPosition != new Vector2(-1, -1))
                    {
                        cloverMatrix[i, j].changePositionAndReferences(i, j, Mathf.RoundToInt(finalPosition.x), Mathf.RoundToInt(finalPosition.y));
                        findAndProcessAllMatchedAbove(i, j);
                        movesOK = true;
                    }
                }
            }
        }
        return movesOK;
    }

    // Move down right if there is free cell in the board
    private bool checkMovesDownRight()
    {
        bool movesOK = false;
        // A clover slides diagonally into an empty playable cell one column right and one row
        // down. Update tries this only when no straight fall happened.
        for (int i = 0; i < GlobalVar.gridWidth - 1; i++)
        {
            for (int j = 1; j < cloverMatrix.GetLength(1); j++)
            {
                if (cloverMatrix[i, j] != null && !cloverMatrix[i, j].isFrozenOrStumpBlocker() && boardInfo[i + 1, j - 1] != 2 && cloverMatrix[i + 1, j - 1] == null)
                {
                    cloverMatrix[i, j].changePositionAndReferences(i, j, i + 1, j - 1);
                    findAndProcessAllMatchedAbove(i, j);
                    movesOK = true;
                }
            }
        }
        return movesOK;
    }

    // Move down left if there is free cell in the board
    private bool checkMovesDownLeft()
    {
        bool movesOK = false;
        for (int i = 1; i < cloverMatrix.GetLength(0); i++)
        {
            for (int j = 1; j < cloverMatrix.GetLength(1); j++)
            {
                if (cloverMatrix[i, j] != null && !cloverMatrix[i, j].isFrozenOrStumpBlocker() && boardInfo[i - 1, j - 1] != 2 && cloverMatrix[i - 1, j - 1] == null)
                {
                    cloverMatrix[i, j].changePositionAndReferences(i, j, i - 1, j - 1);
                    findAndProcessAllMatchedAbove(i, j);
                    movesOK = true;
                }
            }
        }
        return movesOK;
    }

    /// <summary>
    /// Revert clovers on initial state positions
    /// </summary>
    public void hintCloversReset()
    {
        // Restarts the hint timer and returns hinted clovers to their cells and to idle; frozen
        // clovers are not moved.
        timeFromLastMove = Time.time;
        if (cloversToHint.Count != 0)
        {
            Clover q;
            for (int i = 0; i < cloversToHint.Count; i++)
            {
                q = cloversToHint[i];
                if (!q.isFrozen())
                {
                    q.transform.localPosition = new Vector3(q.xCoord, q.yCoord, 0);
                }
                q.cloverAnimationIdleInstant(false);
            }

            cloversToHint.Clear();
        }
    }

    // After HORSESHOES animation end - show gained moves
    private void checkForHORSESHOUESAnimationEnd(Spine.AnimationState state, int trackIndex, int loopCount)
    {
        // Complete handler of the HORSESHOES skeleton. It opens the reward window over the menu
        // canvas, hides the main menu content and destroys the skeleton.
        GameObject horseShoesWindow = Instantiate(HorseShoesWindow);
        horseShoesWindow.transform.SetParent(inGameMenuCanvas, true);

		horseShoesWindow.GetComponent<AnimationGroup>().PlayAnimation("Intro", false, true, true, playAnimationReturn, new List<string> { "Window_Small" });
		inGameMenu.SetMainContentEnabled(false);

        Destroy(spineHORSESHOES);
    }


    private void playAnimationReturn(Spine.AnimationState state, int trackIndex)
    {
		// Runs when the window's Intro ends; it finds the window by the name TOTwindow(Clone) and
		// loops its glow.
		GameObject.Find("TOTwindow(Clone)").GetComponent<AnimationGroup>().QueueAnimation("GlowLoop", true);
    }

    //EndGame method canceling
    void EndGameCancel()
    {
        failedOrPaused = false;
    }

    public void RemoveInGameMenu()
    {
        inGameMenu.RemoveMenu();
    }

    void setTutorial()
    {
        // Levels 31 and 10 add one pinecone to both the board count and the GlobalVar target,
        // padding the target text with a space. The board is filled before the tutorial is
        // created.
        if (GlobalVar.level == 23)
            Tutorial.populateLvl23();
        else if (GlobalVar.level == 31)
        {
            Tutorial.populateLvl31_pinecone();
            numberOfPineconesLeft++;
            GlobalVar.targetedNumberOfPinecones++;
            target = " " + numberOfPineconesLeft.ToString();
            inGameMenu.UpdateTarget(target);
        }
        else if (GlobalVar.level == 10)
        {
            Tutorial.populateLvl10_roboclover();
            numberOfPineconesLeft++;
            GlobalVar.targetedNumberOfPinecones++;
            target = " " + numberOfPineconesLeft.ToString();
            inGameMenu.UpdateTarget(target);
        }
        fillTheBoard();
        Tutorial.instantiateTutorial(transform.parent, false);
    }
    //For the first play session show tutorial
    private bool toPlayTutorial()
    {
        // On level 5 the tutorial plays only when 4 level scores are saved. On the TOT unlock
        // level it also needs firstTimeTOT.
        bool result = isTutorialGuided && GameStateSaver.current.savedProperties.scoresByLevel.Count == (GlobalVar.level - 1);
        if (GlobalVar.level == GlobalVar.TOT_UNLOCK_LEVEL)
        {
            return result && GameStateSaver.current.savedProperties.firstTimeTOT;
        }

        return result;
    }
    //Show attention for the user about low number of moves left
    void checkAndEnableMovesAlarmAnimation()
    {
        // The alarm starts at 5 moves or fewer, and only if it is not already on.
        if (!InGameMenu.Instance.movesLeftAnimator.GetBool("isAlarming") && movesLeft <= 5)
        {
            InGameMenu.Instance.movesLeftAnimator.Play("Still");
            InGameMenu.Instance.movesLeftAnimator.SetBool("isAlarming", true);
        }
    }

    //Turn off attention for the user, no moves left or level is ended but everything is refreshed
    void checkAndDisableMovesAlarmAnimation()
    {
        if (movesLeft == 0 || isLevelFinished)
        {
            InGameMenu.Instance.movesLeftAnimator.SetBool("isAlarming", false);
        }
    }

    void playEndLevelAnimation()
    {
        // With no moves left there is nothing to convert, so the conversion is marked finished and
        // no banner plays. Otherwise the CLOVER CLASH banner plays with its trumpets.
        if (movesLeft == 0)
        {
            finishedAnalyzeMovesLeft = true;
            return;
        }
        endGameCloverClash.gameObject.transform.Find("CloverClash").GetComponent<SpriteRenderer>().sprite = CloverClashOnEnd;
        endGameCloverClash.gameObject.transform.Find("Trumpt_L_piv").gameObject.SetActive(true);
        endGameCloverClash.gameObject.transform.Find("Trumpt_M_piv").gameObject.SetActive(true);
        endGameCloverClash.gameObject.transform.Find("Trumpt_R_piv").gameObject.SetActive(true);
        endGameCloverClash.SetActive(true);
        DarkTonic.MasterAudio.MasterAudio.PlaySound("LepCloverClash");
        cloverTextDoneAnimating = false;
    }
    void playShuffleAnimation()
    {
        // Reuses the CLOVER CLASH object for the shuffle banner: the localized texture becomes its
        // sprite and the trumpets are hidden.
        Texture cloverShuffleText = LocalisationController.getTextureForCurrentLanguage(TextureKeys.Texture_InGame_Shuffling.ToString());
        endGameCloverClash.gameObject.transform.Find("CloverClash").GetComponent<SpriteRenderer>().sprite = Sprite.Create((Texture2D)cloverShuffleText, new Rect(0, 0, cloverShuffleText.width, cloverShuffleText.height), new Vector2(0.5f, 0.5f));
        endGameCloverClash.gameObject.transform.Find("Trumpt_L_piv").gameObject.SetActive(false);
        endGameCloverClash.gameObject.transform.Find("Trumpt_M_piv").gameObject.SetActive(false);
        endGameCloverClash.gameObject.transform.Find("Trumpt_R_piv").gameObject.SetActive(false);
        endGameCloverClash.SetActive(true);
        DarkTonic.MasterAudio.MasterAudio.PlaySound("LepShuffle");
        cloverTextDoneAnimating = false;
    }

    #region ELECTRICITY FIELDS
    void defineElectricityFieldEdge(int currentX, int currentY, int neighbourX, int neighbourY)
    {
        // Draws the electric edge of colored field (currentX, currentY) on the side facing
        // (neighbourX, neighbourY). The piece is Long, Short or Corner, depending on whether the
        // neighbour and the cell beside the current one along that side have the field's color.
        byte originalColoring = fieldColors[currentX * 8 + currentY];
        Color colorOfField = new Color(1.0f, 1.0f, 1.0f);
        switch (originalColoring)
        {
            case 1: colorOfField = new Color(0.0f, 0.0f, 1.0f); break; // blue
            case 8: colorOfField = new Color(0.0f, 0.6f, 0.0f); break; // green
            case 32: colorOfField = new Color(0.886f, 0.149f, 0.518f); break; // pink
            case 2: colorOfField = new Color(0.486f, 0.067f, 0.909f); break; // purple
            case 16: colorOfField = new Color(1.0f, 0.0f, 0.0f); break; // red
            case 4: colorOfField = new Color(1.0f, 1.0f, 0.0f); break; // yellow
        }

        int xDiff = neighbourX - currentX;
        int yDiff = neighbourY - currentY;

        // Rotation by side: a neighbour to the right (xDiff 1) gives 270, left 90, above (yDiff 1)
        // 0 and below 180.
        Func<float> calculateElectricityRotation = delegate ()
        {
            if (xDiff != 0)
            { return (xDiff + 2) * 90; }
            else
            { return Math.Abs(yDiff - 1) * 90; }
        };

        Func<float, string, Transform> instantiateElectricityEdge = delegate (float rotationAngle, string skinName)
        {
            //prefab instatiation
            Transform electricityField = Instantiate(electricityPrefab) as Transform;

            //create parent object
            Transform parent = boardBackground[currentX, currentY, 0].transform.Find("Electricity");

            if (parent == null)
            {
                parent = new GameObject().transform;
                parent.gameObject.name = "Electricity";
                parent.parent = boardBackground[currentX, currentY, 0].transform;
                parent.localScale = new Vector3(1f, 1f, 1f);
                parent.localPosition = new Vector3(0, 0, 0);
            }

            //parent mount
            electricityField.parent = parent;

            //properties setup
            electricityField.localPosition = new Vector3(0, 0, 0);
            // Scaled to two thirds of the parent's x scale.
            electricityField.localScale = new Vector3(0.6666667f, 0.6666667f, 0.6666667f) * (electricityField.parent.localScale.x);

            //style setup
            electricityField.Rotate(new Vector3(0, 0, rotationAngle));

            SkeletonAnimation skeletonAnimation = electricityField.GetComponent<SkeletonAnimation>();
            skeletonAnimation.skeleton.SetToSetupPose();
            skeletonAnimation.skeleton.SetSkin(skinName);
            skeletonAnimation.state.SetAnimation(0, "idle", true);

            // Every slot is tinted with the field color; alpha is left as it is.
            foreach (Spine.Slot slot in skeletonAnimation.skeleton.slots)
            {
                slot.R = colorOfField.r;
                slot.G = colorOfField.g;
                slot.B = colorOfField.b;
            }

            return electricityField;
        };

        float value = calculateElectricityRotation();
        int neighbour;
        int otherNeighbour;
        int edgeValue;

        // The cell beside the current one along this side is (x + yDiff, y - xDiff); for a
        // neighbour to the right that is (x, y - 1).
        int xParent = currentX + (yDiff != 0 ? yDiff : 0);
        int yParent = currentY - (xDiff != 0 ? xDiff : 0);

        //in case current field is right-top corner
        edgeValue = neighbourX * 8 + neighbourY;
        // A neighbour of the same color means no edge on this side. If the side cell also matches,
        // a Corner is drawn only when the cell diagonally past it is not colored. If the side cell
        // does not match, a mirrored Short piece is drawn.
        if (fieldColors.ContainsKey(edgeValue) && fieldColors[edgeValue] == originalColoring)
        {
            edgeValue = xParent * 8 + yParent;
            if (fieldColors.ContainsKey(edgeValue) && fieldColors[edgeValue] == originalColoring)
            {
                edgeValue = (xParent + xDiff) * 8 + yParent + yDiff;
                if (!fieldColors.ContainsKey(edgeValue))
                {
                    Transform t = instantiateElectricityEdge(value + 180, "Corner");
                    neighbour = (xDiff != 0) ? xDiff : yDiff;
                    otherNeighbour = (xDiff != 0) ? -xDiff : yDiff;
                    t.localPosition = new Vector2(neighbour * 0.735f, otherNeighbour * 0.735f);
                }
            }
            else
            {
                Transform t = instantiateElectricityEdge(value - 90, "Short");
                t.localScale = new Vector2(-t.localScale.x, t.localScale.y);
            }
            return;
        }

        // With a different neighbour or none, a Long edge comes first. A Short piece follows when
        // the side cell matches, or a Corner when it does not.
        Transform electricityEdge = instantiateElectricityEdge(value, "Long");

        edgeValue = xParent * 8 + yParent;
        if (fieldColors.ContainsKey(edgeValue) && fieldColors[edgeValue] == originalColoring)
        {
            electricityEdge = instantiateElectricityEdge(value, "Short");
        }
        else
        {
            electricityEdge = instantiateElectricityEdge(value, "Corner");
        }
    }

    #endregion
}
