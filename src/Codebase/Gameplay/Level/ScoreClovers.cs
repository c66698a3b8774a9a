using UnityEngine;
using Spine;
using System;
using System.Collections.Generic;
using System.Linq;
using DarkTonic.MasterAudio;

/// <summary>
/// Score Clovers
/// The marketing team need to create clovers most simply are possible because not everybody uses third party softwares
/// This script gives the ability to create awards using unity editor only
/// In addition to awards control, this script also controls intro animations and bonus effects in case 3-clovers level is passed
/// </summary>
[ExecuteInEditMode]
public class ScoreClovers : MonoBehaviour
{
    /// <summary>
    /// This universal prefab is a separate bonus glow that belongs to random clover    
    /// </summary>
    public Transform GlowUniversalPrefab;

    /// <summary>
    /// This universal prefab is a bonus animation for random clover 
    /// </summary>
    public Transform ParticlesUniversalPrefab;

    /// <summary>
    /// List of parameterized names of GameObjects of marketers clovers. 3 clovers required 
    /// </summary>
    public List<string> CloverGameObjects;

    /// <summary>
    /// List of awards. Created to be accessed using editor UI
    /// </summary>
    public List<CloverAward> CloverAwards;

    /// <summary>
    /// Groups of clovers. Used to control probability of awards
    /// </summary>
    public List<CloverAwardsGroup> CloverAwardsGroups;

    /// <summary>
    /// Animation that is played in case player passed the level with 3 clovers
    /// </summary>
    public string CloverIntroWithRewardAnimation;
    /// <summary>
    /// Regular intro clover animation with 1 or 2 clovers passed
    /// </summary>
    public string CloverIntroAnimation;
    /// <summary>
    /// Intro animation for a clover that is empty
    /// </summary>
    public string CloverEmptyAnimation;
    /// <summary>
    /// Event animation when player wins a prize
    /// </summary>
    public string CloverPressAnimation;
    /// <summary>
    /// Event animation for clovers that player didn't take
    /// </summary>
    public string CloverPressDelayedAnimation;

    /// <summary>
    /// List of awards used in current level. Required for shuffle when player changes
    /// </summary>
    private List<CloverAward> awards;

    /// <summary>
    /// Runs only in the editor. It rebuilds CloverAwards so it holds exactly one entry per type
    /// from GetAllAwardTypes, in that order. Entries that already exist keep their settings, and
    /// entries for types no longer listed are dropped.
    /// </summary>
    void Start()
    {
        if (!Application.isPlaying)
        {
            List<CloverAward> tmpAwards = new List<CloverAward>();

            // Find awards that are added to the list, create new ones otherwise
            foreach (CloverAwardType t in CloverAward.GetAllAwardTypes())
            {
                CloverAward currentAward = CloverAwards.Find(x => x.AwardType.Equals(t));
                if (currentAward == null)
                {
                    tmpAwards.Add(new CloverAward(t));
                }
                else
                {
                    tmpAwards.Add(currentAward);
                }
            }

            // Remove existing awards that are not valid anymore
            CloverAwards = tmpAwards;
        }
    }

