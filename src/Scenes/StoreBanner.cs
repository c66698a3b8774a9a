using UnityEngine;

// The banner the pre-start plays before the level begins (PreStartButtonsController.Banner): BannerController writes the
// level's task on it and scales its parts to the screen's turn.
public static class StoreBanner
{
    public static GameObject Build()
    {
        GameObject banner = new GameObject("Banner");
        banner.SetActive(false);
        GameScene.Spine(GameScene.Child(banner, "BannerSpine")).AnimationName = "Banner";
        HorizontalVerticalScale scale = GameScene.Text(banner, "BannerText").gameObject.AddComponent<HorizontalVerticalScale>();
        scale.Horizontal = scale.Vertical = Vector2.one;
        banner.AddComponent<BannerController>();
        GameScene.Prefab("Banner", banner);
        banner.SetActive(true);
        return banner;
    }
}
