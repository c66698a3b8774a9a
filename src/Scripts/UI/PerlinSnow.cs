/*
 * Spawns numberOfParticles snow sprites under this object on Awake. Each flake loops forever down
 * its own spline, sized to the bounds of the map's sprite. It starts at a random point on that
 * path, and a move tween and a fade tween on it share one duration and one delay.
 */
using UnityEngine;
using System.Collections.Generic;

public class PerlinSnow : MonoBehaviour
{
    public Material material;
    public List<Sprite> sprites;
    public Transform map;
    
    public float widthScale = 5;
    public float baseTime = 10;
    public int numberOfParticles = 400;

    public int verticalSampling = 30;

    void Awake()
    {
        var map = this.map.GetComponentInChildren<SpriteRenderer>();
        var size = map.bounds.size;
        var sampling = new Vector2(numberOfParticles, verticalSampling);

        // Path points run from top to bottom. With a bounds height of 10 and verticalSampling 30,
        // layerY is about 0.33, so y goes from 5 down to about -4.67; layerX spaces the columns
        // across the width.
        var inputNoiseScale = 1 / size.y;
        var layerY = size.y / (sampling.y);
        var layerX = size.x / (sampling.x);

        for (int i = 0; i < (int)sampling.x; ++i)
        {
            var randomizedArray = new Vector3[(int)sampling.y];
            for (int j = 0; j < (int)sampling.y; ++j)
            {
                //Get Y coordinate for particle 
                var randomizedX = Mathf.PerlinNoise(0, j * inputNoiseScale) - 0.5f;
                var particleY = size.y * 0.5f - (j * layerY);

                //Get X coordinate for particle
                var particleX = size.x * 0.5f - (i * layerX);
                particleX += randomizedX * widthScale * Random.value;

                randomizedArray[j] = new Vector3(particleX, particleY, 0);
            }
            // The index is truncated, so a flake almost always starts before the last path point.
            int randomArray = (int)((randomizedArray.Length - 1) * Random.value);

            //Spawn snowflake
            var go = new GameObject();
            go.transform.SetParent(transform, false);
            go.transform.localPosition = randomizedArray[randomArray];
            go.transform.localScale = Vector3.one;
            var spriteRenderer = go.AddComponent<SpriteRenderer>();
            sprites.Shuffle();

            spriteRenderer.material = material;
            spriteRenderer.sprite = sprites[0];
            spriteRenderer.sortingOrder = 20;

            //Tween snowflake
            var time = baseTime + (baseTime * Random.value);
            var delay = Random.value * 10;
            LeanTween.moveSplineLocal(go, randomizedArray, time)
                .setEase(LeanTweenType.easeOutQuad)
                .setOrientToPath(false)
                .setDelay(delay)
                .setRepeat(-1);
            LeanTween.alpha(go, 0, time)
                .setEase(LeanTweenType.linear)
                    .setDelay(delay)
                    .setRepeat(-1);
        }
    }

}
