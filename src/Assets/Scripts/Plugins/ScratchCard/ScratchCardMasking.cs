/*
 * Drives a scratch-card mask on top of the CameraMasking base. Each frame, a single touch inside
 * the maskable screen rect becomes a hole position, and scratch events move and pulse a particle
 * system. A controller fade-out event switches post-render into filling the mask step by step.
 * Start waits for the mask texture before it subscribes to the parent ScratchCardController's
 * fade-out and auto-reset events and to its own scratch event. When the fill reaches full, the
 * mask turns itself off and raises the controller's auto-reset event, which resetMask answers by
 * re-enabling and clearing the mask, or else the controller's end event.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ScratchCardMasking : CameraMasking
{
    /// <summary>
    /// Spacing used to turn the distance between the last and current cursor point into a count of
    /// in-between positions: a distance of 200 gives (int)(200 / 90) = 2.
    /// </summary>
    private const float DISTANCE_BETWEEN_COLLIDER_POSITIONS = 90f;

    public ParticleSystem pSystem;

    private ScratchCardController controller;
    /// <summary>
    /// Fill level passed to fillMask while fading out; it is zeroed on enable and on reset, and
    /// raised by step on every rendered frame of the fade.
    /// </summary>
    private float color;
    private bool fadingOut;

    /// <summary>
    /// Time of the latest scratch event; startEmitInstance keeps particles running while this stays
    /// within singleEmitDuration of now.
    /// </summary>
    private float particlesStartEmit_time;
    private bool emitingParticles;

    /// <summary>
    /// At 0.03 per frame the fade needs about 34 rendered frames to reach 1, since 33 steps only
    /// give 0.99.
    /// </summary>
    private float step = 0.03f;
    private float singleEmitDuration = 0.21f;

    public bool enableInput { get; set; }

    protected override void OnEnable()
    {
        base.OnEnable();
        color = 0f;
        ScratchCardController.instance.subscribeToOrientationChangedEvent(resetMaskTexture);
    }

    protected IEnumerator Start()
    {
        // Waits for the mask texture to be built before any subscribed handler can draw into it or
        // reset it.
        yield return StartCoroutine(initializeMaskTexture());

        controller = GetComponentInParent<ScratchCardController>();

        controller.subscribeToFadeOutEvent(fadeOut);

        subscribeOnScratchEvent(handleParticlesEmit);

        controller.subscribeToAutoResetEvent(resetMask);
    }

    protected override void Update()
    {
        if (!enableInput) {
            return;
        }

        // Cleared every frame, so a hole is produced only on frames with a qualifying touch.
        newHolePosition = null;
       
        // Two or more touches count the same as no touch.
        if (Input.touchCount == 1)
        {
            var position = (Vector2)maskCamera.ScreenToWorldPoint(Input.touches[0].position);

            if (ScreenRect.Contains(position))
                newHolePosition = worldToTexturePosition(position, true);
            else
            {
                if (pSystem.isPlaying) {
                    stopParticlesEmit();
                }
            }
        }
        else if (lastHolePosition != null)
        {
            // Touch ended or became multi-touch, so particles stop and lastHolePosition is
            // dropped, so it is not read as the previous point when the next touch begins.
            stopParticlesEmit();
            lastHolePosition = null;
        }
    }

    protected override void OnPostRender() {
        if (fadingOut) {
            color += step;
            fillMask(color);
            // The fill just covered everything, so every recorded brush is erased again to keep
            // the scratched areas open during the fade.
            for (int j = 0; j < erasedBrushes.Count; j++) {
                EraseBrush(erasedBrushes[j]);
            }

            if (color >= 1f)
                disable();
        }
        else
            base.OnPostRender();
    }

    /// <summary>
    /// Posle promene orientacije i u prethodnom uredjaju izmenjenih koordinata(u slucaju promene resolucije) ce verovatno biti neophodno pozvati ovu funkciju
    /// </summary>
    public void delayedMaskRectUpdate() {
        StartCoroutine(delayedMaskRectUpdate_IEnumerator());
    }

    private IEnumerator delayedMaskRectUpdate_IEnumerator() {
        yield return null; //wait 1 frame so CanvasScaler , LayoutResize scripts can run
        yield return null; //wait 1 more frame for SAFE Area changes to take place
        updateMaskableScreenRect();
    }

    /// <summary>
    /// The bool is ignored; any orientation change rebuilds the mask texture.
    /// </summary>
    private void resetMaskTexture(bool junk)
    {
        StartCoroutine(resetMaskTexture_IEnumerator());
    }
    private IEnumerator resetMaskTexture_IEnumerator()
    {
        yield return StartCoroutine(initializeMaskTexture());
    }

    protected override List<Vector2> getBrushesPositions(Vector2 cursorPosition, Vector2? lastHolePosition, bool addElements)
    {
        var positions = base.getBrushesPositions(cursorPosition, lastHolePosition, addElements);

        // Only a previous point gives a distance: with points 200 apart, 2 is passed as the count.
        if (lastHolePosition != null)
        {
            float distance = Vector2.Distance(cursorPosition, lastHolePosition.Value);
            var newPositions = getBrushesPositions(cursorPosition, lastHolePosition.Value, (int)(distance / DISTANCE_BETWEEN_COLLIDER_POSITIONS), markReward, false);
        }

        return positions;
    }

    private void handleParticlesEmit(Vector2 v) {
        particlesStartEmit_time = Time.time;
        pSystem.transform.position = v;
        // Skips starting another coroutine while the flag is set or the particle system has not
        // fully stopped; later events only refresh the time and position.
        if (!emitingParticles && pSystem.isStopped) {
            StartCoroutine(startEmitInstance(v));
        }
    }

    private IEnumerator startEmitInstance(Vector2 v) {
        emitingParticles = true;
        if (!pSystem.isPlaying) {
            pSystem.Play();
            particlesStartEmit_time = Time.time;
            pSystem.transform.position = v;
        }

        // Example: last scratch at t = 5.00, check at 5.25, so 5.21 >= 5.25 is false and emission
        // stops; a scratch at 5.10 would keep it going for another wait.
        do {
            yield return new WaitForSeconds(singleEmitDuration);
        } while (particlesStartEmit_time + singleEmitDuration >= Time.time || !emitingParticles);

        stopParticlesEmit();
        yield return null;
    }

    private void stopParticlesEmit() {
        if (pSystem.isPlaying) {
            pSystem.Stop();
        }
        emitingParticles = false;
    }

    private void fadeOut()
    {
        fadingOut = true;
    }

    private void disable()
    {
        newHolePosition = null;
        // Turns this component off and ends the fade before notifying the controller.
        enabled = fadingOut = false;
        stopParticlesEmit();
        // With auto-reset on, the auto-reset event brings the card back through resetMask;
        // otherwise the card ends.
        if (controller.autoReset) {
            controller.invokeAutoResetEvent(false);
        }
        else {
            controller.invokeEndEvent();
        }
    }

    private void resetMask()
    {
        enabled = true;
        // Clearing erasedBrushes as well keeps the next fade-out from reopening holes from the
        // previous card.
        fillMask(0);
        fadingOut = false;
        color = 0f;
        erasedBrushes.Clear();
    }
}
