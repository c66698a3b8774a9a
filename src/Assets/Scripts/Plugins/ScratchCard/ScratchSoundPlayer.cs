/*
 * Plays a random clip from sounds on each scratch event of masking. It subscribes on enable and
 * unsubscribes on disable, in both cases only while sound effects are on.
 */
using UnityEngine;

public class ScratchSoundPlayer : MonoBehaviour {
    public AudioSource source;
    public AudioClip[] sounds;
    public ScratchCardMasking masking;

    void OnEnable()
    { 
        if (GameStateSaver.current.savedProperties.areSoundEfectsOn)
            masking.subscribeOnScratchEvent(playSound);
    }

    void OnDisable()
    {
        if (GameStateSaver.current.savedProperties.areSoundEfectsOn)
            masking.unsubscribeOnScratchEvent(playSound);
    }

    private void playSound(Vector2 v)
    {
        // While a clip is still playing, later scratch events stay silent until it ends.
        if (source.isPlaying) {
            return;
        }

        // Integer Random.Range excludes the upper bound, so any index from 0 to Length - 1 can be
        // picked.
        source.clip = sounds[Random.Range(0, sounds.Length)];
        source.Play();
    }
}
