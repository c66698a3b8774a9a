/*
 * Plays the intro on this object's AnimationGroup at start, and gives the rules, pause and end
 * buttons methods that each play "Press" once, unlooped, on track 0 of that button's skeleton.
 */
using UnityEngine;

public class TOTAnimCtrlUI : MonoBehaviour {
    public SkeletonAnimation rules;
    public SkeletonAnimation pause;
    public SkeletonAnimation end;
    AnimationGroup animationGroup;
    private string name = "Press";

    private void Start ()
    {
        animationGroup = GetComponent<AnimationGroup>();
        animationGroup.PlayAnimation("intro", false, false, false);
    }
    public void playRulesButtonAnim()
    {
        rules.state.SetAnimation(0, name, false);
    }
    public void playPauseButtonAnim()
    {
        pause.state.SetAnimation(0, name, false);
    }
    public void playEndButtonAnim()
    {
        end.state.SetAnimation(0, name, false);
    }
}
