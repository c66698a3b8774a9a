/*
 * Shows a Facebook profile picture on a SpriteRenderer, falling back to a default sprite. The
 * picture is fetched on initialization, whenever the ID is assigned, and on every login or logout
 * event the component subscribes to. The current user's picture comes through SocialActivities,
 * and any other user's comes through a friends lookup on the stored ID. Each fetched texture is
 * cropped to a centered square before it is displayed.
 */
using UnityEngine;
using System.Collections.Generic;
using Facebook.Unity;

public class ProfilePictureLoader : MapInteractibleObject 
{
	public Sprite DefaultPicture;
	public int Width;
	public int Height;
	
	public bool IsCurrentlyLoggedInUser;

	private string facebookID;
	
	public string FacebookID
	{ 
		set
		{ 
			facebookID = value;
			// Assigning an ID starts a fetch right away, using the current login state.
			ObtainImage(SocialActivities.Instance.FB_IsLoggedIn());
		}
	}

	protected override void Initialize()
	{
		if (IsCurrentlyLoggedInUser || !string.IsNullOrEmpty(facebookID)) 
		{ 
			ObtainImage(SocialActivities.Instance.FB_IsLoggedIn()); 
		}
		else 
		{
			SetDefaultImage();
		}
		
		// This is removed again in OnDestroy, so the shared event keeps no handler for a destroyed
		// object.
		SocialActivities.Instance.OnFacebookLogInOut += ObtainImage;
	}
	
	protected override void DoUpdate()
	{
		
	}
	
	private void OnDestroy()
	{
		SocialActivities.Instance.OnFacebookLogInOut -= ObtainImage;
	}

	public void SetLoadClashMenuEnabled(bool enabled)
	{
		if (enabled) 
		{
			OnMouseClickEvent += LoadClashModeMenu;
		}
		else 
		{
			OnMouseClickEvent -= LoadClashModeMenu;
		}
	}
	
	private void ObtainImage(bool isLoggedIn)
	{
		if (isLoggedIn)
		{
			if (IsCurrentlyLoggedInUser)
			{ 
				SocialActivities.Instance.FB_GetProfilePicture(Width, Height, SetImage); 
			}
			else
			{
				FBControl.Instance.GetFriendsForCustomIDs(new List<string>{facebookID}, new HashSet<FriendsRequestType>{FriendsRequestType.CloverFriends}, (requestID, friends, jobTerminationCode) =>
				                                          {
					// Only the first friend returned is used, and an empty or null result leaves
					// the current sprite in place.
					if (friends != null && friends.Count > 0) { SetImage(requestID, friends[0].profileImage, jobTerminationCode); }
				});
			}
		}
		else 
		{ 
			SetDefaultImage(); 
		}
	}
	
	private void SetDefaultImage()
	{
		GetComponent<SpriteRenderer>().sprite = DefaultPicture;
	}
	
	private void SetImage(string requestID, Texture2D image, JobTerminationCode jobTerminationCode)
	{ 
		try
		{
			if (image == null) { return; }
			
			int dimensionToCrop = System.Math.Min(image.width, image.height);
			// Half the size difference centers the square: a 200x150 image gives offsetX 25 and
			// rect (25,0,150,150), while a 150x200 image gives -25 and rect (0,25,150,150).
			int offsetX = (image.width - image.height) / 2;
			
			// Pixels per unit scales the square to Width/100 world units: with a 150-pixel crop
			// and Width 100, 100*150/100 gives 150, so the sprite is one unit wide. The integer
			// division truncates this value.
			GetComponent<SpriteRenderer>().sprite = Sprite.Create (
				image, 
				new Rect(offsetX > 0 ? offsetX : 0, offsetX < 0 ? System.Math.Abs(offsetX) : 0, dimensionToCrop, dimensionToCrop), 
				new Vector2(0.5f, 0.5f), 
				100 * dimensionToCrop / Width
				);
		}
		catch
		{
			Debug.Log("Probably logged out before image is obtained");
		}
	}

	private void LoadClashModeMenu()
	{
		System.Type type = typeof(ClashModeWindow);
		// The clash window receives the menu type and a set holding only this picture's ID.
		List<object> arguments = new List<object>{ ClashModeWindowType.ClashMenu, new HashSet<string>{ facebookID } };
		GlobalVar.OpenWindow(type, arguments);
	}
}