    /// <summary>
    /// cloversCount is the number of clovers earned. A count outside 1..3 plays no glow sound, and
    /// every glow then gets the empty animation or the intro animation by comparison alone.
    /// </summary>
    public void InitializeClovers(int cloversCount)
    {
        switch (cloversCount)
        {
            case 1:
                MasterAudio.PlaySound("CloverGlow", 1, 1, 0, "CloverGlow1a");
                break;
            case 2:
                MasterAudio.PlaySound("CloverGlow", 1, 1, 0, "CloverGlow1a");
                MasterAudio.PlaySound("CloverGlow", 1, 1, 0.3f, "CloverGlow2a");
                break;
            case 3:
                MasterAudio.PlaySound("CloverGlow", 1, 1, 0, "CloverGlow1a");
                MasterAudio.PlaySound("CloverGlow", 1, 1, 0.3f, "CloverGlow2a");
                MasterAudio.PlaySound("CloverGlow", 1, 1, 0.6f, "CloverGlow3");
                break;
        }

        // Glow n uses the intro animation when cloversCount >= n and the empty one otherwise. For
        // example, 2 clovers gives intro, intro, empty.
        GlobalVar.GetChild(transform, "BonusClovers_Glows 1").GetComponent<AnimationGroupItem>().Animations.Find(x => x.Key.Equals("Intro")).Name = GetCloversGlowAnimationName(cloversCount, 1);
        GlobalVar.GetChild(transform, "BonusClovers_Glows 2").GetComponent<AnimationGroupItem>().Animations.Find(x => x.Key.Equals("Intro")).Name = GetCloversGlowAnimationName(cloversCount, 2);
        GlobalVar.GetChild(transform, "BonusClovers_Glows 3").GetComponent<AnimationGroupItem>().Animations.Find(x => x.Key.Equals("Intro")).Name = GetCloversGlowAnimationName(cloversCount, 3);

        // A prize is offered only when every clover was earned and this level is not yet in
        // AwardedLevels.
        bool AwardIsNeeded = cloversCount == CloverGameObjects.Count && !GameStateSaver.current.savedProperties.AwardedLevels.Contains(GlobalVar.level);

        Dictionary<CloverAwardsGroup, List<CloverAward>> cloverAwardGroupToCloverAwards = null;
        List<CloverAwardsGroup> availableCloverAwardGroups = null;
        System.Random random = new System.Random();
        
        if (AwardIsNeeded)
        {
            awards = new List<CloverAward>();
            // Get awards that are not excluded
            List<CloverAward> availableAwards = GetAvailableAwards();
            cloverAwardGroupToCloverAwards = SortAwardsIntoGroups(availableAwards);

            availableCloverAwardGroups = cloverAwardGroupToCloverAwards.Keys.ToList();

            // An empty pool cancels the prize, so all clovers fall back to the plain intros and
            // their buttons stay disabled.
            AwardIsNeeded = availableAwards.Count > 0;
        }

        int CloverIndexInList = 0;
        // Select random awards
        foreach (string CloverGOName in CloverGameObjects)
        {
            Transform CloverGO = GlobalVar.GetChild(transform, CloverGOName);
            string currentIntroAnimation = CloverIndexInList < cloversCount ? CloverIntroAnimation : CloverEmptyAnimation;

            if (AwardIsNeeded)
            {
                currentIntroAnimation = CloverIntroWithRewardAnimation;

                // gets To-Be-Rewarded Clover Award and Award Group
                CloverAwardsGroup awardGroup = null;
                CloverAward award = null;
                // Only the first clover gets a weighted draw. awards[0] is the prize that
                // CloverPressed grants whichever clover is tapped, and the others only fill the
                // grayscale reveals.
                if (CloverIndexInList == 0)
                {
                    // The roll runs from 0.00 to 0.99 in steps of 0.01. With groups at 0.5, 0.3
                    // and 0.2, a roll of 0.62 passes 0.5 and stops at 0.8, which picks the second
                    // group.
                    float probability = random.Next(100) / 100.0f;
                    float cummulativeProbability = 0;
                    foreach (CloverAwardsGroup availableAwardGroup in availableCloverAwardGroups)
                    {
                        cummulativeProbability += availableAwardGroup.Probability;
                        if (probability < cummulativeProbability)
                        {
                            awardGroup = availableAwardGroup;
                            break;
                        }
                    }

                    // If float rounding leaves the cumulative sum at or below the roll, the first
                    // group is used instead of leaving no group.
                    if (awardGroup == null)
                    {
                        awardGroup = availableCloverAwardGroups[0];
                        Debug.LogError("Score clovers - Bug inside code that generates probabilities!");
                    }

                    probability = random.Next(100) / 100.0f;
                    cummulativeProbability = 0;
                    List<CloverAward> cloverAwardsPerGroup = cloverAwardGroupToCloverAwards[awardGroup];
                    foreach (CloverAward availableAward in cloverAwardsPerGroup)
                    {
                        cummulativeProbability += availableAward.Probability;
                        if (probability < cummulativeProbability)
                        {
                            award = availableAward;
                            break;
                        }
                    }

                    if (award == null)
                    {
                        award = cloverAwardsPerGroup[0];
                        Debug.LogError("Score clovers - Bug inside code that generates probabilities!");
                    }
                }
                else if (availableCloverAwardGroups.Count == 0) // no groups left, so show one of the already chosen awards again
                {
                    // Every group is used up, so a prize already drawn is repeated. awardGroup
                    // stays null, so nothing is removed below.
                    award = awards[random.Next(awards.Count)];
                }
                else // all other clovers get random awards
                {
                    // Later clovers draw uniformly from the first group still open and ignore the
                    // award probabilities.
                    awardGroup = availableCloverAwardGroups[0];
                    List<CloverAward> cloverAwardsPerGroup = cloverAwardGroupToCloverAwards[awardGroup];
                    award = cloverAwardsPerGroup[random.Next(cloverAwardsPerGroup.Count)];
                }

                awards.Add(award);
                if (awardGroup != null)
                {
                    // Removing the drawn award stops it from appearing twice within one group. The
                    // counter limits how many items this group may add.
                    cloverAwardGroupToCloverAwards[awardGroup].Remove(award);
                    awardGroup.NumberOfItemsInRewardSelection--;

                    // The group closes when its quota reaches zero or it runs out of awards.
                    if (awardGroup.NumberOfItemsInRewardSelection == 0 || cloverAwardGroupToCloverAwards[awardGroup].Count == 0)
                    {
                        availableCloverAwardGroups.Remove(awardGroup);
                    }
                }
            }

            // Set animation for clover
            CloverGO.GetComponent<AnimationGroupItem>().Animations.Find(x => x.Key.Equals("Intro")).Name =
                currentIntroAnimation;
            
            // finally, makes sure clover doesn't accept taps, but if player fails level, they might still receive a gift
            UnityEngine.UI.Button cloverButton = CloverGO.GetComponentInChildren<UnityEngine.UI.Button>();
            if (cloverButton != null)
            {
                // Taps are accepted only when a prize is being offered.
                cloverButton.enabled = AwardIsNeeded;
            }

            CloverIndexInList++;
        }

    }

