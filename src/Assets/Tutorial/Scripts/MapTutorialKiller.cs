/*
 * Forwards UI events to the running map tutorial's step and skip methods.
 */
using UnityEngine;

public class MapTutorialKiller : MonoBehaviour
{
    public void stepDoneCall()
    {
        MapTutorial.instance.stepDone();
    }
    public void kill()
    {
        MapTutorial.instance.skip();
    }
}
