// Goal names used by CreateLevelsInfoFrom136To150, by the level contents.
public static partial class GlobalVar
{
    public const byte POINTS = GOAL_POINTS_IN_MOVES;
    public const byte PINE_CONES_ = GOAL_DROP_PINECONES;
    public const byte TANGERINES = GOAL_CLEAR_MUD;
    public const byte ORDER = GOAL_COLLECT_THE_ORDERS;
    public const byte DIAGONAL = GOAL_DESTROY_EVEL_CLOVERS;
}
