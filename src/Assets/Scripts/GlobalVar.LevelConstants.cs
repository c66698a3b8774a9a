// Names used by CreateLevelsInfoFrom91To105; each value is what the level data and Board read at that place.
public static partial class GlobalVar
{
    public const byte NUMBER_OF_COLORS_3 = 3;
    public const byte NUMBER_OF_COLORS_4 = 4;
    public const byte NUMBER_OF_COLORS_5 = 5;
    /// <summary>
    /// This follows MAX_NUMBER_OF_COLORS instead of a literal, so raising that maximum changes this
    /// value too.
    /// </summary>
    public const byte NUMBER_OF_COLORS_6 = MAX_NUMBER_OF_COLORS;

    /// <summary>
    /// Both default dimensions follow MAX_GRID_SIZE, so the default board is always square and
    /// tracks that maximum.
    /// </summary>
    public const byte DEFAULT_GRID_WIDTH = MAX_GRID_SIZE;
    public const byte DEFAULT_GRID_HEIGHT = MAX_GRID_SIZE;

    // colored fields
    public const byte CLOVER_TYPE_COLOR_BLUE = COLOR_BLUE;
    public const byte CLOVER_TYPE_COLOR_YELLOW = COLOR_YELLOW;
    public const byte CLOVER_TYPE_COLOR_GREEN = COLOR_GREEN;
    public const byte CLOVER_TYPE_COLOR_RED = COLOR_RED;

    // number of clovers in an order
    public const int CLOVER_COUNT_25 = 25;
    public const int CLOVER_COUNT_30 = 30;
    public const int CLOVER_COUNT_50 = 50;

    // goals, by the level contents: points, pinecones, mud, evil clovers
    public const byte GOAL_POINTS = GOAL_POINTS_IN_MOVES;
    public const byte GOAL_PINECONES_DOWN = GOAL_DROP_PINECONES;
    public const byte GOAL_CLOVERS_SPECIAL_ITEMS = GOAL_CLEAR_MUD;
    public const byte GOAL_CLEAR_THE_MUD = GOAL_DESTROY_EVEL_CLOVERS;

    // z of mud (two layers) and stumps (two layers)
    public const int COLOR_KEY_BLOCKER_FROZEN_SPECIAL_T = IS_SPECIAL_BLOCKER_TWO_LAYERS;
    // z of stumps (three layers)
    public const int COLOR_KEY_BLOCKER_FROZEN_TABLE = IS_SPECIAL_BLOCKER_THREE_LAYERS;
    // z of stoned clovers and evil clovers (two layers)
    public const int COLOR_KEY_STONED_YELLOW = IS_SPECIAL_EVIL_CLOVER_TWO_LAYERS;
}
