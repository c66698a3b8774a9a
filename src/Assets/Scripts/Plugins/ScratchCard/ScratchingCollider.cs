/*
 * Moves a trigger collider to scratch points and marks the reward parts it touches. Touch
 * positions and points from the masking's mark-rewards event share one queue, which is drained one
 * point per frame.
 */
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(Collider2D))]
public class ScratchingCollider : MonoBehaviour {

    private ScratchCardMasking cardMasking;
    public Camera current;

    private Queue<Vector2> positions = new Queue<Vector2>();

    void Start()
    {
        cardMasking = GetComponentInParent<ScratchCardMasking>();
        cardMasking.subscribeOnMarkRewardsScratchedEvent(AddNewPosition);
    }

    void OnDisable()
    {
        // Parks the collider far off-screen and drops queued points, so no old point is replayed
        // when the object is enabled again.
        transform.position = Vector2.one * (-1000f);
        positions.Clear();
    }

    void Update()
    {
        if (Input.touchCount == 1) {
            positions.Enqueue(current.ScreenToWorldPoint(Input.touches[0].position));
        }

        if (positions.Count > 0) {
            // Only one point is taken per frame, so extra points from the mark-rewards event make
            // the collider trail the finger.
            transform.position = positions.Dequeue();      
        }
    }

    private void OnTriggerEnter2D(Collider2D other) {
        other.GetComponentInParent<ScratchCardReward>().applyScratch(other.name);
        // Disabling the hit collider makes each reward part count once until the reward resets.
        other.enabled = false;
    }

    private void AddNewPosition(Vector2 v) {
        positions.Enqueue(v);
    }
}