    /// <summary>
    /// When player taps on one of the clovers in level score scene
    /// </summary>
    /// <param name="cloverGameObjectName">Name of clover gameObject (which one was used)</param>
    public void CloverPressed(string cloverGameObjectName)
    {

        // Show Rewards
        CloverAward award = awards[0];
        // The granted prize is taken out first, and the remaining awards are shuffled so the
        // decoys land on the other clovers in a random order.
        awards.RemoveAt(0);
        awards.Shuffle();

        MasterAudio.PlaySound("Snap");

        int index = 0;
        foreach (string CloverGOName in CloverGameObjects)
        {
            Transform CloverGO = GlobalVar.GetChild(transform, CloverGOName);
            Transform CloverGlowGO = GlobalVar.GetChild(transform, "BonusClovers_Glows " + (index + 1).ToString());
            SkeletonAnimation skeletonAnimation = CloverGO.GetComponent<SkeletonAnimation>();
            // Every button is hidden so that a second tap cannot grant again.
            CloverGO.GetComponentInChildren<UnityEngine.UI.Button>().gameObject.SetActive(false);

            if (CloverGOName.Equals(cloverGameObjectName))
            {
                // Selected clover
                skeletonAnimation.skeleton.SetSkin(award.AnimationSkin);
                skeletonAnimation.state.SetAnimation(0, CloverPressAnimation, false);

                // Add particle system to chosen clover
                InstantiateChosenCloverEffect(GlowUniversalPrefab, CloverGlowGO, new Vector3(0.8f, 0.8f, 0.8f), "Up-Mid_intro", "glow_loop", -1);
                InstantiateChosenCloverEffect(ParticlesUniversalPrefab, CloverGlowGO, new Vector3(0.8f, 0.8f, 0.8f), string.Empty, "particles_loop", 1);
            }
            else
            {
                // Other clovers
                skeletonAnimation.skeleton.SetSkin(GetGrayscaleSkinName(awards[0].AnimationSkin));
                // Each unchosen clover shows the next decoy as a grayscale skin, and that decoy is
                // then removed so that awards[0] is always the next one to show.
                skeletonAnimation.state.SetAnimation(0, CloverPressDelayedAnimation, false);

                // Remove shown awards except for the first element - awards should be removed right before it is shown
                // Otherwise some unexpected behaviour may happen when we show and animate awards
                awards.RemoveAt(0);
            }

            index++;
        }

        // The skins are set before the grant. ApplyAward itself returns without granting if the
        // level was already awarded.
        ApplyAward(award);
    }

    /// <summary>
    /// A null prefab is skipped, so either effect can be left unassigned in the inspector.
    /// </summary>
    private void InstantiateChosenCloverEffect(Transform effectPrefab, Transform parentTransform, Vector3 scale, string introAnimation, string loopAnimation, int orderInLayer)
    {
        if (effectPrefab == null)
            return;

        Transform effect = Instantiate(effectPrefab);

        effect.parent = parentTransform;
        effect.localPosition = Vector3.zero;
        effect.localScale = scale;

        SortingOrder so = effect.gameObject.AddComponent<SortingOrder>();
        // The glow gets order -1 and the particles get 1, which keeps the two effects on different
        // orders.
        so.OrderInLayer = orderInLayer;

        SkeletonAnimation skeleton = effect.GetComponent<SkeletonAnimation>();

        // for each skeleton there is either
        // 1. an intro animation and a loop animation
        // 2. no intro animation and a loop animation
        // Additional loop animations are not yet supported by this code
        if (!string.IsNullOrEmpty(introAnimation))
        {
            skeleton.state.SetAnimation(0, introAnimation, false);
        }
        if (!string.IsNullOrEmpty(loopAnimation))
        {
            // With delay 0 the loop is queued right after the intro. When there is no intro, the
            // loop starts at once on the empty track.
            skeleton.state.AddAnimation(0, loopAnimation, true, 0);
        }
    }

