using System;
using UnityEngine;

// Buttons of the horseshoes window shown in a level when three horseshoes are collected: starts the TOT card game
// and gives the level back when the game ends (TOT.Manager credits the gold won).
public class TOTButtonsController : MonoBehaviour
{
    public static event Action<bool> InitializeTexts;

    void Start()
    {
        if (InitializeTexts != null)
            InitializeTexts(GameStateSaver.current.savedProperties.firstTimeTOT);
    }

    public void StartButtonPressed()
    {
        GetComponent<AnimationGroup>().PlayAnimation("Outro", false, true, true, StartButtonAnimationEnd);
    }

    void StartButtonAnimationEnd(Spine.AnimationState state, int trackIndex)
    {
        // Unsubscribing makes this callback run once per press.
        state.End -= StartButtonAnimationEnd;

        // firstTimeTOT is cleared only once the game actually starts, and it is saved before the
        // game starts.
        GameStateSaver.current.savedProperties.firstTimeTOT = false;
        SaveLoad.Save();

        FindObjectOfType<TOT.Manager>().StartGame(GameEnded);
    }

    void GameEnded(int earnedGold, bool swineyCardOpened)
    {
        Debug.Log("TOT ended, gold earned: " + earnedGold);

        // A level board may be absent; its flags are set only when one is found.
        Board board = FindObjectOfType<Board>();
        if (board != null)
        {
            board.finishedTOT = true;
            board.failedOrPaused = false;
        }
        InGameMenu.Instance.SetMainContentEnabled(true);
        Destroy(gameObject);
    }
}
