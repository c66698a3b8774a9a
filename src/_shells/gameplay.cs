// TEMPORARY shells (owner: gameplay helper). Each type moves to its real file and leaves this one.
using System;
public class AnimateCongratulationTexts : UnityEngine.MonoBehaviour { }
public class CloverAward { }
public class CloverAwardsGroup { }
public class AnimationMapping { }
public enum AwardType { }
public class TextBoxLayout : UnityEngine.MonoBehaviour { }
public class HorizontalVerticalHighScores : UnityEngine.MonoBehaviour { }
public class EndGame : UnityEngine.MonoBehaviour { }
