// Stand-in for the Spine runtime (Spine, Spine.Unity): tracks, animations, skins and their events; no drawing.
using System;
using UnityEngine;

namespace Spine
{
    public class AnimationState { public delegate void StartEndDelegate(TrackEntry trackEntry); }
    public class TrackEntry { }
    public class Skeleton { }
}
namespace Spine.Unity { class _ns { } }
public class SkeletonAnimation : MonoBehaviour { }
