/*
 * Serializable inspector data for one reward: key, two chance values, two sprites.
 */
using UnityEngine;

[System.Serializable]
public class ScratchCardRewardData {
    public ScratchCardKeys nameKey;
    public float winChance;
    public float occurChance;
    public Sprite imgSprite;
    public Sprite prizeWindowSprite;
}
