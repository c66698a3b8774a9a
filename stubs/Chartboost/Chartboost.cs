// Stand-in for the Chartboost SDK's scene object (the game only instantiates its prefab; no ads are shown).
using UnityEngine;

namespace ChartboostSDK
{
    public class Chartboost : MonoBehaviour { }
}
