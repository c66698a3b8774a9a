// Number of clover colors on a board (levels 76-90: numberOfColors = Colors.AMOUNT_n).
public static class Colors
{
    public const byte AMOUNT_3 = 3;
    public const byte AMOUNT_5 = 5;
}
