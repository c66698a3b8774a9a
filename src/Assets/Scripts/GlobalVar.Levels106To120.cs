/*
 * Builds the board data for levels 106 through 120 of a grid game and appends one TableInitialiser
 * per level to the shared tableInitialisers list, in ascending level order. For each level the
 * method first assigns the shared static scalars: level number, colour count, goal, move count,
 * grid size, grayscale flag and average points per move. It also looks up task_string from
 * TASKS_STRING by goal. It then adds cell entries to shared collections such as holes,
 * frozenItems, mudItems, stumps, stonedClovers, coloredFields, the pinecone lists and
 * ordersToCollect. All of this state goes into one constructor call, and clearAllVectors runs
 * before the next level fills the same collections.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using SmartLocalization;
using Parse;
public static partial class GlobalVar
{
    /// <summary>
    /// Adds fifteen entries, one per level from 106 to 120, returns nothing and works only through
    /// shared static state. Whatever the scalars and collections hold at each constructor call is
    /// what that level receives. Each block assigns all nine scalars again, so none of them is
    /// inherited from the level before; a new block that skipped one would silently reuse the
    /// previous level's value.
    /// </summary>
    private static void CreateLevelsInfoFrom106To120()
    {
        // Level 106 is a 7-wide, 8-high board built as nested rings. The outside is a mud border
        // with rows 6 and 7 fully mudded, then a 16-cell frozen ring spanning x 1..5 and y 1..5.
        // Inside that is an 8-cell stump ring around (3, 3), and a single coloured field sits on
        // (3, 3) itself.
        level = 106;

        numberOfColors = 6;

        goal = 3;
        // goal is cast to int and used as an index into TASKS_STRING. Every goal value assigned in
        // this method (0 through 5) must therefore be a valid index, or the lookup fails before
        // the level is built.
        task_string = TASKS_STRING[(int)goal];

        moves = 10;
        // With gridWidth 7, valid x values run 0 to 6 and the centre column is 3; every cell
        // listed for this level stays within x 0..6 and y 0..7.
        gridWidth = 7;
        gridHeight = 8;
        isGrayscale = false;

        averagePointsPerMove = 500;

        // Frozen cells are plain (x, y) Vector2 pairs. This ring is listed row by row from y 5
        // down to y 1: 5 + 2 + 2 + 2 + 5 = 16 cells.
        frozenItems.Add(new Vector2(1, 5));
        frozenItems.Add(new Vector2(2, 5));
        frozenItems.Add(new Vector2(3, 5));
        frozenItems.Add(new Vector2(4, 5));
        frozenItems.Add(new Vector2(5, 5));
        frozenItems.Add(new Vector2(1, 4));
        frozenItems.Add(new Vector2(5, 4));
        frozenItems.Add(new Vector2(1, 3));
        frozenItems.Add(new Vector2(5, 3));
        frozenItems.Add(new Vector2(1, 2));
        frozenItems.Add(new Vector2(5, 2));
        frozenItems.Add(new Vector2(1, 1));
        frozenItems.Add(new Vector2(2, 1));
        frozenItems.Add(new Vector2(3, 1));
        frozenItems.Add(new Vector2(4, 1));
        frozenItems.Add(new Vector2(5, 1));

        // Mud entries are Vector3 (x, y, z) values whose z is 8 for every mud cell in this method.
        // Rows 7 and 6 are fully covered (7 cells each), rows 5 to 1 only at x 0 and x 6, and row
        // 0 fully: 14 + 10 + 7 = 31 cells.
        mudItems.Add(new Vector3(0, 7, 8));
        mudItems.Add(new Vector3(1, 7, 8));
        mudItems.Add(new Vector3(2, 7, 8));
        mudItems.Add(new Vector3(3, 7, 8));
        mudItems.Add(new Vector3(4, 7, 8));
        mudItems.Add(new Vector3(5, 7, 8));
        mudItems.Add(new Vector3(6, 7, 8));
        mudItems.Add(new Vector3(0, 6, 8));
        mudItems.Add(new Vector3(1, 6, 8));
        mudItems.Add(new Vector3(2, 6, 8));
        mudItems.Add(new Vector3(3, 6, 8));
        mudItems.Add(new Vector3(4, 6, 8));
        mudItems.Add(new Vector3(5, 6, 8));
        mudItems.Add(new Vector3(6, 6, 8));
        mudItems.Add(new Vector3(0, 5, 8));
        mudItems.Add(new Vector3(6, 5, 8));
        mudItems.Add(new Vector3(0, 4, 8));
        mudItems.Add(new Vector3(6, 4, 8));
        mudItems.Add(new Vector3(0, 3, 8));
        mudItems.Add(new Vector3(6, 3, 8));
        mudItems.Add(new Vector3(0, 2, 8));
        mudItems.Add(new Vector3(6, 2, 8));
        mudItems.Add(new Vector3(0, 1, 8));
        mudItems.Add(new Vector3(6, 1, 8));
        mudItems.Add(new Vector3(0, 0, 8));
        mudItems.Add(new Vector3(1, 0, 8));
        mudItems.Add(new Vector3(2, 0, 8));
        mudItems.Add(new Vector3(3, 0, 8));
        mudItems.Add(new Vector3(4, 0, 8));
        mudItems.Add(new Vector3(5, 0, 8));
        mudItems.Add(new Vector3(6, 0, 8));

        // The eight z-16 stumps surround (3, 3) without covering it, leaving that centre cell for
        // the coloured field added next.
        stumps.Add(new Vector3(2, 4, 16));
        stumps.Add(new Vector3(3, 4, 16));
        stumps.Add(new Vector3(4, 4, 16));
        stumps.Add(new Vector3(2, 3, 16));
        stumps.Add(new Vector3(4, 3, 16));
        stumps.Add(new Vector3(2, 2, 16));
        stumps.Add(new Vector3(3, 2, 16));
        stumps.Add(new Vector3(4, 2, 16));

        // A ColoredField pairs a cell with a second argument. Here it is the named constant
        // IS_SPECIAL_O, while level 119 also passes plain numbers such as 4 and 1 in that
        // position.
        coloredFields.Add(new ColoredField(new Vector2(3, 3), IS_SPECIAL_O));

        // Everything set above is handed over in one constructor call whose argument order must
        // match the TableInitialiser constructor. Collections this level never adds to, such as
        // holes, the pinecone lists, emptyFields, orderedClovers, ordersToCollect and
        // stonedClovers, are passed in whatever state they currently hold.
        tableInitialisers.Add(new TableInitialiser(level, numberOfColors, gridWidth, gridHeight,
        moves, goal, holes, coloredFields, initialPineconesPositions,
        pineconesPointsGenerator, frozenItems, mudItems, emptyFields, stumps, orderedClovers, isGrayscale,
        ordersToCollect, stonedClovers, averagePointsPerMove));

        // The reset sits after the constructor call and before level 107 adds anything. Every
        // block only calls Add and never removes, so without a reset between levels each
        // collection would keep the previous level's cells and gain the new ones on top.
        clearAllVectors();

        // Level 107 is an 8x8 board with 5 colours and goal 2. It has holes at the two bottom
        // corners and four pinecones starting on the top row.
        level = 107;
    
        numberOfColors = 5;

        goal = 2;

        task_string = TASKS_STRING[(int)goal];

        moves = IS_SPECIAL_BLOCKER_THREE_LAYERS;

        gridWidth = 8;
        gridHeight = 8;
        isGrayscale = false;

        averagePointsPerMove = 440;

        // Holes at (0, 0) and (7, 0) are the two ends of row 0 on an 8-wide grid, whose x runs
        // 0..7.
        holes.Add(new Vector2(0,0));
        holes.Add(new Vector2(7,0));

        frozenItems.Add(new Vector2(3, 6));
        frozenItems.Add(new Vector2(4, 6));

        // Initial pinecones are Vector3 entries whose z is 0 for all four. They sit on y 7, the
        // highest row index for gridHeight 8, at x 1, 3, 4 and 6, leaving x 0, 2, 5 and 7 of that
        // row open.
        initialPineconesPositions.Add(new Vector3(1,7,0));
        initialPineconesPositions.Add(new Vector3(3,7,0));
        initialPineconesPositions.Add(new Vector3(4,7,0));
        initialPineconesPositions.Add(new Vector3(6,7,0));

        // These two z-8 stumps sit between the corner holes on row 0, at the two centre columns.
        stumps.Add(new Vector3(3, 0, 8));
        stumps.Add(new Vector3(4, 0, 8));

        // All four stoned clovers carry z 256. (3, 5) and (4, 5) sit directly below the frozen
        // pair at (3, 6) and (4, 6), while (1, 6) and (6, 6) sit below pinecone columns 1 and 6.
        stonedClovers.Add(new Vector3(1, 6, 256));
        stonedClovers.Add(new Vector3(6, 6, 256));
        stonedClovers.Add(new Vector3(3, 5, 256));
        stonedClovers.Add(new Vector3(4, 5, 256));

        tableInitialisers.Add(new TableInitialiser(level, numberOfColors, gridWidth, gridHeight,
        moves, goal, holes, coloredFields, initialPineconesPositions,
        pineconesPointsGenerator, frozenItems, mudItems, emptyFields, stumps, orderedClovers, isGrayscale,
        ordersToCollect, stonedClovers, averagePointsPerMove));

        clearAllVectors();

        // Level 108 has holes in all four corners and puts its stumps, coloured fields and stoned
        // clovers in rows 0 to 3. No stoned or coloured cell lands on a hole.
        level = 108;

        numberOfColors = 5;

        goal = 4;
        task_string = TASKS_STRING[(int)goal];

        moves = 24;

        gridWidth = 8;
        gridHeight = 8;
        isGrayscale = false;

        averagePointsPerMove = 440;

        holes.Add(new Vector2(0, 7));
        holes.Add(new Vector2(7, 7));
        holes.Add(new Vector2(0, 0));
        holes.Add(new Vector2(7, 0));

        // The four z-16 stumps on row 3 leave x 0, 2, 5 and 7 of that row open.
        stumps.Add(new Vector3(1, 3, 16));
        stumps.Add(new Vector3(3, 3, 16));
        stumps.Add(new Vector3(4, 3, 16));
        stumps.Add(new Vector3(6, 3, 16));

        // All eight coloured fields in this level use IS_SPECIAL_T and are spread over rows 0 to
        // 2, interleaved with the stoned clovers below.
        coloredFields.Add(new ColoredField(new Vector2(3, 2), IS_SPECIAL_T));
        coloredFields.Add(new ColoredField(new Vector2(4, 2), IS_SPECIAL_T));
        coloredFields.Add(new ColoredField(new Vector2(0, 1), IS_SPECIAL_T));
        coloredFields.Add(new ColoredField(new Vector2(7, 1), IS_SPECIAL_T));
        coloredFields.Add(new ColoredField(new Vector2(1, 0), IS_SPECIAL_T));
        coloredFields.Add(new ColoredField(new Vector2(2, 0), IS_SPECIAL_T));
        coloredFields.Add(new ColoredField(new Vector2(5, 0), IS_SPECIAL_T));
        coloredFields.Add(new ColoredField(new Vector2(6, 0), IS_SPECIAL_T));

        // With the holes and coloured fields, these twelve stoned clovers fill every cell of rows
        // 0 and 1. Row 0 is holes at x 0 and 7, coloured at 1, 2, 5, 6 and stoned at 3, 4. Row 2
        // keeps only x 2 and x 5 free.
        stonedClovers.Add(new Vector3(0, 2, 256));
        stonedClovers.Add(new Vector3(1, 2, 256));
        stonedClovers.Add(new Vector3(6, 2, 256));
        stonedClovers.Add(new Vector3(7, 2, 256));
        stonedClovers.Add(new Vector3(1, 1, 256));
        stonedClovers.Add(new Vector3(2, 1, 256));
        stonedClovers.Add(new Vector3(3, 1, 256));
        stonedClovers.Add(new Vector3(4, 1, 256));
        stonedClovers.Add(new Vector3(5, 1, 256));
        stonedClovers.Add(new Vector3(6, 1, 256));
        stonedClovers.Add(new Vector3(3, 0, 256));
        stonedClovers.Add(new Vector3(4, 0, 256));

        // A Vector3 built from two arguments gets z = 0, so this order is (30, 32, 0). Levels 113
        // and 118 give all three components instead.
        ordersToCollect.Add(new Vector3(30, 32));

        tableInitialisers.Add(new TableInitialiser(level, numberOfColors, gridWidth, gridHeight,
        moves, goal, holes, coloredFields, initialPineconesPositions,
        pineconesPointsGenerator, frozenItems, mudItems, emptyFields, stumps, orderedClovers, isGrayscale,
        ordersToCollect, stonedClovers, averagePointsPerMove));

        clearAllVectors();

        // Level 109 is an 8x8 board with 5 colours and goal 3. Its lower half is layered: mud rows
        // at the bottom and an interlocking stump and stoned band above them.
        level = 109;

        numberOfColors = 5;

        goal = 3;
        task_string = TASKS_STRING[(int)goal];

        moves = POINTS_FOR_SIDE_EFFECT;

        gridWidth = 8;
        gridHeight = 8;
        isGrayscale = false;

        averagePointsPerMove = 400;

        // Mud covers rows 0 and 1 completely, 16 cells, all at z 8.
        mudItems.Add(new Vector3(0, 1, 8));
        mudItems.Add(new Vector3(1, 1, 8));
        mudItems.Add(new Vector3(2, 1, 8));
        mudItems.Add(new Vector3(3, 1, 8));
        mudItems.Add(new Vector3(4, 1, 8));
        mudItems.Add(new Vector3(5, 1, 8));
        mudItems.Add(new Vector3(6, 1, 8));
        mudItems.Add(new Vector3(7, 1, 8));
        mudItems.Add(new Vector3(0, 0, 8));
        mudItems.Add(new Vector3(1, 0, 8));
        mudItems.Add(new Vector3(2, 0, 8));
        mudItems.Add(new Vector3(3, 0, 8));
        mudItems.Add(new Vector3(4, 0, 8));
        mudItems.Add(new Vector3(5, 0, 8));
        mudItems.Add(new Vector3(6, 0, 8));
        mudItems.Add(new Vector3(7, 0, 8));

        // The stumps and stoned clovers interlock over rows 2 and 3. On row 3 the stumps take x 1,
        // 3, 4, 6 and the stoned clovers x 0, 2, 5, 7; on row 2 the two sets swap. Both rows end
        // fully covered, with 8 cells of each kind.
        stumps.Add(new Vector3(1, 3, 16));
        stumps.Add(new Vector3(3, 3, 16));
        stumps.Add(new Vector3(4, 3, 16));
        stumps.Add(new Vector3(6, 3, 16));
        stumps.Add(new Vector3(0, 2, 16));
        stumps.Add(new Vector3(2, 2, 16));
        stumps.Add(new Vector3(5, 2, 16));
        stumps.Add(new Vector3(7, 2, 16));

        stonedClovers.Add(new Vector3(0, 3, 256));
        stonedClovers.Add(new Vector3(2, 3, 256));
        stonedClovers.Add(new Vector3(5, 3, 256));
        stonedClovers.Add(new Vector3(7, 3, 256));
        stonedClovers.Add(new Vector3(1, 2, 256));
        stonedClovers.Add(new Vector3(3, 2, 256));
        stonedClovers.Add(new Vector3(4, 2, 256));
        stonedClovers.Add(new Vector3(6, 2, 256));

        tableInitialisers.Add(new TableInitialiser(level, numberOfColors, gridWidth, gridHeight,
        moves, goal, holes, coloredFields, initialPineconesPositions,
        pineconesPointsGenerator, frozenItems, mudItems, emptyFields, stumps, orderedClovers, isGrayscale,
        ordersToCollect, stonedClovers, averagePointsPerMove));
        
        clearAllVectors();

        // Level 110 is an 8x8 board with goal 0. It uses only frozen cells and stoned clovers,
        // arranged along the edge columns and around a central block.
        level = 110;

        numberOfColors = 5;

        goal = 0;
        task_string = TASKS_STRING[(int)goal];

        moves = POINTS_FOR_SIDE_EFFECT;

        gridWidth = 8;
        gridHeight = 8;
        isGrayscale = false;

        averagePointsPerMove = 600;

        // On column x 0, frozen cells take the even rows 6, 4, 2, 0 and stoned clovers the odd
        // rows; column x 7 is the reverse. The remaining twelve frozen cells form the border of
        // the square x 2..5, y 2..5.
        frozenItems.Add(new Vector2(7, 7));
        frozenItems.Add(new Vector2(0, 6));
        frozenItems.Add(new Vector2(2, 5));
        frozenItems.Add(new Vector2(3, 5));
        frozenItems.Add(new Vector2(4, 5));
        frozenItems.Add(new Vector2(5, 5));
        frozenItems.Add(new Vector2(7, 5));
        frozenItems.Add(new Vector2(0, 4));
        frozenItems.Add(new Vector2(2, 4));
        frozenItems.Add(new Vector2(5, 4));
        frozenItems.Add(new Vector2(2, 3));
        frozenItems.Add(new Vector2(5, 3));
        frozenItems.Add(new Vector2(7, 3));
        frozenItems.Add(new Vector2(0, 2));
        frozenItems.Add(new Vector2(2, 2));
        frozenItems.Add(new Vector2(3, 2));
        frozenItems.Add(new Vector2(4, 2));
        frozenItems.Add(new Vector2(5, 2));
        frozenItems.Add(new Vector2(7, 1));
        frozenItems.Add(new Vector2(0, 0));

        stonedClovers.Add(new Vector3(0, 7, 256));
        stonedClovers.Add(new Vector3(7, 6, 256));
        stonedClovers.Add(new Vector3(0, 5, 256));
        // This 2x2 stoned block at x 3..4, y 3..4 sits exactly inside the frozen square's border.
        stonedClovers.Add(new Vector3(3, 4, 256));
        stonedClovers.Add(new Vector3(4, 4, 256));
        stonedClovers.Add(new Vector3(7, 4, 256));
        stonedClovers.Add(new Vector3(0, 3, 256));
        stonedClovers.Add(new Vector3(3, 3, 256));
        stonedClovers.Add(new Vector3(4, 3, 256));
        stonedClovers.Add(new Vector3(7, 2, 256));
        stonedClovers.Add(new Vector3(0, 1, 256));
        stonedClovers.Add(new Vector3(7, 0, 256));

        tableInitialisers.Add(new TableInitialiser(level, numberOfColors, gridWidth, gridHeight,
        moves, goal, holes, coloredFields, initialPineconesPositions,
        pineconesPointsGenerator, frozenItems, mudItems, emptyFields, stumps, orderedClovers, isGrayscale,
        ordersToCollect, stonedClovers, averagePointsPerMove));
        
        clearAllVectors();

        // Level 111 is an 8x8 board with only 4 colours and goal 2. Its layout combines stump
        // rows, a stoned row and a pinecone generator list.
        level = 111;

         numberOfColors = 4;

        goal = 2;
        task_string = TASKS_STRING[(int)goal];

        moves = ACHIEVMENT_DROP_THE_PINECONES_LIMIT;

        gridWidth = 8;
        gridHeight = 8;
        isGrayscale = false;

        averagePointsPerMove = 600;

        // The z-8 stumps fill rows 2 and 0 except x 1 and x 6. The z-16 stumps added next fill (1,
        // 0) and (6, 0), so row 0 ends fully covered while row 2 keeps x 1 and x 6 open. (1, 5)
        // and (6, 5) stand alone higher up.
        stumps.Add(new Vector3(0, 2, 8));
        stumps.Add(new Vector3(2, 2, 8));
        stumps.Add(new Vector3(3, 2, 8));
        stumps.Add(new Vector3(4, 2, 8));
        stumps.Add(new Vector3(5, 2, 8));
        stumps.Add(new Vector3(7, 2, 8));
        stumps.Add(new Vector3(0, 0, 8));
        stumps.Add(new Vector3(2, 0, 8));
        stumps.Add(new Vector3(3, 0, 8));
        stumps.Add(new Vector3(4, 0, 8));
        stumps.Add(new Vector3(5, 0, 8));
        stumps.Add(new Vector3(7, 0, 8));

        stumps.Add(new Vector3(1, 5, 16));
        stumps.Add(new Vector3(6, 5, 16));
        stumps.Add(new Vector3(1, 0, 16));
        stumps.Add(new Vector3(6, 0, 16));

        // pineconesPointsGenerator takes Vector2 pairs whose first components rise from 0 to 8500
        // across 12 entries, with 1 as the second component of each. Levels 117 and 120 also list
        // their first components in ascending order.
        pineconesPointsGenerator.Add(new Vector2(0, 1));
        pineconesPointsGenerator.Add(new Vector2(1000, 1));
        pineconesPointsGenerator.Add(new Vector2(2500, 1));
        pineconesPointsGenerator.Add(new Vector2(3000, 1));
        pineconesPointsGenerator.Add(new Vector2(3500, 1));
        pineconesPointsGenerator.Add(new Vector2(4000, 1));
        pineconesPointsGenerator.Add(new Vector2(4500, 1));
        pineconesPointsGenerator.Add(new Vector2(6000, 1));
        pineconesPointsGenerator.Add(new Vector2(6500, 1));
        pineconesPointsGenerator.Add(new Vector2(7000, 1));
        pineconesPointsGenerator.Add(new Vector2(8000, 1));
        pineconesPointsGenerator.Add(new Vector2(8500, 1));

        // Stoned clovers fill all of row 1, the row between the two stump rows.
        stonedClovers.Add(new Vector3(0, 1, 256));
        stonedClovers.Add(new Vector3(1, 1, 256));
        stonedClovers.Add(new Vector3(2, 1, 256));
        stonedClovers.Add(new Vector3(3, 1, 256));
        stonedClovers.Add(new Vector3(4, 1, 256));
        stonedClovers.Add(new Vector3(5, 1, 256));
        stonedClovers.Add(new Vector3(6, 1, 256));
        stonedClovers.Add(new Vector3(7, 1, 256));

        tableInitialisers.Add(new TableInitialiser(level, numberOfColors, gridWidth, gridHeight,
        moves, goal, holes, coloredFields, initialPineconesPositions,
        pineconesPointsGenerator, frozenItems, mudItems, emptyFields, stumps, orderedClovers, isGrayscale,
        ordersToCollect, stonedClovers, averagePointsPerMove));
        
        clearAllVectors();

        // Level 112 is an 8x8 board with 4 colours and goal 3, built from mud cells and two full
        // stoned columns.
        level = 112;

        numberOfColors = 4;

        goal = 3;
        task_string = TASKS_STRING[(int)goal];

        moves = 25;

        gridWidth = 8;
        gridHeight = 8;
        isGrayscale = false;

        averagePointsPerMove = 430;

        // Mud alternates by row. On even rows 0, 2, 4, 6 it covers x 0, 1, 6, 7, and on odd rows
        // 1, 3, 5, 7 it covers x 3, 4, giving 4×4 + 4×2 = 24 cells.
        mudItems.Add(new Vector3(3, 7, 8));
        mudItems.Add(new Vector3(4, 7, 8));
        mudItems.Add(new Vector3(0, 6, 8));
        mudItems.Add(new Vector3(1, 6, 8));
        mudItems.Add(new Vector3(6, 6, 8));
        mudItems.Add(new Vector3(7, 6, 8));
        mudItems.Add(new Vector3(3, 5, 8));
        mudItems.Add(new Vector3(4, 5, 8));
        mudItems.Add(new Vector3(0, 4, 8));
        mudItems.Add(new Vector3(1, 4, 8));
        mudItems.Add(new Vector3(6, 4, 8));
        mudItems.Add(new Vector3(7, 4, 8));
        mudItems.Add(new Vector3(3, 3, 8));
        mudItems.Add(new Vector3(4, 3, 8));
        mudItems.Add(new Vector3(0, 2, 8));
        mudItems.Add(new Vector3(1, 2, 8));
        mudItems.Add(new Vector3(6, 2, 8));
        mudItems.Add(new Vector3(7, 2, 8));
        mudItems.Add(new Vector3(3, 1, 8));
        mudItems.Add(new Vector3(4, 1, 8));
        mudItems.Add(new Vector3(0, 0, 8));
        mudItems.Add(new Vector3(1, 0, 8));
        mudItems.Add(new Vector3(6, 0, 8));
        mudItems.Add(new Vector3(7, 0, 8));

        // Stoned clovers fill columns 2 and 5 at every row from 0 to 7, 16 cells, separating the
        // outer mud pairs from the centre ones.
        stonedClovers.Add(new Vector3(2, 7, 256));
        stonedClovers.Add(new Vector3(5, 7, 256));
        stonedClovers.Add(new Vector3(2, 6, 256));
        stonedClovers.Add(new Vector3(5, 6, 256));
        stonedClovers.Add(new Vector3(2, 5, 256));
        stonedClovers.Add(new Vector3(5, 5, 256));
        stonedClovers.Add(new Vector3(2, 4, 256));
        stonedClovers.Add(new Vector3(5, 4, 256));
        stonedClovers.Add(new Vector3(2, 3, 256));
        stonedClovers.Add(new Vector3(5, 3, 256));
        stonedClovers.Add(new Vector3(2, 2, 256));
        stonedClovers.Add(new Vector3(5, 2, 256));
        stonedClovers.Add(new Vector3(2, 1, 256));
        stonedClovers.Add(new Vector3(5, 1, 256));
        stonedClovers.Add(new Vector3(2, 0, 256));
        stonedClovers.Add(new Vector3(5, 0, 256));

        tableInitialisers.Add(new TableInitialiser(level, numberOfColors, gridWidth, gridHeight,
        moves, goal, holes, coloredFields, initialPineconesPositions,
        pineconesPointsGenerator, frozenItems, mudItems, emptyFields, stumps, orderedClovers, isGrayscale,
        ordersToCollect, stonedClovers, averagePointsPerMove));
        
        clearAllVectors();

        // Level 113 is an 8x8 board with goal 4. Its only collections are stoned clovers and a
        // single order.
        level = 113;

        numberOfColors = 5;

        goal = 4;
        task_string = TASKS_STRING[(int)goal];

        moves = 24;

        gridWidth = 8;
        gridHeight = 8;
        isGrayscale = false;

        averagePointsPerMove = 420;

        // Stoned clovers here use two z values. Six cells on row 6 (x 1..6) have z 256, and the
        // 2x3 block at x 3..4, y 3..5 beneath them has z 128.
        stonedClovers.Add(new Vector3(1, 6, 256));
        stonedClovers.Add(new Vector3(2, 6, 256));
        stonedClovers.Add(new Vector3(3, 6, 256));
        stonedClovers.Add(new Vector3(4, 6, 256));
        stonedClovers.Add(new Vector3(5, 6, 256));
        stonedClovers.Add(new Vector3(6, 6, 256));
        stonedClovers.Add(new Vector3(3, 5, 128));
        stonedClovers.Add(new Vector3(4, 5, 128));
        stonedClovers.Add(new Vector3(3, 4, 128));
        stonedClovers.Add(new Vector3(4, 4, 128));
        stonedClovers.Add(new Vector3(3, 3, 128));
        stonedClovers.Add(new Vector3(4, 3, 128));

        // This order gives all three components, unlike level 108's two-argument order whose z
        // defaults to 0.
        ordersToCollect.Add(new Vector3(13, 255, 16));

        tableInitialisers.Add(new TableInitialiser(level, numberOfColors, gridWidth, gridHeight,
        moves, goal, holes, coloredFields, initialPineconesPositions,
        pineconesPointsGenerator, frozenItems, mudItems, emptyFields, stumps, orderedClovers, isGrayscale,
        ordersToCollect, stonedClovers, averagePointsPerMove));
        
        clearAllVectors();

        // Level 114 is a 7-wide board with 6 colours and goal 3.
        level = 114;
    
        numberOfColors = 6;

        goal = 3;
        task_string = TASKS_STRING[(int)goal];

        moves = 17;

        gridWidth = 7;
        gridHeight = 8;
        isGrayscale = false;

        averagePointsPerMove = 300;

        // Frozen cells fill row 2 except x 3, which is taken by the z-16 stump at (3, 2).
        frozenItems.Add(new Vector2(0, 2));
        frozenItems.Add(new Vector2(1, 2));
        frozenItems.Add(new Vector2(2, 2));
        frozenItems.Add(new Vector2(4, 2));
        frozenItems.Add(new Vector2(5, 2));
        frozenItems.Add(new Vector2(6, 2));

        // Mud covers rows 0 and 1 completely, 7 cells each on this 7-wide grid.
        mudItems.Add(new Vector3(0, 1, 8));
        mudItems.Add(new Vector3(1, 1, 8));
        mudItems.Add(new Vector3(2, 1, 8));
        mudItems.Add(new Vector3(3, 1, 8));
        mudItems.Add(new Vector3(4, 1, 8));
        mudItems.Add(new Vector3(5, 1, 8));
        mudItems.Add(new Vector3(6, 1, 8));
        mudItems.Add(new Vector3(0, 0, 8));
        mudItems.Add(new Vector3(1, 0, 8));
        mudItems.Add(new Vector3(2, 0, 8));
        mudItems.Add(new Vector3(3, 0, 8));
        mudItems.Add(new Vector3(4, 0, 8));
        mudItems.Add(new Vector3(5, 0, 8));
        mudItems.Add(new Vector3(6, 0, 8));

        // Stumps use three z values by position: 4 for the five outer cells, 8 for (3, 5), (3, 4)
        // and (3, 3), and 16 for (3, 2). Together they occupy x 3 from y 2 to y 6, with four more
        // cells beside that column at y 5 and y 3.
        stumps.Add(new Vector3(3, 6, 4));
        stumps.Add(new Vector3(2, 5, 4));
        stumps.Add(new Vector3(4, 5, 4));
        stumps.Add(new Vector3(2, 3, 4));
        stumps.Add(new Vector3(4, 3, 4));
        stumps.Add(new Vector3(3, 5, 8));
        stumps.Add(new Vector3(3, 4, 8));
        stumps.Add(new Vector3(3, 3, 8));
        stumps.Add(new Vector3(3, 2, 16));

        tableInitialisers.Add(new TableInitialiser(level, numberOfColors, gridWidth, gridHeight,
        moves, goal, holes, coloredFields, initialPineconesPositions,
        pineconesPointsGenerator, frozenItems, mudItems, emptyFields, stumps, orderedClovers, isGrayscale,
        ordersToCollect, stonedClovers, averagePointsPerMove));
        
        clearAllVectors();

        // Level 115 is a 7-wide board with goal 0, using holes, stoned clovers and one coloured
        // field.
        level = 115;

        numberOfColors = 5;

        goal = 0;
        task_string = TASKS_STRING[(int)goal];

        moves = 28;

        gridWidth = 7;
        gridHeight = 8;
        isGrayscale = false;

        averagePointsPerMove = 500;

        // The holes form a column at x 3 from y 7 down to y 3, five cells, ending just above the
        // stoned cell at (3, 2).
        holes.Add(new Vector2(3,7));
        holes.Add(new Vector2(3,6));
        holes.Add(new Vector2(3,5));
        holes.Add(new Vector2(3,4));
        holes.Add(new Vector2(3,3));

        // The stoned clovers form a triangle: 3 cells on row 2, 5 on row 1, and 6 on row 0, where
        // x 3 is skipped.
        stonedClovers.Add(new Vector3(2, 2, 256));
        stonedClovers.Add(new Vector3(3, 2, 256));
        stonedClovers.Add(new Vector3(4, 2, 256));
        stonedClovers.Add(new Vector3(1, 1, 256));
        stonedClovers.Add(new Vector3(2, 1, 256));
        stonedClovers.Add(new Vector3(3, 1, 256));
        stonedClovers.Add(new Vector3(4, 1, 256));
        stonedClovers.Add(new Vector3(5, 1, 256));
        stonedClovers.Add(new Vector3(0, 0, 256));
        stonedClovers.Add(new Vector3(1, 0, 256));
        stonedClovers.Add(new Vector3(2, 0, 256));
        stonedClovers.Add(new Vector3(4, 0, 256));
        stonedClovers.Add(new Vector3(5, 0, 256));
        stonedClovers.Add(new Vector3(6, 0, 256));
        
        // The coloured field takes (3, 0), the one row-0 cell the stoned clovers skip. It is in
        // the same column as the holes.
        coloredFields.Add(new ColoredField(new Vector2(3, 0), IS_SPECIAL_O));

        tableInitialisers.Add(new TableInitialiser(level, numberOfColors, gridWidth, gridHeight,
        moves, goal, holes, coloredFields, initialPineconesPositions,
        pineconesPointsGenerator, frozenItems, mudItems, emptyFields, stumps, orderedClovers, isGrayscale,
        ordersToCollect, stonedClovers, averagePointsPerMove));

        clearAllVectors();

        // Level 116 is an 8x8 board with goal 3, combining a mud frame with stoned clovers.
        level = 116;

        numberOfColors = 5;

        goal = 3;
        task_string = TASKS_STRING[(int)goal];

        moves = POINTS_FOR_SIDE_EFFECT;

        gridWidth = 8;
        gridHeight = 8;
        isGrayscale = false;

        averagePointsPerMove = 440;

        // Mud forms the border of the square x 1..6, y 1..6 (20 cells) plus the 2x2 centre at x
        // 3..4, y 3..4, 24 cells in all.
        mudItems.Add(new Vector3(1, 6, 8));
        mudItems.Add(new Vector3(2, 6, 8));
        mudItems.Add(new Vector3(3, 6, 8));
        mudItems.Add(new Vector3(4, 6, 8));
        mudItems.Add(new Vector3(5, 6, 8));
        mudItems.Add(new Vector3(6, 6, 8));
        mudItems.Add(new Vector3(1, 5, 8));
        mudItems.Add(new Vector3(6, 5, 8));
        mudItems.Add(new Vector3(1, 4, 8));
        mudItems.Add(new Vector3(3, 4, 8));
        mudItems.Add(new Vector3(4, 4, 8));
        mudItems.Add(new Vector3(6, 4, 8));
        mudItems.Add(new Vector3(1, 3, 8));
        mudItems.Add(new Vector3(3, 3, 8));
        mudItems.Add(new Vector3(4, 3, 8));
        mudItems.Add(new Vector3(6, 3, 8));
        mudItems.Add(new Vector3(1, 2, 8));
        mudItems.Add(new Vector3(6, 2, 8));
        mudItems.Add(new Vector3(1, 1, 8));
        mudItems.Add(new Vector3(2, 1, 8));
        mudItems.Add(new Vector3(3, 1, 8));
        mudItems.Add(new Vector3(4, 1, 8));
        mudItems.Add(new Vector3(5, 1, 8));
        mudItems.Add(new Vector3(6, 1, 8));

        // Stoned clovers cover row 7 from x 1 to x 6, plus (3, 5) and (4, 5), the two cells just
        // above the mud centre.
        stonedClovers.Add(new Vector3(1, 7, 256));
        stonedClovers.Add(new Vector3(2, 7, 256));
        stonedClovers.Add(new Vector3(3, 7, 256));
        stonedClovers.Add(new Vector3(4, 7, 256));
        stonedClovers.Add(new Vector3(5, 7, 256));
        stonedClovers.Add(new Vector3(6, 7, 256));
        stonedClovers.Add(new Vector3(3, 5, 256));
        stonedClovers.Add(new Vector3(4, 5, 256));

        tableInitialisers.Add(new TableInitialiser(level, numberOfColors, gridWidth, gridHeight,
        moves, goal, holes, coloredFields, initialPineconesPositions,
        pineconesPointsGenerator, frozenItems, mudItems, emptyFields, stumps, orderedClovers, isGrayscale,
        ordersToCollect, stonedClovers, averagePointsPerMove));
        
        clearAllVectors();

        // Level 117 is an 8x8 board with goal 2. It has a hole block at the top, a small frozen
        // group, a pinecone generator list and a stoned bottom row.
        level = 117;
  
        numberOfColors = 5;

        goal = 2;
        task_string = TASKS_STRING[(int)goal];

        moves = 22;

        gridWidth = 8;
        gridHeight = 8;
        isGrayscale = false;

        averagePointsPerMove = 400;

        // The holes form a 2x2 block at x 3..4, y 6..7, the top centre of the board.
        holes.Add(new Vector2(3,7));
        holes.Add(new Vector2(4,7));
        holes.Add(new Vector2(3,6));
        holes.Add(new Vector2(4,6));

        // The four frozen cells form a small arc: (2, 4) and (5, 4) on the outside, and (3, 3) and
        // (4, 3) one row lower in the middle.
        frozenItems.Add(new Vector2(2, 4));
        frozenItems.Add(new Vector2(5, 4));
        frozenItems.Add(new Vector2(3, 3));
        frozenItems.Add(new Vector2(4, 3));

        // Six generator entries have first components 0 to 2500 in steps of 500, each with 1 as
        // its second component.
        pineconesPointsGenerator.Add(new Vector2(0, 1));
        pineconesPointsGenerator.Add(new Vector2(500, 1));
        pineconesPointsGenerator.Add(new Vector2(1000, 1));
        pineconesPointsGenerator.Add(new Vector2(1500, 1));
        pineconesPointsGenerator.Add(new Vector2(2000, 1));
        pineconesPointsGenerator.Add(new Vector2(2500, 1));

        // Stoned clovers fill all eight cells of row 0.
        stonedClovers.Add(new Vector3(0, 0, 256));
        stonedClovers.Add(new Vector3(1, 0, 256));
        stonedClovers.Add(new Vector3(2, 0, 256));
        stonedClovers.Add(new Vector3(3, 0, 256));
        stonedClovers.Add(new Vector3(4, 0, 256));
        stonedClovers.Add(new Vector3(5, 0, 256));
        stonedClovers.Add(new Vector3(6, 0, 256));
        stonedClovers.Add(new Vector3(7, 0, 256));

        tableInitialisers.Add(new TableInitialiser(level, numberOfColors, gridWidth, gridHeight,
        moves, goal, holes, coloredFields, initialPineconesPositions,
        pineconesPointsGenerator, frozenItems, mudItems, emptyFields, stumps, orderedClovers, isGrayscale,
        ordersToCollect, stonedClovers, averagePointsPerMove));
        
        clearAllVectors();

        // Level 118 adds to no collection except ordersToCollect. Apart from its scalars, this
        // board is described by that one entry and by whatever the collections hold after the
        // preceding reset.
        level = 118;
        numberOfColors = 6;

        goal = 4;
        task_string = TASKS_STRING[(int)goal];

        moves = 25;

        gridWidth = 8;
        gridHeight = 8;
        isGrayscale = false;

        averagePointsPerMove = 500;

        // This order matches level 113's (13, 255, 16) in its second and third components and
        // differs only in the first.
        ordersToCollect.Add(new Vector3(12, 255, 16));

        tableInitialisers.Add(new TableInitialiser(level, numberOfColors, gridWidth, gridHeight,
        moves, goal, holes, coloredFields, initialPineconesPositions, pineconesPointsGenerator,
        frozenItems, mudItems, emptyFields, stumps, orderedClovers, isGrayscale,
        ordersToCollect, stonedClovers, averagePointsPerMove));

        clearAllVectors();

        // Level 119 is an 8x8 board with 6 colours and goal 0. It mirrors pairs of cells between
        // the left and right edges.
        level = 119;
        numberOfColors = 6;

        goal = 0;
        task_string = TASKS_STRING[(int)goal];

        moves = POINTS_FOR_SIDE_EFFECT;

        gridWidth = 8;
        gridHeight = 8;
        isGrayscale = false;

        averagePointsPerMove = 600;


        // Frozen cells sit in pairs on row 2, at x 0..1 and x 6..7.
        frozenItems.Add(new Vector2(0, 2));
        frozenItems.Add(new Vector2(1, 2));
        frozenItems.Add(new Vector2(6, 2));
        frozenItems.Add(new Vector2(7, 2));

        stumps.Add(new Vector3(2, 1, 16));
        stumps.Add(new Vector3(5, 1, 16));
        stumps.Add(new Vector3(2, 0, 16));
        stumps.Add(new Vector3(5, 0, 16));

        // The four top-corner fields use plain numbers (4 at x 0..1, 1 at x 6..7). Row 1 uses
        // named constants instead: IS_SPECIAL_T on the left pair and
        // IS_SPECIAL_BLOCKER_THREE_LAYERS on the right pair.
        coloredFields.Add(new ColoredField(new Vector2(0, 7), 4));
        coloredFields.Add(new ColoredField(new Vector2(1, 7), 4));
        coloredFields.Add(new ColoredField(new Vector2(6, 7), 1));
        coloredFields.Add(new ColoredField(new Vector2(7, 7), 1));
        coloredFields.Add(new ColoredField(new Vector2(0, 1), IS_SPECIAL_T));
        coloredFields.Add(new ColoredField(new Vector2(1, 1), IS_SPECIAL_T));
        coloredFields.Add(new ColoredField(new Vector2(6, 1), IS_SPECIAL_BLOCKER_THREE_LAYERS));
        coloredFields.Add(new ColoredField(new Vector2(7, 1), IS_SPECIAL_BLOCKER_THREE_LAYERS));

        // Stoned clovers sit directly below each coloured field: row 6 under the top-corner fields
        // and row 0 under the row-1 fields.
        stonedClovers.Add(new Vector3(0, 6, 256));
        stonedClovers.Add(new Vector3(1, 6, 256));
        stonedClovers.Add(new Vector3(6, 6, 256));
        stonedClovers.Add(new Vector3(7, 6, 256));

        stonedClovers.Add(new Vector3(0, 0, 256));
        stonedClovers.Add(new Vector3(1, 0, 256));
        stonedClovers.Add(new Vector3(6, 0, 256));
        stonedClovers.Add(new Vector3(7, 0, 256));

        // This second stump group goes into the same list after the z-16 group, so stumps ends
        // with 14 entries, the four z-16 cells first. The z-8 cells cover x 2 and x 3 from y 2 to
        // y 6.
        stumps.Add(new Vector3(2, 2, 8));
        stumps.Add(new Vector3(3, 2, 8));
        stumps.Add(new Vector3(2, 3, 8));
        stumps.Add(new Vector3(3, 3, 8));
        stumps.Add(new Vector3(2, 4, 8));
        stumps.Add(new Vector3(3, 4, 8));
        stumps.Add(new Vector3(2, 5, 8));
        stumps.Add(new Vector3(3, 5, 8));
        stumps.Add(new Vector3(2, 6, 8));
        stumps.Add(new Vector3(3, 6, 8));

        tableInitialisers.Add(new TableInitialiser(level, numberOfColors, gridWidth, gridHeight,
        moves, goal, holes, coloredFields, initialPineconesPositions,
        pineconesPointsGenerator, frozenItems, mudItems, emptyFields, stumps, orderedClovers, isGrayscale,
        ordersToCollect, stonedClovers, averagePointsPerMove));
        
        clearAllVectors();

        // Level 120 is the only level in this method with goal 5, so TASKS_STRING needs at least
        // six entries.
        level = 120;
        numberOfColors = 5;

        goal = 5;
        task_string = TASKS_STRING[(int)goal];

        moves = 26;

        gridWidth = 8;
        gridHeight = 8;
        isGrayscale = false;

        averagePointsPerMove = 500;

        // The frozen cells form a V from (1, 7) and (6, 7) down to (3, 5) and (4, 5).
        frozenItems.Add(new Vector2(1, 7));
        frozenItems.Add(new Vector2(6, 7));
        frozenItems.Add(new Vector2(2, 6));
        frozenItems.Add(new Vector2(5, 6));
        frozenItems.Add(new Vector2(3, 5));
        frozenItems.Add(new Vector2(4, 5));


        // The z-16 stumps form a second, longer V from (0, 5) and (7, 5) down to (3, 2) and (4,
        // 2), below the frozen one.
        stumps.Add(new Vector3(0, 5, 16));
        stumps.Add(new Vector3(7, 5, 16));
        stumps.Add(new Vector3(1, 4, 16));
        stumps.Add(new Vector3(6, 4, 16));
        stumps.Add(new Vector3(2, 3, 16));
        stumps.Add(new Vector3(5, 3, 16));
        stumps.Add(new Vector3(3, 2, 16));
        stumps.Add(new Vector3(4, 2, 16));

        // Sixteen generator entries have first components rising from 0 to 11000 and a second
        // component of 256 on each, where levels 111 and 117 use 1.
        pineconesPointsGenerator.Add(new Vector2(0, 256));
        pineconesPointsGenerator.Add(new Vector2(500, 256));
        pineconesPointsGenerator.Add(new Vector2(1500, 256));
        pineconesPointsGenerator.Add(new Vector2(2500, 256));
        pineconesPointsGenerator.Add(new Vector2(3000, 256));
        pineconesPointsGenerator.Add(new Vector2(3500, 256));
        pineconesPointsGenerator.Add(new Vector2(4500, 256));
        pineconesPointsGenerator.Add(new Vector2(5500, 256));
        pineconesPointsGenerator.Add(new Vector2(6000, 256));
        pineconesPointsGenerator.Add(new Vector2(6500, 256));
        pineconesPointsGenerator.Add(new Vector2(7500, 256));
        pineconesPointsGenerator.Add(new Vector2(8500, 256));
        pineconesPointsGenerator.Add(new Vector2(9000, 256));
        pineconesPointsGenerator.Add(new Vector2(9500, 256));
        pineconesPointsGenerator.Add(new Vector2(10500, 256));
        pineconesPointsGenerator.Add(new Vector2(11000, 256));


        tableInitialisers.Add(new TableInitialiser(level, numberOfColors, gridWidth, gridHeight,
        moves, goal, holes, coloredFields, initialPineconesPositions,
        pineconesPointsGenerator, frozenItems, mudItems, emptyFields, stumps, orderedClovers, isGrayscale,
        ordersToCollect, stonedClovers, averagePointsPerMove));
        
        // After level 120 this reset leaves the shared collections in the same state the blocks
        // rely on between levels. Whatever code fills them next therefore does not start from
        // level 120's entries.
        clearAllVectors();
    }
}
