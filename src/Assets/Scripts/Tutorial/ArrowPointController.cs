/*
 * Plays a tutorial pointer through a queue of steps, each an unstarted coroutine enumerator, run
 * one after another. Callers append steps with the addToActionSequence overload that fits the
 * step's argument, then run the queue once with executeActionSequence or repeatedly with
 * loopActionSequence. Each queued action is also logged in order, and its position or transform is
 * kept in a per-kind list, so the loop can rebuild fresh enumerators for every pass. A move step
 * only sets the shared from, to and start-time fields and waits, while Update does the
 * interpolation and ends the move.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

public class ArrowPointController : MonoBehaviour
{
    public float moveSpeed = 0.03f;
    /// <summary>
    /// Half-size of the box around a move target inside which the move counts as finished, 0.2
    /// units on each axis.
    /// </summary>
    private Vector2 tolerance= new Vector2(0.2f, 0.2f);
    
    SkeletonAnimation skelAnim;
    public SkeletonAnimation skeletonAnimation { get { return skelAnim; } private set { skelAnim = value; } }

    public enum Action
    {
        intro,
        outro,
        tap,
        teleportTo,
        moveTo,
        teleportToMovable,
        moveToMoveable,
    }

    /// <summary>
    /// Enumerators waiting to run; a finished enumerator cannot be replayed, which is why the next
    /// lists exist.
    /// </summary>
    List<IEnumerator> actionSequence;
    /// <summary>
    /// Every queued action in queue order; the loop replays from this.
    /// </summary>
    List<Action> actionSequenceInfo;
    /// <summary>
    /// Arguments kept in the order they were queued, one list per action kind, read back by index
    /// when the loop rebuilds.
    /// </summary>
    List<Vector2> teleportToParameters;
    List<Vector2> moveToParameters;
    List<Transform> teleportToTransforms;
    List<Transform> moveToTransforms;
    IEnumerator activeAction;
    Coroutine main;
    float handStartTime;
    Vector2 from, to;
    bool isArrowMoving;
    /// <summary>
    /// Start calls this, so adding steps before Start has run would hit null lists.
    /// </summary>
    public void reset()
    {
        this.actionSequence = new List<IEnumerator>();
        this.actionSequenceInfo = new List<Action>();
        this.teleportToParameters = new List<Vector2>();
        this.moveToParameters = new List<Vector2>();
        this.teleportToTransforms = new List<Transform>();
        this.moveToTransforms = new List<Transform>();

        this.activeAction = null;
        this.main = null;
    }
    /// <summary>
    /// Only intro, outro and tap take no argument; any other action throws inside the init call
    /// before it is logged.
    /// </summary>
    public void addToActionSequence(Action action)
    {
        addToActionSequenceInit(action);
        actionSequenceInfo.Add(action);
    }
    void addToActionSequenceInit(Action action)
    {
        switch (action)
        {
            case Action.intro:
                actionSequence.Add(intro());
                break;
            case Action.outro:
                actionSequence.Add(outro());
                break;
            case Action.tap:
                actionSequence.Add(tap());
                break;
            default:
                throw new System.ArgumentException("Wrong method called!");
        }
    }
    /// <summary>
    /// Each point becomes its own step, so a route of three points with moveTo queues three moveTo
    /// steps and logs moveTo three times.
    /// </summary>
    public void addToActionSequence(Action action, List<Vector2> swipeRoute)
    {
        foreach(Vector2 pos in swipeRoute)
        {
            addToActionSequenceInit(action, pos);
            actionSequenceInfo.Add(action);
        }
    }
    public void addToActionSequence(Action action, List<Transform> swipeRoute)
    {
        foreach (Transform pos in swipeRoute)
        {
            addToActionSequenceInit(action, pos);
            actionSequenceInfo.Add(action);
        }
    }
    public void addToActionSequence(Action action, Vector2 position)
    {
        addToActionSequenceInit(action, position);
        actionSequenceInfo.Add(action);
    }
    /// <summary>
    /// The enumerator is created but not started, and the position is kept so the loop can make a
    /// new enumerator for it later.
    /// </summary>
    void addToActionSequenceInit(Action action, Vector2 position)
    {
        switch (action)
        {
            case Action.teleportTo:
                actionSequence.Add(teleportTo(position));
                this.teleportToParameters.Add(position);
                break;
            case Action.moveTo:
                actionSequence.Add(moveTo(position));
                this.moveToParameters.Add(position);
                break;
            default:
                throw new System.ArgumentException("Wrong method called!");
        }
    }
    public void addToActionSequence(Action action, Transform transform)
    {
        addToActionSequenceInit(action, transform);
        actionSequenceInfo.Add(action); 
    }
    /// <summary>
    /// Only the enumerator is stored, so the transform's position is read when the step runs, not
    /// when it is queued.
    /// </summary>
    void addToActionSequenceInit(Action action, Transform transform)
    {
        switch (action)
        {
            case Action.teleportToMovable:
                actionSequence.Add(teleportTo(transform));
                this.teleportToTransforms.Add(transform);
                break;
            case Action.moveToMoveable:
                actionSequence.Add(moveTo(transform));
                this.moveToTransforms.Add(transform);
                break;
            default:
                throw new System.ArgumentException("Wrong method called!");
        }
    }
    public void executeActionSequence()
    {
        this.main = StartCoroutine(executeActionSequence_Coroutine());
    }
    /// <summary>
    /// Each step is started and waited on before the next, and activeAction tracks the current one
    /// so a stop can halt it.
    /// </summary>
    IEnumerator executeActionSequence_Coroutine()
    {       
        foreach(IEnumerator ienum in actionSequence)
        {
            StopCoroutine(ienum);
            activeAction = ienum;
            yield return StartCoroutine(ienum);
        }
    }
    public void loopActionSequence()
    {
        this.main = StartCoroutine(loopActionSequence_Coroutine());
    }
    /// <summary>
    /// After each pass the spent enumerators are cleared and rebuilt from the action log, with a
    /// separate index walking each argument list. For example, log [teleportTo, moveTo, tap,
    /// moveTo] with moveTo positions [A, B] rebuilds moveTo(A) and then moveTo(B).
    /// </summary>
    IEnumerator loopActionSequence_Coroutine()
    {
        while (true)
        {
            // Yielding the enumerator itself nests the pass inside this coroutine, so main keeps
            // pointing at the loop and stopping it stops the pass.
            yield return executeActionSequence_Coroutine();

            int teleport_Index = 0, move_Index = 0, moveMoveable_Index = 0, teleportMoveable_Index = 0;

            actionSequence.Clear();

            for(int i = 0; i < actionSequenceInfo.Count; i++)
            {
                switch (actionSequenceInfo[i])
                {
                    case Action.teleportTo:
                        addToActionSequenceInit(actionSequenceInfo[i], this.teleportToParameters[teleport_Index++]);
                        break;
                    case Action.moveTo:
                        addToActionSequenceInit(actionSequenceInfo[i], this.moveToParameters[move_Index++]);
                        break;
                    case Action.teleportToMovable:
                        addToActionSequenceInit(actionSequenceInfo[i], this.teleportToTransforms[teleportMoveable_Index++]);
                        break;
                    case Action.moveToMoveable:
                        addToActionSequenceInit(actionSequenceInfo[i], this.moveToTransforms[moveMoveable_Index++]);
                        break;
                    default:
                        addToActionSequenceInit(actionSequenceInfo[i]);
                        break;
                }

            }
        }
    }
    /// <summary>
    /// Returns an enumerator, so the caller has to run it, for example with StartCoroutine; it does
    /// not stop a running sequence.
    /// </summary>
    public IEnumerator executeImmediately(Action action)
    {
        if (this.activeAction != null)
        {
            Debug.Log("Jump in middle of other action. Not problem for now.");
        }

        switch (action)
        {
            case Action.intro:
                this.activeAction = intro();
                break;
            case Action.outro:
                this.activeAction = outro();
                break;
            case Action.tap:
                this.activeAction = tap();
                break;
            default:
                throw new System.ArgumentException("This action is not made to execute immediately");
        }

        yield return StartCoroutine(activeAction);
        this.activeAction = null;
    }
    public void stopActionSequence()
    {
        StartCoroutine(stopActionSequence_Coroutine());
    }
    /// <summary>
    /// main is stopped first so no later step starts, then the current step, and only then is the
    /// outro played.
    /// </summary>
    IEnumerator stopActionSequence_Coroutine()
    {
        if (main != null)
        {
            StopCoroutine(main);
            main = null;
        }

        if (activeAction != null)
        {
            StopCoroutine(activeAction);
            activeAction = null;
        }

        yield return StartCoroutine(outro());
    }

    IEnumerator intro()
    {
        skeletonAnimation.state.SetAnimation(0, "intro", false);
        yield return new WaitForSeconds(0.8f);
    }
    IEnumerator tap()
    {
        skeletonAnimation.state.SetAnimation(0, "loop-oneTap", false);
        yield return new WaitForSeconds(0.8f);
    }
    /// <summary>
    /// The outro plays at 2.25 times speed for 0.3 seconds, then the normal time scale is restored.
    /// </summary>
    IEnumerator outro()
    {
        skeletonAnimation.state.SetAnimation(0, "outro", false);
        skeletonAnimation.timeScale = 2.25f;
        yield return new WaitForSeconds(0.3f);
        skeletonAnimation.timeScale = 1;
    }
 
    /// <summary>
    /// Places the pointer at once, then yields a single frame so the step still takes one frame.
    /// </summary>
    IEnumerator teleportTo(Vector2 position)
    {
        this.transform.position = position;
        {
            yield return null;
        }
    }
    IEnumerator teleportTo(Transform t)
    {
        yield return StartCoroutine(this.teleportTo((Vector2)t.position));
    }
    /// <summary>
    /// The move itself happens in Update; this step waits until Update clears isArrowMoving.
    /// </summary>
    IEnumerator moveTo(Vector2 to)
    {
        this.to = to;
        this.handStartTime = Time.time;
        this.from = this.transform.position;
        this.isArrowMoving = true;

        while (this.isArrowMoving)
            yield return null;
    }
    IEnumerator moveTo(Transform t)
    {
        yield return StartCoroutine(this.moveTo((Vector2)t.position));

    }
    /// <summary>
    /// Strict comparisons, so a point exactly on the edge of the tolerance box does not count as
    /// arrived.
    /// </summary>
    bool handOnTheSpotWithTolerance(Vector2 now, Vector2 finish)
    {
        return (now.x < finish.x + this.tolerance.x && now.x > finish.x - this.tolerance.x &&
            now.y < finish.y + this.tolerance.y && now.y > finish.y - this.tolerance.y);
    }
    void Start()
    {
        skeletonAnimation = GetComponent<SkeletonAnimation>();
        this.reset();
    }
    void Update()
    {
        if (this.isArrowMoving)
        {
            // Move time is moveSpeed times the distance, for example 0.03 times 10 units gives 0.3
            // seconds, so 0.15 seconds in gives a fraction of 0.5.
            float fracComplete = (Time.time - handStartTime) / (moveSpeed * Mathf.Abs((from - to).magnitude));
            this.transform.position = Vector2.Lerp(from, to, fracComplete);

            // Lerp clamps fractions above 1 to the target, so once the time is up the pointer sits
            // on it and this check ends the move.
            if (handOnTheSpotWithTolerance(this.transform.position, to))
            {
                this.isArrowMoving = false;
            }
        }
    }
}
