using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

// A scratchable cover seen by a camera: a mask texture over the camera's view (ScreenRect, world units) whose
// pixels hold how much of the cover is scratched away (0 covered, 1 uncovered). Each frame the touched point
// (newHolePosition, in texture pixels) is erased with round brushes along the way from the last point.
[RequireComponent(typeof(Camera))]
public class CameraMasking : MonoBehaviour
{
    public Material maskMaterial;
    public int textureWidth = 256;
    public float brushRadius = 12f;

    public Texture2D MaskTexture { get; private set; }

    protected Camera maskCamera;
    protected Rect ScreenRect;
    protected Vector2? newHolePosition;
    protected Vector2? lastHolePosition;
    protected List<Vector2> erasedBrushes = new List<Vector2>();

    private Color[] pixels;
    private event Action<Vector2> onScratch;
    private event Action<Vector2> onMarkRewardsScratched;

    protected virtual void OnEnable()
    {
        maskCamera = GetComponent<Camera>();
    }

    protected virtual void Update()
    {
        newHolePosition = null;
        if (Input.GetMouseButton(0))
        {
            var position = (Vector2)maskCamera.ScreenToWorldPoint(Input.mousePosition);
            if (ScreenRect.Contains(position))
                newHolePosition = worldToTexturePosition(position, true);
        }
        else
        {
            lastHolePosition = null;
        }
    }

    protected virtual void OnPostRender()
    {
        if (newHolePosition == null || MaskTexture == null)
            return;

        foreach (Vector2 position in getBrushesPositions(newHolePosition.Value, lastHolePosition, true))
            EraseBrush(position);
        MaskTexture.Apply();

        if (onScratch != null)
            onScratch(textureToWorldPosition(newHolePosition.Value));
        lastHolePosition = newHolePosition;
    }

    public void subscribeOnScratchEvent(Action<Vector2> handler)
    {
        onScratch += handler;
    }

    public void unsubscribeOnScratchEvent(Action<Vector2> handler)
    {
        onScratch -= handler;
    }

    public void subscribeOnMarkRewardsScratchedEvent(Action<Vector2> handler)
    {
        onMarkRewardsScratched += handler;
    }

    // Tells the reward markers that the cover was scratched at this texture position.
    protected void markReward(Vector2 texturePosition)
    {
        if (onMarkRewardsScratched != null)
            onMarkRewardsScratched(textureToWorldPosition(texturePosition));
    }

    protected IEnumerator initializeMaskTexture()
    {
        yield return new WaitForEndOfFrame();

        updateMaskableScreenRect();
        int textureHeight = Mathf.Max(1, (int)(textureWidth * ScreenRect.height / ScreenRect.width));
        MaskTexture = new Texture2D(textureWidth, textureHeight);
        pixels = new Color[textureWidth * textureHeight];
        fillMask(0f);
        foreach (Vector2 position in erasedBrushes)
            EraseBrush(position);
        MaskTexture.Apply();

        if (maskMaterial != null)
            maskMaterial.SetTexture("_MaskTex", MaskTexture);
        lastHolePosition = null;
    }

    // The part of the world the camera sees.
    protected void updateMaskableScreenRect()
    {
        Vector2 min = maskCamera.ViewportToWorldPoint(new Vector3(0f, 0f, 0f));
        Vector2 max = maskCamera.ViewportToWorldPoint(new Vector3(1f, 1f, 0f));
        ScreenRect = new Rect(min, max - min);
    }

    protected Vector2 worldToTexturePosition(Vector2 worldPosition, bool clamp)
    {
        float x = (worldPosition.x - ScreenRect.x) / ScreenRect.width * MaskTexture.width;
        float y = (worldPosition.y - ScreenRect.y) / ScreenRect.height * MaskTexture.height;
        if (clamp)
        {
            x = Mathf.Clamp(x, 0f, MaskTexture.width - 1);
            y = Mathf.Clamp(y, 0f, MaskTexture.height - 1);
        }
        return new Vector2(x, y);
    }

    protected Vector2 textureToWorldPosition(Vector2 texturePosition)
    {
        return new Vector2(ScreenRect.x + texturePosition.x / MaskTexture.width * ScreenRect.width,
                           ScreenRect.y + texturePosition.y / MaskTexture.height * ScreenRect.height);
    }

    // Every pixel of the mask gets this value (0 covered, 1 uncovered).
    protected void fillMask(float value)
    {
        if (pixels == null)
            return;
        Color color = new Color(value, value, value, value);
        for (int i = 0; i < pixels.Length; i++)
            pixels[i] = color;
        MaskTexture.SetPixels(pixels);
        MaskTexture.Apply();
    }

    // Uncovers a round brush around the texture position.
    protected void EraseBrush(Vector2 position)
    {
        int width = MaskTexture.width, height = MaskTexture.height;
        int r = Mathf.CeilToInt(brushRadius);
        for (int y = Mathf.Max(0, (int)position.y - r); y <= Mathf.Min(height - 1, (int)position.y + r); y++)
        {
            for (int x = Mathf.Max(0, (int)position.x - r); x <= Mathf.Min(width - 1, (int)position.x + r); x++)
            {
                if ((new Vector2(x, y) - position).sqrMagnitude <= brushRadius * brushRadius)
                {
                    pixels[y * width + x] = Color.white;
                    MaskTexture.SetPixel(x, y, Color.white);
                }
            }
        }
    }

    // Brushes from the last hole to the cursor, half a brush apart; they are kept in erasedBrushes when addElements.
    protected virtual List<Vector2> getBrushesPositions(Vector2 cursorPosition, Vector2? lastHolePosition, bool addElements)
    {
        if (lastHolePosition == null)
        {
            var positions = new List<Vector2> { cursorPosition };
            if (addElements)
                erasedBrushes.Add(cursorPosition);
            return positions;
        }

        int count = Mathf.Max(1, (int)(Vector2.Distance(cursorPosition, lastHolePosition.Value) / (brushRadius / 2f)));
        return getBrushesPositions(cursorPosition, lastHolePosition.Value, count, null, addElements);
    }

    // count positions from the last position (excluded) to the cursor (included), each one handed to action.
    protected List<Vector2> getBrushesPositions(Vector2 cursorPosition, Vector2 lastPosition, int count, Action<Vector2> action, bool addElements)
    {
        var positions = new List<Vector2>();
        for (int i = 1; i <= count; i++)
        {
            Vector2 position = Vector2.Lerp(lastPosition, cursorPosition, (float)i / count);
            positions.Add(position);
            if (action != null)
                action(position);
        }
        if (addElements)
            erasedBrushes.AddRange(positions);
        return positions;
    }
}