    /// <summary>
    /// Adds "-BW" at the end of Skin string
    /// </summary>
    /// <param name="skinName">Skin name</param>
    /// <returns>string with title edited</returns>
    private string GetGrayscaleSkinName(string skinName)
    {
        // For example, "Gold2" becomes "Gold2-BW". The skeleton needs a skin under that name.
        return skinName + "-BW";
    }

    private string GetCloversGlowAnimationName(int cloversCount, int order)
    {
        return "gCloverGlows" + (cloversCount >= order ? "1_intro" : "_empty");
    }

    /// <summary>
    /// Gets awards that are not excluded (ex: some types or levels)
    /// </summary>
    /// <returns>List of available awards</returns>
    private List<CloverAward> GetAvailableAwards()
    {
        // Get all awards with specified animation skins
        List<CloverAward> availableCloverAwards = CloverAwards.FindAll(x => !string.IsNullOrEmpty(x.AnimationSkin));

        // Awards without a skin are already excluded, since they could not be displayed.
        HashSet<CloverAwardType> awardTypesToBeRemoved = new HashSet<CloverAwardType>();

        // Remove boosters if they aren't available yet

        if (GlobalVar.level <= GlobalVar.BOOSTER_UNLOCK_LEVELS[4])
        {
            // Each booster stays out of the pool up to and including its unlock level in
            // BOOSTER_UNLOCK_LEVELS.
            awardTypesToBeRemoved.Add(CloverAwardType.BoosterRemoveObstacles);
        }

        if (GlobalVar.level <= GlobalVar.BOOSTER_UNLOCK_LEVELS[3])
        {
            awardTypesToBeRemoved.Add(CloverAwardType.BoosterRemoveColor);
        }

        if (GlobalVar.level <= GlobalVar.BOOSTER_UNLOCK_LEVELS[2])
        {
            awardTypesToBeRemoved.Add(CloverAwardType.BoosterRemoveOneClover);
        }

        if (GlobalVar.level <= GlobalVar.BOOSTER_UNLOCK_LEVELS[1])
        {
            awardTypesToBeRemoved.Add(CloverAwardType.BoosterSwapClovers);
        }

        if (GlobalVar.level > GlobalVar.BOOSTER_UNLOCK_LEVELS[1])
        {
            // Gold1 leaves the pool on the same level that BoosterSwapClovers enters it, so
            // exactly one of the two is ever offered.
            awardTypesToBeRemoved.Add(CloverAwardType.Gold1);
        }

        availableCloverAwards.RemoveAll(x => awardTypesToBeRemoved.Contains(x.AwardType));
        
        return availableCloverAwards;
    }

    /// <summary>
    /// Puts rewards into groups according to their types
    /// </summary>
    /// <param name="cloverAwards">The clover awards.</param>
    /// <returns>A dictionary with CloverAwardGroup as key, and a list of CloverAwards as the value</returns>
    private Dictionary<CloverAwardsGroup, List<CloverAward>> SortAwardsIntoGroups(List<CloverAward> cloverAwards)
    {
        Dictionary<CloverAwardsGroup, List<CloverAward>> result = new Dictionary<CloverAwardsGroup, List<CloverAward>>();
        List<CloverAward> defaultRewardTypes = new List<CloverAward>();
        
        foreach (CloverAward cloverAward in cloverAwards)
        {
            // Each award joins the first template group that lists its type. Later groups that
            // list the same type never receive it.
            CloverAwardsGroup group = result.Keys.ToList().Find(x => x.AwardTypes.Contains(cloverAward.AwardType));
            
            if (group == null) // means we need to create a new award group
            {
                CloverAwardsGroup cloverAwardGroup = CloverAwardsGroups.Find(x => x.AwardTypes.Contains(cloverAward.AwardType));
                if (cloverAwardGroup == null) // this reward type belongs to the default group
                {
                    defaultRewardTypes.Add(cloverAward);
                }
                else
                {
                    // The clone lets the probability and quota changes made in InitializeClovers
                    // leave the inspector templates untouched.
                    result[cloverAwardGroup.Clone()] = new List<CloverAward>() { cloverAward }; // add new group to the result after cloning group to make sure we aren't changing probabilities of templates
                }
            }
            else // group already exists in Dictionary, so just add the item to the list
            {
                result[group].Add(cloverAward);
            }
        }

        if (defaultRewardTypes.Count > 0) // Default group must be created and added after all the other groups are determined
        {
            // The default group is added last and only when some type matched no template group.
            result[CloverAwardsGroup.GetDefault()] = defaultRewardTypes;
        }
        
        float totalProbability = 0;
        List<CloverAwardsGroup> awardGroups = result.Keys.ToList();

        // This sums probability of all the awards in all the groups, then corrects them so the sum is one - it shouldn't be different to one at first, but it sometimes is because some groups may lack awards
        awardGroups.ForEach(g => { totalProbability += g.Probability; });
        // For example, if only groups of 0.5 and 0.3 have awards, the total is 0.8 and the factor
        // is 1.25, which gives 0.625 and 0.375.
        float probabilityCorrection = 1 / totalProbability;
        if (probabilityCorrection != 1)
        {
            awardGroups.ForEach(g => { g.Probability *= probabilityCorrection; });
        }

        // The same as above but only for awards in each group        
        foreach (CloverAwardsGroup group in awardGroups)
        {
            List<CloverAward> awardsInGroup = result[group];

            totalProbability = 0;
            awardsInGroup.ForEach(award => { totalProbability += award.Probability; });

            // The same normalisation is applied to the awards inside each group. Here the factor
            // multiplies the award objects' own Probability.
            probabilityCorrection = 1 / totalProbability;
            if (probabilityCorrection != 1)
            {
                awardsInGroup.ForEach(award => { award.Probability *= probabilityCorrection; });
            }
        }

        return result;
    }

