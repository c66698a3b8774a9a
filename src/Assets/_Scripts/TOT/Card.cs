/*
 * Drives one card of the grid game through dealing, an endless wobble during a flip, a 180-degree
 * turn about y, and the reveal of its prize as an icon for SWINEY or TWITCHY or a number for GOLD.
 * Child objects named Cover, Prize, Text and UnderMask are found on first use and cached as
 * ComponentProperty wrappers. While IsAnimating is set, Update picks the cover sprite from the
 * current y angle, so the face changes mid-turn. A finished Flip raises OnCardFlip, which Grid
 * handles.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace TOT
{


  public class Card : MonoBehaviour, ICard
  {
    public Sprite frontSprite;
    public Sprite backSprite;
    public Sprite swineySprite;
    public Sprite twitchySprite;

    CardPrize _cardPrize;

    ComponentProperty _cover;

    ComponentProperty _prizeIcon;

    ComponentProperty _prizeText;

    ComponentProperty _mask;

    int   _goldCount;
    int   _inRow;
    int   _inCol;
    bool  _isAnimating;
    bool  _isFlipped;

    /// <summary>
    /// Shared by every Card; set by Flip and cleared in the shown code only by
    /// Grid.ActivateNextRow, so after one flip no card can start another until the grid moves on.
    /// </summary>
    public static bool flippingInProgress = false;

    event CardFlipHandler _onCardFlip;

    public event CardFlipHandler OnCardFlip
    {
      add { _onCardFlip += value; }
      remove { _onCardFlip -= value; }
    }

    public CardPrize CardPrize
    {
      get
      {
        return _cardPrize;
      }
      set
      {
        _cardPrize = value;
      }
    }

    public void Show()
    {
      Cover.Image.enabled = true;
    }

    public void Hide()
    {
      Cover.Image.enabled = false;
    }

    void Start()
    {
      ResetMe();
    }

    void ResetMe()
    {
      IsAnimating = false;
    }

    void Update()
    {
      if (!IsAnimating) return;
      // The button stays locked while any animation runs; Grid re-enables it when the card's row
      // is activated.
      Cover.Button.interactable = false;
      // DeltaAngle is the signed shortest turn from the current y angle to 90: at y = 0 it is 90,
      // so the back shows; at y = 180 it is -90, so the front and mask show.
      float zRot = Mathf.DeltaAngle(this.transform.eulerAngles.y, 90f);
      if (zRot >= 0f)
      {
        Cover.Image.sprite = backSprite;
        Mask.GameObject.SetActive(false);
      }
      else
      {
        Cover.Image.sprite = frontSprite;
        Mask.GameObject.SetActive(true);
      }
    }

    public ComponentProperty Cover

    {
      get
      {
        // Built on first access and cached; PrizeIcon, PrizeText and Mask are looked up under this
        // Cover child.
        if (object.ReferenceEquals(null, _cover))
          _cover = new ComponentProperty(transform.FindChild("Cover"));
        return _cover;
      }
    }

    public ComponentProperty PrizeIcon

    {
      get
      {
        if (object.ReferenceEquals(null, _prizeIcon))
          _prizeIcon = new ComponentProperty(Cover.Transform.FindChild("Prize"));
        return _prizeIcon;
      }
    }

    public ComponentProperty PrizeText

    {
      get
      {
        if (object.ReferenceEquals(null, _prizeText))
          _prizeText = new ComponentProperty(Cover.Transform.FindChild("Text"));
        return _prizeText;
      }
    }

    public ComponentProperty Mask

    {
      get
      {
        if (object.ReferenceEquals(null, _mask))
          _mask = new ComponentProperty(Cover.Transform.FindChild("UnderMask"));
        return _mask;
      }
    }

    public int Gold

    {
      get { return _goldCount; }
      set { _goldCount = value; }
    }

    public int Row

    {
      get { return _inRow; }
      set { _inRow = value; }
    }

    public int Col

    {
      get { return _inCol; }
      set { _inCol = value; }
    }

    public bool IsAnimating

    {
      get { return _isAnimating; }
      set { _isAnimating = value; }
    }

    public bool IsFlipped

    {
      get { return _isFlipped; }
      set { _isFlipped = value; }
    }

    public void OnFrontFlip()
    {
      IsAnimating = true;
      Cover.Image.sprite = frontSprite;
      Mask.GameObject.SetActive(true);

      // Any other prize value leaves both children as they were.
      if (CardPrize == CardPrize.SWINEY || CardPrize == CardPrize.TWITCHY)
      {
        PrizeIcon.GameObject.SetActive(true);
        PrizeText.GameObject.SetActive(false);
      }
      else if (CardPrize == CardPrize.GOLD)
      {
        PrizeIcon.GameObject.SetActive(false);
        PrizeText.GameObject.SetActive(true);
      }

      // The icon starts transparent at half size, fades in over 0.7 s and grows back over 0.6 s;
      // IsAnimating is cleared when the scale tween ends.
      Color col = PrizeIcon.Image.color;
      PrizeIcon.Image.color = new Color(col.r, col.g, col.b, 0);
      PrizeIcon.Transform.localScale = Vector2.one * 0.5f;
      LeanTween.alpha(PrizeIcon.RectTransform, 1, 0.7f);
      LeanTween.scale(PrizeIcon.Transform.gameObject, new Vector3(1, 1, 1), 0.6f).setEase(LeanTweenType.easeInOutElastic).setOnComplete(() =>
      {
        IsAnimating = false;
      });
    }

    public void OnBackFlip()
    {
      Cover.Image.sprite = backSprite;
      PrizeIcon.GameObject.SetActive(false);
      if (PrizeText.GameObject.activeSelf)
      {
        PrizeText.GameObject.SetActive(false);
      }
    }

    public void AnimateFlip(Action clb)
    {
      IsAnimating = true;
      LeanTween.rotateAroundLocal(gameObject, Vector2.up, 180f, 0.7f).setEase(LeanTweenType.easeInBounce).setOnComplete(() =>
      {
        IsAnimating = false;

        // Update has already swapped the sprite during the turn, so the sprite left at the end
        // shows which face is up: a full 180 from y = 0 ends on the front.
        if (Cover.Image.sprite.Equals(backSprite))
          OnBackFlip();
        else
          OnFrontFlip();

        clb();
      });
    }

    public void AnimateReveal(Action clb)
    {
      // Grid uses this for the cards of a finished row that were not flipped: the button is locked
      // and every layer tinted before the turn, then the card is mirrored on x.
      Cover.Button.interactable = false;
      Cover.Image.color = Colors.dimmedCardCover;
      Mask.Transform.FindChild("Glow").GetComponent<Image>().color = Colors.dimmedCardPrize;
      PrizeIcon.Image.color = Colors.dimmedCardCover;
      PrizeText.Text.color = Colors.dimmedCardCover;
      AnimateFlip(() =>
      {
        transform.localScale = new Vector3(-1, 1, 1);
        clb();
      });
    }

    public void AnimateDealing(float delay, Vector2 toPosition, Action clb)
    {
      Show();
      IsAnimating = true;
      // Both tweens wait the same delay and last 1.71 s; 720 degrees is two full turns, so the
      // card ends at its starting angle as it flies in from (-10, -10).
      LeanTween.rotateAroundLocal(gameObject, Vector2.up, 720f, 1.71f).setEase(LeanTweenType.easeInOutElastic).setDelay(delay);
      transform.position = new Vector2(-10, -10);
      LeanTween.move(gameObject, toPosition, 1.71f).setEase(LeanTweenType.easeOutBack).setDelay(delay).setOnComplete(() =>
      {
        IsAnimating = false;
        clb();
      });
    }

    public void Flip()
    {
      if (flippingInProgress) return;

      if (IsFlipped) return;
      flippingInProgress = true;

      Cover.Button.interactable = false;
      IsFlipped = true;
      IsAnimating = true;

      // The wobble restarts itself from its own completion, alternating +20 and -20 degrees about
      // a tilted axis; Grid.reAnimateOpening stops it with LeanTween.cancel.
      Action RepeatAnimation = null;
      RepeatAnimation = () =>
      {
        LTDescr descr = null;
        LeanTweenType easeType = LeanTweenType.easeInOutSine;
        descr = LeanTween.rotateAroundLocal(gameObject, new Vector3(1f, 1f, 0.5f), 20f, 0.5f).setEase(easeType).setLoopPingPong().setRepeat(2).setOnComplete(() =>
        {
          LeanTween.rotateAroundLocal(gameObject, new Vector3(1f, 1f, 0.5f), -20f, 0.5f).setEase(easeType).setLoopPingPong().setRepeat(2).setOnComplete(RepeatAnimation);
        });
      };
      RepeatAnimation();

      // OnFrontFlip runs first and sets IsAnimating again; here it is cleared after listeners have
      // handled the card.
      AnimateFlip(() =>
      {
        if (!object.ReferenceEquals(null, _onCardFlip))
          _onCardFlip(this);
        IsAnimating = false;
      });
    }

    public void MakeTwitchy()
    {
      PrizeIcon.Image.sprite = twitchySprite;
    }

    public void MakeSwiney()

    {
      PrizeIcon.Image.sprite = swineySprite;
    }

    public void MakeGoldTrove(int gold)
    {
      Gold = gold;
      PrizeText.Text.text = Gold.ToString();
    }
  }
}
