/*
 * Each level point on the map shows its level number, stars, bonus card and friend icons, and
 * swaps a Spine marker that reflects whether it is locked, finished or the active level. The
 * points also move one shared active-level pointer along waypoint paths between neighbouring
 * points, whenever the map's active level changes or a directional move is requested. Initialize
 * finds the map, the splash particle children and the points one level below and above, then
 * subscribes to map events. Each DoUpdate first advances any pointer transition and then updates
 * the click collider. Levels above 120 are treated as level 120.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DarkTonic.MasterAudio;
using Spine;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// FromThisLevel walks this point's TransitionPoints forward toward the next level; ToThisLevel
/// walks them backward and ends on this point.
/// </summary>
public enum LevelTransitionDirection
{
	FromThisLevel,
	ToThisLevel
}

public class LevelPointScript : MapInteractibleObject
{
	/// <summary>
	/// Neighbours are found by Level plus or minus one, and saved scores and table initialisers are
	/// indexed by Level - 1.
	/// </summary>
	public int Level;
	/// <summary>
	/// Offsets from this point's position that trace the path to the next level. The segment
	/// between level N and N+1 lives on level N in both directions.
	/// </summary>
	public List<Vector2> TransitionPoints;
	public GameObject ActiveLevelSpine;
	public GameObject FinishedLevelSpine;
	public GameObject LockedLevelSpine;
	public Sprite EmptyStar;
	public Sprite FilledStar;
	public Sprite BowtieStar;

	/// <summary>
	/// Current marker instance, destroyed or replaced whenever the displayed state changes.
	/// </summary>
	private GameObject MapMarker;
	private LazyMapPartCustom LazyMapMarkerInitializer;
	private MapScript map;
	private SpriteRenderer spriteRenderer;
	private float transitionSpeed;
	/// <summary>
	/// Either stays null when no point has the adjacent level number.
	/// </summary>
	private LevelPointScript previousLevel, nextLevel;
	/// <summary>
	/// Comes from the map, so every level point moves this same transform.
	/// </summary>
	private Transform activeLevelPointer;
	private bool isActivePrivate;
	/// <summary>
	/// Deactivating plays only the main splash. Activating plays all six effects and swaps in the
	/// active marker, but only for the first unplayed level. For example, with 7 saved scores only
	/// level 8 gets them; other activations just store the flag.
	/// </summary>
	public bool IsActive
	{
		get { return isActivePrivate; }
		set
		{
			int nextLevel = GameStateSaver.current.savedProperties.scoresByLevel.Count + 1;
			if (!value && isActivePrivate)
			{
				this.StarSplash.Play();
			}
			else if (value && !isActivePrivate && this.Level == nextLevel)
			{
				this.StarSplash.Play();
				this.StarSplash1.Play();
				this.StarSplash2.Play();
				this.StarSplash3.Play();
				this.CloverSplash1.Play();
				this.CloverSplash2.Play();

				// The transfer sound is skipped while the loading screen is showing.
				if (!LoadingScreenManager.Instance.IsEnabled)
				{
					MasterAudio.PlaySound("MapTransfer");
				}

				switchFromInactiveToActive();
			}

			isActivePrivate = value;
		}
	}

	/// <summary>
	/// True only on the point currently animating the pointer.
	/// </summary>
	private bool isInTransitionMode
	{
		get { return isInTransitionModeLocal; }
		set
		{
			isInTransitionModeLocal = value;
		}
	}
	private bool isInTransitionModeLocal;
	/// <summary>
	/// -1 or TransitionPoints.Count means the target is the path's end point rather than a
	/// waypoint.
	/// </summary>
	private int transitionPointIndex;
	private LevelTransitionDirection transitionDirection;
	/// <summary>
	/// Direction per axis, scaled so the longer axis moves at 1 unit and the pointer travels at
	/// transitionSpeed along it.
	/// </summary>
	private float transitionXStep;
	private float transitionYStep;
	private float transitionStartTime;
	private ParticleSystem StarSplash;
	private ParticleSystem StarSplash1;
	private ParticleSystem StarSplash2;
	private ParticleSystem StarSplash3;
	private ParticleSystem CloverSplash1;
	private ParticleSystem CloverSplash2;
	private GameObject friendsOnLevel;
	private bool colliderEnabled;
	/// <summary>
	/// Remembered so that markers created later get the same layer.
	/// </summary>
	private string sortingLayerName = null;

	/// <summary>
	/// InitializeLevelPointIsActive runs last because it needs the map, the pointer and the lazy
	/// initializer that are set up above it.
	/// </summary>
	protected override void Initialize()
	{
		MapTutorial.OnTutorialStartEnd += HandleOnTutorialStartEnd;

		map = GameObject.Find("Map").GetComponent<MapScript>();

		StarSplash = transform.FindChild("MapMrk_StarSplash").GetComponent<ParticleSystem>();
		StarSplash1 = transform.FindChild("MapMrk_StarSplash/MapMrk_StarSplash 1").GetComponent<ParticleSystem>();
		StarSplash2 = transform.FindChild("MapMrk_StarSplash/MapMrk_StarSplash 2").GetComponent<ParticleSystem>();
		StarSplash3 = transform.FindChild("MapMrk_StarSplash/MapMrk_StarSplash 3").GetComponent<ParticleSystem>();
		CloverSplash1 = transform.FindChild("MapMrk_StarSplash/MapMrk_CloverSplash01").GetComponent<ParticleSystem>();
		CloverSplash2 = transform.FindChild("MapMrk_StarSplash/MapMrk_CloverSplash02").GetComponent<ParticleSystem>();
		colliderEnabled = GetComponent<Collider2D>().enabled;

		transitionSpeed = map.TransitionSpeed;
		activeLevelPointer = map.ActiveLevelPointer;

		// The loop stops early once both neighbours are found.
		var levelPoints = FindObjectsOfType<LevelPointScript>();

		foreach (var point in levelPoints)
		{
			if (point.Level + 1 == Level)
			{
				this.previousLevel = point;

				if (nextLevel != null)
				{
					break;
				}
			}
			else if (point.Level - 1 == Level)
			{
				this.nextLevel = point;

				if (previousLevel != null)
				{
					break;
				}
			}
		}

		transform.FindChild("TextNumber").GetComponent<TextMesh>().text = Level.ToString();

		// Friend data may already be loaded; otherwise the event adds the icons later.
		if (map.LevelFriendsMapping != null)
		{
			AddFriendSprites();
		}

		map.OnFriendScoresLoaded += AddFriendSprites;
		map.OnActiveLevelLoaded += InitializeLevelPointIsActive;
		// The click only plays the "press" animation; MarkerAnimationComplete loads the level once
		// that animation finishes.
		OnMouseClickEvent += () =>
		{
			if (!MapUI.instance.AquireButtonPress()) return;

			MapMarker.GetComponent<SkeletonAnimation>().state.SetAnimation(0, "press", false);
			MasterAudio.PlaySound("ButtonMap1");
		};

		LazyMapMarkerInitializer = GetComponent<LazyMapPartCustom>();
		InitializeLevelPointIsActive();
	}

	void HandleOnTutorialStartEnd(bool isStarted)
	{
		// While the tutorial runs on this point's level, ignoreUIElements is set.
		ignoreUIElements = isStarted && MapTutorial.Level == Level;
	}

	/// <summary>
	/// Level 120 also counts as active when the map's active level is beyond 120. The pointer snaps
	/// here without animating. The inactive branch writes the backing field so no splash plays.
	/// </summary>
	private void InitializeLevelPointIsActive()
	{
		if (Level == map.ActiveLevel && Level <= 120
			|| (Level == 120 && map.ActiveLevel > 120))
		{
			IsActive = true;
			activeLevelPointer.position = new Vector3(transform.position.x, transform.position.y, activeLevelPointer.position.z);
		}
		else
		{
			isActivePrivate = false;
		}

		InitializeStarsAndTOTs();
		if (LazyMapMarkerInitializer != null)
		{
			// The lambda reads map.ActiveLevel when the initializer invokes it, not when it is
			// assigned.
			LazyMapMarkerInitializer.GameObjectCreator = () => CreateMapMarker(map.ActiveLevel);
			LazyMapMarkerInitializer.UpdateObject();
		}
	}

	/// <summary>
	/// Moving the pointer first means the collider check sees any active-level change made this
	/// frame.
	/// </summary>
	protected override void DoUpdate()
	{
		UpdateActiveLevelPointer();
		UpdateCollider();
	}

	private void OnDrawGizmos()
	{
		Gizmos.color = Color.blue;
		Gizmos.DrawSphere(transform.position, 0.3f);
		Gizmos.color = Color.red;

		if (TransitionPoints != null)
		{
			foreach (var point in TransitionPoints)
			{
				Gizmos.DrawSphere(transform.position + new Vector3(point.x, point.y), 0.2f);
			}
		}
	}

	private void OnDestroy()
	{
		MapTutorial.OnTutorialStartEnd -= HandleOnTutorialStartEnd;
	}

	/// <summary>
	/// Searches objects tagged LevelPoint for the static MapScript.MapLevel and returns
	/// Vector3.zero if no point matches.
	/// </summary>
	public static Vector3 GetPositionOfActiveLevel()
	{
		GameObject[] levelPoints = GameObject.FindGameObjectsWithTag("LevelPoint");

		foreach (var point in levelPoints)
		{
			LevelPointScript script = point.GetComponent<LevelPointScript>();
			if (script != null && script.Level == MapScript.MapLevel)
			{
				return point.transform.position;
			}
		}

		return Vector3.zero;
	}

	/// <summary>
	/// Stores the layer for future markers, then applies it to the current marker and the number
	/// text.
	/// </summary>
	public void SetSortingLayerName(string sortingLayerName)
	{
		this.sortingLayerName = sortingLayerName;

		if (MapMarker != null)
		{
			MapMarker.GetComponent<Renderer>().sortingLayerName = sortingLayerName;
		}

		transform.FindChild("TextNumber").GetComponent<Renderer>().sortingLayerName = sortingLayerName;
	}

	private void SetTransition(LevelTransitionDirection direction)
	{
		// The pointer starts moving one second later; UpdateActiveLevelPointer waits until then.
		transitionStartTime = Time.time + 1f;

		transitionDirection = direction;

		isInTransitionMode = true;

		if (TransitionPoints.Count > 0)
		{
			if (direction == LevelTransitionDirection.FromThisLevel)
			{
				transitionPointIndex = 0;
			}
			else
			{
				transitionPointIndex = TransitionPoints.Count - 1;
			}
		}
		else
		{
			// With no waypoints the pointer heads straight for the end point.
			transitionPointIndex = -1;
		}

		Vector2 targetPoint = GetTargetTransitionPosition();

		// The first segment starts from wherever the pointer is now, not from this point.
		UpdateTransitionSteps(new Vector2(activeLevelPointer.position.x, activeLevelPointer.position.y), targetPoint);
	}

	/// <summary>
	/// Example: delta (3, -6) has |x| &lt; |y|, so xStep = 3/6 = 0.5 and yStep = -1.
	/// </summary>
	private void UpdateTransitionSteps(Vector2 fromPoint, Vector2 toPoint)
	{
		Vector2 delta = toPoint - fromPoint;

		if (Math.Abs(delta.x) < Math.Abs(delta.y))
		{
			transitionXStep = Math.Sign(delta.x) * Math.Abs(delta.x) / Math.Abs(delta.y);
			transitionYStep = Math.Sign(delta.y);
		}
		else
		{
			transitionXStep = Math.Sign(delta.x);
			transitionYStep = (Math.Sign(delta.y) * Math.Abs(delta.y)) / Math.Abs(delta.x);
		}
	}

	private void UpdateActiveLevelPointer()
	{
		// Nothing happens during the start delay of a pending transition.
		if (transitionStartTime > Time.time)
		{
			return;
		}

		// Only the active, idle point starts a move.
		if (!isInTransitionMode && IsActive && (map.ActiveLevel != Level || map.MoveDirection != null))
		{
			// Without a directional request, a lower active level means moving back.
			bool moveToPreviousLevel = map.ActiveLevel < Level;

			if (map.MoveDirection != null)
			{
				bool? result;
				HandleMapMoveDirection(out result);
				// No neighbour lies in the requested direction, so the move is acknowledged with
				// the level unchanged.
				if (result == null)
				{
					map.MoveApplied(map.ActiveLevel);
					return;
				}

				moveToPreviousLevel = result.Value;

				if (moveToPreviousLevel)
				{
					map.MoveApplied(map.ActiveLevel - 1);
				}
				else
				{
					map.MoveApplied(map.ActiveLevel + 1);
				}
			}

			// Moving back hands the animation to the previous point, which walks its own path in
			// reverse. Moving forward only animates up to level 120.
			if (moveToPreviousLevel)
			{
				previousLevel.SetTransition(LevelTransitionDirection.ToThisLevel);
			}
			else if (map.ActiveLevel <= 120)
			{
				SetTransition(LevelTransitionDirection.FromThisLevel);
			}

			IsActive = false;

			if (LazyMapMarkerInitializer != null)
			{
				// This point now shows the finished marker.
				LazyMapMarkerInitializer.GameObjectCreator = () =>
				{
					MapMarker = (GameObject)Instantiate(FinishedLevelSpine);
					setMapMarker();
					return MapMarker;
				};
				LazyMapMarkerInitializer.UpdateObject();
			}
		}
		else if (isInTransitionMode)
		{
			var targetPoint = GetTargetTransitionPosition();

			Vector3 position = activeLevelPointer.position;
			// Example: xStep 0.5, speed 4 and a frame of 0.02 s move the pointer 0.04 units in x.
			float newX = position.x + transitionXStep * transitionSpeed * Time.smoothDeltaTime;
			float newY = position.y + transitionYStep * transitionSpeed * Time.smoothDeltaTime;

			// Each axis is clamped so the pointer cannot overshoot the target.
			if ((transitionXStep > 0 && newX > targetPoint.x) ||
				(transitionXStep < 0 && newX < targetPoint.x))
			{
				newX = targetPoint.x;
			}

			if ((transitionYStep > 0 && newY > targetPoint.y) ||
				(transitionYStep < 0 && newY < targetPoint.y))
			{
				newY = targetPoint.y;
			}

			if (GlobalVar.areFloatsEqual(newX, targetPoint.x) && GlobalVar.areFloatsEqual(newY, targetPoint.y))
			{
				newX = targetPoint.x;
				newY = targetPoint.y;

				// Forward paths end when the index reaches Count after the last waypoint; backward
				// paths end once it falls below 0.
				if (transitionPointIndex < 0 ||
					(transitionDirection == LevelTransitionDirection.FromThisLevel && transitionPointIndex == TransitionPoints.Count) ||
					(transitionDirection == LevelTransitionDirection.ToThisLevel && transitionPointIndex < 0))
				{
					isInTransitionMode = false;
					// The map is notified before the destination point becomes active, which
					// starts its effects and marker swap.
					map.TransitionFinished();

					if (transitionDirection == LevelTransitionDirection.ToThisLevel)
					{
						this.IsActive = true;
					}
					else
					{
						nextLevel.IsActive = true;
					}
				}
				else
				{
					if (transitionDirection == LevelTransitionDirection.FromThisLevel)
					{
						transitionPointIndex++;
					}
					else
					{
						transitionPointIndex--;
					}

					// The next segment's steps are computed from the target just reached.
					Vector2 newTargetPosition = GetTargetTransitionPosition();
					UpdateTransitionSteps(targetPoint, newTargetPosition);
				}
			}

			activeLevelPointer.position = new Vector3(newX, newY, activeLevelPointer.position.z);
		}
	}

	/// <summary>
	/// The active level gets the glowing active marker, except at 120, which shows the finished
	/// one. Lower levels show finished and higher ones locked. Any previous marker is destroyed
	/// first.
	/// </summary>
	private GameObject CreateMapMarker(int activeLevel)
	{
		if (this.Level == activeLevel)
		{
			if (activeLevel == 120)
			{
				try
				{
					Destroy(MapMarker);
				}
				finally
				{
					MapMarker = (GameObject)Instantiate(FinishedLevelSpine);
					setMapMarker();
				}
			}
			else
			{
				try
				{
					Destroy(MapMarker);
				}
				finally
				{
					MapMarker = (GameObject)Instantiate(ActiveLevelSpine);
					setMapMarker("glow_idle");
				}
			}
		}
		else if (Level < activeLevel)
		{
			try
			{
				Destroy(MapMarker);
			}
			finally
			{
				MapMarker = (GameObject)Instantiate(FinishedLevelSpine);
			}
			setMapMarker();
		}
		else
		{
			try
			{
				Destroy(MapMarker);
			}
			finally
			{
				MapMarker = (GameObject)Instantiate(LockedLevelSpine);
			}
			setMapMarker();
		}

		return MapMarker;
	}

	/// <summary>
	/// Sets the lazy creator to build the active marker with its glow loop, then refreshes the
	/// marker.
	/// </summary>
	private void switchFromInactiveToActive()
	{
		if (LazyMapMarkerInitializer != null)
		{
			LazyMapMarkerInitializer.GameObjectCreator = () =>
			{
				MapMarker = (GameObject)Instantiate(ActiveLevelSpine);
				setMapMarker("glow_idle");
				return MapMarker;
			};
			LazyMapMarkerInitializer.UpdateObject();
		}
	}

	/// <summary>
	/// Parents the marker at this point's origin, applies the remembered layer and optionally loops
	/// a named animation.
	/// </summary>
	private void setMapMarker(string animationName = null)
	{
		MapMarker.transform.parent = transform;
		MapMarker.transform.localPosition = Vector3.zero;

		// set layer if previously selected
		if (sortingLayerName != null)
		{
			MapMarker.GetComponent<Renderer>().sortingLayerName = sortingLayerName;
		}

		SkeletonAnimation marker = MapMarker.GetComponent<SkeletonAnimation>();
		if (marker != null)
		{
			Spine.Animation loopAnimation = (animationName != null)
				? marker.state.Data.skeletonData.FindAnimation(animationName) : null;

			if (loopAnimation != null)
				marker.state.SetAnimation(0, loopAnimation, true);

			// The handler is removed before it is added, so repeated calls leave exactly one
			// subscription.
			marker.state.Complete -= MarkerAnimationComplete;
			marker.state.Complete += MarkerAnimationComplete;
		}
	}

	private void UpdateCollider()
	{
		// The collider is touched only when the desired state changes; only levels up to the
		// active level can be clicked.
		if (colliderEnabled != Level <= map.ActiveLevel)
		{
			colliderEnabled = Level <= map.ActiveLevel;
			GetComponent<Collider2D>().enabled = colliderEnabled;
		}
	}

	/// <summary>
	/// Rebuilds the friend group from scratch and places it 1.2 units above the point.
	/// </summary>
	private void AddFriendSprites()
	{
		if (transform == null) return;
		if (friendsOnLevel != null)
		{
			Destroy(friendsOnLevel);
			friendsOnLevel = null;
		}

		List<string> tmp;
		if (map.LevelFriendsMapping.TryGetValue(Level, out tmp) && tmp != null)
		{
			friendsOnLevel = new GameObject();
			var group = friendsOnLevel.AddComponent<MapFriendsGroup>();
			group.AddFriends(tmp);

			friendsOnLevel.gameObject.name = "FriendsOnLevel";
			friendsOnLevel.transform.parent = this.transform;
			friendsOnLevel.transform.localPosition = new Vector3(0, 1.2f);
		}
	}

	/// <summary>
	/// A level counts as played when scoresByLevel has at least Level entries. Reaching target3 on
	/// a level missing from AwardedLevels shows three bowtie stars. Otherwise star one is always
	/// filled, and stars two and three fill at target2 and target3. Example: with targets
	/// 1000/2000, a score of 1500 on an awarded level gives filled, filled, empty.
	/// </summary>
	private void InitializeStarsAndTOTs()
	{
		if (GameStateSaver.current.savedProperties.scoresByLevel.Count >= this.Level)
		{
			Sprite star1Sprite = null, star2Sprite = null, star3Sprite = null;
			TableInitialiser initData = GlobalVar.tableInitialisers[this.Level - 1];
			if (GameStateSaver.current.savedProperties.scoresByLevel[this.Level - 1] >= initData.target3 &&
				!GameStateSaver.current.savedProperties.AwardedLevels.Contains(Level))
			{
				star1Sprite = BowtieStar;
				star2Sprite = BowtieStar;
				star3Sprite = BowtieStar;
			}
			else
			{
				star1Sprite = FilledStar;
				star2Sprite = GameStateSaver.current.savedProperties.scoresByLevel[this.Level - 1] >= initData.target2
					? FilledStar
					: EmptyStar;
				star3Sprite = GameStateSaver.current.savedProperties.scoresByLevel[this.Level - 1] >= initData.target3
					? FilledStar
					: EmptyStar;
			}
			transform.FindChild("Star1").GetComponent<SpriteRenderer>().sprite = star1Sprite;
			transform.FindChild("Star2").GetComponent<SpriteRenderer>().sprite = star2Sprite;
			transform.FindChild("Star3").GetComponent<SpriteRenderer>().sprite = star3Sprite;

			// The bonus card is hidden once reached or for levels up to TOT_UNLOCK_LEVEL.
			if (GameStateSaver.current.savedProperties.TOTreachedLevels.Contains(this.Level)
				|| Level < GlobalVar.TOT_UNLOCK_LEVEL + 1)
			{
				transform.FindChild("totCard").GetComponent<SpriteRenderer>().sprite = null;
			}
		}
		else
		{
			// Unplayed levels show no stars and no card.
			transform.FindChild("Star1").GetComponent<SpriteRenderer>().sprite = null;
			transform.FindChild("Star2").GetComponent<SpriteRenderer>().sprite = null;
			transform.FindChild("Star3").GetComponent<SpriteRenderer>().sprite = null;
			transform.FindChild("totCard").GetComponent<SpriteRenderer>().sprite = null;
		}

	}

	/// <summary>
	/// Picks the neighbour lying in the requested direction. True means the previous point, false
	/// the next, and null means neither.
	/// </summary>
	private void HandleMapMoveDirection(out bool? moveToPreviousLevel)
	{
		moveToPreviousLevel = null;

		bool? bPreviousLevelIsUpper = null;
		bool? bNextLevelIsUpper = null;
		bool? bPreviousLevelIsRight = null;
		bool? bNextLevelIsRight = null;

		if (previousLevel != null)
		{
			bPreviousLevelIsUpper = (previousLevel.transform.position.y > transform.position.y);
			bPreviousLevelIsRight = (previousLevel.transform.position.x > transform.position.x);
		}

		if (nextLevel != null)
		{
			bNextLevelIsUpper = (nextLevel.transform.position.y > transform.position.y);
			bNextLevelIsRight = (nextLevel.transform.position.x > transform.position.x);
		}

		switch (map.MoveDirection.Value)
		{
			case MapMoveDirection.Down:

				// If both neighbours lie below, the previous point wins; if both lie above, the
				// result is null. Otherwise the one below is chosen. With a single neighbour, it
				// is chosen only if it lies below.
				if (bPreviousLevelIsUpper != null && bNextLevelIsUpper != null)
				{
					if (!bPreviousLevelIsUpper.Value && !bNextLevelIsUpper.Value)
					{
						moveToPreviousLevel = true;
					}
					else if (bPreviousLevelIsUpper.Value && bNextLevelIsUpper.Value)
					{
						// not true
					}
					else
					{
						moveToPreviousLevel = !bPreviousLevelIsUpper.Value;
					}
				}
				else if ((bPreviousLevelIsUpper == null && bNextLevelIsUpper == null) ||
					(bPreviousLevelIsUpper != null && bPreviousLevelIsUpper.Value) ||
					(bNextLevelIsUpper != null && bNextLevelIsUpper.Value))
				{
					// not true
				}
				else
				{
					moveToPreviousLevel = (bPreviousLevelIsUpper != null);
				}

				break;

			case MapMoveDirection.Up:
				// If both neighbours lie above, the next point wins; otherwise this mirrors the
				// Down case.
				if (bPreviousLevelIsUpper != null && bNextLevelIsUpper != null)
				{
					if (bPreviousLevelIsUpper.Value && bNextLevelIsUpper.Value)
					{
						moveToPreviousLevel = false;
					}
					else if (!bPreviousLevelIsUpper.Value && !bNextLevelIsUpper.Value)
					{
						// not true
					}
					else
					{
						moveToPreviousLevel = bPreviousLevelIsUpper.Value;
					}
				}
				else if ((bPreviousLevelIsUpper == null && bNextLevelIsUpper == null) ||
					(bPreviousLevelIsUpper != null && !bPreviousLevelIsUpper.Value) ||
					(bNextLevelIsUpper != null && !bNextLevelIsUpper.Value))
				{
					// not true
				}
				else
				{
					moveToPreviousLevel = (bNextLevelIsUpper == null);
				}

				break;

			case MapMoveDirection.Left:

				// Same as Down, using left and right instead of below and above.
				if (bPreviousLevelIsRight != null && bNextLevelIsRight != null)
				{
					if (!bPreviousLevelIsRight.Value && !bNextLevelIsRight.Value)
					{
						moveToPreviousLevel = true;
					}
					else if (bPreviousLevelIsRight.Value && bNextLevelIsRight.Value)
					{
						// not true
					}
					else
					{
						moveToPreviousLevel = !bPreviousLevelIsRight.Value;
					}
				}
				else if ((bPreviousLevelIsRight == null && bNextLevelIsRight == null) ||
					(bPreviousLevelIsRight != null && bPreviousLevelIsRight.Value) ||
					(bNextLevelIsRight != null && bNextLevelIsRight.Value))
				{
					// not true
				}
				else
				{
					moveToPreviousLevel = (bPreviousLevelIsRight != null);
				}

				break;

			case MapMoveDirection.Right:
				// Same as Up, using right and left instead of above and below.
				if (bPreviousLevelIsRight != null && bNextLevelIsRight != null)
				{
					if (bPreviousLevelIsRight.Value && bNextLevelIsRight.Value)
					{
						moveToPreviousLevel = false;
					}
					else if (!bPreviousLevelIsRight.Value && !bNextLevelIsRight.Value)
					{
						// not true
					}
					else
					{
						moveToPreviousLevel = bPreviousLevelIsRight.Value;
					}
				}
				else if ((bPreviousLevelIsRight == null && bNextLevelIsRight == null) ||
					(bPreviousLevelIsRight != null && !bPreviousLevelIsRight.Value) ||
					(bNextLevelIsRight != null && !bNextLevelIsRight.Value))
				{
					// not true
				}
				else
				{
					moveToPreviousLevel = (bNextLevelIsRight == null);
				}
				break;
		}
	}

	/// <summary>
	/// At an end point, forward paths target the next point and backward paths target this point.
	/// Otherwise the target is this point plus the waypoint offset.
	/// </summary>
	private Vector2 GetTargetTransitionPosition()
	{
		if (transitionPointIndex < 0 || transitionPointIndex == TransitionPoints.Count)
		{
			if (transitionDirection == LevelTransitionDirection.FromThisLevel)
			{
				return nextLevel.transform.position;
			}

			return transform.position;
		}

		return new Vector2(transform.position.x, transform.position.y) + TransitionPoints[transitionPointIndex];
	}

	/// <summary>
	/// Any other name yields an empty string.
	/// </summary>
	private string nextIdleAnimationForInactive(string previousAnimation)
	{
		string result = string.Empty;
		switch (previousAnimation)
		{
			case "idle_noMovement":
				result = randomizeNextAnimation(0);
				break;
			case "swipe":
				result = randomizeNextAnimation(1);
				break;
			default:
				break;
		}
		return result;
	}

	/// <summary>
	/// Range(0, 100) gives 0 to 99. After idle the swipe chance is 10%; after a swipe it is 2%.
	/// </summary>
	private string randomizeNextAnimation(int previous)
	{
		string result = string.Empty;
		int random = UnityEngine.Random.Range(0, 100);

		if (previous == 0)
		{ //idle_noMovement
			if (random < 90)
			{
				result = "idle_noMovement";
			}
			else
			{
				result = "swipe";
			}
		}
		else
		{ //swipe
			if (random < 98)
			{
				result = "idle_noMovement";
			}
			else
			{
				result = "swipe";
			}
		}
		return result;
	}

	private void MarkerAnimationComplete(Spine.AnimationState state, int trackIndex, int loop)
	{
		// The string form of the finished state is compared to animation names. "press" loads this
		// level, and the idle animations chain into a randomly chosen next one.
		string previousAnimation = state.ToString();
		if (previousAnimation == "press")
		{
			map.LoadLevel(this.Level);
		}
		else if (previousAnimation == "idle_noMovement" ||
			previousAnimation == "swipe")
		{
			this.MapMarker.GetComponent<SkeletonAnimation>().state.SetAnimation(0, nextIdleAnimationForInactive(previousAnimation), false);
		}
	}
}
