// Level goals as written in levels 31-45 ((int)Goal.X): the values are GlobalVar's goal numbers.
public enum Goal
{
    Acorns = GlobalVar.GOAL_POINTS_IN_MOVES,
    Resin = GlobalVar.GOAL_DROP_PINECONES,
    Fir = GlobalVar.GOAL_CLEAR_MUD,
    CherryPie = GlobalVar.GOAL_COLLECT_THE_ORDERS,
    FrozenCollector = GlobalVar.GOAL_DESTROY_EVEL_CLOVERS
}
