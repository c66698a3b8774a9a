using UnityEngine;

// A board field painted in a clover color (GlobalVar.COLOR_*): a clover landing on it takes that color.
public class ColoredField
{
    public Vector2 Position;
    public byte Color;

    public ColoredField(Vector2 position, byte color)
    {
        Position = position;
        Color = color;
    }
}
