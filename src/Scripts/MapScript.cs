/*
 * Runs the level map scene. In play mode it instantiates the active-level pointer, works out the
 * active level from saved scores, builds the friends-per-level mapping and groups lazily loaded
 * map parts into horizontal bands. Camera events from MapCameraControler reach OnCameraMoved,
 * which loads a band once the camera comes within two camera sizes of it, covers the screen while
 * loading, and after each load unloads bands that are out of range. Level moves go through
 * ApplyMove, MoveApplied and TransitionFinished, and the last of these can start the active level
 * automatically. Changes to saved scores are queued to refresh ramps, the coming-soon label and
 * the active level.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

[ExecuteInEditMode]
public class MapScript : MonoBehaviour
{

    /// <summary>
    /// Static, so the level shown survives scene reloads; it is -1 until first read from the save.
    /// </summary>
    public static int MapLevel = -1;
    static bool mapFirstTimeLoaded = true;

	/// <summary>
	/// When true, the next TransitionFinished clears it and loads the active level after 1.3
	/// seconds.
	/// </summary>
	public static bool AutoLoadLevel = false;
	
    public int Rows;
    public int Columns;
    public float TileWidth;
    public float TileHeight;

    public float MaxCameraY;

    public float CreationDistFactor;
    public float DeletionDistFactor;
    
    /// <summary>
    /// Number of tile rows per loading band; band height is TilesInBunch * TileHeight.
    /// </summary>
    public int TilesInBunch;
    /// <summary>
    /// Passed to MapBunch.SlowdownZoneSize, the distance before a band's load range at which the
    /// camera is asked to slow.
    /// </summary>
    public float LoadingSlowdownZoneSize;

    public float TransitionSpeed;

    public float FriendAvatarWidth;
    public float FriendAvatarsPadding;

    public RampIdentifier[] ramps;

	[Header("Transform Prefabs")]
	public Transform ActiveLevelPointer;
	public Transform NoMoreLifesPrefab;

    /// <summary>
    /// Occurs when friends on specific levels loaded.
    /// </summary>
    public event System.Action OnFriendScoresLoaded;

    /// <summary>
    /// Occurs when active level loaded.
    /// </summary>
    public event System.Action OnActiveLevelLoaded;
    
    /// <summary>
    /// Level -> FacebookIDs of friends on it
    /// </summary>
    public Dictionary<int, List<string>> LevelFriendsMapping;

    public int ActiveLevel { get; set; }

    /// <summary>
    /// A pending move: ApplyMove sets it and MoveApplied clears it. transitioningDirection stays
    /// set until TransitionFinished and blocks further moves.
    /// </summary>
    public MapMoveDirection? MoveDirection { get; set; }

    /// <summary>
    /// Orthographic size of the map camera; each band's load range reaches twice this value beyond
    /// its edges.
    /// </summary>
    float cameraSize;

    List<MapBunch> mapBunches = new List<MapBunch>();

    MapMoveDirection? transitioningDirection;

    /// <summary>
    /// Stops friend scores from being requested twice while logged in. The logged-out branch clears
    /// it, so the next login requests again.
    /// </summary>
    bool friendsOnLevelLoaded;

    public float CreationXDist { get { return TileWidth * CreationDistFactor; } }
    public float CreationYDist { get { return TileHeight * CreationDistFactor; } }

    public float DeletionXDist { get { return TileWidth * DeletionDistFactor; } }
    public float DeletionYDist { get { return TileHeight * DeletionDistFactor; } }

    Transform mapPrivate;
    /// <summary>
    /// Finds the scene object named Map on first use and caches its transform.
    /// </summary>
    Transform Map
    {
        get
        {
            if (mapPrivate == null)
            {
                mapPrivate = GameObject.Find("Map").transform;
            }
            return mapPrivate;
        }
    }

    void Awake()
    {
        // Because of ExecuteInEditMode, Awake also runs in the editor, so setup runs only in play
        // mode.
        if (Application.isPlaying)
        {
            // show bombed entity once per app load
            if (mapFirstTimeLoaded)
            {
                FBControl.Instance.bombedLevelCheck();
                mapFirstTimeLoaded = false;
            }
            // Replaces the prefab reference with the scene instance, so afterwards the field holds
            // the live pointer.
            ActiveLevelPointer = Instantiate(ActiveLevelPointer) as Transform;
            LoadActiveLevel();
            LoadLevelFriendsMapping();
            SocialActivities.Instance.OnFacebookLogInOut += OnFacebookLogInOutHandler;
            GameObject lightweightMap3_endCloud = GameObject.Find("Lightweight_map3_endCloud");
            if (lightweightMap3_endCloud != null)
            {
                // UpdateCommingSoon affects only a ComingSoonTEXT object that exists when it runs,
                // so it runs again each time this lazy part is created.
                lightweightMap3_endCloud.GetComponent<LazyMapPart>().AfterMapPartCreation += (GameObject obj) => { UpdateCommingSoon(); };
            }
            InitializeMapBunches();
            MapCameraControler mapCameraControler = FindObjectOfType<MapCameraControler>();
            mapCameraControler.OnCameraMoved += OnCameraMoved;
            mapCameraControler.OnCameraSizeChanged += OnCameraSizeChanged;
            // Seeds cameraSize before the first move event, so the first band checks use the real
            // size.
            OnCameraSizeChanged(mapCameraControler.GetComponent<Camera>().orthographicSize);
        }
    }
    
    void Start()
    {
        if (Application.isEditor && Application.isPlaying)
        {
            RemoveEditorOnlyGameObjects();
        }
        if (Application.isPlaying)
        {
            // After one second the loading screen is hidden and the coming-soon label is
            // refreshed.
            StartCoroutine(LateStart());
            GameStateSaver.current.savedProperties.PropertyChanged += SavedPropertiesChanged;
        }
    }

    IEnumerator LateStart()
    {
        yield return new WaitForSeconds(1);
        LoadingScreenManager.Deactivate();
        UpdateCommingSoon();
    }

    void Update()
    {
    }

    void OnDestroy()
    {
        // Skips unsubscribing when the singleton is already gone.
        if (SocialActivities.Instance == null)
        {
            return;
        }
        SocialActivities.Instance.OnFacebookLogInOut -= OnFacebookLogInOutHandler;
        GameStateSaver.current.savedProperties.PropertyChanged -= SavedPropertiesChanged;
    }

    /// <summary>
    /// Draws a Columns by Rows tile grid from the world origin and a red line at MaxCameraY.
    /// </summary>
    void OnDrawGizmos()
    {
        Gizmos.color = Color.yellow;

        float width = TileWidth * Columns;
        float height = TileHeight * Rows;

        float x = 0;
        for (int i = 0; i <= Columns; i++)
        {
            Gizmos.DrawLine(new Vector3(x, 0, 0), new Vector3(x, height, 0));
            x += TileWidth;
        }

        float y = 0;
        for (int i = 0; i <= Rows; i++)
        {
            Gizmos.DrawLine(new Vector3(0, y, 0), new Vector3(width, y, 0));
            y += TileHeight;
        }

        Gizmos.color = Color.red;
        Gizmos.DrawLine(new Vector3(-1000, MaxCameraY, 0), new Vector3(1000, MaxCameraY, 0));
    }

    

    /// <summary>
    /// level is 1-based and may be any scored level or the next one: with 10 scored levels, levels
    /// 1 to 11 pass. With zero lives the no-more-lives window opens. Otherwise it takes the MapUI
    /// window lock, passes the 0-based index to GlobalVar.levelInit and loads the TransferToGame
    /// scene.
    /// </summary>
    public void LoadLevel(int level)
    {
        if (level- 1 <= GameStateSaver.current.savedProperties.scoresByLevel.Count) 
        {
            if (GameStateSaver.current.savedProperties.lives != 0)
            {
                if(!MapUI.instance.AquireWindowOpening())
                {
                    return;
                }
                GlobalVar.levelInit(level - 1);
                LoadingScreenManager.Activate();
                Application.LoadLevel("TransferToGame");
            }
            else
            {
                MapUI mapUI = GameObject.Find("UI").GetComponent<MapUI>();
                mapUI.OpenNoMoreLivesWindow();
            }
        }
    }

    public void ApplyMove(MapMoveDirection direction)
    {
        // Requests made while a transition is running are dropped.
        if (transitioningDirection != null)
        {
            return;
        }
        MoveDirection = direction;
        transitioningDirection = direction;
    }

    public void MoveApplied(int newLevel)
    {
        MoveDirection = null;
        // Moving onto the same level produces no transition, so it is finished here before
        // ActiveLevel is updated.
        if (newLevel == ActiveLevel)
        {
            TransitionFinished();
        }
        ActiveLevel = newLevel;
    }

    public void TransitionFinished()
    {
        transitioningDirection = null;
        if (AutoLoadLevel)
        {
            AutoLoadLevel = false;
            StartCoroutine(LoadLevelCoroutine(1.3f));
        }
    }

    /// <summary>
    /// Groups parts by local y divided by band height, truncated. With TilesInBunch 4 and
    /// TileHeight 10 the band height is 40, so a part at y 95 gets key 2 and the band 80 to 120.
    /// The statics are set before any band can load.
    /// </summary>
    void InitializeMapBunches()
    {
        MapBunch.ToggleLoadingScreen = ToggleMapLoading;
        MapBunch.SlowdownZoneSize = LoadingSlowdownZoneSize;
        LazyMapPart[] lazyMapParts = GetComponentsInChildren<LazyMapPart>();
        float bunchHeight = TilesInBunch * TileHeight;
        Dictionary<int, MapBunch> bunchesMap = new Dictionary<int, MapBunch>();
        foreach (LazyMapPart part in lazyMapParts)
        {
            int key = (int)(part.transform.localPosition.y / bunchHeight);
            MapBunch bunch;
            if (!bunchesMap.TryGetValue(key, out bunch))
            {
                float fromY = key * bunchHeight;
                float toY = fromY + bunchHeight;
                bunch = new MapBunch(this, fromY, toY);
                bunchesMap.Add(key, bunch);
            }
            bunch.MapParts.Add(part);
        }
        mapBunches = bunchesMap.Values.ToList();
    }

    void ToggleMapLoading(bool isLoading, System.Action callback)
    {
        MapUI.instance.SetLoadingScreenEnabled(isLoading, callback);
    }

    void OnCameraMoved(Vector3 cameraPos, int direction)
    {
        // Camera y relative to the map, the same space as the band bounds.
        float currentY = cameraPos.y - transform.position.y;

        float? slowdownPosition = null;
        foreach (MapBunch bunch in mapBunches)
        {

            // Only the first band that reports a slowdown point is used.
            if (slowdownPosition == null)
            {
                slowdownPosition = bunch.GetSlowdownZone(currentY, direction, cameraSize);
            }
            // Each band that starts loading gets a callback that runs the unload check on all
            // bands after its parts load.
            bunch.CheckLoad(currentY, cameraSize, delegate ()
            {
                foreach (MapBunch mapBunch in mapBunches)
                {
                    mapBunch.CheckUnload(currentY, cameraSize);
                }
            });
        }

        if (slowdownPosition != null)
        {
            Camera.main.GetComponent<MapCameraControler>().SetSlowdownPosition(slowdownPosition);
        }
    }

    void OnCameraSizeChanged(float cameraSize)
    {
        this.cameraSize = cameraSize;
    }

    void SavedPropertiesChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
        if (e.PropertyName == "scoresByLevel")
        {
            // The refresh is queued on DoOnMainThread.ExecuteOnMainThread rather than run in the
            // handler. LoadActiveLevel(true) rereads the level from the save, and
            // OnActiveLevelLoaded is raised last.
            DoOnMainThread.ExecuteOnMainThread.Enqueue(() => {
                ReInitializeRamps();
                UpdateCommingSoon();
                LoadActiveLevel(true);
                MapUI.instance.activateSpinButton();
                if (OnActiveLevelLoaded != null)
                {
                    OnActiveLevelLoaded();
                }

            });
        }
    }

    void OnFacebookLogInOutHandler(bool loggedIn)
    {
        LoadLevelFriendsMapping();
    }

    void UpdateCommingSoon()
    {
        GameObject comingSoonTEXT = GameObject.Find("ComingSoonTEXT");
        if (comingSoonTEXT != null)
        {
            // Below 120 scored levels the label is fully transparent; from 120 it is opaque white.
            if (GameStateSaver.current.savedProperties.scoresByLevel.Count < 120)
            {
                comingSoonTEXT.GetComponent<SpriteRenderer>().color = new Color(0, 0, 0, 0);
            }
            else 
            {
                comingSoonTEXT.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
            }
        }
    }

    void ReInitializeRamps()
    {
        foreach (RampIdentifier rampIdentifier in ramps)
        {
            // Only ramps with an instantiated Ramp(Clone) child are reinitialized.
            Transform rampPicture = rampIdentifier.transform.FindChild("Ramp(Clone)");
            if (rampPicture != null)
            {
                rampPicture.GetComponent<RampController>().reInitializeRamp();
            }
        }
    }

    IEnumerator LoadLevelCoroutine(float delay)
    {
        yield return new WaitForSeconds(delay);
        LoadLevel(ActiveLevel);
    }
    public void callLoadActiveLevel(bool forceReadFromDB = false)
    {
        LoadActiveLevel(forceReadFromDB);
    }
    void LoadActiveLevel(bool forceReadFromDB = false)
    {
        // The next unplayed level is the number of scored levels plus one. If the last scored
        // level is in LEVELS_BEFORE_RAMP and its ramp is not unlocked, the player stays on that
        // level.
        int currentLevel = GameStateSaver.current.savedProperties.scoresByLevel.Count + 1;

        if (GlobalVar.LEVELS_BEFORE_RAMP.Contains(currentLevel - 1) && GameStateSaver.current.savedProperties.UnlockedRamps != null)
        {
            if (!GameStateSaver.current.savedProperties.UnlockedRamps.Contains(currentLevel - 1))
            {
                currentLevel--;
            }
        }

        // The first load or a forced read takes the level from the save; otherwise the static
        // MapLevel from the previous visit is kept.
        if (MapLevel < 0 || forceReadFromDB)
        {
            ActiveLevel = currentLevel;
            MapLevel = ActiveLevel;
        }
        else
        {
            ActiveLevel = MapLevel;
        }

        // Example: MapLevel 5 and 6 scored levels give currentLevel 7. The code applies an Up
        // move, sets MapLevel to 7 and ActiveLevel to 6, leaving one step for the pending move. At
        // level 120 or 1 no move is applied, but ActiveLevel is still shifted.
        if (ActiveLevel != currentLevel)
        {
            if (ActiveLevel < currentLevel && ActiveLevel < 120)
            {
                ApplyMove(MapMoveDirection.Up);
            }
            else if (ActiveLevel > currentLevel && ActiveLevel > 1)
            {
                ApplyMove(MapMoveDirection.Down);
            }
            MapLevel = currentLevel;
            ActiveLevel = currentLevel + (ActiveLevel > currentLevel ? 1 : -1);

        }
    }

    void LoadLevelFriendsMapping()
    {
        // Each call starts from an empty mapping.
        lock(this)
        {
            LevelFriendsMapping = new Dictionary<int, List<string>>();

            // If logged in with no request made yet, it fetches friend scores and raises
            // OnFriendScoresLoaded from the callback. Otherwise it clears the flag and raises the
            // event at once with the empty mapping.
            if (Facebook.Unity.FB.IsLoggedIn && !friendsOnLevelLoaded)
            {
                friendsOnLevelLoaded = true;
                ParseBridge.Instance.getFriendsScores(delegate (Dictionary<string, int> scores)
                {
                    // Groups IDs by score value, which serves as the level, and skips the player's
                    // own ID.
                    foreach (string friendID in scores.Keys.ToList())
                    {
                        if (friendID.Equals(Facebook.Unity.AccessToken.CurrentAccessToken.UserId))
                        {
                            continue;
                        }

                        List<string> friends;
                        if (!LevelFriendsMapping.TryGetValue(scores[friendID], out friends))
                        {
                            friends = new List<string>();
                            LevelFriendsMapping[scores[friendID]] = friends;
                        }
                        friends.Add(friendID);
                    }
                    if (OnFriendScoresLoaded != null)
                    {
                        OnFriendScoresLoaded();
                    }
                });
            }
            else
            {
                friendsOnLevelLoaded = false;
                if (OnFriendScoresLoaded != null)
                {
                    OnFriendScoresLoaded();
                }
            }
        }
    }

    void RemoveEditorOnlyGameObjects()
    {
        GameObject[] gameObjects = GameObject.FindGameObjectsWithTag("EditorOnly");
        foreach(GameObject gameObject in gameObjects)
        {
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// A horizontal band of map parts between fromY and toY in map-local y, loaded and unloaded as
    /// a unit. The static fields are shared by every band.
    /// </summary>
    class MapBunch
    {
        public bool IsLoaded;
        public List<LazyMapPart> MapParts = new List<LazyMapPart>();

        public static System.Action<bool, System.Action> ToggleLoadingScreen;
        public static float SlowdownZoneSize;

        /// <summary>
        /// Number of band loads in progress across all bands; the loading screen turns on when it
        /// goes from 0 to 1 and off when it goes from 1 to 0.
        /// </summary>
        static int loadingsCount;
        MonoBehaviour map;
        float fromY;
        float toY;

        public MapBunch(MonoBehaviour map, float fromY, float toY)
        {
            this.map = map;
            this.fromY = fromY;
            this.toY = toY;
        }

        public bool CheckLoad(float currentY, float cameraSize, System.Action callback)
        {
            // The range is widened by twice the camera size on each side: band 80 to 120 with size
            // 5 loads for camera y from 70 to 130.
            float checkFromY = fromY - 2 * cameraSize;
            float checkToY = toY + 2 * cameraSize;
            if (!IsLoaded && checkFromY <= currentY && currentY <= checkToY)
            {
                Load(callback);
                return true;
            }
            return false;
        }

        public bool CheckUnload(float currentY, float cameraSize)
        {
            // Uses the same widened range as CheckLoad, so a band unloads only once the camera is
            // fully outside it.
            float checkFromY = fromY - 2 * cameraSize;
            float checkToY = toY + 2 * cameraSize;
            if (IsLoaded)
            {
                if (checkFromY > currentY || currentY > checkToY)
                {
                    Unload();
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns a point just inside the load range when an unloaded band is approached from
        /// outside within SlowdownZoneSize. With range 70 to 130, zone 3 and upward movement, y 68
        /// returns 70.2; inside the range or beyond the zone it returns null.
        /// </summary>
        public float? GetSlowdownZone(float currentY, int direction, float cameraSize)
        {
            if (IsLoaded)
            {
                return null;
            }
            float checkFromY = fromY - 2 * cameraSize;
            float checkToY = toY + 2 * cameraSize;
            if (direction > 0 && currentY >= checkFromY - SlowdownZoneSize && currentY < checkFromY)
            {
                return checkFromY + 0.2f;
            }
            if (direction < 0 && currentY <= checkToY + SlowdownZoneSize && currentY > checkToY)
            {
                return checkToY - 0.2f;
            }
            return null;
        }

        void Load(System.Action callback)
        {
            // Set before the asynchronous work so repeated camera events start no second load.
            // Movement is turned back on only if the disabling call returned true.
            IsLoaded = true;
            bool resetMoveEnabled = Camera.main.GetComponent<MapCameraControler>().SetMovementEnabled(false);
            ToggleLoad(true, delegate ()
            {
                foreach (LazyMapPart part in MapParts)
                {
                    part.Load();
                }
                callback();
                if (resetMoveEnabled)
                {
                    Camera.main.GetComponent<MapCameraControler>().SetMovementEnabled(true);
                }
                ToggleLoad(false, null);
            });
        }

        void Unload()
        {
            IsLoaded = false;
            foreach (LazyMapPart part in MapParts)
            {
                part.Unload();
            }
            // Frees assets left without references once the parts are unloaded.
            Resources.UnloadUnusedAssets();
        }

        static void ToggleLoad(bool isLoading, System.Action callback)
        {
            // When the count moves away from or back to zero, the callback goes through
            // ToggleLoadingScreen; otherwise it runs at once. Example: a second band starting
            // while one loads moves the count from 1 to 2, so its parts load immediately. Without
            // a delegate the callback is called directly.
            int oldCount = loadingsCount;
            loadingsCount += isLoading ? 1 : -1;

            if (ToggleLoadingScreen != null)
            {
                if (oldCount == 0 && loadingsCount > 0)
                {
                    ToggleLoadingScreen(true, callback);
                }
                else if (oldCount > 0 && loadingsCount == 0)
                {
                    ToggleLoadingScreen(false, callback);
                }
                else if(callback != null)
                    callback();
            }
            else
                callback();
        }
    }

}
