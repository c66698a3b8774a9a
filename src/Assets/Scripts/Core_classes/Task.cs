// Level goals as written in levels 76-90 (goal = Task.X): GlobalVar's goal numbers.
public static class Task
{
    public const byte COLLECT_CLOVERS = GlobalVar.GOAL_POINTS_IN_MOVES;
    public const byte CLEAR_THE_MUD = GlobalVar.GOAL_DROP_PINECONES;
    public const byte MUD = GlobalVar.GOAL_CLEAR_MUD;
    public const byte COLLECT_ORDERED_CLOVERS = GlobalVar.GOAL_COLLECT_THE_ORDERS;
    public const byte FROZEN = GlobalVar.GOAL_DESTROY_EVEL_CLOVERS;
}
