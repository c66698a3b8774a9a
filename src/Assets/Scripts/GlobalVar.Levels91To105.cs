/*
 * Builds the board definitions for levels 91 through 105 and appends them, in that order, to the
 * shared tableInitialisers list of the static GlobalVar class. Each level is one block. The block
 * assigns scalar statics such as level, goal, moves, grid size and averagePointsPerMove, and fills
 * the shared position lists with Vector2 or Vector3 entries. It then constructs a TableInitialiser
 * from all of them and calls clearAllVectors. Because every block reuses the same static fields
 * and lists, the order of statements matters: what a block leaves behind is what the next block
 * starts from, unless the next block overwrites it first.
 */
using UnityEngine;
using UnityEngine.UI;

public static partial class GlobalVar  {

    /// <summary>
    /// Runs the fifteen level blocks straight through, with no loops or branches, and appends
    /// exactly one TableInitialiser per block. The level values 91 to 105 are assigned in ascending
    /// order. After the call, these entries sit in tableInitialisers in that order, after whatever
    /// the list already held. A new level is added by copying a whole block, including the closing
    /// constructor call and clearAllVectors.
    /// </summary>
    private static void CreateLevelsInfoFrom91To105()
    {
        // Level 91: six colors and 18 moves. goal is set from the literal 4 rather than a named
        // constant. Levels 95, 99 and 103 use the same literal, and TASKS_STRING is indexed with
        // it exactly as with the named goals.
        level = 91;
        numberOfColors = NUMBER_OF_COLORS_6;
        goal = 4;
        // task_string is looked up in TASKS_STRING using the numeric goal, so goal must be a valid
        // index into that array or the lookup throws IndexOutOfRangeException. task_string is not
        // one of the TableInitialiser arguments. Once the method returns, it holds the string for
        // level 105's goal.
        task_string = TASKS_STRING[(int)goal];
        moves = 18;
        // Most levels keep DEFAULT_GRID_WIDTH and DEFAULT_GRID_HEIGHT. Levels 95, 96, 99 and 104
        // assign literal sizes. In every block, the x values stay below the gridWidth it sets and
        // the y values below its gridHeight; for example, level 99 is 6 wide and uses x only from
        // 1 to 4.
        gridWidth = DEFAULT_GRID_WIDTH;
        gridHeight = DEFAULT_GRID_HEIGHT;
        isGrayscale = false;
        averagePointsPerMove = 300;

        // Positions are Vector2(x, y), built from ints that are stored as floats. The four holes
        // here are the corners (0,7), (7,7), (0,0) and (7,0).
        holes.Add(new Vector2(0, 7));
        holes.Add(new Vector2(7, 7));
        holes.Add(new Vector2(0, 0));
        holes.Add(new Vector2(7, 0));

        // Fourteen colored fields, mirrored left to right. Each (x, y) has a partner at (7 − x, y)
        // with the same color constant, e.g. (2,6) and (5,6) are both yellow, and (3,2) and (4,2)
        // are both blue. Rows 6, 4, 2 and 0 carry only yellow, red, blue and green respectively.
        coloredFields.Add(new ColoredField(new Vector2(2, 6), CLOVER_TYPE_COLOR_YELLOW));
        coloredFields.Add(new ColoredField(new Vector2(5, 6), CLOVER_TYPE_COLOR_YELLOW));
        coloredFields.Add(new ColoredField(new Vector2(0, 4), CLOVER_TYPE_COLOR_RED));
        coloredFields.Add(new ColoredField(new Vector2(3, 4), CLOVER_TYPE_COLOR_RED));
        coloredFields.Add(new ColoredField(new Vector2(4, 4), CLOVER_TYPE_COLOR_RED));
        coloredFields.Add(new ColoredField(new Vector2(7, 4), CLOVER_TYPE_COLOR_RED));
        coloredFields.Add(new ColoredField(new Vector2(1, 2), CLOVER_TYPE_COLOR_BLUE));
        coloredFields.Add(new ColoredField(new Vector2(3, 2), CLOVER_TYPE_COLOR_BLUE));
        coloredFields.Add(new ColoredField(new Vector2(4, 2), CLOVER_TYPE_COLOR_BLUE));
        coloredFields.Add(new ColoredField(new Vector2(6, 2), CLOVER_TYPE_COLOR_BLUE));
        coloredFields.Add(new ColoredField(new Vector2(1, 0), CLOVER_TYPE_COLOR_GREEN));
        coloredFields.Add(new ColoredField(new Vector2(2, 0), CLOVER_TYPE_COLOR_GREEN));
        coloredFields.Add(new ColoredField(new Vector2(5, 0), CLOVER_TYPE_COLOR_GREEN));
        coloredFields.Add(new ColoredField(new Vector2(6, 0), CLOVER_TYPE_COLOR_GREEN));


        // Unity's two-argument Vector3 constructor sets z to 0, so each order is stored as (count
        // constant, second value, 0). There are four orders: three use CLOVER_COUNT_30 and one
        // uses CLOVER_COUNT_25.
        ordersToCollect.Add(new Vector3(CLOVER_COUNT_30, 8));
        ordersToCollect.Add(new Vector3(CLOVER_COUNT_30, 2));
        ordersToCollect.Add(new Vector3(CLOVER_COUNT_30, 1));
        ordersToCollect.Add(new Vector3(CLOVER_COUNT_25, 4));

        // The argument order is positional and identical in every block. holes through
        // stonedClovers are passed as the shared static lists themselves. A list this block never
        // added to, such as mudItems here, is still handed over in whatever state it is in at this
        // point.
        tableInitialisers.Add(new TableInitialiser(level, numberOfColors, gridWidth, gridHeight, moves, goal, holes,
            coloredFields, initialPineconesPositions, pineconesPointsGenerator, frozenItems, mudItems, emptyFields, stumps, orderedClovers, isGrayscale, ordersToCollect, stonedClovers, averagePointsPerMove));
        // Called after every constructor call. The next block then begins adding to the shared
        // lists from whatever state this call leaves them in. Moving it above the constructor call
        // could change what this level's TableInitialiser receives.
        clearAllVectors();


         // Level 92 switches to the named goal GOAL_CLOVERS_SPECIAL_ITEMS, with six colors and 22
         // moves.
         level = 92;
        numberOfColors = NUMBER_OF_COLORS_6;
        goal = GOAL_CLOVERS_SPECIAL_ITEMS;
        task_string = TASKS_STRING[(int)goal];
        moves = 22;
        gridWidth = DEFAULT_GRID_WIDTH;
        gridHeight = DEFAULT_GRID_HEIGHT;
        isGrayscale = false;
        averagePointsPerMove = 300;

        // Twenty holes remove the outer two columns in rows 0–2 and 5–7, except (1,6), (6,6),
        // (1,1) and (6,1), which stay open. Rows 3–4 are never holed, so they stay open across the
        // full width, and columns 2–5 stay open over the full height.
        holes.Add(new Vector2(0, 7));
        holes.Add(new Vector2(1, 7));
        holes.Add(new Vector2(6, 7));
        holes.Add(new Vector2(7, 7));
        holes.Add(new Vector2(0, 6));
        holes.Add(new Vector2(7, 6));
        holes.Add(new Vector2(0, 5));
        holes.Add(new Vector2(1, 5));
        holes.Add(new Vector2(6, 5));
        holes.Add(new Vector2(7, 5));
        holes.Add(new Vector2(0, 2));
        holes.Add(new Vector2(1, 2));
        holes.Add(new Vector2(6, 2));
        holes.Add(new Vector2(7, 2));
        holes.Add(new Vector2(0, 1));
        holes.Add(new Vector2(7, 1));
        holes.Add(new Vector2(0, 0));
        holes.Add(new Vector2(1, 0));
        holes.Add(new Vector2(6, 0));
        holes.Add(new Vector2(7, 0));

        // Mud entries are Vector3(x, y, key), and all eight use
        // COLOR_KEY_BLOCKER_FROZEN_SPECIAL_T. Four sit on the edge cells (0,3), (0,4), (7,3) and
        // (7,4), between the notched corners. The other four run along row 0 at x 2–5.
        mudItems.Add(new Vector3(0, 4, COLOR_KEY_BLOCKER_FROZEN_SPECIAL_T));
        mudItems.Add(new Vector3(7, 4, COLOR_KEY_BLOCKER_FROZEN_SPECIAL_T));
        mudItems.Add(new Vector3(0, 3, COLOR_KEY_BLOCKER_FROZEN_SPECIAL_T));
        mudItems.Add(new Vector3(7, 3, COLOR_KEY_BLOCKER_FROZEN_SPECIAL_T));
        mudItems.Add(new Vector3(2, 0, COLOR_KEY_BLOCKER_FROZEN_SPECIAL_T));
        mudItems.Add(new Vector3(3, 0, COLOR_KEY_BLOCKER_FROZEN_SPECIAL_T));
        mudItems.Add(new Vector3(4, 0, COLOR_KEY_BLOCKER_FROZEN_SPECIAL_T));
        mudItems.Add(new Vector3(5, 0, COLOR_KEY_BLOCKER_FROZEN_SPECIAL_T));

        // Six fields fill x 3–4 on row 2 and x 2–5 on row 1, directly above the row-0 mud.
        // IS_SPECIAL_T and IS_SPECIAL_BLOCKER_THREE_LAYERS go in the same coloredFields slot as
        // the CLOVER_TYPE_COLOR values.
        coloredFields.Add(new ColoredField(new Vector2(3, 2), IS_SPECIAL_T));
        coloredFields.Add(new ColoredField(new Vector2(4, 2), CLOVER_TYPE_COLOR_RED));
        coloredFields.Add(new ColoredField(new Vector2(2, 1), IS_SPECIAL_BLOCKER_THREE_LAYERS));
        coloredFields.Add(new ColoredField(new Vector2(3, 1), CLOVER_TYPE_COLOR_YELLOW));
        coloredFields.Add(new ColoredField(new Vector2(4, 1), CLOVER_TYPE_COLOR_BLUE));
        coloredFields.Add(new ColoredField(new Vector2(5, 1), CLOVER_TYPE_COLOR_GREEN));

        tableInitialisers.Add(new TableInitialiser(level, numberOfColors, gridWidth, gridHeight, moves, goal, holes,
            coloredFields, initialPineconesPositions, pineconesPointsGenerator, frozenItems, mudItems, emptyFields, stumps, orderedClovers, isGrayscale, ordersToCollect, stonedClovers, averagePointsPerMove));
        clearAllVectors();


        // Level 93 uses GOAL_POINTS. moves takes the constant POINTS_FOR_SIDE_EFFECT, which is
        // also used for moves in levels 94, 97, 98, 101 and 103; its value is not set in this
        // method.
        level = 93;
        numberOfColors = NUMBER_OF_COLORS_6;
        goal = GOAL_POINTS;
        task_string = TASKS_STRING[(int)goal];
        moves = POINTS_FOR_SIDE_EFFECT;
        gridWidth = DEFAULT_GRID_WIDTH;
        gridHeight = DEFAULT_GRID_HEIGHT;
        isGrayscale = false;
        // averagePointsPerMove ranges from 300 to 600 across levels 91–105; this level uses 400.
        averagePointsPerMove = 400;

        // Four holes at x 0 and 7 on rows 3 and 4. Together with the twelve colored fields at x
        // 1–6 on the same rows, every x from 0 to 7 on rows 3 and 4 gets exactly one entry.
        holes.Add(new Vector2(0, 4));
        holes.Add(new Vector2(7, 4));
        holes.Add(new Vector2(0, 3));
        holes.Add(new Vector2(7, 3));
        
        // Each of rows 4 and 3 holds one IS_SPECIAL_BLOCKER_THREE_LAYERS, one IS_SPECIAL_T, and
        // one each of red, green, yellow and blue, in different orders. No two equal entries touch
        // horizontally or vertically; for example, (4,4) is a blocker and (4,3) below it is
        // IS_SPECIAL_T.
        coloredFields.Add(new ColoredField(new Vector2(1, 4), CLOVER_TYPE_COLOR_RED));
        coloredFields.Add(new ColoredField(new Vector2(2, 4), CLOVER_TYPE_COLOR_GREEN));
        coloredFields.Add(new ColoredField(new Vector2(3, 4), CLOVER_TYPE_COLOR_YELLOW));
        coloredFields.Add(new ColoredField(new Vector2(4, 4), IS_SPECIAL_BLOCKER_THREE_LAYERS));
        coloredFields.Add(new ColoredField(new Vector2(5, 4), CLOVER_TYPE_COLOR_BLUE));
        coloredFields.Add(new ColoredField(new Vector2(6, 4), IS_SPECIAL_T));
        coloredFields.Add(new ColoredField(new Vector2(1, 3), CLOVER_TYPE_COLOR_YELLOW));
        coloredFields.Add(new ColoredField(new Vector2(2, 3), IS_SPECIAL_BLOCKER_THREE_LAYERS));
        coloredFields.Add(new ColoredField(new Vector2(3, 3), CLOVER_TYPE_COLOR_BLUE));
        coloredFields.Add(new ColoredField(new Vector2(4, 3), IS_SPECIAL_T));
        coloredFields.Add(new ColoredField(new Vector2(5, 3), CLOVER_TYPE_COLOR_RED));
        coloredFields.Add(new ColoredField(new Vector2(6, 3), CLOVER_TYPE_COLOR_GREEN));
       
        tableInitialisers.Add(new TableInitialiser(level, numberOfColors, gridWidth, gridHeight, moves, goal, holes,
            coloredFields, initialPineconesPositions, pineconesPointsGenerator, frozenItems, mudItems, emptyFields, stumps, orderedClovers, isGrayscale, ordersToCollect, stonedClovers, averagePointsPerMove));
        clearAllVectors();

        // Level 94 uses five colors and GOAL_PINECONES_DOWN. It is the first block in this method
        // that fills initialPineconesPositions and stonedClovers.
        level = 94;
        numberOfColors = NUMBER_OF_COLORS_5;
        goal = GOAL_PINECONES_DOWN;
        task_string = TASKS_STRING[(int)goal];
        moves = POINTS_FOR_SIDE_EFFECT;
        gridWidth = DEFAULT_GRID_WIDTH;
        gridHeight = DEFAULT_GRID_HEIGHT;
        isGrayscale = false;
        averagePointsPerMove = 300;

        // First batch of frozen items, on row 0 at x 2–5, between the row-0 stumps at x 1 and 6.
        frozenItems.Add(new Vector2(2, 0));
        frozenItems.Add(new Vector2(3, 0));
        frozenItems.Add(new Vector2(4, 0));
        frozenItems.Add(new Vector2(5, 0));

        // Pinecone start positions are Vector3(x, y, 0). The four pinecones begin on the top row
        // at x 1, 3, 4 and 6.
        initialPineconesPositions.Add(new Vector3(1, 7, 0));
        initialPineconesPositions.Add(new Vector3(3, 7, 0));
        initialPineconesPositions.Add(new Vector3(4, 7, 0));
        initialPineconesPositions.Add(new Vector3(6, 7, 0));

        // Stumps carry a key in z, like mud items. All four stumps in this level use
        // COLOR_KEY_BLOCKER_FROZEN_TABLE.
        stumps.Add(new Vector3(3, 5, COLOR_KEY_BLOCKER_FROZEN_TABLE));
        stumps.Add(new Vector3(4, 5, COLOR_KEY_BLOCKER_FROZEN_TABLE));
        stumps.Add(new Vector3(1, 0, COLOR_KEY_BLOCKER_FROZEN_TABLE));
        stumps.Add(new Vector3(6, 0, COLOR_KEY_BLOCKER_FROZEN_TABLE));

        // Eight IS_SPECIAL_T fields placed mirror-symmetrically, with each x matched by 7 − x on
        // the same row.
        coloredFields.Add(new ColoredField(new Vector2(1, 5), IS_SPECIAL_T));
        coloredFields.Add(new ColoredField(new Vector2(6, 5), IS_SPECIAL_T));
        coloredFields.Add(new ColoredField(new Vector2(0, 4), IS_SPECIAL_T));
        coloredFields.Add(new ColoredField(new Vector2(7, 4), IS_SPECIAL_T));
        coloredFields.Add(new ColoredField(new Vector2(2, 3), IS_SPECIAL_T));
        coloredFields.Add(new ColoredField(new Vector2(5, 3), IS_SPECIAL_T));
        coloredFields.Add(new ColoredField(new Vector2(3, 1), IS_SPECIAL_T));
        coloredFields.Add(new ColoredField(new Vector2(4, 1), IS_SPECIAL_T));

        // Each stoned clover sits on row 6, directly below a pinecone start at (x, 7) for x 1, 3,
        // 4 and 6. All four use COLOR_KEY_STONED_YELLOW.
        stonedClovers.Add(new Vector3(1, 6, COLOR_KEY_STONED_YELLOW));
        stonedClovers.Add(new Vector3(3, 6, COLOR_KEY_STONED_YELLOW));
        stonedClovers.Add(new Vector3(4, 6, COLOR_KEY_STONED_YELLOW));
        stonedClovers.Add(new Vector3(6, 6, COLOR_KEY_STONED_YELLOW));

        // Second frozen batch, added after the other lists were filled. Both batches, ten
        // positions in total, are in frozenItems when the constructor runs. Each of these six
        // cells lies one row below an IS_SPECIAL_T field, e.g. (1,4) under (1,5) and (2,2) under
        // (2,3); likewise, the first batch has (3,0) and (4,0) under the T fields at (3,1) and
        // (4,1).
        frozenItems.Add(new Vector2(1, 4));
        frozenItems.Add(new Vector2(6, 4));
        frozenItems.Add(new Vector2(0, 3));
        frozenItems.Add(new Vector2(7, 3));
        frozenItems.Add(new Vector2(2, 2));
        frozenItems.Add(new Vector2(5, 2));


        tableInitialisers.Add(new TableInitialiser(level, numberOfColors, gridWidth, gridHeight, moves, goal, holes,
            coloredFields, initialPineconesPositions, pineconesPointsGenerator, frozenItems, mudItems, emptyFields, stumps, orderedClovers, isGrayscale, ordersToCollect, stonedClovers, averagePointsPerMove));
        clearAllVectors();
        
        // Level 95: three colors, 25 moves, and a grid 7 wide by 8 high, so x runs 0–6. Every
        // entry at x has a mirror at 6 − x, with column 3 as the centre line.
        level = 95;
        numberOfColors = NUMBER_OF_COLORS_3;
        goal = 4;
        task_string = TASKS_STRING[(int)goal];
        moves = 25;
        gridWidth = 7;
        gridHeight = 8;
        isGrayscale = false;
        averagePointsPerMove = 300;

        // Twelve frozen items form two blocks, each 3 wide and 2 high, at x 2–4: one on rows 6–7
        // and one on rows 0–1.
        frozenItems.Add(new Vector2(2, 7));
        frozenItems.Add(new Vector2(3, 7));
        frozenItems.Add(new Vector2(4, 7));
        frozenItems.Add(new Vector2(2, 6));
        frozenItems.Add(new Vector2(3, 6));
        frozenItems.Add(new Vector2(4, 6));
        frozenItems.Add(new Vector2(2, 1));
        frozenItems.Add(new Vector2(3, 1));
        frozenItems.Add(new Vector2(4, 1));
        frozenItems.Add(new Vector2(2, 0));
        frozenItems.Add(new Vector2(3, 0));
        frozenItems.Add(new Vector2(4, 0));

        // Row 5 alternates yellow and IS_SPECIAL_T from x 1 to 5, and row 2 repeats the T–yellow–T
        // pattern at x 2–4. Both rows sit just inside the frozen blocks.
        coloredFields.Add(new ColoredField(new Vector2(1, 5), CLOVER_TYPE_COLOR_YELLOW));
        coloredFields.Add(new ColoredField(new Vector2(5, 5), CLOVER_TYPE_COLOR_YELLOW));
        coloredFields.Add(new ColoredField(new Vector2(2, 5), IS_SPECIAL_T));
        coloredFields.Add(new ColoredField(new Vector2(3, 5), CLOVER_TYPE_COLOR_YELLOW));
        coloredFields.Add(new ColoredField(new Vector2(4, 5), IS_SPECIAL_T));

        // Five three-layer blockers: a V of three at (2,4), (4,4) and (3,3) in the middle, plus
        // (1,1) and (5,1) beside the lower frozen block.
        coloredFields.Add(new ColoredField(new Vector2(2, 4), IS_SPECIAL_BLOCKER_THREE_LAYERS));
        coloredFields.Add(new ColoredField(new Vector2(4, 4), IS_SPECIAL_BLOCKER_THREE_LAYERS));
        coloredFields.Add(new ColoredField(new Vector2(3, 3), IS_SPECIAL_BLOCKER_THREE_LAYERS));

        coloredFields.Add(new ColoredField(new Vector2(2, 2), IS_SPECIAL_T));
        coloredFields.Add(new ColoredField(new Vector2(3, 2), CLOVER_TYPE_COLOR_YELLOW));
        coloredFields.Add(new ColoredField(new Vector2(4, 2), IS_SPECIAL_T));
        coloredFields.Add(new ColoredField(new Vector2(1, 1), IS_SPECIAL_BLOCKER_THREE_LAYERS));
        coloredFields.Add(new ColoredField(new Vector2(5, 1), IS_SPECIAL_BLOCKER_THREE_LAYERS));

        // Three orders, each using CLOVER_COUNT_50. Their second components are 4, 2 and 1, and z
        // is 0 from the two-argument constructor.
        ordersToCollect.Add(new Vector3(CLOVER_COUNT_50, 4));
        ordersToCollect.Add(new Vector3(CLOVER_COUNT_50, 2));
        ordersToCollect.Add(new Vector3(CLOVER_COUNT_50, 1));

        tableInitialisers.Add(new TableInitialiser(level, numberOfColors, gridWidth, gridHeight, moves, goal, holes,
            coloredFields, initialPineconesPositions, pineconesPointsGenerator, frozenItems, mudItems, emptyFields, stumps, orderedClovers, isGrayscale, ordersToCollect, stonedClovers, averagePointsPerMove));
        clearAllVectors();

        // Level 96 sets gridWidth to the literal 8 and keeps the default height. Its 46 mud items,
        // 16 stumps and 2 colored fields cover every (x, y) with x 0–7 and y 0–7 exactly once: 46
        // + 16 + 2 = 64.
        level = 96;
        numberOfColors = NUMBER_OF_COLORS_6;
        goal = GOAL_CLOVERS_SPECIAL_ITEMS;
        task_string = TASKS_STRING[(int)goal];
        moves = 22;
        gridWidth = 8;
        gridHeight = DEFAULT_GRID_HEIGHT;
        isGrayscale = false;
        averagePointsPerMove = 300;

        // Rows 7 down to 3 are filled with mud across x 0–7, forty entries, all with
        // COLOR_KEY_BLOCKER_FROZEN_SPECIAL_T.
        mudItems.Add(new Vector3(0, 7, COLOR_KEY_BLOCKER_FROZEN_SPECIAL_T));
        mudItems.Add(new Vector3(1, 7, COLOR_KEY_BLOCKER_FROZEN_SPECIAL_T));
        mudItems.Add(new Vector3(2, 7, COLOR_KEY_BLOCKER_FROZEN_SPECIAL_T));
        mudItems.Add(new Vector3(3, 7, COLOR_KEY_BLOCKER_FROZEN_SPECIAL_T));
        mudItems.Add(new Vector3(4, 7, COLOR_KEY_BLOCKER_FROZEN_SPECIAL_T));
        mudItems.Add(new Vector3(5, 7, COLOR_KEY_BLOCKER_FROZEN_SPECIAL_T));
        mudItems.Add(new Vector3(6, 7, COLOR_KEY_BLOCKER_FROZEN_SPECIAL_T));
        mudItems.Add(new Vector3(7, 7, COLOR_KEY_BLOCKER_FROZEN_SPECIAL_T));

        mudItems.Add(new Vector3(0, 6, COLOR_KEY_BLOCKER_FROZEN_SPECIAL_T));
        mudItems.Add(new Vector3(1, 6, COLOR_KEY_BLOCKER_FROZEN_SPECIAL_T));
        mudItems.Add(new Vector3(2, 6, COLOR_KEY_BLOCKER_FROZEN_SPECIAL_T));
        mudItems.Add(new Vector3(3, 6, COLOR_KEY_BLOCKER_FROZEN_SPECIAL_T));
        mudItems.Add(new Vector3(4, 6, COLOR_KEY_BLOCKER_FROZEN_SPECIAL_T));
        mudItems.Add(new Vector3(5, 6, COLOR_KEY_BLOCKER_FROZEN_SPECIAL_T));
        mudItems.Add(new Vector3(6, 6, COLOR_KEY_BLOCKER_FROZEN_SPECIAL_T));
        mudItems.Add(new Vector3(7, 6, COLOR_KEY_BLOCKER_FROZEN_SPECIAL_T));

        mudItems.Add(new Vector3(0, 5, COLOR_KEY_BLOCKER_FROZEN_SPECIAL_T));
        mudItems.Add(new Vector3(1, 5, COLOR_KEY_BLOCKER_FROZEN_SPECIAL_T));
        mudItems.Add(new Vector3(2, 5, COLOR_KEY_BLOCKER_FROZEN_SPECIAL_T));
        mudItems.Add(new Vector3(3, 5, COLOR_KEY_BLOCKER_FROZEN_SPECIAL_T));
        mudItems.Add(new Vector3(4, 5, COLOR_KEY_BLOCKER_FROZEN_SPECIAL_T));
        mudItems.Add(new Vector3(5, 5, COLOR_KEY_BLOCKER_FROZEN_SPECIAL_T));
        mudItems.Add(new Vector3(6, 5, COLOR_KEY_BLOCKER_FROZEN_SPECIAL_T));
        mudItems.Add(new Vector3(7, 5, COLOR_KEY_BLOCKER_FROZEN_SPECIAL_T));


        mudItems.Add(new Vector3(0, 4, COLOR_KEY_BLOCKER_FROZEN_SPECIAL_T));
        mudItems.Add(new Vector3(1, 4, COLOR_KEY_BLOCKER_FROZEN_SPECIAL_T));
        mudItems.Add(new Vector3(2, 4, COLOR_KEY_BLOCKER_FROZEN_SPECIAL_T));
        mudItems.Add(new Vector3(3, 4, COLOR_KEY_BLOCKER_FROZEN_SPECIAL_T));
        mudItems.Add(new Vector3(4, 4, COLOR_KEY_BLOCKER_FROZEN_SPECIAL_T));
        mudItems.Add(new Vector3(5, 4, COLOR_KEY_BLOCKER_FROZEN_SPECIAL_T));
        mudItems.Add(new Vector3(6, 4, COLOR_KEY_BLOCKER_FROZEN_SPECIAL_T));
        mudItems.Add(new Vector3(7, 4, COLOR_KEY_BLOCKER_FROZEN_SPECIAL_T));

        mudItems.Add(new Vector3(0, 3, COLOR_KEY_BLOCKER_FROZEN_SPECIAL_T));
        mudItems.Add(new Vector3(1, 3, COLOR_KEY_BLOCKER_FROZEN_SPECIAL_T));
        mudItems.Add(new Vector3(2, 3, COLOR_KEY_BLOCKER_FROZEN_SPECIAL_T));
        mudItems.Add(new Vector3(3, 3, COLOR_KEY_BLOCKER_FROZEN_SPECIAL_T));
        mudItems.Add(new Vector3(4, 3, COLOR_KEY_BLOCKER_FROZEN_SPECIAL_T));
        mudItems.Add(new Vector3(5, 3, COLOR_KEY_BLOCKER_FROZEN_SPECIAL_T));
        mudItems.Add(new Vector3(6, 3, COLOR_KEY_BLOCKER_FROZEN_SPECIAL_T));
        mudItems.Add(new Vector3(7, 3, COLOR_KEY_BLOCKER_FROZEN_SPECIAL_T));

        // Six more mud cells continue down as a column two wide at x 3–4 through rows 2, 1 and 0,
        // for 46 mud entries in total.
        mudItems.Add(new Vector3(3, 2, COLOR_KEY_BLOCKER_FROZEN_SPECIAL_T));
        mudItems.Add(new Vector3(4, 2, COLOR_KEY_BLOCKER_FROZEN_SPECIAL_T));
        mudItems.Add(new Vector3(3, 1, COLOR_KEY_BLOCKER_FROZEN_SPECIAL_T));
        mudItems.Add(new Vector3(4, 1, COLOR_KEY_BLOCKER_FROZEN_SPECIAL_T));
        mudItems.Add(new Vector3(3, 0, COLOR_KEY_BLOCKER_FROZEN_SPECIAL_T));
        mudItems.Add(new Vector3(4, 0, COLOR_KEY_BLOCKER_FROZEN_SPECIAL_T));

        // Sixteen stumps flank that mud column: x 0–2 and 5–7 on rows 2 and 1, and x 1–2 and 5–6
        // on row 0.
        stumps.Add(new Vector3(0, 2, COLOR_KEY_BLOCKER_FROZEN_TABLE));
        stumps.Add(new Vector3(1, 2, COLOR_KEY_BLOCKER_FROZEN_TABLE));
        stumps.Add(new Vector3(2, 2, COLOR_KEY_BLOCKER_FROZEN_TABLE));
        stumps.Add(new Vector3(5, 2, COLOR_KEY_BLOCKER_FROZEN_TABLE));
        stumps.Add(new Vector3(6, 2, COLOR_KEY_BLOCKER_FROZEN_TABLE));
        stumps.Add(new Vector3(7, 2, COLOR_KEY_BLOCKER_FROZEN_TABLE));
        stumps.Add(new Vector3(0, 1, COLOR_KEY_BLOCKER_FROZEN_TABLE));
        stumps.Add(new Vector3(1, 1, COLOR_KEY_BLOCKER_FROZEN_TABLE));
        stumps.Add(new Vector3(2, 1, COLOR_KEY_BLOCKER_FROZEN_TABLE));
        stumps.Add(new Vector3(5, 1, COLOR_KEY_BLOCKER_FROZEN_TABLE));
        stumps.Add(new Vector3(6, 1, COLOR_KEY_BLOCKER_FROZEN_TABLE));
        stumps.Add(new Vector3(7, 1, COLOR_KEY_BLOCKER_FROZEN_TABLE));
        stumps.Add(new Vector3(1, 0, COLOR_KEY_BLOCKER_FROZEN_TABLE));
        stumps.Add(new Vector3(2, 0, COLOR_KEY_BLOCKER_FROZEN_TABLE));
        stumps.Add(new Vector3(5, 0, COLOR_KEY_BLOCKER_FROZEN_TABLE));
        stumps.Add(new Vector3(6, 0, COLOR_KEY_BLOCKER_FROZEN_TABLE));

        // IS_SPECIAL_O is used only here in this method, on the two bottom corners that the stumps
        // leave free.
        coloredFields.Add(new ColoredField(new Vector2(0, 0), IS_SPECIAL_O));
        coloredFields.Add(new ColoredField(new Vector2(7, 0), IS_SPECIAL_O));
        

        tableInitialisers.Add(new TableInitialiser(level, numberOfColors, gridWidth, gridHeight, moves, goal, holes,
            coloredFields, initialPineconesPositions, pineconesPointsGenerator, frozenItems, mudItems, emptyFields, stumps, orderedClovers, isGrayscale, ordersToCollect, stonedClovers, averagePointsPerMove));
        clearAllVectors();


        // Level 97: four colors, GOAL_POINTS, and averagePointsPerMove 500.
        level = 97;
        numberOfColors = NUMBER_OF_COLORS_4;
        goal = GOAL_POINTS;
        task_string = TASKS_STRING[(int)goal];
        moves = POINTS_FOR_SIDE_EFFECT;
        gridWidth = DEFAULT_GRID_WIDTH;
        gridHeight = DEFAULT_GRID_HEIGHT;
        isGrayscale = false;
        averagePointsPerMove = 500;

        // Twelve holes: the four corners, plus x 1 and 6 on rows 1, 2, 5 and 6.
        holes.Add(new Vector2(0, 7));
        holes.Add(new Vector2(7, 7));
        holes.Add(new Vector2(1, 6));
        holes.Add(new Vector2(6, 6));
        holes.Add(new Vector2(1, 5));
        holes.Add(new Vector2(6, 5));
        holes.Add(new Vector2(1, 2));
        holes.Add(new Vector2(6, 2));
        holes.Add(new Vector2(1, 1));
        holes.Add(new Vector2(6, 1));
        holes.Add(new Vector2(0, 0));
        holes.Add(new Vector2(7, 0));

        // This level's stumps mix two keys. COLOR_KEY_BLOCKER_FROZEN_SPECIAL_T is used on the edge
        // cells of rows 3–4. COLOR_KEY_BLOCKER_FROZEN_TABLE is used at x 1 and 6 on rows 7 and 0,
        // beside the corner holes.
        stumps.Add(new Vector3(0, 4, COLOR_KEY_BLOCKER_FROZEN_SPECIAL_T));
        stumps.Add(new Vector3(7, 4, COLOR_KEY_BLOCKER_FROZEN_SPECIAL_T));
        stumps.Add(new Vector3(0, 3, COLOR_KEY_BLOCKER_FROZEN_SPECIAL_T));
        stumps.Add(new Vector3(7, 3, COLOR_KEY_BLOCKER_FROZEN_SPECIAL_T));
        stumps.Add(new Vector3(1, 7, COLOR_KEY_BLOCKER_FROZEN_TABLE));
        stumps.Add(new Vector3(6, 7, COLOR_KEY_BLOCKER_FROZEN_TABLE));
        stumps.Add(new Vector3(1, 0, COLOR_KEY_BLOCKER_FROZEN_TABLE));
        stumps.Add(new Vector3(6, 0, COLOR_KEY_BLOCKER_FROZEN_TABLE));

        // Four three-layer blockers: two in the centre of row 3, and a pair at (2,1) and (5,1). No
        // plain clover colors are placed in this level.
        coloredFields.Add(new ColoredField(new Vector2(3, 3), IS_SPECIAL_BLOCKER_THREE_LAYERS));
        coloredFields.Add(new ColoredField(new Vector2(4, 3), IS_SPECIAL_BLOCKER_THREE_LAYERS));
        coloredFields.Add(new ColoredField(new Vector2(2,1), IS_SPECIAL_BLOCKER_THREE_LAYERS));
        coloredFields.Add(new ColoredField(new Vector2(5, 1), IS_SPECIAL_BLOCKER_THREE_LAYERS));

       tableInitialisers.Add(new TableInitialiser(level, numberOfColors, gridWidth, gridHeight, moves, goal, holes,
            coloredFields, initialPineconesPositions, pineconesPointsGenerator, frozenItems, mudItems, emptyFields, stumps, orderedClovers, isGrayscale, ordersToCollect, stonedClovers, averagePointsPerMove));
        clearAllVectors();

        // Level 98: six colors and GOAL_PINECONES_DOWN. Each of the two pinecones, at (1,7) and
        // (6,7), has a stoned clover directly below it at (1,6) and (6,6), and a frozen item below
        // that at (1,5) and (6,5).
        level = 98;
        numberOfColors = NUMBER_OF_COLORS_6;
        goal = GOAL_PINECONES_DOWN;
        task_string = TASKS_STRING[(int)goal];
        moves = POINTS_FOR_SIDE_EFFECT;
        gridWidth = DEFAULT_GRID_WIDTH;
        gridHeight = DEFAULT_GRID_HEIGHT;
        isGrayscale = false;
        averagePointsPerMove = 300;

        frozenItems.Add(new Vector2(1, 5));
        frozenItems.Add(new Vector2(6, 5));

        initialPineconesPositions.Add(new Vector3(1, 7, 0));
        initialPineconesPositions.Add(new Vector3(6, 7, 0));

        // z is the literal 4 for the four stumps on row 6 at x 2–5, and
        // COLOR_KEY_BLOCKER_FROZEN_TABLE for the four on row 0.
        stumps.Add(new Vector3(2, 6, 4));
        stumps.Add(new Vector3(3, 6, 4));
        stumps.Add(new Vector3(4, 6, 4));
        stumps.Add(new Vector3(5, 6, 4));
        stumps.Add(new Vector3(1, 0, COLOR_KEY_BLOCKER_FROZEN_TABLE));
        stumps.Add(new Vector3(2, 0, COLOR_KEY_BLOCKER_FROZEN_TABLE));
        stumps.Add(new Vector3(5, 0, COLOR_KEY_BLOCKER_FROZEN_TABLE));
        stumps.Add(new Vector3(6, 0, COLOR_KEY_BLOCKER_FROZEN_TABLE));

        // Rows 2 and 1 each get four fields, at x 0, 3, 4 and 7. The colors sit at the outer
        // columns, and the blocker and IS_SPECIAL_T pair sits in the middle of row 1.
        coloredFields.Add(new ColoredField(new Vector2(0, 2), CLOVER_TYPE_COLOR_YELLOW));
        coloredFields.Add(new ColoredField(new Vector2(3, 2), CLOVER_TYPE_COLOR_YELLOW));
        coloredFields.Add(new ColoredField(new Vector2(4, 2), CLOVER_TYPE_COLOR_BLUE));
        coloredFields.Add(new ColoredField(new Vector2(7, 2), CLOVER_TYPE_COLOR_BLUE));

        coloredFields.Add(new ColoredField(new Vector2(0, 1), CLOVER_TYPE_COLOR_GREEN));
        coloredFields.Add(new ColoredField(new Vector2(3, 1), IS_SPECIAL_BLOCKER_THREE_LAYERS));
        coloredFields.Add(new ColoredField(new Vector2(4, 1), IS_SPECIAL_T));
        coloredFields.Add(new ColoredField(new Vector2(7, 1), CLOVER_TYPE_COLOR_RED));

        // Stoned clovers at x 2–5 on row 7 sit directly above the row-6 stumps. The last two
        // entries are the cells beneath the pinecones.
        stonedClovers.Add(new Vector3(2, 7, COLOR_KEY_STONED_YELLOW));
        stonedClovers.Add(new Vector3(3, 7, COLOR_KEY_STONED_YELLOW));
        stonedClovers.Add(new Vector3(4, 7, COLOR_KEY_STONED_YELLOW));
        stonedClovers.Add(new Vector3(5, 7, COLOR_KEY_STONED_YELLOW));
        stonedClovers.Add(new Vector3(1, 6, COLOR_KEY_STONED_YELLOW));
        stonedClovers.Add(new Vector3(6, 6, COLOR_KEY_STONED_YELLOW));

        tableInitialisers.Add(new TableInitialiser(level, numberOfColors, gridWidth, gridHeight, moves, goal, holes,
           coloredFields, initialPineconesPositions, pineconesPointsGenerator, frozenItems, mudItems, emptyFields, stumps, orderedClovers, isGrayscale, ordersToCollect, stonedClovers, averagePointsPerMove));
        clearAllVectors();


        // Level 99: a grid 6 wide by 8 high, three colors, and moves taken from IS_SPECIAL_T.
        // Every colored field at x has a partner at 5 − x with the same constant, e.g. (1,2) and
        // (4,2) are both IS_SPECIAL_T.
        level = 99;
        numberOfColors = NUMBER_OF_COLORS_3;
        goal = 4;
        task_string = TASKS_STRING[(int)goal];
        moves = IS_SPECIAL_T;
        gridWidth = 6;
        gridHeight = 8;
        isGrayscale = false;
        averagePointsPerMove = 350;

        coloredFields.Add(new ColoredField(new Vector2(2, 7), CLOVER_TYPE_COLOR_YELLOW));
        coloredFields.Add(new ColoredField(new Vector2(3, 7), CLOVER_TYPE_COLOR_YELLOW));

        coloredFields.Add(new ColoredField(new Vector2(1, 5), IS_SPECIAL_BLOCKER_THREE_LAYERS));
        coloredFields.Add(new ColoredField(new Vector2(4, 5), IS_SPECIAL_BLOCKER_THREE_LAYERS));

        coloredFields.Add(new ColoredField(new Vector2(1, 4), CLOVER_TYPE_COLOR_YELLOW));
        coloredFields.Add(new ColoredField(new Vector2(4, 4), CLOVER_TYPE_COLOR_YELLOW));

        coloredFields.Add(new ColoredField(new Vector2(1, 2), IS_SPECIAL_T));
        coloredFields.Add(new ColoredField(new Vector2(2, 2), IS_SPECIAL_BLOCKER_THREE_LAYERS));
        coloredFields.Add(new ColoredField(new Vector2(3, 2), IS_SPECIAL_BLOCKER_THREE_LAYERS));
        coloredFields.Add(new ColoredField(new Vector2(4, 2), IS_SPECIAL_T));

        // The bottom row alternates blockers at x 1 and 4 with IS_SPECIAL_T at x 2 and 3. This is
        // the reverse of row 2, where the T fields are outside and the blockers inside.
        coloredFields.Add(new ColoredField(new Vector2(1, 0), IS_SPECIAL_BLOCKER_THREE_LAYERS));
        coloredFields.Add(new ColoredField(new Vector2(2, 0), IS_SPECIAL_T));
        coloredFields.Add(new ColoredField(new Vector2(3, 0), IS_SPECIAL_T));
        coloredFields.Add(new ColoredField(new Vector2(4, 0), IS_SPECIAL_BLOCKER_THREE_LAYERS));
        
        // The only order in this method built with three components, (18, 255, 16). Every other
        // order uses the two-argument constructor and gets z = 0.
        ordersToCollect.Add(new Vector3(18, 255, 16));
        tableInitialisers.Add(new TableInitialiser(level, numberOfColors, gridWidth, gridHeight, moves, goal, holes,
            coloredFields, initialPineconesPositions, pineconesPointsGenerator, frozenItems, mudItems, emptyFields, stumps, orderedClovers, isGrayscale, ordersToCollect, stonedClovers, averagePointsPerMove));
        clearAllVectors();

        // Level 100 uses GOAL_CLEAR_THE_MUD, with moves from ACHIEVMENT_CLEAR_THE_MUD_LIMIT. No
        // mud items are added in this block, and it is the only block that fills
        // pineconesPointsGenerator.
        level = 100;
        numberOfColors = NUMBER_OF_COLORS_5;
        goal = GOAL_CLEAR_THE_MUD;
        task_string = TASKS_STRING[(int)goal];
        moves = ACHIEVMENT_CLEAR_THE_MUD_LIMIT;
        gridWidth = DEFAULT_GRID_WIDTH;
        gridHeight = DEFAULT_GRID_HEIGHT;
        isGrayscale = false;
        averagePointsPerMove = 300;

        // Twenty-four holes: x 0, 1, 6 and 7 on rows 0–2 and 5–7. This leaves open a cross made of
        // columns 2–5 and rows 3–4.
        holes.Add(new Vector2(0, 7));
        holes.Add(new Vector2(1, 7));
        holes.Add(new Vector2(6, 7));
        holes.Add(new Vector2(7, 7));
        holes.Add(new Vector2(0, 6));
        holes.Add(new Vector2(1, 6));
        holes.Add(new Vector2(6, 6));
        holes.Add(new Vector2(7, 6));
        holes.Add(new Vector2(0, 5));
        holes.Add(new Vector2(1, 5));
        holes.Add(new Vector2(6, 5));
        holes.Add(new Vector2(7, 5));
        holes.Add(new Vector2(0, 2));
        holes.Add(new Vector2(1, 2));
        holes.Add(new Vector2(6, 2));
        holes.Add(new Vector2(7, 2));
        holes.Add(new Vector2(0, 1));
        holes.Add(new Vector2(1, 1));
        holes.Add(new Vector2(6, 1));
        holes.Add(new Vector2(7, 1));
        holes.Add(new Vector2(0, 0));
        holes.Add(new Vector2(1, 0));
        holes.Add(new Vector2(6, 0));
        holes.Add(new Vector2(7, 0));

        // Twelve frozen items form a ring over x 2–5 and rows 2–5. The ring surrounds the four
        // IS_SPECIAL_T fields at (3,3), (3,4), (4,3) and (4,4), which are added below.
        frozenItems.Add(new Vector2(2, 5));
        frozenItems.Add(new Vector2(3, 5));
        frozenItems.Add(new Vector2(4, 5));
        frozenItems.Add(new Vector2(5, 5));
        frozenItems.Add(new Vector2(2, 4));
        frozenItems.Add(new Vector2(5, 4));
        frozenItems.Add(new Vector2(2, 3));
        frozenItems.Add(new Vector2(5, 3));
        frozenItems.Add(new Vector2(2, 2));
        frozenItems.Add(new Vector2(3, 2));
        frozenItems.Add(new Vector2(4, 2));
        frozenItems.Add(new Vector2(5, 2));

        coloredFields.Add(new ColoredField(new Vector2(3, 3), IS_SPECIAL_T));
        coloredFields.Add(new ColoredField(new Vector2(3, 4), IS_SPECIAL_T));
        coloredFields.Add(new ColoredField(new Vector2(4, 3), IS_SPECIAL_T));
        coloredFields.Add(new ColoredField(new Vector2(4, 4), IS_SPECIAL_T));

        // These pinecone entries pass COLOR_KEY_STONED_YELLOW as z, where the other levels pass 0.
        // Each sits directly above a stump at (2,6) and (5,6).
        initialPineconesPositions.Add(new Vector3(2, 7, COLOR_KEY_STONED_YELLOW));
        initialPineconesPositions.Add(new Vector3(5, 7, COLOR_KEY_STONED_YELLOW));
        stumps.Add(new Vector3(2, 6, COLOR_KEY_BLOCKER_FROZEN_TABLE));
        stumps.Add(new Vector3(5, 6, COLOR_KEY_BLOCKER_FROZEN_TABLE));
        

        // Seventeen entries whose first components rise from 1000 to 8500: in steps of 1000 up to
        // 3000, then in steps of 500. 7500, 8000 and 8500 each appear twice, so the sequence is
        // non-decreasing rather than strictly increasing. Every entry's second component is
        // COLOR_KEY_STONED_YELLOW.
        pineconesPointsGenerator.Add(new Vector2(1000, COLOR_KEY_STONED_YELLOW));
        pineconesPointsGenerator.Add(new Vector2(2000, COLOR_KEY_STONED_YELLOW));
        pineconesPointsGenerator.Add(new Vector2(3000, COLOR_KEY_STONED_YELLOW));
        pineconesPointsGenerator.Add(new Vector2(3500, COLOR_KEY_STONED_YELLOW));
        pineconesPointsGenerator.Add(new Vector2(4000, COLOR_KEY_STONED_YELLOW));
        pineconesPointsGenerator.Add(new Vector2(4500, COLOR_KEY_STONED_YELLOW));
        pineconesPointsGenerator.Add(new Vector2(5000, COLOR_KEY_STONED_YELLOW));
        pineconesPointsGenerator.Add(new Vector2(5500, COLOR_KEY_STONED_YELLOW));
        pineconesPointsGenerator.Add(new Vector2(6000, COLOR_KEY_STONED_YELLOW));
        pineconesPointsGenerator.Add(new Vector2(6500, COLOR_KEY_STONED_YELLOW));
        pineconesPointsGenerator.Add(new Vector2(7000, COLOR_KEY_STONED_YELLOW));
        pineconesPointsGenerator.Add(new Vector2(7500, COLOR_KEY_STONED_YELLOW));
        pineconesPointsGenerator.Add(new Vector2(7500, COLOR_KEY_STONED_YELLOW));
        pineconesPointsGenerator.Add(new Vector2(8000, COLOR_KEY_STONED_YELLOW));
        pineconesPointsGenerator.Add(new Vector2(8000, COLOR_KEY_STONED_YELLOW));
        pineconesPointsGenerator.Add(new Vector2(8500, COLOR_KEY_STONED_YELLOW));
        pineconesPointsGenerator.Add(new Vector2(8500, COLOR_KEY_STONED_YELLOW));


        tableInitialisers.Add(new TableInitialiser(level, numberOfColors, gridWidth, gridHeight, moves, goal, holes,
            coloredFields, initialPineconesPositions, pineconesPointsGenerator, frozenItems, mudItems, emptyFields, stumps, orderedClovers, isGrayscale, ordersToCollect, stonedClovers, averagePointsPerMove));
        clearAllVectors();

        // Level 101: six colors, GOAL_POINTS, and averagePointsPerMove 450.
        level = 101;
        numberOfColors = NUMBER_OF_COLORS_6;
        goal = GOAL_POINTS;
        task_string = TASKS_STRING[(int)goal];
        moves = POINTS_FOR_SIDE_EFFECT;
        gridWidth = DEFAULT_GRID_WIDTH;
        gridHeight = DEFAULT_GRID_HEIGHT;
        isGrayscale = false;
        averagePointsPerMove = 450;

        // Twenty-two frozen items narrow towards the centre: six on row 6, four on row 5 and two
        // on row 4. They widen again below: four on row 2 and six on row 1, so 6 + 4 + 2 + 4 + 6 =
        // 22. Row 3 has none.
        frozenItems.Add(new Vector2(1, 6));
        frozenItems.Add(new Vector2(2, 6));
        frozenItems.Add(new Vector2(3, 6));
        frozenItems.Add(new Vector2(4, 6));
        frozenItems.Add(new Vector2(5, 6));
        frozenItems.Add(new Vector2(6, 6));

        frozenItems.Add(new Vector2(2, 5));
        frozenItems.Add(new Vector2(3, 5));
        frozenItems.Add(new Vector2(4, 5));
        frozenItems.Add(new Vector2(5, 5));

        frozenItems.Add(new Vector2(3, 4));
        frozenItems.Add(new Vector2(4, 4));

        frozenItems.Add(new Vector2(2, 2));
        frozenItems.Add(new Vector2(3, 2));
        frozenItems.Add(new Vector2(4, 2));
        frozenItems.Add(new Vector2(5, 2));

        frozenItems.Add(new Vector2(1, 1));
        frozenItems.Add(new Vector2(2, 1));
        frozenItems.Add(new Vector2(3, 1));
        frozenItems.Add(new Vector2(4, 1));
        frozenItems.Add(new Vector2(5, 1));
        frozenItems.Add(new Vector2(6, 1));

        // (1,5) and (6,5) flank the four frozen cells on row 5. (3,3) and (4,3) sit on row 3, the
        // only row in the shape without frozen items.
        coloredFields.Add(new ColoredField(new Vector2(1, 5), CLOVER_TYPE_COLOR_BLUE));
        coloredFields.Add(new ColoredField(new Vector2(6, 5), IS_SPECIAL_BLOCKER_THREE_LAYERS));
        coloredFields.Add(new ColoredField(new Vector2(3, 3), IS_SPECIAL_T));
        coloredFields.Add(new ColoredField(new Vector2(4, 3), CLOVER_TYPE_COLOR_RED));

        // Six stoned clovers along row 7 at x 1–6, directly above the six frozen cells on row 6.
        stonedClovers.Add(new Vector3(1, 7, COLOR_KEY_STONED_YELLOW));
        stonedClovers.Add(new Vector3(2, 7, COLOR_KEY_STONED_YELLOW));
        stonedClovers.Add(new Vector3(3, 7, COLOR_KEY_STONED_YELLOW));
        stonedClovers.Add(new Vector3(4, 7, COLOR_KEY_STONED_YELLOW));
        stonedClovers.Add(new Vector3(5, 7, COLOR_KEY_STONED_YELLOW));
        stonedClovers.Add(new Vector3(6, 7, COLOR_KEY_STONED_YELLOW));

        tableInitialisers.Add(new TableInitialiser(level, numberOfColors, gridWidth, gridHeight, moves, goal, holes,
            coloredFields, initialPineconesPositions, pineconesPointsGenerator, frozenItems, mudItems, emptyFields, stumps, orderedClovers, isGrayscale, ordersToCollect, stonedClovers, averagePointsPerMove));
        clearAllVectors();

        // Level 102: four colors and GOAL_PINECONES_DOWN, with moves from
        // ACHIEVMENT_DROP_THE_PINECONES_LIMIT.
        level = 102;
        numberOfColors = NUMBER_OF_COLORS_4;
        goal = GOAL_PINECONES_DOWN;
        task_string = TASKS_STRING[(int)goal];
        moves = ACHIEVMENT_DROP_THE_PINECONES_LIMIT;
        gridWidth = DEFAULT_GRID_WIDTH;
        gridHeight = DEFAULT_GRID_HEIGHT;
        isGrayscale = false;
        averagePointsPerMove = 350;

        // Fourteen holes at x 3–4 on rows 1–7 split the board into left and right halves. (3,0)
        // and (4,0) get no entry in any list in this block.
        holes.Add(new Vector2(3, 7));
        holes.Add(new Vector2(4, 7));
        holes.Add(new Vector2(3, 6));
        holes.Add(new Vector2(4, 6));
        holes.Add(new Vector2(3, 5));
        holes.Add(new Vector2(4, 5));
        holes.Add(new Vector2(3, 4));
        holes.Add(new Vector2(4, 4));
        holes.Add(new Vector2(3, 3));
        holes.Add(new Vector2(4, 3));
        holes.Add(new Vector2(3, 2));
        holes.Add(new Vector2(4, 2));
        holes.Add(new Vector2(3, 1));
        holes.Add(new Vector2(4, 1));

        // Each half is set up the same way: a frozen row at y 1 and a stump row at y 0, at x 0–2
        // and x 5–7, beneath the pinecones that start on row 7 at x 0, 2, 5 and 7.
        frozenItems.Add(new Vector2(0, 1));
        frozenItems.Add(new Vector2(1, 1));
        frozenItems.Add(new Vector2(2, 1));
        frozenItems.Add(new Vector2(5, 1));
        frozenItems.Add(new Vector2(6, 1));
        frozenItems.Add(new Vector2(7, 1));

        initialPineconesPositions.Add(new Vector3(0, 7, 0));
        initialPineconesPositions.Add(new Vector3(2, 7, 0));
        initialPineconesPositions.Add(new Vector3(5, 7, 0));
        initialPineconesPositions.Add(new Vector3(7, 7, 0));

        stumps.Add(new Vector3(0, 0, COLOR_KEY_BLOCKER_FROZEN_TABLE));
        stumps.Add(new Vector3(1, 0, COLOR_KEY_BLOCKER_FROZEN_TABLE));
        stumps.Add(new Vector3(2, 0, COLOR_KEY_BLOCKER_FROZEN_TABLE));
        stumps.Add(new Vector3(5, 0, COLOR_KEY_BLOCKER_FROZEN_TABLE));
        stumps.Add(new Vector3(6, 0, COLOR_KEY_BLOCKER_FROZEN_TABLE));
        stumps.Add(new Vector3(7, 0, COLOR_KEY_BLOCKER_FROZEN_TABLE));


        // coloredFields, mudItems and stonedClovers receive nothing in this block, so they are
        // passed as left by the previous clearAllVectors.
        tableInitialisers.Add(new TableInitialiser(level, numberOfColors, gridWidth, gridHeight, moves, goal, holes,
            coloredFields, initialPineconesPositions, pineconesPointsGenerator, frozenItems, mudItems, emptyFields, stumps, orderedClovers, isGrayscale, ordersToCollect, stonedClovers, averagePointsPerMove));
        clearAllVectors();

        // Level 103: goal is the literal 4, with three colors. Its averagePointsPerMove of 600 is
        // the highest in this method.
        level = 103;
        numberOfColors = NUMBER_OF_COLORS_3;
        goal = 4;
        task_string = TASKS_STRING[(int)goal];
        moves = POINTS_FOR_SIDE_EFFECT;
        gridWidth = DEFAULT_GRID_WIDTH;
        gridHeight = DEFAULT_GRID_HEIGHT;
        isGrayscale = false;
        averagePointsPerMove = 600;

        // Ten frozen items fill x 2–5 on rows 3–5, except (3,4) and (4,4). Those two cells are
        // three-layer blocker fields instead.
        frozenItems.Add(new Vector2(2, 5));
        frozenItems.Add(new Vector2(3, 5));
        frozenItems.Add(new Vector2(4, 5));
        frozenItems.Add(new Vector2(5, 5));
        frozenItems.Add(new Vector2(2, 4));
        frozenItems.Add(new Vector2(5, 4));
        frozenItems.Add(new Vector2(2, 3));
        frozenItems.Add(new Vector2(3, 3));
        frozenItems.Add(new Vector2(4, 3));
        frozenItems.Add(new Vector2(5, 3));

        // Eight IS_SPECIAL_BLOCKER_THREE_LAYERS fields, mirrored so each x is matched by 7 − x on
        // the same row.
        coloredFields.Add(new ColoredField(new Vector2(1, 6), IS_SPECIAL_BLOCKER_THREE_LAYERS));
        coloredFields.Add(new ColoredField(new Vector2(6, 6), IS_SPECIAL_BLOCKER_THREE_LAYERS));
        coloredFields.Add(new ColoredField(new Vector2(1, 4), IS_SPECIAL_BLOCKER_THREE_LAYERS));
        coloredFields.Add(new ColoredField(new Vector2(3, 4), IS_SPECIAL_BLOCKER_THREE_LAYERS));
        coloredFields.Add(new ColoredField(new Vector2(4, 4), IS_SPECIAL_BLOCKER_THREE_LAYERS));
        coloredFields.Add(new ColoredField(new Vector2(6, 4), IS_SPECIAL_BLOCKER_THREE_LAYERS));
        coloredFields.Add(new ColoredField(new Vector2(2, 2), IS_SPECIAL_BLOCKER_THREE_LAYERS));
        coloredFields.Add(new ColoredField(new Vector2(5, 2), IS_SPECIAL_BLOCKER_THREE_LAYERS));
        
        // A two-component order, so z is 0.
        ordersToCollect.Add(new Vector3(125, 16));
        tableInitialisers.Add(new TableInitialiser(level, numberOfColors, gridWidth, gridHeight, moves, goal, holes,
            coloredFields, initialPineconesPositions, pineconesPointsGenerator, frozenItems, mudItems, emptyFields, stumps, orderedClovers, isGrayscale, ordersToCollect, stonedClovers, averagePointsPerMove));
        clearAllVectors();

        // Level 104: a grid 7 wide by 8 high with four colors. Column 3 is split off by holes on
        // rows 1–7 and a single stump at (3,0), leaving two halves three columns wide.
        level = 104;
        numberOfColors = NUMBER_OF_COLORS_4;
        goal = GOAL_CLOVERS_SPECIAL_ITEMS;
        task_string = TASKS_STRING[(int)goal];
        moves = 18;
        gridWidth = 7;
        gridHeight = 8;
        isGrayscale = false;
        averagePointsPerMove = 350;

        holes.Add(new Vector2(3, 7));
        holes.Add(new Vector2(3, 6));
        holes.Add(new Vector2(3, 5));
        holes.Add(new Vector2(3, 4));
        holes.Add(new Vector2(3, 3));
        holes.Add(new Vector2(3, 2));
        holes.Add(new Vector2(3, 1));

        stumps.Add(new Vector3(3, 0, COLOR_KEY_BLOCKER_FROZEN_TABLE));

        // Mud covers x 0–2 and 4–6 on every row from 7 to 0, giving 6 × 8 = 48 entries. With the 7
        // holes and 1 stump, each of the 56 cells of this grid has exactly one entry.
        mudItems.Add(new Vector3(0, 7, COLOR_KEY_BLOCKER_FROZEN_SPECIAL_T));
        mudItems.Add(new Vector3(1, 7, COLOR_KEY_BLOCKER_FROZEN_SPECIAL_T));
        mudItems.Add(new Vector3(2, 7, COLOR_KEY_BLOCKER_FROZEN_SPECIAL_T));
        mudItems.Add(new Vector3(4, 7, COLOR_KEY_BLOCKER_FROZEN_SPECIAL_T));
        mudItems.Add(new Vector3(5, 7, COLOR_KEY_BLOCKER_FROZEN_SPECIAL_T));
        mudItems.Add(new Vector3(6, 7, COLOR_KEY_BLOCKER_FROZEN_SPECIAL_T));

        mudItems.Add(new Vector3(0, 6, COLOR_KEY_BLOCKER_FROZEN_SPECIAL_T));
        mudItems.Add(new Vector3(1, 6, COLOR_KEY_BLOCKER_FROZEN_SPECIAL_T));
        mudItems.Add(new Vector3(2, 6, COLOR_KEY_BLOCKER_FROZEN_SPECIAL_T));
        mudItems.Add(new Vector3(4, 6, COLOR_KEY_BLOCKER_FROZEN_SPECIAL_T));
        mudItems.Add(new Vector3(5, 6, COLOR_KEY_BLOCKER_FROZEN_SPECIAL_T));
        mudItems.Add(new Vector3(6, 6, COLOR_KEY_BLOCKER_FROZEN_SPECIAL_T));

        mudItems.Add(new Vector3(0, 5, COLOR_KEY_BLOCKER_FROZEN_SPECIAL_T));
        mudItems.Add(new Vector3(1, 5, COLOR_KEY_BLOCKER_FROZEN_SPECIAL_T));
        mudItems.Add(new Vector3(2, 5, COLOR_KEY_BLOCKER_FROZEN_SPECIAL_T));
        mudItems.Add(new Vector3(4, 5, COLOR_KEY_BLOCKER_FROZEN_SPECIAL_T));
        mudItems.Add(new Vector3(5, 5, COLOR_KEY_BLOCKER_FROZEN_SPECIAL_T));
        mudItems.Add(new Vector3(6, 5, COLOR_KEY_BLOCKER_FROZEN_SPECIAL_T));

        mudItems.Add(new Vector3(0, 4, COLOR_KEY_BLOCKER_FROZEN_SPECIAL_T));
        mudItems.Add(new Vector3(1, 4, COLOR_KEY_BLOCKER_FROZEN_SPECIAL_T));
        mudItems.Add(new Vector3(2, 4, COLOR_KEY_BLOCKER_FROZEN_SPECIAL_T));
        mudItems.Add(new Vector3(4, 4, COLOR_KEY_BLOCKER_FROZEN_SPECIAL_T));
        mudItems.Add(new Vector3(5, 4, COLOR_KEY_BLOCKER_FROZEN_SPECIAL_T));
        mudItems.Add(new Vector3(6, 4, COLOR_KEY_BLOCKER_FROZEN_SPECIAL_T));

        mudItems.Add(new Vector3(0, 3, COLOR_KEY_BLOCKER_FROZEN_SPECIAL_T));
        mudItems.Add(new Vector3(1, 3, COLOR_KEY_BLOCKER_FROZEN_SPECIAL_T));
        mudItems.Add(new Vector3(2, 3, COLOR_KEY_BLOCKER_FROZEN_SPECIAL_T));
        mudItems.Add(new Vector3(4, 3, COLOR_KEY_BLOCKER_FROZEN_SPECIAL_T));
        mudItems.Add(new Vector3(5, 3, COLOR_KEY_BLOCKER_FROZEN_SPECIAL_T));
        mudItems.Add(new Vector3(6, 3, COLOR_KEY_BLOCKER_FROZEN_SPECIAL_T));

        mudItems.Add(new Vector3(0, 2, COLOR_KEY_BLOCKER_FROZEN_SPECIAL_T));
        mudItems.Add(new Vector3(1, 2, COLOR_KEY_BLOCKER_FROZEN_SPECIAL_T));
        mudItems.Add(new Vector3(2, 2, COLOR_KEY_BLOCKER_FROZEN_SPECIAL_T));
        mudItems.Add(new Vector3(4, 2, COLOR_KEY_BLOCKER_FROZEN_SPECIAL_T));
        mudItems.Add(new Vector3(5, 2, COLOR_KEY_BLOCKER_FROZEN_SPECIAL_T));
        mudItems.Add(new Vector3(6, 2, COLOR_KEY_BLOCKER_FROZEN_SPECIAL_T));

        mudItems.Add(new Vector3(0, 1, COLOR_KEY_BLOCKER_FROZEN_SPECIAL_T));
        mudItems.Add(new Vector3(1, 1, COLOR_KEY_BLOCKER_FROZEN_SPECIAL_T));
        mudItems.Add(new Vector3(2, 1, COLOR_KEY_BLOCKER_FROZEN_SPECIAL_T));
        mudItems.Add(new Vector3(4, 1, COLOR_KEY_BLOCKER_FROZEN_SPECIAL_T));
        mudItems.Add(new Vector3(5, 1, COLOR_KEY_BLOCKER_FROZEN_SPECIAL_T));
        mudItems.Add(new Vector3(6, 1, COLOR_KEY_BLOCKER_FROZEN_SPECIAL_T));

        mudItems.Add(new Vector3(0, 0, COLOR_KEY_BLOCKER_FROZEN_SPECIAL_T));
        mudItems.Add(new Vector3(1, 0, COLOR_KEY_BLOCKER_FROZEN_SPECIAL_T));
        mudItems.Add(new Vector3(2, 0, COLOR_KEY_BLOCKER_FROZEN_SPECIAL_T));
        mudItems.Add(new Vector3(4, 0, COLOR_KEY_BLOCKER_FROZEN_SPECIAL_T));
        mudItems.Add(new Vector3(5, 0, COLOR_KEY_BLOCKER_FROZEN_SPECIAL_T));
        mudItems.Add(new Vector3(6, 0, COLOR_KEY_BLOCKER_FROZEN_SPECIAL_T));

        tableInitialisers.Add(new TableInitialiser(level, numberOfColors, gridWidth, gridHeight, moves, goal, holes,
            coloredFields, initialPineconesPositions, pineconesPointsGenerator, frozenItems, mudItems, emptyFields, stumps, orderedClovers, isGrayscale, ordersToCollect, stonedClovers, averagePointsPerMove));
        clearAllVectors();

        // Level 105: six colors, 23 moves and GOAL_POINTS. The four holes are at (2,6), (5,6),
        // (2,1) and (5,1).
        level = 105;
        numberOfColors = NUMBER_OF_COLORS_6;
        goal = GOAL_POINTS;
        task_string = TASKS_STRING[(int)goal];
        moves = 23;
        gridWidth = DEFAULT_GRID_WIDTH;
        gridHeight = DEFAULT_GRID_HEIGHT;
        isGrayscale = false;
        averagePointsPerMove = 450;

        holes.Add(new Vector2(2, 6));
        holes.Add(new Vector2(5, 6));
        holes.Add(new Vector2(2, 1));
        holes.Add(new Vector2(5, 1));

        // Columns 2 and 5 each get an entry on every row: holes on rows 1 and 6, and colored
        // fields on rows 0, 2, 3, 4, 5 and 7. The two columns hold the same constant on each row.
        coloredFields.Add(new ColoredField(new Vector2(2, 7), IS_SPECIAL_BLOCKER_THREE_LAYERS));

        coloredFields.Add(new ColoredField(new Vector2(5, 7), IS_SPECIAL_BLOCKER_THREE_LAYERS));
        
        coloredFields.Add(new ColoredField(new Vector2(2, 5), IS_SPECIAL_T));
        coloredFields.Add(new ColoredField(new Vector2(5, 5), IS_SPECIAL_T));

        coloredFields.Add(new ColoredField(new Vector2(2, 4), CLOVER_TYPE_COLOR_GREEN));
        coloredFields.Add(new ColoredField(new Vector2(5, 4), CLOVER_TYPE_COLOR_GREEN));

        coloredFields.Add(new ColoredField(new Vector2(2, 3), CLOVER_TYPE_COLOR_YELLOW));
        coloredFields.Add(new ColoredField(new Vector2(5, 3), CLOVER_TYPE_COLOR_YELLOW));

        coloredFields.Add(new ColoredField(new Vector2(2, 2), CLOVER_TYPE_COLOR_BLUE));
        coloredFields.Add(new ColoredField(new Vector2(5, 2), CLOVER_TYPE_COLOR_BLUE));
        
        coloredFields.Add(new ColoredField(new Vector2(2, 0), CLOVER_TYPE_COLOR_RED));
        coloredFields.Add(new ColoredField(new Vector2(5, 0), CLOVER_TYPE_COLOR_RED));

        tableInitialisers.Add(new TableInitialiser(level, numberOfColors, gridWidth, gridHeight, moves, goal, holes,
            coloredFields, initialPineconesPositions, pineconesPointsGenerator, frozenItems, mudItems, emptyFields, stumps, orderedClovers, isGrayscale, ordersToCollect, stonedClovers, averagePointsPerMove));
        // Final clearAllVectors call. After the method returns, the shared scalars still hold
        // level 105's values, e.g. level 105, moves 23 and averagePointsPerMove 450.
        clearAllVectors();
    }
}
