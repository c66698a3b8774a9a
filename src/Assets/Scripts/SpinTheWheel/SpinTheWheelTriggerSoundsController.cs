using UnityEngine;

using DarkTonic.MasterAudio;

/// <summary>
/// Plays 'wheelspin' sound during spin in spintheweel.
/// </summary>
public class SpinTheWheelTriggerSoundsController : MonoBehaviour {

    void OnTriggerEnter2D(Collider2D other)
    {
        //plays a sound if another object enters the 2d collider (trigger == selected)
        MasterAudio.PlaySound("Wheelspin");
    }
}
