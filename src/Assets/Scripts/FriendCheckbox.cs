using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One friend row in a list, built from child objects found by name: Checkbox, FriendName,
/// FriendImage, Order and Background. Awake must run before Initialize or any other member, because
/// they all use the checkbox reference that Awake caches.
/// </summary>
public class FriendCheckbox : MonoBehaviour 
{
	public Texture Background;
	public Texture OrderedBackground;

	/// <summary>
	/// Set only by Initialize and returned by GetFriendID, so it stays null until Initialize runs.
	/// </summary>
	private string friendID;
	private Checkbox checkbox;


	public bool CheckingDisabled
	{
		set
		{
			this.checkbox.CheckingDisabled = value;
		}
	}

	public bool IsChecked
	{
		get
		{
			return this.checkbox.IsChecked;
		}
		set
		{
			this.checkbox.IsChecked = value;
		}
	}

	void Awake()
	{ 
		// If no child is named Checkbox, FindChild returns null and GetComponent throws here.
		this.checkbox = transform.FindChild("Checkbox").GetComponent<Checkbox>();	
	}

	public void Initialize(string friendID, string friendName, Texture friendImage, bool isChecked, bool isOrdered, bool hideCheckbox, Checkbox.OnCheckboxValueChangeHandler onValueChangeHandler)
	{
		this.friendID = friendID;

		Transform checkboxTransform = checkbox.transform;
		Transform nameTransform = transform.FindChild("FriendName");
		Transform imageTransform = transform.FindChild("FriendImage");
		Transform orderTransform = transform.FindChild("Order");

		RectTransform checkboxRectTransform = checkboxTransform.GetComponent<RectTransform>();
		RectTransform nameRectTransform = nameTransform.GetComponent<RectTransform>();
		RectTransform imageRectTransform = imageTransform.GetComponent<RectTransform>();
		RectTransform orderRectTransform = orderTransform.GetComponent<RectTransform>();
		
		// An ordered row shows the order badge in place of the checkbox, so the checkbox is hidden
		// whenever isOrdered is true, even if hideCheckbox is false.
		if (hideCheckbox || isOrdered)
		{
			checkboxTransform.gameObject.SetActive(false);
		}

		if (!isOrdered)
		{
			orderTransform.gameObject.SetActive(false);
		}

		Text name = nameTransform.GetComponent<Text>();
		name.text = friendName.ToUpper();
		imageTransform.GetComponent<RawImage>().texture = friendImage;

		if (isOrdered)
		{
			imageTransform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
		}

		checkbox.IsChecked = isChecked;

		RawImage image = this.transform.FindChild("Background").GetComponent<RawImage>();
		image.texture = isOrdered ? OrderedBackground : this.Background;
		image.SetNativeSize();

		// The handler is added with +=, so calling Initialize twice makes it fire twice for each
		// change.
		checkbox.OnCheckboxValueChange += onValueChangeHandler;

		if (isOrdered)
		{
			// Finds the right edge of the order badge: its anchored x plus the scaled width lying
			// to the right of its pivot. For example, x 1, width 2, scale 0.5 and pivot 0.5 give 1
			// + 1 × 0.5 = 1.5.
			float positionX = orderRectTransform.anchoredPosition.x + (orderRectTransform.sizeDelta.x * orderRectTransform.localScale.x) * (1 - orderRectTransform.pivot.x);
			float sizeX = imageRectTransform.sizeDelta.x * imageRectTransform.localScale.x;
			float sizeX1 = nameRectTransform.sizeDelta.x * nameRectTransform.localScale.x;

			// Places the image's left edge 0.1 past the badge edge. Adding width × pivot turns
			// that left edge into the pivot position that anchoredPosition expects.
			float positionImageX = positionX + sizeX * imageRectTransform.pivot.x + 0.1f;

			// Puts the name's left edge 0.15 past the image's right edge, using the same pivot
			// conversion on both widths.
			float positionNameX = positionImageX + sizeX * (1 - imageRectTransform.pivot.x) + sizeX1 * nameRectTransform.pivot.x + 0.15f;

			imageRectTransform.anchoredPosition = new Vector2(positionImageX, imageRectTransform.anchoredPosition.y - 0.09f);
			nameRectTransform.anchoredPosition = new Vector2(positionNameX, nameRectTransform.anchoredPosition.y - 0.09f);
		}
		else if (hideCheckbox)
		{
			// Without the checkbox, the image moves into the checkbox's x position. The name
			// shifts by the same amount, so the gap between image and name stays the same.
			float delta = checkboxRectTransform.anchoredPosition.x - imageRectTransform.anchoredPosition.x;
			imageRectTransform.anchoredPosition = new Vector2(imageRectTransform.anchoredPosition.x + delta, imageRectTransform.anchoredPosition.y);
			nameRectTransform.anchoredPosition = new Vector2(nameRectTransform.anchoredPosition.x + delta, nameRectTransform.anchoredPosition.y);
		}

		// Runs after the name text and positions are set, so the font fits the final text.
		FontSizeScaler fontSizeScaler = nameTransform.GetComponent<FontSizeScaler>();
		if (fontSizeScaler != null)
		{
			fontSizeScaler.Recalculate();
		}
	}

