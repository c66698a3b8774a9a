using UnityEngine;

public static class SpinTheWheelScene
{
    public static void Build()
    {
    }
}