    /// <summary>
    /// Apply award to the player
    /// </summary>
    /// <param name="award">Award to be granted</param>
    private void ApplyAward(CloverAward award)
    {
        // Granting at most once per level: repeated calls, or a null award, change nothing.
        if (GameStateSaver.current.savedProperties.AwardedLevels.Contains(GlobalVar.level) || award == null)
        {
            return;
        }

        switch (award.AwardType)
        {
            case CloverAwardType.Gold1:
                GameStateSaver.current.savedProperties.cloverGold += 1;
                GameAnalyticsSDK.GameAnalytics.NewResourceEvent(GameAnalyticsSDK.GAResourceFlowType.Source, "cloverGold", 1, "cloverGold", "ThreeClvr_Prize");
                break;
            case CloverAwardType.Gold2:
                GameStateSaver.current.savedProperties.cloverGold += 2;
                GameAnalyticsSDK.GameAnalytics.NewResourceEvent(GameAnalyticsSDK.GAResourceFlowType.Source, "cloverGold", 2, "cloverGold", "ThreeClvr_Prize");
                break;
            case CloverAwardType.Gold3:
                GameStateSaver.current.savedProperties.cloverGold += 3;
                GameAnalyticsSDK.GameAnalytics.NewResourceEvent(GameAnalyticsSDK.GAResourceFlowType.Source, "cloverGold", 3, "cloverGold", "ThreeClvr_Prize");
                break;
            case CloverAwardType.BoosterSwapClovers:
                GameStateSaver.current.savedProperties.changeCloversCount++;
                GameAnalyticsSDK.GameAnalytics.NewResourceEvent(GameAnalyticsSDK.GAResourceFlowType.Source, "itemCount", 1, "changeCloversCount", "ThreeClvr_Prize");
                break;
            case CloverAwardType.BoosterRemoveOneClover:
                GameStateSaver.current.savedProperties.removeOneCloverCount++;
                GameAnalyticsSDK.GameAnalytics.NewResourceEvent(GameAnalyticsSDK.GAResourceFlowType.Source, "itemCount", 1, "removeOneCloverCount", "ThreeClvr_Prize");
                break;
            case CloverAwardType.BoosterRemoveColor:
                GameStateSaver.current.savedProperties.removeColorCount++;
                GameAnalyticsSDK.GameAnalytics.NewResourceEvent(GameAnalyticsSDK.GAResourceFlowType.Source, "itemCount", 1, "removeColorCount", "ThreeClvr_Prize");
                break;
            case CloverAwardType.BoosterRemoveObstacles:
                GameStateSaver.current.savedProperties.removeObstaclesCount++;
                GameAnalyticsSDK.GameAnalytics.NewResourceEvent(GameAnalyticsSDK.GAResourceFlowType.Source, "itemCount", 1, "removeObstaclesCount", "ThreeClvr_Prize");
                break;
        }
        // The level is recorded even for types the switch does not handle. It is saved together
        // with the grant.
        GameStateSaver.current.savedProperties.AwardedLevels.Add(GlobalVar.level);
        SaveLoad.Save();
    }

}