	public void SetOrder(int orderValue)
	{
		// Does nothing if the badge, its Text child or its Text component is missing.
		Transform orderTransform = GlobalVar.GetChild(this.transform, "Order");
		if (orderTransform == null)
		{
			return;
		}

		Transform textTransform = orderTransform.FindChild("Text");
		if (textTransform == null)
		{
			return;
		}

		Text child = textTransform.GetComponent<Text>();
		if (child == null)
		{
			return;
		}

		child.text = orderValue.ToString();

		FontSizeScaler fontSizeScaler = textTransform.GetComponent<FontSizeScaler>();
		if (fontSizeScaler == null)
		{
			return;
		}

		fontSizeScaler.Recalculate();
	}

	public void AddAttachment(GameObject attachment, Vector2 position)
	{
		RectTransform attachmentRect = attachment.GetComponent<RectTransform>();
		if (attachmentRect == null)
		{
			attachmentRect = attachment.AddComponent<RectTransform>();
		}

		// The anchored position is set after parenting, so it is relative to this row.
		attachmentRect.parent = this.transform;
		attachmentRect.anchoredPosition = position;
		// The Vector2 converts to a Vector3 with z set to 0.
		attachmentRect.localScale = new Vector2(0.01f, 0.01f);
	}

	public void AddCustomText(string text, Vector2 position, Vector2 scale, TextAnchor textAnchor)
	{
		Transform customTextTransform = GlobalVar.GetChild(this.transform, "CustomText");
		if (customTextTransform == null)
		{
			return;
		}

		Text customTextText = customTextTransform.GetComponent<Text>();
		if (customTextText == null)
		{
			return;
		}

		customTextText.text = text;
		customTextText.alignment = textAnchor;

		// If the RectTransform is missing, the text and alignment have already changed but the
		// position and scale have not.
		RectTransform rectTransform = customTextTransform.GetComponent<RectTransform>();
		if (rectTransform == null)
		{
			return;
		}

		rectTransform.anchoredPosition = position;
		rectTransform.localScale = scale;
	}

	public void SetIsChecked(bool isChecked)
	{
		this.checkbox.SetIsChecked(isChecked);
	}

	public string GetFriendID()
	{
		return this.friendID;
	}

	public void SetXOffset(float xOffset)
	{
		// Adds to the current world x instead of setting it, so repeated calls add up.
		this.transform.position = new Vector3(this.transform.position.x + xOffset, this.transform.position.y, this.transform.position.z);
	}

	public void SetOnForbiddenClickHandler(Action handler)
	{
		// Uses +=, so each call adds one more handler.
		this.checkbox.OnCheckboxForbiddenClick += handler;
	}
}

/// <summary>
/// Pairs a friend ID with the attachment and position that AddAttachment takes.
/// </summary>
public struct FriendAttachment
{
	public string FriendID;
	public GameObject Attachment;
	public Vector2 Position;

	public FriendAttachment(string friendID, GameObject attachment, Vector2 position)
	{
		this.FriendID = friendID;
		this.Attachment = attachment;
		this.Position = position;
	}
}

/// <summary>
/// Pairs a friend ID with the values that AddCustomText takes.
/// </summary>
public struct FriendCustomText
{
	public string FriendID;
	public string Text;
	public Vector2 Position;
	public Vector2 Scale;
	public TextAnchor Alignment;

	public FriendCustomText(string friendID, string text, Vector2 position, Vector2 scale, TextAnchor alignment)
	{
		this.FriendID = friendID;
		this.Text = text;
		this.Position = position;
		this.Scale = scale;
		this.Alignment = alignment;
	}
}
