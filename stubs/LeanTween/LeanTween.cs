// Stand-in for LeanTween: real tweens of the values named, advanced by the frame loop.
using System;
public class LTDescr { }
public static class LeanTween { }
