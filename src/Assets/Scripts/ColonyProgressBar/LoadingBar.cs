using UnityEngine;
using Spine;

[RequireComponent(typeof(RectTransform))]
public class LoadingBar : MonoBehaviour
{
    public float Speed;
    private RectTransform loading1;
    private RectTransform loading2;
    private float triggeringX;
    private float width;

    private GameObject goAnimation;
    private GameObject goSpinning;

    private void Awake()
    {
        //one progessbar animation
        goAnimation = GameObject.Find("LoadingBarAnimation");
        //spinning progressbar - is hidden and shown after animation is ended
        goSpinning = GameObject.Find("LoadingBarSpinning");

        // the spinning progressbar has 2 elements to show infinity loading - Loading1 and Loading2
        Transform loadingBars = goSpinning.transform.FindChild("LoadingBars");
        loading1 = loadingBars.FindChild("Loading1").GetComponent<RectTransform>();
        loading2 = loadingBars.FindChild("Loading2").GetComponent<RectTransform>();

        // default -> spinning progressbar is hide
        goSpinning.SetActive(false);

        //init the spinning progressbar to be showed in algorith (see. ApplyMovement(...))
        float loadingStartX = loading1.anchoredPosition.x;
        width = loading1.rect.width * loading1.localScale.x;
        triggeringX = loadingStartX + width;

        loading2.anchoredPosition = new Vector2(loadingStartX - width, loading1.anchoredPosition.y);
    }
	
    
    public void StartLoadingBar()
    {
        SkeletonAnimation anim = goAnimation.GetComponent<SkeletonAnimation>();
        anim.state.End += HideAnimationShowSpinning;
    }

    //repeating frame
	private void FixedUpdate()
    {
        ResetLoadingIfNeeded(loading1, loading2);
        ResetLoadingIfNeeded(loading2, loading1);

        ApplyMovement(loading1);
        ApplyMovement(loading2);
    }

    // moving the element behind the other one once it reaches the triggering point
    private void ResetLoadingIfNeeded(RectTransform loadingToCheck, RectTransform referenceLoading)
    {
        if (loadingToCheck.anchoredPosition.x + Speed >= triggeringX)
        {
            loadingToCheck.anchoredPosition = new Vector2(referenceLoading.anchoredPosition.x - width, loadingToCheck.anchoredPosition.y);
        }
    }

    // shifting the element
    private void ApplyMovement(RectTransform loading)
    {
        loading.anchoredPosition = new Vector2(loading.anchoredPosition.x + Speed, loading.anchoredPosition.y);
    }

    // after animation ended - hide animation and show spinning progessbar
    private void HideAnimationShowSpinning(Spine.AnimationState state, int track)
    {
        goAnimation.SetActive(false);
        goSpinning.SetActive(true);
    }
}
