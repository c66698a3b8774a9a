// Kinds of combined explosions counted by the orders (Board.updateCountersForCombinedExplosions).
public enum StaticCloversCount : byte
{
    striped_stripes = 15,
    bomb_bomb = 16,
    bomb_stripe = 31,
    superBomb_superBomb = 32
}
