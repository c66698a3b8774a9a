/*
 * Drives one piece on the match board. When the piece spawns it picks its color and type, and it
 * keeps its Spine skin and animation in step with that state. It turns taps and drags into calls
 * on the shared Board, and it plays and cleans up the piece's explosion. The type lives in two
 * integer fields used as bit flags: isSpecial for blockers and goal pieces, and isBomb for
 * striped, bomb and super pieces. skinSelector maps these flags, together with the color string,
 * to a skin. turnExplosionOn starts an explosion; the Spine PercentCompleted and Complete handlers
 * then clear Board.isAnimatingExplosion, move the piece to Board.removedClovers and re-enable
 * input.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using DarkTonic.MasterAudio;
using Spine.Unity;


/// <summary>
/// Every place that swaps the skeleton removes and then re-adds checkForAnimationPercentEnd and
/// checkForAnimationEnd, which keeps one subscription each. The removal path in
/// checkForAnimationEnd unsubscribes both again.
/// </summary>
public class Clover : MonoBehaviour {
	/// <summary>
	/// Static, so one flag blocks taps on every piece at once; OnMouseDown checks it before Board's
	/// own pause and swipe flags.
	/// </summary>
	public static bool isForbidenToTap=false;
	/// <summary>
	/// setPrefabClover can replace cloverSpine at runtime. iceCoverSpine is tested for null, in
	/// place of isSpecial, to tell whether an ice cover is attached.
	/// </summary>
	public GameObject cloverSpine, iceCoverSpine, explosionSpine;
	public SkeletonAnimation cloverSkeleton;
	/// <summary>
	/// Four mega explosion effects, rotated by megaExplosionActivate. All four, and explosionSpine,
	/// are deactivated when a removal animation completes.
	/// </summary>
	public GameObject mExp1,mExp2,mExp3,mExp4, cloverHalo;
	/// <summary>
	/// Update copies this into the skeleton every frame; it is set to false when a removal
	/// animation completes.
	/// </summary>
	public bool isRendering = false;

	/// <summary>
	/// Drop start and target in board cells. changePositionAndReferences sets both along with
	/// startTime. Spawning matches toPos against the level's layout positions.
	/// </summary>
	public Vector3 fromPos = new Vector3(-1,-1,-1);
	public Vector3 toPos;
	public float startTime;
	/// <summary>
	/// Set when a tap or the remove booster selects the piece; createClover clears it.
	/// </summary>
	public bool isMatched = false;
	/// <summary>
	/// Holds one of the names that detectColor and detectColorForIndex know, such as "Red" or
	/// "Special". Same-color checks among neighbours compare this string directly.
	/// </summary>
	public string color = string.Empty;
	/// <summary>
	/// isBomb is a bit set: bits 1, 2, 4 and 8 mark striped pieces, 16 a bomb and 32 the super
	/// piece; see isStripedClover, isBombClover and isSuperBomb.
	/// </summary>
	public byte isBomb, isSideAffected;
	// 0 - normal. Ice is not special - just a way to avoid so many simultaneous conditions
	public int isSpecial = 0;
	/// <summary>
	/// detectNeighbours fills this with up to eight surrounding pieces, diagonals included.
	/// </summary>
	public List<Clover> neighbours = new List<Clover>();
	[HideInInspector]
	public Transform scoreText;
	/// <summary>
	/// Cache behind the board property. Only checkForAnimationEnd reads it directly, and there it
	/// may still be null.
	/// </summary>
	private Board boardLocal = null;

	/// <summary>
	/// Color byte applied when the pop-up star animation CLOVER_ANIMATIONS[37] raises its percent
	/// event. A value of 0 means none, and the star then makes the piece striped instead.
	/// </summary>
	public byte newColor=0;


	// Position (X) of the {@link Clover}
	public float xCoord {
		// Local position, read as cell coordinates; OnMouseDown rounds it to index cloverMatrix.
		get{return this.transform.localPosition.x;}
	}

	// Position (Y) of the {@link Clover}
	public float yCoord {
		get{return this.transform.localPosition.y;}
	}

	public string cloverSkin{
		get {
			return cloverSkeleton.initialSkinName;
		}
		set {
			// Setting a skin rebuilds the look from the setup pose and then restarts the idle for
			// the current isSpecial, so set isSpecial before assigning a skin.
			cloverSkeleton.skeleton.SetSkin(cloverSkeleton.skeleton.data.FindSkin(value));
			cloverSkeleton.skeleton.SetToSetupPose();

			cloverAnimationIdleInstant(false);

			// Removing before adding keeps exactly one subscription, even though this setter runs
			// many times.
			cloverSkeleton.state.PercentCompleted -= checkForAnimationPercentEnd;
			cloverSkeleton.state.PercentCompleted += checkForAnimationPercentEnd;

			cloverSkeleton.state.Complete -= checkForAnimationEnd;
			cloverSkeleton.state.Complete += checkForAnimationEnd;

		}
	}

	public string explosionSkin{
		get {
            return explosionSpine.GetComponent<SkeletonAnimation>().initialSkinName;
		}
		set {
			
            SkeletonAnimation explosion = explosionSpine.GetComponent <SkeletonAnimation>();
            // If the effect object has no SkeletonAnimation, the assignment does nothing.
            if (explosion != null)
            {
                explosion.skeleton.SetSkin(explosion.skeleton.data.FindSkin(value));

                explosion.skeleton.SetToSetupPose();
            }
		}
	}

	public string cloverAnimation{
		get {
			return cloverSkeleton.AnimationName;
		}
		set {
			// Plays once on track 0, replacing whatever track 0 held, then resets the bones to the
			// setup pose.
			cloverSkeleton.state.SetAnimation(0, value, false);
			cloverSkeleton.skeleton.SetToSetupPose();
		}
	}

	public string iceAnimation{
		get {
			return iceCoverSpine.GetComponent<SkeletonAnimation>().AnimationName;
		}
		set {
			SkeletonAnimation ice =iceCoverSpine.GetComponent <SkeletonAnimation>();
			// Same behaviour as cloverAnimation, but on the ice cover's skeleton; the cover must
			// be attached.
			ice.state.SetAnimation(0, value, false);
			ice.skeleton.SetToSetupPose();
		}
	}


	public Board board{
		get{
			// Looked up once by the GameObject name "Board" and cached; later reads reuse
			// boardLocal.
			if(boardLocal==null){
				boardLocal=GameObject.Find("Board").GetComponent<Board>();
			}
			return boardLocal;
		}
	}


	public void cloverAnimationAddAfterCurrent(int indexInTheList, string animation, bool loop, float delay){
		// Queues the animation on the given track after the current entry, passing the delay
		// straight to Spine.
		cloverSkeleton.state.AddAnimation(indexInTheList,animation, loop, delay);
	}

	public  void cloverAnimationSetInstant(string animation, bool loop){
		// An animation name missing from the skeleton data is ignored, and the current animation
		// keeps running.
		Spine.Animation a=cloverSkeleton.state.Data.skeletonData.FindAnimation(animation);
		if(a!=null){
			cloverSkeleton.state.SetAnimation(0, animation, loop);
			// For pieces with the bomb bit 16, slots are reset to the setup pose after the switch.
			if(isBombClover()){
				cloverSkeleton.skeleton.SetSlotsToSetupPose();
			}
		}

	}


	private void Awake () { 
		// The score label is the child named "Text"; AnimateScore needs it.
		scoreText = this.transform.FindChild ("Text");
		// Caches the skeleton of the spine assigned in the Inspector; setPrefabClover replaces
		// both later.
		cloverSkeleton=cloverSpine.GetComponent<SkeletonAnimation>();
	}

	private void tintClover () {

		// Sets the skeleton color to full red, full green and zero blue, which tints it yellow.
		cloverSkeleton.skeleton.R =1f;
		cloverSkeleton.skeleton.G =1;
		cloverSkeleton.skeleton.B =0;
	}

	private void Update () {
		// Runs every frame, so any other change to valid is overwritten on the next frame.
		cloverSkeleton.valid=isRendering;
	}

	public void AnimateScore (int score) { 
		// Starts the score label animation at this piece's world position.
		scoreText.GetComponent<AnimateScore>().StartAnimating(transform.position, score);
	}


	// Generate {@link Clover} at its target position.
	// If {@link Board} is not already started, a random {@link Clover} will be generated. 
	// Else, the ordered Clover for this position is generated if there is one.
	public void InitializeClover () { 
		// Ordered entries store cell x and y plus a color byte in z. The first entry whose rounded
		// position equals toPos fixes the color; for example, (3, 5, 16) spawns a red piece at
		// cell 3,5. Before the board starts, or when the list is empty, the color is random.
		if (board.isStarted && GlobalVar.orderedClovers.Count != 0) { 
			foreach (Vector3 ordered in GlobalVar.orderedClovers) { 
				if (Mathf.RoundToInt(toPos.x) == Mathf.RoundToInt(ordered.x) &&
					Mathf.RoundToInt(toPos.y) == Mathf.RoundToInt(ordered.y)) {
					createClover ((byte)Mathf.RoundToInt (ordered.z));
					return;
				}
			}
		}
		createClover ();
	}

	public void createClover(byte isOrdered=255, int isCreateSpecial=0, bool keepBomb=false){
		// The integer overload excludes the upper bound, so with numberOfColors 5 the index is 0
		// to 4.
		int colorIndex= UnityEngine.Random.Range(0,GlobalVar.numberOfColors);
		// On level 1, every piece is forced to index 2 while more than three moves remain.
		if(GlobalVar.level==1 &&  board.movesLeft>3){
			colorIndex=2; //yellow
		}

		// boardState counts pieces per color index. The branches below that turn the piece into a
		// special move this count from the random index to the new one.
		board.boardState[colorIndex]++;
		color = GlobalVar.CLOVER_SKINS[colorIndex];

		isMatched = false;
		isSideAffected =0;
		// keepBomb lets a respawned piece keep its striped or bomb bits.
		if(!keepBomb){
			isBomb=0;
		}
		isSpecial=0;
		// 255 means no ordered color. Any other value goes to changeColor; 64, for example, also
		// makes the piece a super piece.
		if(isOrdered!=255){
			changeColor(isOrdered);
		}
		// Decrements the random color, sets isSpecial and color, then increments the new color's
		// index; for example, 128 gives "Special", which is index 7.
		if(isCreateSpecial!=0){
			board.boardState[colorIndex]--;
			switch (isCreateSpecial) {
			case 1:
				isSpecial = 1; //pinecone
				color = colorToString (128);
				break;
			case 1024:
				isSpecial = 1024; //THE TOT
				// The TOT takes board.colorOfTOT as its color index instead of the random one.
				color=GlobalVar.CLOVER_SKINS[board.colorOfTOT];
				break;
			case 128:
				isSpecial = 128; //EVIL
				color = colorToString (128);
				break;
			case 256:
				isSpecial = 256; //EVIL
				color = colorToString (128);
				break;
			case 512:
				isSpecial = 512; //EVIL
				color = colorToString (128);
				break;
			} 

			board.boardState[detectColorForIndex()]++;
		}
		// The skin is chosen here; the layout checks below may change the type and skin again.
		skinSelector ();

		// Layout placement applies only once the board has started. Each list holds cell
		// positions, matched after rounding both coordinates, and for some lists z carries a type.
		if (board.isStarted) { 
			foreach (Vector3 v in GlobalVar.initialPineconesPositions) {
				// Under the pinecone goal, a matching cell becomes a pinecone and returns, so the
				// ice, stump and stone lists are never checked for it.
				if(GlobalVar.goal==2){ //pinecone goal
					if (Mathf.RoundToInt(toPos.x) == Mathf.RoundToInt(v.x) && Mathf.RoundToInt(toPos.y) == Mathf.RoundToInt(v.y)) {
						isSpecial = 1; //pinecone
						color = colorToString (128);
						board.boardState[colorIndex]--;
						board.boardState[detectColorForIndex()]++;

						skinSelector ();
						return;
					}
				}
				else if(GlobalVar.goal==5){ //evil goal
					// Under the evil goal, the z value of the matching entry selects the evil
					// kind: 128, 256 or 512.
					if (Mathf.RoundToInt(toPos.x) == Mathf.RoundToInt(v.x) && Mathf.RoundToInt(toPos.y) == Mathf.RoundToInt(v.y)) {
						color = colorToString (128);
						board.boardState[colorIndex]--;
						board.boardState[detectColorForIndex()]++;
						switch (Mathf.RoundToInt(v.z)) {
						case 128:
							isSpecial = 128; //EVIL
							break;
						case 256:
							isSpecial = 256; //EVIL
							break;
						case 512:
							isSpecial = 512; //EVIL
							break;
						} 

						skinSelector ();
						return;
					}
				}

			}

			// A frozen cell reuses an attached ice cover or takes one from the pool, parents it
			// under this piece and hooks checkForIceAnimationEnd once. Returning here leaves the
			// random color and skin in place under the cover.
			foreach (Vector2 v in GlobalVar.frozenItems) { //ICE
				if(Mathf.RoundToInt(toPos.x) == Mathf.RoundToInt(v.x) && Mathf.RoundToInt(toPos.y) == Mathf.RoundToInt(v.y)) {
					if (iceCoverSpine == null) {
						iceCoverSpine = CloversPool.GetIce ();
					}
					Debug.Log ("Ice cover created at (" + Mathf.RoundToInt (v.x) + ", " + Mathf.RoundToInt (toPos.y) + ") " + iceCoverSpine);
					
					iceCoverSpine.transform.parent = this.gameObject.transform;
					// Negative local z places the cover slightly toward the camera, relative to
					// the piece.
					iceCoverSpine.transform.localPosition = new Vector3 (0, -0.4825f, -0.5f);
					iceCoverSpine.GetComponent<SkeletonAnimation> ().state.Complete -= checkForIceAnimationEnd;
					iceCoverSpine.GetComponent<SkeletonAnimation> ().state.Complete += checkForIceAnimationEnd;
					isSpecial = 2;
					return;
				}
			}

			// Stump matches do not return, so a later stump or stone entry for the same cell
			// overrides this one. The clover skeleton is replaced by the bush prefab, and its skin
			// is then selected.
			foreach (Vector3 v in GlobalVar.stumps) { //STUMPS
				if(Mathf.RoundToInt(toPos.x) == Mathf.RoundToInt(v.x) && Mathf.RoundToInt(toPos.y) == Mathf.RoundToInt(v.y)) {
					color = colorToString (128);
					board.boardState[colorIndex]--;
					board.boardState[detectColorForIndex()]++;
					switch (Mathf.RoundToInt(v.z)) {
					case 4:
						isSpecial = 4; 
						break;
					case 8:
						isSpecial = 8; 
						break;
					case 16:
						isSpecial = 16; 
						break;

					} 
					// Destroy runs before setPrefabClover reassigns cloverSpine, so the old object
					// is the one destroyed.
					Destroy (cloverSpine);

					setPrefabClover (CloversPool.GetCloverBush());

					skinSelector ();
				}

			}	 

			// Stone cells keep the current skeleton and change only isSpecial, the color count and
			// the skin; z gives the kind.
			foreach (Vector3 v in GlobalVar.stonedClovers) { //STONED
				if(Mathf.RoundToInt(toPos.x) == Mathf.RoundToInt(v.x) && Mathf.RoundToInt(toPos.y) == Mathf.RoundToInt(v.y)) {
					color = colorToString (128);
					board.boardState[colorIndex]--;
					board.boardState[detectColorForIndex()]++;
					switch (Mathf.RoundToInt(v.z)) {
					case 128:
						isSpecial = 128; 
						break;
					case 256:
						isSpecial = 256; 
						break;
					case 512:
						isSpecial = 512; 
						break;

					} 

					skinSelector ();
				}

			}	 


			// The booster's extra super piece sits in the last ordered entry. The first spawn at
			// that cell removes the entry and clears the flag, so it is used only once.
			if (GlobalVar.preStartBoosterExtraSuperClover) {
				if (GlobalVar.areFloatsEqual (GlobalVar.orderedClovers [GlobalVar.orderedClovers.Count - 1].x, this.toPos.x))
					if (GlobalVar.areFloatsEqual (GlobalVar.orderedClovers [GlobalVar.orderedClovers.Count - 1].y, this.toPos.y)) {
						GlobalVar.orderedClovers.RemoveAt (GlobalVar.orderedClovers.Count - 1);
						GlobalVar.preStartBoosterExtraSuperClover = false;
					}
			}
		}
	}

	public void changePositionAndReferences(int srcX, int srcY, int dstX, int dstY) {
		// Only records the drop data and updates the matrix.
		startTime=Time.time;
		toPos=new Vector3(dstX,dstY, 0);
		fromPos=new Vector3(srcX,srcY, 0);
		// Example: srcX 2 and srcY 8 with columnTop[2] equal to 6 clears cloverMatrix[2,6] instead
		// of row 8.
		if(srcY>board.columnTop[srcX]){ //since they are not always dropping one step at a time
			srcY=board.columnTop[srcX];           //for the same reason the following operations cannot be centralizied in the activity board
		}
		board.cloverMatrix[dstX, dstY]=this;
		board.cloverMatrix[srcX, srcY]=null;

	}

	public void turnExplosionOn(){
		// combinedExplosion holds the cell of a combined explosion in x and y and a combination
		// code in z; Vector3.zero means none is pending.
		if (board.combinedExplosion != Vector3.zero) {
			if (GlobalVar.areFloatsEqual (board.combinedExplosion.x, xCoord) && GlobalVar.areFloatsEqual (board.combinedExplosion.y, yCoord)) {
				// Only the piece at that cell plays the combined beams. Each rotation index n
				// means n times 45 degrees, so codes 1, 2, 3, 17 and 18 give 0, 90, 180 and 270
				// degrees. Codes 16 and 32 explode without beams, and a code not listed starts
				// nothing.
				switch ((byte)board.combinedExplosion.z) {
				case 1:
				case 2:
				case 3:
				case 17:
				case 18:
					megaExplosionActivate(new List<byte>(){0,2,4,6});
					explodeCloverAndSetBackExplosion ();
					break;

				// These codes give the four diagonals: 45, 135, 225 and 315 degrees.
				case 4:
				case 8:
				case 12:
				case 20:
				case 24:
				case 48:
					megaExplosionActivate(new List<byte>(){1,3,5,7});
					explodeCloverAndSetBackExplosion ();
					break;



				// Codes 5, 6, 9 and 10 each give one pair of opposite straight directions and one
				// pair of opposite diagonals; for example, 6 gives 0/180 and 45/225.
				case 6:
					megaExplosionActivate(new List<byte>(){0,1,4,5});
					explodeCloverAndSetBackExplosion ();
					break;
				case 10:
					megaExplosionActivate(new List<byte>(){0,3,4,7});
					explodeCloverAndSetBackExplosion ();
					break;
				case 9:
					megaExplosionActivate(new List<byte>(){3,2,7,6});
					explodeCloverAndSetBackExplosion ();
					break;
				case 5:
					megaExplosionActivate(new List<byte>(){1,2,5,6});
					explodeCloverAndSetBackExplosion ();
					break;


				// Single pairs: 33 gives 90 and 270 degrees, 34 gives 0 and 180, 40 gives 135 and
				// 315, and 36 gives 45 and 225.
				case 33:
					megaExplosionActivate(new List<byte>(){2,6});
					explodeCloverAndSetBackExplosion ();
					break;
				case 34:
					megaExplosionActivate(new List<byte>(){0,4});
					explodeCloverAndSetBackExplosion ();
					break;
				case 40:
					megaExplosionActivate(new List<byte>(){3,7});
					explodeCloverAndSetBackExplosion ();
					break;
				case 36:
					megaExplosionActivate(new List<byte>(){1,5});
					explodeCloverAndSetBackExplosion ();
					break;

				case 16:
					explodeCloverAndSetBackExplosion ();
					break;
				case 32:
					explodeCloverAndSetBackExplosion ();
					break;


				} 

			} else {
				// Other pieces in the same move that are in board.swipedClovers explode plainly
				// unless they have an ice cover; the rest react according to their own type.
				isSpecialExplosion (board.swipedClovers.Contains (this));
			}
		
		} else {
			// No combination is pending, so the piece reacts according to its own type.
			isSpecialExplosion (false);
		}
	}
	private void isSpecialExplosion(bool combinedUsualExplosion=false){
		// A covered piece loses its cover instead of exploding, unless the turbo trimmer is
		// active. When the ice break completes, checkForIceAnimationEnd destroys the cover.
		if (iceCoverSpine != null) {
			Debug.Log ("Ice animation started at (" + xCoord + ", " + yCoord + ") " + iceCoverSpine.ToString ());
			isSpecial = 2;
			iceAnimation = GlobalVar.ICE_ANIMATIONS [2];

			MasterAudio.PlaySound("LepIceNew");
			cloverSkeleton.state.ClearTracks();
			if(board.turboTrimmerActivated){
				explodeCloverAndSetBackExplosion ();
			}
			else{
				// CLOVER_ANIMATIONS[14] is the same animation that cloverAnimationIdleInstant uses
				// for normal pieces.
				cloverAnimation = GlobalVar.CLOVER_ANIMATIONS [14];
			}
		} else {
			if (combinedUsualExplosion) {
				explodeCloverAndSetBackExplosion ();
			} else {
				Debug.Log ("Is special at (" + xCoord + ", " + yCoord + ") is " + isSpecial);
				// Pinecones (1), and any value not listed here, fall through and start nothing.
				switch (isSpecial) {
				case 0:
					// Striped bits add two opposite beams before the plain explosion: 2 gives 0
					// and 180 degrees, 1 gives 90 and 270, 8 gives 135 and 315, and 4 gives 45 and
					// 225. Other isBomb values add no beams.
					switch (isBomb) {

					case 2:
						megaExplosionActivate(new List<byte>(){0,4});
						break;
					case 1:
						megaExplosionActivate(new List<byte>(){2,6});
						break;

					case 8:
						megaExplosionActivate(new List<byte>(){3,7});
						break;
					case 4:
						megaExplosionActivate(new List<byte>(){1,5});
						break;

					case 16:
						break;

					case 32:
						break;

					default:
						break;


					}
					explodeCloverAndSetBackExplosion ();

					break;
				// Stump stages play a hit animation and stay on the board. checkForAnimationEnd
				// treats [6] and [45] as final: it resets isSpecial to 0 and restores the standard
				// skeleton.
				case 4:

					cloverSkeleton.state.ClearTracks();
					cloverAnimationSetInstant (GlobalVar.CLOVER_ANIMATIONS [6],false);

					break;
				case 8:
					cloverSkeleton.state.ClearTracks();
					// With the turbo trimmer active, stages 8 and 16 jump straight to the final
					// animation [45].
					if(board.turboTrimmerActivated){
						cloverAnimationSetInstant (GlobalVar.CLOVER_ANIMATIONS [45],false);
					}
					else{
						cloverAnimationSetInstant (GlobalVar.CLOVER_ANIMATIONS [5],false);
					}

					break;
				case 16:
					cloverSkeleton.state.ClearTracks();
					if(board.turboTrimmerActivated){
						cloverAnimationSetInstant (GlobalVar.CLOVER_ANIMATIONS [45],false);
					}
					else{
						cloverAnimationSetInstant (GlobalVar.CLOVER_ANIMATIONS [4],false);
					}

					break;


				case 1024:
					explodeCloverAndSetBackExplosion ();

					break;


				// Evil 128 explodes at once. 256 and 512 play a damage animation, [42] or [43],
				// unless the turbo trimmer forces [44], which checkForAnimationEnd treats as
				// removal.
				case 128:	//EVIL
					MasterAudio.PlaySound("CloverIron");
					cloverSkeleton.state.ClearTracks();
					explodeCloverAndSetBackExplosion ();
					break;
				case 256:	//EVIL
					MasterAudio.PlaySound("CloverIron");
					cloverSkeleton.state.ClearTracks();
					if(board.turboTrimmerActivated){
						cloverAnimationSetInstant (GlobalVar.CLOVER_ANIMATIONS [44],false);
					}
					else{
						cloverAnimationSetInstant (GlobalVar.CLOVER_ANIMATIONS [42],false);
					}
					break;
				case 512:	//EVIL
					MasterAudio.PlaySound("CloverIron");
					cloverSkeleton.state.ClearTracks();
					if(board.turboTrimmerActivated){
						cloverAnimationSetInstant (GlobalVar.CLOVER_ANIMATIONS [44],false);
					}
					else{
						cloverAnimationSetInstant (GlobalVar.CLOVER_ANIMATIONS [43],false);
					}
					break;
				}
			}

		}
	}

	/// <summary>
	/// isBomb 0 picks [20] or [21] with the normal skin, 32 picks [22] or [23] with the special
	/// skin, and any other value picks [24].
	/// </summary>
	private void explodeCloverAndSetBackExplosion(){
		explosionSpine.SetActive(true);


		int anim;
		if(isBomb==0){
			// The float overload includes both ends, and rounding a draw from 20 to 21.001 gives
			// 20 or 21.
			anim=Mathf.RoundToInt(UnityEngine.Random.Range(20,21.001f));
			explosionSkin="explosion_normal";
		}
		else if (isBomb==32){
			anim=Mathf.RoundToInt(UnityEngine.Random.Range(22f, 23.001f));
			explosionSkin="explosion_special";
		}
		else{
			anim=24;
			explosionSkin="explosion_normal";
		}

        SkeletonAnimation explosion = explosionSpine.GetComponent<SkeletonAnimation>();
        if (explosion != null)
        {
            explosion.state.ClearTracks();
            // While the effect plays it moves to the Background sorting layer and the piece moves
            // to UI; setOrderInLayer also hooks End to restore Default.
            setOrderInLayer(explosion.state, ExplosionType.simple, false);
            // The effect plays on track 1. onExplosionFinished casts that track number to
            // ExplosionType, and 1 is ExplosionType.simple.
            explosion.state.SetAnimation(1, GlobalVar.CLOVER_ANIMATIONS[anim], false);
        }

		cloverSkeleton.state.ClearTracks();
		// The piece plays the same animation name on its own track 0, which the Spine handlers
		// check in order to finish the removal.
		cloverAnimationSetInstant (GlobalVar.CLOVER_ANIMATIONS[anim],false);
	}

	/// <summary>
	/// onExplosionFinished casts Spine track numbers to these values: clover is 0, simple 1, mega1
	/// 2 and so on.
	/// </summary>
	private enum ExplosionType {
		clover,
		simple,
		mega1,
		mega2,
		mega3,
		mega4,
	}
	/// <summary>
	/// Entry i of the list drives the i-th mega effect, so a two-entry list lights only mExp1 and
	/// mExp2, and entries past the fourth are ignored. Each effect starts [24] on a cleared track
	/// 0.
	/// </summary>
	private void megaExplosionActivate(List<byte> megaList){
		for(int i=0; i<megaList.Count; i++){
			switch (i) {
			case 0:
				mExp1.SetActive (true);
				mExp1.transform.rotation = analyzeRotation (megaList [0]);
                SkeletonAnimation megaExp1 = mExp1.GetComponent<SkeletonAnimation>();
                if (megaExp1 != null)
                {
                    megaExp1.state.ClearTracks();
                    setOrderInLayer(megaExp1.state, ExplosionType.mega1, false);
                    megaExp1.state.SetAnimation(0, GlobalVar.CLOVER_ANIMATIONS[24], false);
                }
				break;
			case 1:
				mExp2.SetActive (true);
				mExp2.transform.rotation = analyzeRotation (megaList [1]);
                SkeletonAnimation megaExp2 = mExp2.GetComponent<SkeletonAnimation>();
                if (megaExp2 != null)
                {
                    megaExp2.state.ClearTracks();
                    setOrderInLayer(megaExp2.state, ExplosionType.mega2, false);
                    megaExp2.state.SetAnimation(0, GlobalVar.CLOVER_ANIMATIONS[24], false);
                }
				break;
			case 2:
				mExp3.SetActive (true);
				mExp3.transform.rotation = analyzeRotation (megaList [2]);
                SkeletonAnimation megaExp3 = mExp3.GetComponent<SkeletonAnimation>();
                if (megaExp3 != null)
                {
                    megaExp3.state.ClearTracks();
                    setOrderInLayer(megaExp3.state, ExplosionType.mega3, false);
                    megaExp3.state.SetAnimation(0, GlobalVar.CLOVER_ANIMATIONS[24], false);
                }
				break;
			case 3:
				mExp4.SetActive (true);
				mExp4.transform.rotation = analyzeRotation (megaList [3]);
                SkeletonAnimation megaExp4 = mExp4.GetComponent<SkeletonAnimation>();
                if (megaExp4 != null)
                {
                    megaExp4.state.ClearTracks();
                    setOrderInLayer(megaExp4.state, ExplosionType.mega4, false);
                    megaExp4.state.SetAnimation(0, GlobalVar.CLOVER_ANIMATIONS[24], false);
                }
				break;
			}
		}
	}

	/// <summary>
	/// Maps 0 to 7 to multiples of 45 degrees around z (3 gives 135, for example); any other value
	/// gives 0.
	/// </summary>
	private Quaternion analyzeRotation(byte angleInfo){
		switch (angleInfo) {
		case 0:
			return Quaternion.Euler (0, 0, 0);
		case 1:
			return Quaternion.Euler (0, 0, 45);
		case 2:
			return Quaternion.Euler (0, 0, 90);
		case 3:
			return Quaternion.Euler (0, 0, 135);
		case 4:
			return Quaternion.Euler (0, 0, 180);

		case 5:
			return Quaternion.Euler (0, 0, 225);
		case 6:
			return Quaternion.Euler (0, 0, 270);
		case 7:
			return Quaternion.Euler (0, 0, 315);
		default:
			return Quaternion.Euler (0, 0, 0);
		}
	}

	/// <summary>
	/// Installs a new skeleton object as this piece's visual: parents it, offsets it 0.45 down,
	/// caches its SkeletonAnimation, starts the idle and subscribes both Spine handlers once.
	/// Callers in this class destroy the previous cloverSpine before calling.
	/// </summary>
	public void setPrefabClover(GameObject go) {
		cloverSpine=go;
		cloverSpine.transform.parent = this.gameObject.transform;
		cloverSpine.transform.localPosition = new Vector3 (0, -0.45f, 0);
		cloverSkeleton= cloverSpine.GetComponent<SkeletonAnimation> ();

		cloverAnimationIdleInstant (false);
		cloverSkeleton.state.PercentCompleted -= checkForAnimationPercentEnd;
		cloverSkeleton.state.PercentCompleted += checkForAnimationPercentEnd;

		cloverSkeleton.state.Complete -= checkForAnimationEnd;
		cloverSkeleton.state.Complete += checkForAnimationEnd;
	}

	public void cloverAnimationIdleInstant(bool loop){
		// Resets z to 0, undoing the -1 that the hint and swipe animations set.
		this.transform.localPosition=new Vector3(xCoord, yCoord, 0);
		switch (isSpecial) {

		// Normal, pinecone, ice and TOT pieces share idle [14] and honour loop. Stump stages use
		// [2], [1] and [0] without looping, and the evil kinds use [14], [38] and [39].
		case 0:	//normal
		case 1:	//pinecone
		case 2:	//ice is special
		case 1024: //THE TOT
			cloverSkeleton.state.ClearTracks();
			cloverAnimationSetInstant (GlobalVar.CLOVER_ANIMATIONS [14],loop);
			cloverSkeleton.skeleton.SetToSetupPose ();
			break;
		case 4://grassbush 5 times
			cloverSkeleton.state.ClearTracks();
			cloverAnimationSetInstant (GlobalVar.CLOVER_ANIMATIONS [2],false);
			cloverSkeleton.skeleton.SetToSetupPose ();
			break;
		case 8://grassbush 4 time
			cloverSkeleton.state.ClearTracks();
			cloverAnimationSetInstant (GlobalVar.CLOVER_ANIMATIONS [1],false);
			cloverSkeleton.skeleton.SetToSetupPose ();
			break;
		case 16://grassbush 3 times
			cloverSkeleton.state.ClearTracks();
			cloverAnimationSetInstant (GlobalVar.CLOVER_ANIMATIONS [0],false);
			cloverSkeleton.skeleton.SetToSetupPose ();
			break;



		case 128: //EVIL: iron
			cloverSkeleton.state.ClearTracks();
			cloverAnimationSetInstant (GlobalVar.CLOVER_ANIMATIONS [14],loop);
			cloverSkeleton.skeleton.SetToSetupPose ();
			break;
		case 256: //EVIL: acid
			cloverSkeleton.state.ClearTracks();
			cloverAnimationSetInstant (GlobalVar.CLOVER_ANIMATIONS [38],loop);
			cloverSkeleton.skeleton.SetToSetupPose ();
			break;
		case 512: //EVIL: green_flame
			cloverSkeleton.state.ClearTracks();
			cloverAnimationSetInstant (GlobalVar.CLOVER_ANIMATIONS [39],loop);
			cloverSkeleton.skeleton.SetToSetupPose ();
			break;

		}
	}

	public void cloverAnimationHintInstant(){
		// Ice pieces play [35] in place; every other piece plays [16] and moves to z -1.
		int temp=isSpecial;
		switch (temp) {
		case 2:
			cloverAnimationSetInstant (GlobalVar.CLOVER_ANIMATIONS [35],false);
			break;
		default:
			cloverAnimationSetInstant (GlobalVar.CLOVER_ANIMATIONS [16],false);
			this.transform.localPosition=new Vector3(xCoord, yCoord, -1);
			break;
		}
	}
	public void cloverAnimationSwipeInstant(int numberOfSwipedClovers){
		// The piece sits at z -1 while selected; cloverAnimationIdleInstant later returns it to 0.
		this.transform.localPosition=new Vector3(xCoord, yCoord, -1);
		switch (isSpecial) {
		case 0:	//normal
		case 1024:
			playSwipeSound (numberOfSwipedClovers);
			// The looping selection animation grows with swipe length: 1 gives [8]; 2 gives [8],
			// or [10] when board.twoBombs is set; 3 gives [9]; 4 and 5 give [10]; 6 and 7 give
			// [11]; 8 or more give [12]. A length of 0 keeps the current animation.
			switch (numberOfSwipedClovers) {
			case 0:
				break;
			case 1:

				cloverAnimationSetInstant (GlobalVar.CLOVER_ANIMATIONS [8], true);
				break;
			case 2:
				if (!board.twoBombs) {
					cloverAnimationSetInstant (GlobalVar.CLOVER_ANIMATIONS [8], true);
				} else {
					cloverAnimationSetInstant (GlobalVar.CLOVER_ANIMATIONS [10], true);
				}
				break;
			case 3:

				cloverAnimationSetInstant (GlobalVar.CLOVER_ANIMATIONS [9], true);
				break;
			case 4:
				cloverAnimationSetInstant (GlobalVar.CLOVER_ANIMATIONS [10], true);
				break;
			case 5:
				cloverAnimationSetInstant (GlobalVar.CLOVER_ANIMATIONS [10], true);
				break;
			case 6:
				cloverAnimationSetInstant (GlobalVar.CLOVER_ANIMATIONS [11], true);
				break;
			case 7:
				cloverAnimationSetInstant (GlobalVar.CLOVER_ANIMATIONS [11], true);
				break;
			default:
				cloverAnimationSetInstant (GlobalVar.CLOVER_ANIMATIONS [12], true);
				break;
			}
			break;
		// Ice pieces use [35] whatever the swipe length.
		case 2:
			cloverAnimationSetInstant (GlobalVar.CLOVER_ANIMATIONS [35], true);
			playSwipeSound (numberOfSwipedClovers);
			break;

		// Stump stages neither animate nor play a sound.
		case 4:
		case 8:
		case 16:
			break;
		// Any other type, such as a pinecone or an evil piece, uses the same length-based
		// selection as normal pieces.
		default:
			{
				playSwipeSound (numberOfSwipedClovers);
				switch (numberOfSwipedClovers) {
				case 0:
					break;
				case 1:
					cloverAnimationSetInstant (GlobalVar.CLOVER_ANIMATIONS [8], true);
					break;
				case 2:
					if (!board.twoBombs) {
						cloverAnimationSetInstant (GlobalVar.CLOVER_ANIMATIONS [8], true);
					} else {
						cloverAnimationSetInstant (GlobalVar.CLOVER_ANIMATIONS [10], true);
					}
					break;
				case 3:

					cloverAnimationSetInstant (GlobalVar.CLOVER_ANIMATIONS [9], true);
					break;
				case 4:
					cloverAnimationSetInstant (GlobalVar.CLOVER_ANIMATIONS [10], true);
					break;
				case 5:
					cloverAnimationSetInstant (GlobalVar.CLOVER_ANIMATIONS [10], true);
					break;
				case 6:
					cloverAnimationSetInstant (GlobalVar.CLOVER_ANIMATIONS [11], true);
					break;
				case 7:
					cloverAnimationSetInstant (GlobalVar.CLOVER_ANIMATIONS [11], true);
					break;
				default:
					cloverAnimationSetInstant (GlobalVar.CLOVER_ANIMATIONS [12], true);
					break;
				}
			}
			break;

		}
	}

	private void playSwipeSound(int numberOfSwipedClovers){
		// Counts 1 to 7 pick the matching Swipe variant; any other count, including 0, plays
		// Swipe7 plus SwipeBonus. A piece flagged by isHorseshueTOT plays the horseshoe sound
		// instead in every case.
		switch (numberOfSwipedClovers) {
		case 1:
			if (isHorseshueTOT ()) {
				MasterAudio.PlaySound ("horseshoe");
			} else {
				MasterAudio.PlaySound ("Swipe", 1F, 1F, 0f, "Swipe1");
			}
			break;
		case 2:
			if (isHorseshueTOT ()) {
				MasterAudio.PlaySound ("horseshoe");
			} else {
				MasterAudio.PlaySound ("Swipe", 1F, 1F, 0f, "Swipe2");
			}
			break;
		case 3:
			if (isHorseshueTOT ()) {
				MasterAudio.PlaySound ("horseshoe");
			} else {
				MasterAudio.PlaySound ("Swipe", 1F, 1F, 0f, "Swipe3");
			}
			break;
		case 4:
			if (isHorseshueTOT ()) {
				MasterAudio.PlaySound ("horseshoe");
			} else {
				MasterAudio.PlaySound ("Swipe", 1F, 1F, 0f, "Swipe4");
			}
			break;
		case 5:
			if (isHorseshueTOT ()) {
				MasterAudio.PlaySound ("horseshoe");
			} else {
				MasterAudio.PlaySound ("Swipe", 1F, 1F, 0f, "Swipe5");
			}
			break;
		case 6:
			if (isHorseshueTOT ()) {
				MasterAudio.PlaySound ("horseshoe");
			} else {
				MasterAudio.PlaySound ("Swipe", 1F, 1F, 0f, "Swipe6");
			}
			break;
		case 7:
			if (isHorseshueTOT ()) {
				MasterAudio.PlaySound ("horseshoe");
			} else {
				MasterAudio.PlaySound ("Swipe", 1F, 1F, 0f, "Swipe7");
			}
			break;

		default:
			if (isHorseshueTOT ()) {
				MasterAudio.PlaySound ("horseshoe");
			} else {
				MasterAudio.PlaySound ("Swipe", 1F, 1F, 0f, "Swipe7");
				MasterAudio.PlaySound ("SwipeBonus", 1F, 1F, 0f, "SwipeBonus");
			}
			break;


		}
	}

	public bool isStripedClover(){
		// Any of the low four bits (1, 2, 4, 8) marks a striped piece.
		if((isBomb&(byte)15)!=0){
			return true;
		}else{
			return false;
		}
	}
	public bool isBombClover(){
		if((isBomb&(byte)16)!=0){
			return true;
		}else{
			return false;
		}
	}
	public bool isSuperBomb(){
		if((isBomb&(byte)32)!=0){
			return true;
		}else{
			return false;
		}
	}
	public bool isHorseshueTOT(){
		// 1120 is 1024 + 64 + 32, so any of those bits in isSpecial counts.
		if((isSpecial&1120)!=0){
			return true;
		}else{
			return false;
		}
	}

	public bool isStumpBlocker(){
		// 28 is 4 + 8 + 16, the three stump stages.
		if((isSpecial&28)!=0){
			return true;
		}else{
			return false;
		}
	}
	public bool isFrozen(){
		if((isSpecial&2)!=0){
			return true;
		}else{
			return false;
		}
	}
	public bool isFrozenOrStumpBlocker(){
		if(isFrozen () || isStumpBlocker ()) {
			return true;
		}else{
			return false;
		}
	}
	public bool isPinecone(){
		if((isSpecial&1)!=0){
			return true;
		}else{
			return false;
		}
	}
	public bool isMovableForShuffle(){
		// Only plain pieces, with no type flags and no bomb bits, count as movable for a shuffle.
		if(isSpecial==0 && isBomb==0){
			return true;
		}else{
			return false;
		}
	}
	public bool isEvilClover(){
		// 896 is 128 + 256 + 512, the three evil kinds.
		if((isSpecial&896)!=0){
			return true;
		}else{
			return false;
		}
	}

	public void skinSelector() {
		// Colored plain and ice pieces take a per-color skin chosen by isBomb (0, 1, 2, 4, 8 or
		// 16), and TOT pieces take a per-color TOT skin. "Super" uses [6]; "Special" uses [7] for
		// pinecones, [8] for stumps and [51] for evil kinds. Any other combination leaves the skin
		// unchanged.
		switch (detectColor()) { //Transforms the string for the color to corresponding byte and then compares it
		case 16: //red
			if (isSpecial==0||isSpecial==2) {
				switch (isBomb) { //according to its bomb rank,bomb returns a skin
				case 0:
					// Index 4 is also what changeColor picks through detectColorForIndex for
					// "Red", so both paths give a plain red piece the same skin.
					cloverSkin = GlobalVar.CLOVER_SKINS [4];
					break;
				case 1:
					cloverSkin = GlobalVar.CLOVER_SKINS [37];
					break;
				case 2:
					cloverSkin = GlobalVar.CLOVER_SKINS [36];
					break;
				case 4:
					cloverSkin = GlobalVar.CLOVER_SKINS [35];
					break;
				case 8:
					cloverSkin = GlobalVar.CLOVER_SKINS [34];
					break;
				case 16:
					cloverSkin = GlobalVar.CLOVER_SKINS [38];
					break;
				}
			} else if (isSpecial==1024) { //treat this as special but then choose the color accordingly! kinda got stuck
				cloverSkin = GlobalVar.CLOVER_SKINS [57];
			}
			break;
		case 1: //blue
			if (isSpecial==0||isSpecial==2) {
				switch (isBomb) { //according to its bomb rank,bomb returns a skin
				case 0:
					cloverSkin = GlobalVar.CLOVER_SKINS [0];
					break;
				case 1:
					cloverSkin = GlobalVar.CLOVER_SKINS [12];
					break;
				case 2:
					cloverSkin = GlobalVar.CLOVER_SKINS [11];
					break;
				case 4:
					cloverSkin = GlobalVar.CLOVER_SKINS [10];
					break;
				case 8:
					cloverSkin = GlobalVar.CLOVER_SKINS [9];
					break;
				case 16:
					cloverSkin = GlobalVar.CLOVER_SKINS [13];
					break;
				
				}
			} else if (isSpecial==1024) {
				cloverSkin = GlobalVar.CLOVER_SKINS [52];
			}
			break;
		case 8://green
			if (isSpecial==0||isSpecial==2) {
				switch (isBomb) { //according to its bomb rank,bomb returns a skin
				case 0:
					cloverSkin = GlobalVar.CLOVER_SKINS [3];
					break;
				case 1:
					cloverSkin = GlobalVar.CLOVER_SKINS [27];
					break;
				case 2:
					cloverSkin = GlobalVar.CLOVER_SKINS [26];
					break;
				case 4:
					cloverSkin = GlobalVar.CLOVER_SKINS [25];
					break;
				case 8:
					cloverSkin = GlobalVar.CLOVER_SKINS [24];
					break;
				case 16:
					cloverSkin = GlobalVar.CLOVER_SKINS [28];
					break;

				}
			} else if (isSpecial==1024) {
				cloverSkin = GlobalVar.CLOVER_SKINS [55];
			}
			break;
		case 4://yellow
			if (isSpecial==0||isSpecial==2) {
				switch (isBomb) { //according to its bomb rank,bomb returns a skin
				case 0:
					cloverSkin = GlobalVar.CLOVER_SKINS [2];
					break;
				case 1:
					cloverSkin = GlobalVar.CLOVER_SKINS [22];
					break;
				case 2:
					cloverSkin = GlobalVar.CLOVER_SKINS [21];
					break;
				case 4:
					cloverSkin = GlobalVar.CLOVER_SKINS [20];
					break;
				case 8:
					cloverSkin = GlobalVar.CLOVER_SKINS [19];
					break;
				case 16:
					cloverSkin = GlobalVar.CLOVER_SKINS [23];
					break;

				}
			} else if (isSpecial==1024) {
				cloverSkin = GlobalVar.CLOVER_SKINS [54];
			}
			break;
		case 2://purple
			if (isSpecial==0||isSpecial==2) {
				switch (isBomb) { //according to its bomb rank,bomb returns a skin
				case 0:
					cloverSkin = GlobalVar.CLOVER_SKINS [1];
					break;
				case 1:
					cloverSkin = GlobalVar.CLOVER_SKINS [17];
					break;
				case 2:
					cloverSkin = GlobalVar.CLOVER_SKINS [16];
					break;
				case 4:
					cloverSkin = GlobalVar.CLOVER_SKINS [15];
					break;
				case 8:
					cloverSkin = GlobalVar.CLOVER_SKINS [14];
					break;
				case 16:
					cloverSkin = GlobalVar.CLOVER_SKINS [18];
					break;
				
				}
			} else if (isSpecial==1024) {
				cloverSkin = GlobalVar.CLOVER_SKINS [53];
			}
			break;
		case 32://pink
			if (isSpecial==0||isSpecial==2) {
				switch (isBomb) { //according to its bomb rank,bomb returns a skin
				case 0:
					cloverSkin = GlobalVar.CLOVER_SKINS [5];
					break;
				case 1:
					cloverSkin = GlobalVar.CLOVER_SKINS [32];
					break;
				case 2:
					cloverSkin = GlobalVar.CLOVER_SKINS [31];
					break;
				case 4:
					cloverSkin = GlobalVar.CLOVER_SKINS [30];
					break;
				case 8:
					cloverSkin = GlobalVar.CLOVER_SKINS [29];
					break;
				case 16:
					cloverSkin = GlobalVar.CLOVER_SKINS [33];
					break;

				}
			} else if (isSpecial==1024) {
				cloverSkin = GlobalVar.CLOVER_SKINS [56];
			}
			break;
		case 64://superClover
			cloverSkin = GlobalVar.CLOVER_SKINS [6];
			break;
		case 128:
			switch (isSpecial) { //special can be brush or a pinecone, 128 is normal inanimate clover
			case 1:
				cloverSkin = GlobalVar.CLOVER_SKINS [7];
				break;
			case 4:
			case 8:
			case 16:
				cloverSkin = GlobalVar.CLOVER_SKINS [8];
				break;

			case 128:
			case 256:
			case 512:
				cloverSkin = GlobalVar.CLOVER_SKINS [51];
				break;
			}
			break;



		} 
	}


	public void changeColor(byte colorToBe){
		// A super piece or a stump gets a fresh standard skeleton first, so its special visuals do
		// not carry over to the new color.
		if (isBomb == 32 || isStumpBlocker ()) {
			Destroy(cloverSpine);
			setPrefabClover (CloversPool.GetCloverSpine());
		}

		color = colorToString (colorToBe);
		// Color 64 ("Super") also sets isBomb to 32 and swaps in the special skeleton.
		if (colorToBe == 64) {
			isBomb = 32;
			Destroy (cloverSpine);
			setPrefabClover (CloversPool.GetCloverSpecialSpine());
		}
		// The skin index is the color index, so "Yellow" gives CLOVER_SKINS[2], the same as
		// skinSelector's plain yellow skin. Striped and TOT skins are not applied on this path.
		cloverSkin = GlobalVar.CLOVER_SKINS [detectColorForIndex()];
	}

	private void OnMouseDown() {
		// Taps are ignored while the static lock, a pause or an ongoing swipe is active.
		if (!isForbidenToTap  && !board.failedOrPaused && !board.isSwiping) {
			// Covered pieces play the wrong-move sound but still reach the booster handling below.
			if(iceCoverSpine!=null){
				MasterAudio.PlaySound("WrongMove", 1F, 1F, 0f, "Swipe1");
			}
			else{
				if (isHorseshueTOT()) {
					MasterAudio.PlaySound ("horseshoe");
				} else {
					MasterAudio.PlaySound ("Swipe", 1F, 1F, 0f, "Swipe1");
				}
			}

			board.timeFromLastMove=Time.time;

			GameObject inGameCanvas = GameObject.Find ("InGameCanvas");

			// GlobalVar.inGameBooster selects the tap behaviour: 2 exchanges two pieces, 4 removes
			// one, 8 uses the turbo trimmer, and any other value starts a swipe. A completed
			// booster stops its glow on InGameMenu, resets inGameBooster to 0 and clears hints.
			switch (GlobalVar.inGameBooster) {
				case 2:
				// The count goes up before the check, so a tap on a piece that is special but not
				// a TOT undoes its own increment and does not count.
				GlobalVar.boostedCloversCount++;
				if (isSpecial != 0 && !isHorseshueTOT()) {
					GlobalVar.boostedCloversCount--;
				} else {
						// Booster swap clovers: 1 - 1st clover; 2 - 2nd clover -> swapping them.
						if (GlobalVar.boostedCloversCount == 1) {
							cloverAnimationSetInstant (GlobalVar.CLOVER_ANIMATIONS [11], true);
							GlobalVar.positionFirstBoostedClover = new Vector2 (this.transform.localPosition.x, this.transform.localPosition.y);
						}
						if (GlobalVar.boostedCloversCount == 2) {
						// A second tap on the first piece undoes only itself and keeps the first
						// selection. Otherwise this piece is exchanged, through
						// board.changeClovers, with the piece at the stored position rounded to
						// cell indices.
						if (new Vector2 (this.transform.localPosition.x, this.transform.localPosition.y) != GlobalVar.positionFirstBoostedClover) {
								board.changeClovers (this, board.cloverMatrix [Mathf.RoundToInt (GlobalVar.positionFirstBoostedClover.x), Mathf.RoundToInt (GlobalVar.positionFirstBoostedClover.y)]);
								GlobalVar.boostedCloversCount = 0;
								inGameCanvas.GetComponent<InGameMenu> ().StopBoosterGlowAnimation (GlobalVar.inGameBooster, true);
								GlobalVar.inGameBooster = 0;
								board.hintCloversReset ();
								MasterAudio.PlaySound ("Swapper");
							} else {
								GlobalVar.boostedCloversCount--;
							}
						}
				}
					break;

			case 4:
				// Only plain or TOT pieces can be removed; any other tap leaves the booster armed.
				if (isSpecial == 0 || isHorseshueTOT()) {
					isMatched = true;

					GameUI.instance.analyst.removeOneCloverCount++;
					board.removeOneClover(this);
					inGameCanvas.GetComponent<InGameMenu> ().StopBoosterGlowAnimation (GlobalVar.inGameBooster, true);
					GlobalVar.inGameBooster=0;
					board.hintCloversReset ();
				}
				break;

			// The trimmer accepts any piece, including blockers.
			case 8:
				GameUI.instance.analyst.removeColorCount++;
				board.useTurboTrimmer(this);
				MasterAudio.PlaySound("trimmer");
				inGameCanvas.GetComponent<InGameMenu> ().StopBoosterGlowAnimation (GlobalVar.inGameBooster, true);
				GlobalVar.inGameBooster=0;
				board.hintCloversReset ();
				break;
			default:
				// A swipe starts only on a plain or TOT piece: it is added to board.swipedClovers,
				// marked matched, and board.isSwiping is set.
				if (isSpecial==0 || isHorseshueTOT()) {
					cloverAnimation = GlobalVar.CLOVER_ANIMATIONS [8];
				
					board.swipedClovers.Add (this);

					board.isSwiping = true;
				

					isMatched = true;
				}
				break;
			}
		}
	}

	void OnMouseEnter(){
		// Stumps, pinecones and evil pieces cannot join a swipe; ice pieces are not excluded here.
		if (board.isSwiping && !board.failedOrPaused && !isStumpBlocker() && !isPinecone() && !isEvilClover()) {
				board.onCloverEntered (this);
		}
	}

	void OnMouseUp() {
		if (!board.failedOrPaused) {
			board.onSwipeEnd ();
		}
	}

	public bool isNeghbourWith(Clover g) { 
		if (neighbours.Contains(g)) {
			return true;
		}else {
			return false;
		}
	}

	// Counts the number of same colored {@link Clover}s among the neighbours of this {@link Clover}. 
	//
	// Returns:
	//   Tthe number of same colored {@link Clover}s among the neighbours of this {@link Clover}
	public byte countSameColoredNeighbours() {
		byte count = 0;
		foreach (Clover neighbour in neighbours) { 
			// Compares color strings, so pieces of different types that share "Special" count as
			// the same color.
			if (color == neighbour.color) { 
				count++;
			}
		}
		return count;
	}

	//  Used to find the neighbours having the same color as this {@link Clover} instance.
	// 
	// Returns:
	//  	 A list of the neighbours having the same color as this {@link Clover} instance.
	public List<Clover> returnSameColoredNeighbours() {
		List<Clover> sameColoredNeighbours = new List<Clover>();
		sameColoredNeighbours = neighbours.FindAll (x => x.color == color);
		return sameColoredNeighbours;
	}

	// Check is this clover is involved in movability. 
	//
	// Returns:
	//   How many same colored neighbours is not neighbour of each other
	public int isTroubleNode() {
		List<Clover> sameColoredNeighbours = returnSameColoredNeighbours ();
		int answer = 0;
		// Counts same-colored neighbours that touch no other same-colored neighbour. For example,
		// with same-colored neighbours A, B and C where only A and B touch, the result is 1 (C).
		for (int i = 0; i < sameColoredNeighbours.Count; i++) {
			int currentNeighbours = 0;
			for (int j = 0; j < sameColoredNeighbours.Count; j++) {
				if (i != j && sameColoredNeighbours [i].isNeghbourWith (sameColoredNeighbours [j])) {
					currentNeighbours++;
				}
			}
			if (currentNeighbours == 0)
				answer++;
		}
		return answer;
	}

	// Detect all {@link Clover}s directly near the {@link Clover}.

	// Parameters:
	//   x: X position of the {@link Clover}.
	//   y: Y position of the {@link Clover}.
	public void detectNeighbours(int x, int y) { 
		neighbours.Clear ();



		// Scans the 3 by 3 block around (x, y), skipping cells outside the grid and empty cells,
		// so a corner piece gets at most 3 neighbours and an inner one at most 8.
		for (int i = x - 1; i <= x + 1; i++) {
			for (int j = y - 1; j <= y + 1; j++) {
				// Ignoring so that index does not fall out of range. 
				if (i < 0 || j < 0 || i >= GlobalVar.gridWidth || j >= GlobalVar.gridHeight)
					continue;
				if (board.cloverMatrix [i, j] != null) { 
					neighbours.Add (board.cloverMatrix [i, j]);
				}
			}
		}
		// The scan also visits the centre cell, which may hold this piece, so it is removed
		// afterwards.
		neighbours.Remove (this);
	}

	//This Bool is used by Board.cs and exclusively only for animating various collapse animations 
	public bool isAnimatingExplosionInProgress(){
		// True only while track 0 plays one of the removal animations and is less than half done.
		// For example, 0.4 s into a 1 s animation gives 0.4 and true; 0.6 s gives false.
		Spine.AnimationState spineAnimationState = cloverSkeleton.state;
		Spine.TrackEntry trackEntry = spineAnimationState.GetCurrent (0);
		if(trackEntry != null) {
			string animationName = spineAnimationState.ToString ();
			// Simple expl, Bomb Expl
			if (animationName == GlobalVar.CLOVER_ANIMATIONS [20] || animationName == GlobalVar.CLOVER_ANIMATIONS[21] ||
				animationName == GlobalVar.CLOVER_ANIMATIONS [6] || animationName == GlobalVar.CLOVER_ANIMATIONS [45] ||
				animationName == GlobalVar.CLOVER_ANIMATIONS [24] || animationName == GlobalVar.CLOVER_ANIMATIONS [44] ||
				animationName == GlobalVar.CLOVER_ANIMATIONS [22] || animationName == GlobalVar.CLOVER_ANIMATIONS [23]) {
				float currentPerct = (cloverSkeleton.state.GetCurrent (0).Time / cloverSkeleton.state.GetCurrent (0).Animation.Duration);

				if (currentPerct < 0.5F) {
					return true;
				}
				else
					return false;
			}
			else
				return false;
		}
		else {
			return false;
		}
	}
		
	// Adds the given {@link Clover}  to the neighbours of this {@link Clover}. 

	// Parameters:
	// 	g: The {@link Clover} to be added.
	public void addNeighbour(Clover g) { 
		neighbours.Add (g);
	}

	// Removes the given {@link Clover} from neighbours of this {@link Clover}. 

	// Parameters:
	// 	g: {@link Clover} to be removed.
	public void removeNeighbour(Clover g) { 
		neighbours.Remove (g);
	}
		
	// Removes itself from all {@link Clover}s it is one of the neighbours.
	public void removeFromNeighboursNeighboursList() { 
		// Changes only the other pieces' lists; this piece keeps its own.
		foreach (Clover neighbour in neighbours) {
			neighbour.removeNeighbour (this);
		}
	}

	public bool hasTwoMovableNeighbours() {
		// True when two or more neighbours are plain, with isSpecial and isBomb both 0.
		if (neighbours.FindAll(x => x.isMovableForShuffle()).Count > 1) {
			return true;
		} else {
			return false;
		}
	}

	public List<Clover> listMovableNeighbours() {
	return neighbours.FindAll (x => x.isMovableForShuffle ());
	}
		
	/// <summary>
	/// For the removal and damage animations, clears board.isAnimatingExplosion so the board can
	/// continue before the animation ends. For the pop-up star [37], applies newColor or, when none
	/// is set, makes the piece striped.
	/// </summary>
	void checkForAnimationPercentEnd(Spine.AnimationState state, int trackIndex){
		string currentAnimation = state.ToString ();

		if (currentAnimation == GlobalVar.CLOVER_ANIMATIONS [20] ||
			currentAnimation == GlobalVar.CLOVER_ANIMATIONS [21] ||
			currentAnimation == GlobalVar.CLOVER_ANIMATIONS [6] ||
			currentAnimation == GlobalVar.CLOVER_ANIMATIONS [5] ||
			currentAnimation == GlobalVar.CLOVER_ANIMATIONS [4] ||
			currentAnimation == GlobalVar.CLOVER_ANIMATIONS [45] ||
			currentAnimation == GlobalVar.CLOVER_ANIMATIONS [24] ||
			currentAnimation == GlobalVar.CLOVER_ANIMATIONS [42] ||
			currentAnimation == GlobalVar.CLOVER_ANIMATIONS [43] ||
			currentAnimation == GlobalVar.CLOVER_ANIMATIONS [44] ||
			currentAnimation == GlobalVar.CLOVER_ANIMATIONS [22] ||
			currentAnimation == GlobalVar.CLOVER_ANIMATIONS [23]) {
			board.isAnimatingExplosion = false;
		} else if (currentAnimation == GlobalVar.CLOVER_ANIMATIONS [37]) {
			if (newColor == 0) {
				// Random.Range(1.5, 2.5) truncated to a byte gives 1 for draws below 2.0 and 2
				// from 2.0 up, so the striped bit is 1 or 2 with roughly equal chance.
				byte starBomb = (byte)(UnityEngine.Random.Range(1.5f, 2.5f));
				isBomb=starBomb;
				skinSelector ();
				this.transform.FindChild("ChangeStar").gameObject.SetActive (true);

			} 
				else {
					changeColor (newColor);
				// Cleared after use, so the next star without a color makes the piece striped.
				newColor=0;
			}
		}
	}

	public void StartHaloAnimation(byte color) {
		// The halo is spawned at this piece's world x and y with z 0, and it receives the color
		// name from colorToString.
		GameObject HaloFx = Instantiate (cloverHalo, new Vector3 (this.transform.position.x, this.transform.position.y, 0), Quaternion.identity) as GameObject;
		HaloFx.GetComponent<ScaleFadeEffect>().playScaleFadeEffect(colorToString(color));
	}
		
	/// <summary>
	/// Removal animations retire the piece, idle animations chain a new random idle, [7] returns
	/// the piece to idle, and the pop-up star [37] hides its helper children.
	/// </summary>
	void checkForAnimationEnd(Spine.AnimationState state, int trackIndex, int loop){
		string currentAnimation = state.ToString ();

		if (currentAnimation == GlobalVar.CLOVER_ANIMATIONS [20] ||
			currentAnimation == GlobalVar.CLOVER_ANIMATIONS [21] ||
			currentAnimation == GlobalVar.CLOVER_ANIMATIONS [6] ||
			currentAnimation == GlobalVar.CLOVER_ANIMATIONS [45] ||
			currentAnimation == GlobalVar.CLOVER_ANIMATIONS [24] ||
			currentAnimation == GlobalVar.CLOVER_ANIMATIONS [44] ||
			currentAnimation == GlobalVar.CLOVER_ANIMATIONS [22] ||
			currentAnimation == GlobalVar.CLOVER_ANIMATIONS [23]) {
			this.isRendering = false;
			// Stump finals and super explosions ([6], [45], [22], [23]) also reset isSpecial and
			// swap in a standard skeleton, so the piece no longer carries the stump or super
			// skeleton.
			if (currentAnimation == GlobalVar.CLOVER_ANIMATIONS [6] ||
				currentAnimation == GlobalVar.CLOVER_ANIMATIONS [45] ||
				currentAnimation == GlobalVar.CLOVER_ANIMATIONS [22] ||
				currentAnimation == GlobalVar.CLOVER_ANIMATIONS [23]) {
				isSpecial=0;
				Destroy(cloverSpine);
				setPrefabClover (CloversPool.GetCloverSpine());
			}


			//hide anim away so it doesn't visually drop to board.returnYFromColumn() on physics volley drop
			this.transform.localPosition=new Vector3 (-15, -15, 0);

			// Both handlers are removed from the current skeleton; setPrefabClover or the
			// cloverSkin setter subscribes them again.
			cloverSkeleton.state.PercentCompleted -= checkForAnimationPercentEnd;
			cloverSkeleton.state.Complete -= checkForAnimationEnd;

			explosionSpine.SetActive (false);
			mExp1.SetActive (false);
			mExp2.SetActive (false);
			mExp3.SetActive (false);
			mExp4.SetActive (false);

			// The piece leaves board.clovers for board.removedClovers, and the pending combined
			// explosion is cleared.
			board.clovers.Remove (this);

			board.removedClovers.Add (this);
			board.combinedExplosion = Vector3.zero;
			// Input is re-enabled only while the level runs with moves left, board.spineHORSESHOES
			// is missing or inactive, and no cart animation is playing.
			if (!board.isLevelFinished && board.movesLeft!=0){
				if (board.spineHORSESHOES != null && !board.spineHORSESHOES.activeInHierarchy || board.spineHORSESHOES == null) {
					if (!InGameMenu.Instance.isPlayingCartAnimation()) {
						board.failedOrPaused = false;
					}
				}
			}
		} else if (currentAnimation == GlobalVar.CLOVER_ANIMATIONS [13] ||
				   currentAnimation == GlobalVar.CLOVER_ANIMATIONS [14] ||
				   currentAnimation == GlobalVar.CLOVER_ANIMATIONS [17] ||
				   currentAnimation == GlobalVar.CLOVER_ANIMATIONS [15] ||
				   currentAnimation == GlobalVar.CLOVER_ANIMATIONS [18] ||
				   currentAnimation == GlobalVar.CLOVER_ANIMATIONS [19] ||
			       currentAnimation == GlobalVar.CLOVER_ANIMATIONS [38] ||
			       currentAnimation == GlobalVar.CLOVER_ANIMATIONS [39] ||
			       currentAnimation == GlobalVar.CLOVER_ANIMATIONS [36] ||
			       currentAnimation == GlobalVar.CLOVER_ANIMATIONS [40] ||
			       currentAnimation == GlobalVar.CLOVER_ANIMATIONS [41]) { //idle states

			// Non-looping idles end here, and a random next idle keeps the piece animated. Ice,
			// stump and TOT pieces get no next idle, so their chain stops after this completion.
			if (isSpecial == 0) {
				if(isBomb==0){
					cloverAnimationSetInstant (GlobalVar.CLOVER_ANIMATIONS [GlobalVar.randomIdleState()],false);
				} else{
					cloverAnimationSetInstant (GlobalVar.CLOVER_ANIMATIONS [GlobalVar.randomIdleStateForBombs()],false);
				}
			} else if (isSpecial == 1) {
				cloverAnimationSetInstant (GlobalVar.CLOVER_ANIMATIONS [GlobalVar.randomIdleStateForPinecone()],false);
			} else if (isSpecial == 128 || isSpecial==256 || isSpecial==512) {
				cloverAnimationSetInstant (GlobalVar.CLOVER_ANIMATIONS [GlobalVar.randomIdleStateForEvil (isSpecial)],false);
			}

			// Reads the cached field with a null check instead of the board property. Once the
			// level is finished, the effect, star and halo children are hidden.
			if (boardLocal != null && boardLocal.isLevelFinished) {
				this.transform.FindChild("ExplosionEffect").gameObject.SetActive(false);
				this.transform.FindChild("ChangeStar").gameObject.SetActive(false);
				this.transform.FindChild("PopUpHalo").gameObject.SetActive(false);
			}

		} else if (currentAnimation == GlobalVar.CLOVER_ANIMATIONS[7]) { //resetHints

			cloverAnimationIdleInstant (false);
		} else if (currentAnimation == GlobalVar.CLOVER_ANIMATIONS [37]) {//pop up star
			this.transform.FindChild("ExplosionEffect").gameObject.SetActive(false);
			this.transform.FindChild("ChangeStar").gameObject.SetActive(false);
			this.transform.FindChild("PopUpHalo").gameObject.SetActive(false);
		}

		
	}

	void checkForIceAnimationEnd(Spine.AnimationState state, int trackIndex, int loop){
		string currentAnimation = state.ToString ();

		// When the ice break finishes, the cover is unsubscribed and destroyed. Once Unity
		// completes the destruction, iceCoverSpine compares equal to null, which is what
		// isSpecialExplosion and OnMouseDown test.
		if (currentAnimation == GlobalVar.ICE_ANIMATIONS [2]) {
			iceCoverSpine.GetComponent<SkeletonAnimation> ().state.Complete -= checkForIceAnimationEnd;
			Destroy (iceCoverSpine);

			board.isAnimatingExplosion=false;
			if (!board.isLevelFinished){
				if (board.spineHORSESHOES != null && !board.spineHORSESHOES.activeInHierarchy || board.spineHORSESHOES == null) {
					if (!InGameMenu.Instance.isPlayingCartAnimation()) {
						board.failedOrPaused = false;
					}
				}
			}
		} else {
			// Any other completion picks a random idle, which keeps the cover animated.
			iceAnimation = GlobalVar.ICE_ANIMATIONS [GlobalVar.randomIdleStateForIce ()];
		}

	}


	// Get the info about the color of the {@link Clover}.

	// Returns:
	//  The color the {@link Clover}.
	public int detectColorForIndex() {
		// Blue is 0 through Special 7; createClover and changeColor use this index into boardState
		// and CLOVER_SKINS. An unknown string gives -1.
		switch (color) {
		case "Blue":
			return 0;
		case "Purple":
			return 1;
		case "Yellow":
			return 2;
		case "Green":
			return 3;
		case "Red":
			return 4;
		case "Pink":
			return 5;
		case "Super":
			return 6;
		case "Special":
			return 7;
		default:
			return -1;
		}
	}

	public byte detectColor() {
		// Inverse of colorToString; an unknown string gives 255.
		switch (color) {
		case "Red":
			return 16;
		case "Blue":
			return 1;
		case "Purple":
			return 2;
		case "Yellow":
			return 4;
		case "Green":
			return 8;
		case "Pink":
			return 32;
		case "Super":
			return 64;
		case "Special":
			return 128;
		default:
			return 255;
		}
	}

	public string colorToString(byte colorByte){
		switch (colorByte) {
		case 16:
			return "Red";
		case 1:
			return "Blue";
		case 2:
			return "Purple";
		case 4:
			return "Yellow";
		case 8:
			return "Green";
		case 32:
			return "Pink";
		case 64:
			return "Super";
		case 128:
			return "Special";
		default:
			return string.Empty;
		}
	}

	public double distanceEuclidean(Clover g) {
		// Returns the squared distance, with no square root: offsets 3 and 4 give 25. Ordering by
		// it matches ordering by true distance.
		return (Mathf.Pow(xCoord-g.xCoord, 2) + Mathf.Pow(yCoord-g.yCoord, 2));
	}

	public double distanceCityBlock(Clover g) {
		// Sum of absolute offsets; offsets 3 and 4 give 7.
		return (Mathf.Abs(xCoord - g.xCoord) + Mathf.Abs(yCoord - g.yCoord));
	}

	public double distanceChessBoard(Clover g) {
		// Largest absolute offset, so all eight surrounding cells are at distance 1.
		return Mathf.Max(Mathf.Abs(xCoord - g.xCoord), Mathf.Abs(yCoord - g.yCoord));
	}
		
	void onExplosionFinished(Spine.AnimationState state, int trackNum) {
		// Unsubscribes itself first, then casts the track number to ExplosionType: track 1
		// restores the simple effect's layer, and track 0 (clover) restores only the piece's own
		// layer.
		state.End -= onExplosionFinished;
		setOrderInLayer ((ExplosionType)trackNum, true);
	}

	void setOrderInLayer(Spine.AnimationState state, ExplosionType explType, bool toInitOrder) {
		// Hooks End before changing layers, so the handler reverses the change when the entry
		// ends.
		state.End += onExplosionFinished;
		setOrderInLayer (explType, toInitOrder);
	}

	void setOrderInLayer(ExplosionType explType, bool toInitOrder) {
		string initLayer;
		// Effects are on Background while active and back on Default when finished.
		if (toInitOrder) initLayer = "Default";
		else initLayer = "Background";

		switch (explType) {
		case ExplosionType.simple:
			explosionSpine.GetComponent<Renderer>().sortingLayerName = initLayer;
			break;
		case ExplosionType.mega1:
			mExp1.GetComponent<Renderer>().sortingLayerName = initLayer;
			break;
		case ExplosionType.mega2:
			mExp2.GetComponent<Renderer>().sortingLayerName = initLayer;
			break;
		case ExplosionType.mega3:
			mExp3.GetComponent<Renderer>().sortingLayerName = initLayer;
			break;
		case ExplosionType.mega4:
			mExp4.GetComponent<Renderer>().sortingLayerName = initLayer;
			break;
		}
		// The piece's own layer switches together with every effect.
		setCloverInLayer (toInitOrder);
	}

	void setCloverInLayer(bool initOrder) {
		string initLayer;
		if (initOrder) initLayer = "Default";
		else initLayer = "UI";

		cloverSpine.GetComponent<Renderer> ().sortingLayerName = initLayer;
	}
		
}
