// Clover colours are bit values (1, 2, 4, 8, 16, 32); 255 stands for any colour.
public enum CloverColor : byte
{
    Color255 = 255
}
