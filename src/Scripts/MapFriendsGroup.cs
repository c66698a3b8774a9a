/*
 * Shows up to three randomly chosen friend profile pictures stacked at a map point and animates
 * them between a tight collapsed stack and a spread-out column. AddFriends creates the pictures at
 * their collapsed positions and hooks the first picture's click and mouse-enter events to start
 * the upward animation. Update then moves each picture every frame until all of them reach their
 * targets. After a spread finishes, a timer starts the collapse CollapsePicturesTime seconds
 * later, and after each animation SetLoadClashMenuEnabled switches the loader on every picture.
 * CalculatePicturesPositions must run before pictures are placed, because AddFriends and Update
 * index the position lists by picture order.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class MapFriendsGroup : MonoBehaviour
{
    /// <summary>
    /// Picture transforms in creation order, so index i matches collapsedPositions[i] and
    /// uncollapsedPositions[i]. The list is null until AddFriends runs.
    /// </summary>
    List<Transform> friends;
    List<Vector3> collapsedPositions;
    List<Vector3> uncollapsedPositions;
	bool animationIsRunning;
	/// <summary>
	/// +1 spreads the pictures upward and -1 collapses them; only StartAnimation sets it.
	/// </summary>
	int animationYDirection;
	/// <summary>
	/// The last value passed to the loaders, which lets the coroutine skip a request that changes
	/// nothing.
	/// </summary>
	bool clashMenuEnabled;
    readonly float VerticalPaddingCollapsed = 0.3f;
    readonly float VerticalPaddingUncollapsed = 1.7f;
    readonly int FriendsMaxCount = 3;
    readonly float AnimationSpeed = 4;
    readonly float CollapsePicturesTime = 3;
    /// <summary>
    /// Time.time at which the automatic collapse begins; -1 means no collapse is pending.
    /// </summary>
    float collapseAnimationStartTime = -1;

    void Update()
    {
        if (animationIsRunning)
        {
            // Each later picture moves one step further per frame, because spaceMoved grows by
            // elapseValue per picture. With deltaTime 0.02 the pictures move 0.08, 0.16 and 0.24,
            // while their travel distances are 0, 1.4 and 2.8, so they arrive at about the same
            // time.
            float elapseValue = Time.deltaTime * AnimationSpeed;
            float spaceMoved = elapseValue;
            bool animationHasFinished = true;
            int i = 0;
            foreach (Transform friend in friends)
            {
                Vector3 position = friend.localPosition;
                friend.localPosition = new Vector3(position.x, position.y + animationYDirection * spaceMoved, position.z);
                spaceMoved += elapseValue;
				
				// The check depends on the direction. Once a picture passes its target it is
				// snapped to the target y, so it never overshoots, and a picture already in place
				// is snapped again on each later frame.
				if (animationYDirection > 0 && friend.localPosition.y >= uncollapsedPositions[i].y
					|| animationYDirection < 0 && friend.localPosition.y <= collapsedPositions[i].y)
                {
					// x and z come from the position before this frame's move; only y is replaced.
					friend.localPosition = new Vector3(position.x, animationYDirection > 0 ? uncollapsedPositions[i].y : collapsedPositions[i].y, position.z);
                }
                else
                {
                    animationHasFinished = false;
                }
                i++;
            }

            // This holds only when every picture is on its target in the same frame.
            if (animationHasFinished)
            {
                animationIsRunning = false;
                if (animationYDirection > 0)
                {
                    // Only a finished spread schedules the automatic collapse; a finished collapse
                    // leaves the timer at -1.
                    collapseAnimationStartTime = Time.time + CollapsePicturesTime;
                }
                
                // Passes true after a spread and false after a collapse.
                StartCoroutine(SetLoadClashMenuEnabled(animationYDirection > 0));
            }
        } else if (collapseAnimationStartTime > -1 && collapseAnimationStartTime < Time.time)
        {
            // The timer has expired, so the collapse starts and the timer is cleared so it fires
            // once. The timer is checked only while no animation is running.
            StartAnimation(-1);
            collapseAnimationStartTime = -1;
        }
    }

    /// <summary>
    /// Draws up to FriendsMaxCount IDs at random from a copy, so the caller's list stays unchanged.
    /// Remove drops only the first matching entry, so an ID listed twice can be picked twice. An
    /// empty list creates no pictures and leaves friends empty.
    /// </summary>
    public void AddFriends(List<string> friendIDs)
    {
        List<string> tempList = new List<string>(friendIDs);
        List<String> targetFriends = new List<string>();
        System.Random rand = new System.Random();
        while (targetFriends.Count < FriendsMaxCount && tempList.Count > 0)
        {
            string friend = tempList[rand.Next(tempList.Count)];
            tempList.Remove(friend);
            targetFriends.Add(friend);
        }

        // Positions are computed for the number of IDs actually picked, not for the input count.
        CalculatePicturesPositions(targetFriends.Count);
        Transform profileImagePrefab = Resources.Load<Transform>("Map/ProfileImage");
        friends = new List<Transform>();
        int i = 0;
        foreach (string friendID in targetFriends)
        {
            Transform friend = (Transform)Instantiate(profileImagePrefab);
            friend.gameObject.name = "Friend" + (i + 1);
            friend.parent = transform;
            friend.localPosition = collapsedPositions[i];
            // Picture i has the sorting order of all its renderers lowered by i, so earlier
            // pictures draw over later ones where the collapsed stack overlaps.
            DecreaseOrderInLayer(friend, i);
            Transform friendTransform = friend.FindChild("Image");
            if (friendTransform != null)
            {
                ProfilePictureLoader profilePictureLoader = friendTransform.GetComponent<ProfilePictureLoader>();
                if (profilePictureLoader != null)
                {
                    profilePictureLoader.IsCurrentlyLoggedInUser = false;
					profilePictureLoader.FacebookID = friendID;
                    // Only the first picture opens the stack, and only when there are at least
                    // two. A lone picture has nothing to spread, so its clash menu is enabled at
                    // once. Later pictures get no handlers.
                    if (i == 0 && targetFriends.Count > 1)
                    {
                        profilePictureLoader.OnMouseClickEvent += delegate { StartAnimation(1); };
                        profilePictureLoader.OnMouseEnterEvent += delegate { StartAnimation(1); };
                    } else if (targetFriends.Count == 1)
                    {
                        profilePictureLoader.SetLoadClashMenuEnabled(true);
                    }
				}
            }
            friends.Add(friend);

            // On the third picture, when more IDs were passed than are shown, a three-dots sprite
            // is attached above it with sortingOrder 10. For example, 5 IDs give Friend1 to
            // Friend3 plus dots on Friend3.
            if (i == FriendsMaxCount - 1 && friendIDs.Count > FriendsMaxCount)
            {
                Sprite threeDotsSprite = Resources.Load<Sprite>("Map/ThreeDots");
                GameObject threeDotsGameObject = new GameObject();
                
                threeDotsGameObject.name = "ThreeDots";

                SpriteRenderer threeDots = threeDotsGameObject.AddComponent<SpriteRenderer>();

                threeDots.sprite = threeDotsSprite;
                threeDots.sortingOrder = 10;
                threeDotsGameObject.transform.parent = friend;
                threeDotsGameObject.transform.localPosition = new Vector2(0, 1.12f);
            }

            i++;
        }
    }

    /// <summary>
    /// Both stacks start at y 0.8, and each next picture sits 0.3 higher when collapsed and 1.7
    /// higher when spread, with z equal to its index. For three pictures the collapsed y values are
    /// 0.8, 1.1 and 1.4, and the spread y values are 0.8, 2.5 and 4.2.
    /// </summary>
    void CalculatePicturesPositions(int friendsCount)
    {
        float yPosCollapsed = 0.8f;
        float yPosUncollapsed = 0.8f;
        collapsedPositions = new List<Vector3>();
        uncollapsedPositions = new List<Vector3>();
        for (int i = 0; i < friendsCount; i++)
        {
            collapsedPositions.Add(new Vector3(0, yPosCollapsed, i));
            uncollapsedPositions.Add(new Vector3(0, yPosUncollapsed, i));
            yPosCollapsed += VerticalPaddingCollapsed;
            yPosUncollapsed += VerticalPaddingUncollapsed;
        }
    }

    /// <summary>
    /// Sets only the flags; Update does the movement, starting from wherever the pictures are now.
    /// </summary>
    void StartAnimation(int direction)
    {
        animationIsRunning = true;
        animationYDirection = direction;
    }

    /// <summary>
    /// Subtracts the same amount from the renderer on the object and on each of its descendants.
    /// </summary>
    void DecreaseOrderInLayer(Transform relevantObject, int decrease)
    {
        Renderer renderer = relevantObject.GetComponent<Renderer>();
        if (renderer != null)
        {
            renderer.sortingOrder = renderer.sortingOrder - decrease;
        }

        foreach (Transform child in relevantObject)
        {
            DecreaseOrderInLayer(child, decrease);
        }
	}

	/// <summary>
	/// Does nothing when the state is unchanged. Enabling waits half a second before it reaches the
	/// loaders, while disabling takes effect at once. The flag is stored before the wait.
	/// </summary>
	IEnumerator SetLoadClashMenuEnabled(bool enabled)
	{
		if(clashMenuEnabled != enabled)
		{
			clashMenuEnabled = enabled;
			if(enabled)
			{
				yield return new WaitForSeconds(0.5f);
			}
			foreach (Transform friend in friends)
			{
				Transform friendImage = friend.FindChild("Image");
				if(friendImage != null)
				{
					ProfilePictureLoader profilePictureLoader = friendImage.GetComponent<ProfilePictureLoader>();
					if(profilePictureLoader != null)
					{
						profilePictureLoader.SetLoadClashMenuEnabled(enabled);
					}
				}
			}
		}
	} 
}
