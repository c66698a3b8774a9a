/*
 * On entering its animator state, plays the button sound, adds one to the Board's remaining and
 * initial moves, and refreshes the moves display.
 */
using UnityEngine;
using DarkTonic.MasterAudio;

public class IncreaseCounterBehaviour : StateMachineBehaviour
{
    private Board board;

    void OnEnable()
    {
        board = GameObject.Find("Board").GetComponent<Board>();
    }
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        MasterAudio.PlaySound("Button");
        board.movesLeft += 1;
        board.initialMoves += 1;
        board.updateMovesUI();
    }
}
