/*
 * Builds the table setups for levels 76 to 90 and appends them to tableInitialisers in ascending
 * level order. For each level, the code first writes the shared static scalars: level, colour
 * count, goal, move budget, grid size, grayscale flag and average points per move. It then adds
 * positions to the shared static lists and passes all of them to a new TableInitialiser.
 * clearAllVectors is called after each append and before the next level adds to the same lists.
 * Each block therefore depends on the order set values, construct and append, clear.
 */
using UnityEngine;

public static partial class GlobalVar
{

    /// <summary>
    /// Takes no parameters and returns nothing. Its only outputs are the fifteen TableInitialiser
    /// entries it appends and the values left in the static fields after level 90. The level 76
    /// block fills the lists with Add only and does not clear them first, so anything already in
    /// them on entry would become part of level 76.
    /// </summary>
    private static void CreateLevelsInfoFrom76To90()
    {
        //level
        level = LEVEL_76;

        // Every block reassigns all of the scalars: level, numberOfColors, goal, task_string,
        // moves, gridWidth, gridHeight, isGrayscale and averagePointsPerMove. Unlike list
        // contents, no scalar value carries over from the previous level.
        numberOfColors = 6;
        goal = Task.MUD;
        // goal is cast to int and used as an index into TASKS_STRING, so TASKS_STRING needs an
        // entry at each goal value used in this method or this line throws
        // IndexOutOfRangeException. task_string is not among the constructor arguments, so after
        // the method returns it holds the text for level 90's goal.
        task_string = TASKS_STRING[(int)goal];
        // In some later levels, moves is read from named constants instead of a literal.
        moves = 22;
        // Grid size bounds the coordinates below. In every level of this method, the first
        // component of each position stays below gridWidth and the second below gridHeight, for
        // example 0..5 on this 6 by 6 grid.
        gridWidth = 6;
        gridHeight = 6;

        // isGrayscale is false for all fifteen levels in this method.
        isGrayscale = false;
        // averagePointsPerMove is the last constructor argument; across these levels it ranges
        // from 300 to 525.
        averagePointsPerMove = 300;

        // The four holes form the 2 by 2 block at columns 2..3, rows 2..3, in the middle of the 6
        // by 6 grid.
        holes.Add(new Vector2(2, 3));
        holes.Add(new Vector2(3, 3));
        holes.Add(new Vector2(2, 2));
        holes.Add(new Vector2(3, 2));

        // The 32 mud entries cover each of the 36 cells except the four holes. Rows 0, 1, 4 and 5
        // are covered in full (24 cells) and columns 0, 1, 4 and 5 of rows 2 and 3 add 8, so 24 +
        // 8 = 32. Each entry uses z = 8.
        mudItems.Add(new Vector3(0, 5, 8));
        mudItems.Add(new Vector3(1, 5, 8));
        mudItems.Add(new Vector3(2, 5, 8));
        mudItems.Add(new Vector3(3, 5, 8));
        mudItems.Add(new Vector3(4, 5, 8));
        mudItems.Add(new Vector3(5, 5, 8));
        mudItems.Add(new Vector3(0, 4, 8));
        mudItems.Add(new Vector3(1, 4, 8));
        mudItems.Add(new Vector3(2, 4, 8));
        mudItems.Add(new Vector3(3, 4, 8));
        mudItems.Add(new Vector3(4, 4, 8));
        mudItems.Add(new Vector3(5, 4, 8));
        mudItems.Add(new Vector3(0, 3, 8));
        mudItems.Add(new Vector3(1, 3, 8));
        mudItems.Add(new Vector3(4, 3, 8));
        mudItems.Add(new Vector3(5, 3, 8));
        mudItems.Add(new Vector3(0, 2, 8));
        mudItems.Add(new Vector3(1, 2, 8));
        mudItems.Add(new Vector3(4, 2, 8));
        mudItems.Add(new Vector3(5, 2, 8));
        mudItems.Add(new Vector3(0, 1, 8));
        mudItems.Add(new Vector3(1, 1, 8));
        mudItems.Add(new Vector3(2, 1, 8));
        mudItems.Add(new Vector3(3, 1, 8));
        mudItems.Add(new Vector3(4, 1, 8));
        mudItems.Add(new Vector3(5, 1, 8));
        mudItems.Add(new Vector3(0, 0, 8));
        mudItems.Add(new Vector3(1, 0, 8));
        mudItems.Add(new Vector3(2, 0, 8));
        mudItems.Add(new Vector3(3, 0, 8));
        mudItems.Add(new Vector3(4, 0, 8));
        mudItems.Add(new Vector3(5, 0, 8));
        // All nineteen arguments are positional, so their order must match the TableInitialiser
        // constructor exactly; for example, isGrayscale sits between orderedClovers and
        // ordersToCollect. coloredFields, emptyFields and orderedClovers receive no Add anywhere
        // in this method but are still passed in their current state.
        tableInitialisers.Add(new TableInitialiser(level, numberOfColors, gridWidth, gridHeight, moves, goal, holes, coloredFields, initialPineconesPositions, pineconesPointsGenerator, frozenItems, mudItems, emptyFields, stumps, orderedClovers, isGrayscale, ordersToCollect, stonedClovers, averagePointsPerMove));
        // This runs after the level 76 initialiser is built and before level 77 adds to the same
        // lists. The following blocks only call Add, so anything left in a list here becomes part
        // of the next level.
        clearAllVectors();

        //level
        level = LEVEL_77;

        numberOfColors = 6;
        goal = Task.COLLECT_CLOVERS;
        task_string = TASKS_STRING[(int)goal];
        moves = 24;
        gridWidth = 8;
        gridHeight = 8;

        isGrayscale = false;
        averagePointsPerMove = 450;

        // The twelve holes take three cells from each corner of the 8 by 8 grid: the corner cell
        // and its two edge neighbours, for example (0,7), (1,7) and (0,6).
        holes.Add(new Vector2(0, 7));
        holes.Add(new Vector2(1, 7));
        holes.Add(new Vector2(6, 7));
        holes.Add(new Vector2(7, 7));
        holes.Add(new Vector2(0, 6));
        holes.Add(new Vector2(7, 6));
        holes.Add(new Vector2(0, 1));
        holes.Add(new Vector2(7, 1));
        holes.Add(new Vector2(0, 0));
        holes.Add(new Vector2(1, 0));
        holes.Add(new Vector2(6, 0));
        holes.Add(new Vector2(7, 0));

        // Four stumps with z = 16 fill the central 2 by 2 block at columns 3..4, rows 3..4. Levels
        // 86 and 89 also use stumps with z = 4 or 8.
        stumps.Add(new Vector3(3, 3, 16));
        stumps.Add(new Vector3(4, 3, 16));
        stumps.Add(new Vector3(4, 4, 16));
        stumps.Add(new Vector3(3, 4, 16));
        // Only holes and stumps were filled for level 77; every other list is passed as the
        // previous clearAllVectors left it.
        tableInitialisers.Add(new TableInitialiser(level, numberOfColors, gridWidth, gridHeight, moves, goal, holes, coloredFields, initialPineconesPositions, pineconesPointsGenerator, frozenItems, mudItems, emptyFields, stumps, orderedClovers, isGrayscale, ordersToCollect, stonedClovers, averagePointsPerMove));
        clearAllVectors();


        //level
        level = LEVEL_78;

        numberOfColors = 6;
        goal = Task.CLEAR_THE_MUD;
        task_string = TASKS_STRING[(int)goal];
        // ACHIEVMENT_CLEAR_THE_MUD_LIMIT sets moves for levels 78, 79, 81, 85, 86 and 88, so
        // changing that constant changes the move budget of all six levels at once.
        moves = ACHIEVMENT_CLEAR_THE_MUD_LIMIT;
        // This grid is 7 wide and 8 high, so valid x values are 0..6 and valid y values are 0..7.
        gridWidth = 7;
        gridHeight = 8;

        isGrayscale = false;
        averagePointsPerMove = 300;


        // The holes take the odd columns 1, 3 and 5 of both the top row (y = 7) and the bottom row
        // (y = 0).
        holes.Add(new Vector2(1, 7));
        holes.Add(new Vector2(3, 7));
        holes.Add(new Vector2(5, 7));
        holes.Add(new Vector2(1, 0));
        holes.Add(new Vector2(3, 0));
        holes.Add(new Vector2(5, 0));


        // The four starting pinecones sit on columns 0, 2, 4 and 6 of row 7. These are exactly the
        // top-row cells the holes leave free: 7 cells minus 3 holes leaves 4.
        initialPineconesPositions.Add(new Vector3(0, 7, 0));
        initialPineconesPositions.Add(new Vector3(2, 7, 0));
        initialPineconesPositions.Add(new Vector3(4, 7, 0));
        initialPineconesPositions.Add(new Vector3(6, 7, 0));

        // Five generator entries, with x rising from 4000 to 8000 in steps of 1000 and y = 1. A
        // List keeps insertion order, so the entries reach the constructor in this ascending
        // order.
        pineconesPointsGenerator.Add(new Vector2(4000, 1));
        pineconesPointsGenerator.Add(new Vector2(5000, 1));
        pineconesPointsGenerator.Add(new Vector2(6000, 1));
        pineconesPointsGenerator.Add(new Vector2(7000, 1));
        pineconesPointsGenerator.Add(new Vector2(8000, 1));

        tableInitialisers.Add(new TableInitialiser(level, numberOfColors, gridWidth, gridHeight, moves, goal, holes, coloredFields, initialPineconesPositions, pineconesPointsGenerator, frozenItems, mudItems, emptyFields, stumps, orderedClovers, isGrayscale, ordersToCollect, stonedClovers, averagePointsPerMove));
        clearAllVectors();

        //level
        level = LEVEL_79;

        numberOfColors = 4;
        goal = Task.COLLECT_ORDERED_CLOVERS;
        task_string = TASKS_STRING[(int)goal];
        // This level also takes its move budget from ACHIEVMENT_CLEAR_THE_MUD_LIMIT, although its
        // goal is COLLECT_ORDERED_CLOVERS.
        moves = ACHIEVMENT_CLEAR_THE_MUD_LIMIT;
        gridWidth = 8;
        gridHeight = 8;

        isGrayscale = false;
        averagePointsPerMove = 350;

        // The four holes form the central 2 by 2 block at columns 3..4, rows 3..4.
        holes.Add(new Vector2(3, 4));
        holes.Add(new Vector2(4, 4));
        holes.Add(new Vector2(3, 3));
        holes.Add(new Vector2(4, 3));

        // ordersToCollect gets one entry here. Level 82 adds three and level 86 adds one; no other
        // level in this method adds any.
        ordersToCollect.Add(new Vector3(20, 255, 16));

        tableInitialisers.Add(new TableInitialiser(level, numberOfColors, gridWidth, gridHeight, moves, goal, holes, coloredFields, initialPineconesPositions, pineconesPointsGenerator, frozenItems, mudItems, emptyFields, stumps, orderedClovers, isGrayscale, ordersToCollect, stonedClovers, averagePointsPerMove));
        clearAllVectors();

        //level
        level = LEVEL_80;

        numberOfColors = 4;
        goal = Task.FROZEN;
        task_string = TASKS_STRING[(int)goal];
        moves = 28;
        gridWidth = 7;
        gridHeight = 8;

        isGrayscale = false;
        averagePointsPerMove = 320;

        // The six holes split column 3 at rows 1..3 and 5..7. Together with the stumps at (3,4)
        // and (3,0), all eight cells of column 3 are holes or stumps.
        holes.Add(new Vector2(3, 7));
        holes.Add(new Vector2(3, 6));
        holes.Add(new Vector2(3, 5));
        holes.Add(new Vector2(3, 3));
        holes.Add(new Vector2(3, 2));
        holes.Add(new Vector2(3, 1));

        stumps.Add(new Vector3(3, 4, 16));
        stumps.Add(new Vector3(3, 0, 16));


        // The six starting pinecones fill row 7 except column 3, which is a hole. Their z is 128
        // here, rather than the 0 used in the other levels that place pinecones.
        initialPineconesPositions.Add(new Vector3(0, 7, 128));
        initialPineconesPositions.Add(new Vector3(1, 7, 128));
        initialPineconesPositions.Add(new Vector3(2, 7, 128));
        initialPineconesPositions.Add(new Vector3(4, 7, 128));
        initialPineconesPositions.Add(new Vector3(5, 7, 128));
        initialPineconesPositions.Add(new Vector3(6, 7, 128));

        // Eight generator entries, with x from 3000 to 7500. Each has y = 128, matching the z of
        // this level's starting pinecones.
        pineconesPointsGenerator.Add(new Vector2(3000, 128));
        pineconesPointsGenerator.Add(new Vector2(4000, 128));
        pineconesPointsGenerator.Add(new Vector2(4500, 128));
        pineconesPointsGenerator.Add(new Vector2(5000, 128));
        pineconesPointsGenerator.Add(new Vector2(5500, 128));
        pineconesPointsGenerator.Add(new Vector2(6000, 128));
        pineconesPointsGenerator.Add(new Vector2(7000, 128));
        pineconesPointsGenerator.Add(new Vector2(7500, 128));

        tableInitialisers.Add(new TableInitialiser(level, numberOfColors, gridWidth, gridHeight, moves, goal, holes, coloredFields, initialPineconesPositions, pineconesPointsGenerator, frozenItems, mudItems, emptyFields, stumps, orderedClovers, isGrayscale, ordersToCollect, stonedClovers, averagePointsPerMove));
        clearAllVectors();

        //level
        level = LEVEL_81;

        // From this level on, the colour count comes from a Colors constant, except at level 88,
        // which uses the literal 6.
        numberOfColors = Colors.AMOUNT_5;
        goal = Task.CLEAR_THE_MUD;
        task_string = TASKS_STRING[(int)goal];
        moves = ACHIEVMENT_CLEAR_THE_MUD_LIMIT;
        gridWidth = 8;
        gridHeight = 8;

        isGrayscale = false;
        averagePointsPerMove = 400;


        // Holes at columns 0, 2, 5 and 7 of row 7 leave columns 1, 3, 4 and 6 free, and that is
        // where the starting pinecones go below.
        holes.Add(new Vector2(0, 7));
        holes.Add(new Vector2(2, 7));
        holes.Add(new Vector2(5, 7));
        holes.Add(new Vector2(7, 7));


        initialPineconesPositions.Add(new Vector3(1, 7, 0));
        initialPineconesPositions.Add(new Vector3(3, 7, 0));
        initialPineconesPositions.Add(new Vector3(4, 7, 0));
        initialPineconesPositions.Add(new Vector3(6, 7, 0));

        // Eleven generator entries climb from 3000 to 11000. The steps are 1000, except for
        // 500-point steps between 4000 and 5000 and between 6000 and 7000.
        pineconesPointsGenerator.Add(new Vector2(3000, 1));
        pineconesPointsGenerator.Add(new Vector2(4000, 1));
        pineconesPointsGenerator.Add(new Vector2(4500, 1));
        pineconesPointsGenerator.Add(new Vector2(5000, 1));
        pineconesPointsGenerator.Add(new Vector2(6000, 1));
        pineconesPointsGenerator.Add(new Vector2(6500, 1));
        pineconesPointsGenerator.Add(new Vector2(7000, 1));
        pineconesPointsGenerator.Add(new Vector2(8000, 1));
        pineconesPointsGenerator.Add(new Vector2(9000, 1));
        pineconesPointsGenerator.Add(new Vector2(10000, 1));
        pineconesPointsGenerator.Add(new Vector2(11000, 1));

        // Each of the four stoned clovers (z = 128) sits in row 6, directly under one of the
        // starting pinecones at columns 1, 3, 4 and 6.
        stonedClovers.Add(new Vector3(1, 6, 128));
        stonedClovers.Add(new Vector3(3, 6, 128));
        stonedClovers.Add(new Vector3(4, 6, 128));
        stonedClovers.Add(new Vector3(6, 6, 128));

        tableInitialisers.Add(new TableInitialiser(level, numberOfColors, gridWidth, gridHeight, moves, goal, holes, coloredFields, initialPineconesPositions, pineconesPointsGenerator, frozenItems, mudItems, emptyFields, stumps, orderedClovers, isGrayscale, ordersToCollect, stonedClovers, averagePointsPerMove));
        clearAllVectors();


        //level
        level = LEVEL_82;

        numberOfColors = Colors.AMOUNT_3;
        goal = Task.COLLECT_ORDERED_CLOVERS;
        task_string = TASKS_STRING[(int)goal];
        // At 45, this is the largest literal move budget in this method.
        moves = 45;
        gridWidth = 8;
        gridHeight = 8;

        isGrayscale = false;
        averagePointsPerMove = 420;

        // 28 holes in a symmetric pattern. Rows 7, 5, 2 and 0 lose columns 0, 2, 5 and 7 (16
        // cells); rows 6 and 1 lose columns 1, 3, 4 and 6 (8 cells); rows 4 and 3 lose columns 1
        // and 6 (4 cells). That leaves 64 - 28 = 36 open cells.
        holes.Add(new Vector2(0, 7));
        holes.Add(new Vector2(2, 7));
        holes.Add(new Vector2(5, 7));
        holes.Add(new Vector2(7, 7));
        holes.Add(new Vector2(1, 6));
        holes.Add(new Vector2(3, 6));
        holes.Add(new Vector2(4, 6));
        holes.Add(new Vector2(6, 6));
        holes.Add(new Vector2(0, 5));
        holes.Add(new Vector2(2, 5));
        holes.Add(new Vector2(5, 5));
        holes.Add(new Vector2(7, 5));
        holes.Add(new Vector2(1, 4));
        holes.Add(new Vector2(6, 4));
        holes.Add(new Vector2(1, 3));
        holes.Add(new Vector2(6, 3));
        holes.Add(new Vector2(0, 2));
        holes.Add(new Vector2(2, 2));
        holes.Add(new Vector2(5, 2));
        holes.Add(new Vector2(7, 2));
        holes.Add(new Vector2(1, 1));
        holes.Add(new Vector2(3, 1));
        holes.Add(new Vector2(4, 1));
        holes.Add(new Vector2(6, 1));
        holes.Add(new Vector2(0, 0));
        holes.Add(new Vector2(2, 0));
        holes.Add(new Vector2(5, 0));
        holes.Add(new Vector2(7, 0));

        // Frozen items cover the central 2 by 2 block, which the holes leave open. Frozen entries
        // are Vector2 positions, with no third component, unlike mud or stumps.
        frozenItems.Add(new Vector2(3, 4));
        frozenItems.Add(new Vector2(4, 4));
        frozenItems.Add(new Vector2(3, 3));
        frozenItems.Add(new Vector2(4, 3));

        // The three orders share x = 10 and z = 16 and differ only in y (1, 2 and 4).
        ordersToCollect.Add(new Vector3(10, 1, 16));
        ordersToCollect.Add(new Vector3(10, 2, 16));
        ordersToCollect.Add(new Vector3(10, 4, 16));

        tableInitialisers.Add(new TableInitialiser(level, numberOfColors, gridWidth, gridHeight, moves, goal, holes, coloredFields, initialPineconesPositions, pineconesPointsGenerator, frozenItems, mudItems, emptyFields, stumps, orderedClovers, isGrayscale, ordersToCollect, stonedClovers, averagePointsPerMove));
        clearAllVectors();

        //level
        level = LEVEL_83;

        numberOfColors = Colors.AMOUNT_5;
        goal = Task.MUD;
        task_string = TASKS_STRING[(int)goal];
        moves = 23;
        gridWidth = 8;
        gridHeight = 8;

        isGrayscale = false;
        averagePointsPerMove = 350;

        // Twelve frozen cells form the ring around the centre: the 4 by 4 square at columns 2..5,
        // rows 2..5 minus its inner 2 by 2, so 16 - 4 = 12.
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

        // 32 mud cells with z = 8, counted row by row from row 7 down to row 0 as 6 + 4 + 2 + 4 +
        // 4 + 2 + 4 + 6. None of them shares a cell with the frozen ring or the stumps. No holes
        // are set for this level, so 64 - 12 - 4 - 32 = 16 cells appear in none of these lists.
        mudItems.Add(new Vector3(0, 7, 8));
        mudItems.Add(new Vector3(2, 7, 8));
        mudItems.Add(new Vector3(3, 7, 8));
        mudItems.Add(new Vector3(4, 7, 8));
        mudItems.Add(new Vector3(5, 7, 8));
        mudItems.Add(new Vector3(7, 7, 8));

        mudItems.Add(new Vector3(1, 6, 8));
        mudItems.Add(new Vector3(3, 6, 8));
        mudItems.Add(new Vector3(4, 6, 8));
        mudItems.Add(new Vector3(6, 6, 8));

        mudItems.Add(new Vector3(0, 5, 8));
        mudItems.Add(new Vector3(7, 5, 8));

        mudItems.Add(new Vector3(0, 4, 8));
        mudItems.Add(new Vector3(1, 4, 8));
        mudItems.Add(new Vector3(6, 4, 8));
        mudItems.Add(new Vector3(7, 4, 8));

        mudItems.Add(new Vector3(0, 3, 8));
        mudItems.Add(new Vector3(1, 3, 8));
        mudItems.Add(new Vector3(6, 3, 8));
        mudItems.Add(new Vector3(7, 3, 8));

        mudItems.Add(new Vector3(0, 2, 8));
        mudItems.Add(new Vector3(7, 2, 8));

        mudItems.Add(new Vector3(1, 1, 8));
        mudItems.Add(new Vector3(3, 1, 8));
        mudItems.Add(new Vector3(4, 1, 8));
        mudItems.Add(new Vector3(6, 1, 8));

        mudItems.Add(new Vector3(0, 0, 8));
        mudItems.Add(new Vector3(2, 0, 8));
        mudItems.Add(new Vector3(3, 0, 8));
        mudItems.Add(new Vector3(4, 0, 8));
        mudItems.Add(new Vector3(5, 0, 8));
        mudItems.Add(new Vector3(7, 0, 8));

        // The stumps (z = 16) occupy the 2 by 2 centre enclosed by the frozen ring.
        stumps.Add(new Vector3(3, 4, 16));
        stumps.Add(new Vector3(4, 4, 16));
        stumps.Add(new Vector3(3, 3, 16));
        stumps.Add(new Vector3(4, 3, 16));

        tableInitialisers.Add(new TableInitialiser(level, numberOfColors, gridWidth, gridHeight, moves, goal, holes, coloredFields, initialPineconesPositions, pineconesPointsGenerator, frozenItems, mudItems, emptyFields, stumps, orderedClovers, isGrayscale, ordersToCollect, stonedClovers, averagePointsPerMove));
        clearAllVectors();

        //level
        level = LEVEL_84;

        numberOfColors = Colors.AMOUNT_5;
        goal = Task.CLEAR_THE_MUD;
        task_string = TASKS_STRING[(int)goal];
        moves = 27;
        gridWidth = 8;
        gridHeight = 8;

        isGrayscale = false;
        averagePointsPerMove = 350;

        // 18 holes: six in row 7, leaving only columns 3 and 4 open, and columns 0, 1, 6 and 7 of
        // rows 6, 5 and 4, leaving columns 2..5 open there.
        holes.Add(new Vector2(0, 7));
        holes.Add(new Vector2(1, 7));
        holes.Add(new Vector2(2, 7));
        holes.Add(new Vector2(5, 7));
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

        holes.Add(new Vector2(0, 4));
        holes.Add(new Vector2(1, 4));
        holes.Add(new Vector2(6, 4));
        holes.Add(new Vector2(7, 4));

        // The two starting pinecones take the only two free top-row cells, (3,7) and (4,7).
        initialPineconesPositions.Add(new Vector3(3, 7, 0));
        initialPineconesPositions.Add(new Vector3(4, 7, 0));

        // Ten generator entries run from 1000 to 9000; 1000 is the lowest starting value among
        // these levels.
        pineconesPointsGenerator.Add(new Vector2(1000, 1));
        pineconesPointsGenerator.Add(new Vector2(2000, 1));
        pineconesPointsGenerator.Add(new Vector2(3000, 1));
        pineconesPointsGenerator.Add(new Vector2(4000, 1));
        pineconesPointsGenerator.Add(new Vector2(5000, 1));
        pineconesPointsGenerator.Add(new Vector2(6000, 1));
        pineconesPointsGenerator.Add(new Vector2(6500, 1));
        pineconesPointsGenerator.Add(new Vector2(7000, 1));
        pineconesPointsGenerator.Add(new Vector2(8000, 1));
        pineconesPointsGenerator.Add(new Vector2(9000, 1));

        // Four stoned clovers sit at columns 3 and 4 of rows 2 and 0, with row 1 between them left
        // out of every list.
        stonedClovers.Add(new Vector3(3, 2, 128));
        stonedClovers.Add(new Vector3(4, 2, 128));

        stonedClovers.Add(new Vector3(3, 0, 128));
        stonedClovers.Add(new Vector3(4, 0, 128));

        tableInitialisers.Add(new TableInitialiser(level, numberOfColors, gridWidth, gridHeight, moves, goal, holes, coloredFields, initialPineconesPositions, pineconesPointsGenerator, frozenItems, mudItems, emptyFields, stumps, orderedClovers, isGrayscale, ordersToCollect, stonedClovers, averagePointsPerMove));
        clearAllVectors();

        //level
        level = LEVEL_85;

        numberOfColors = Colors.AMOUNT_5;
        goal = Task.COLLECT_CLOVERS;
        task_string = TASKS_STRING[(int)goal];
        moves = ACHIEVMENT_CLEAR_THE_MUD_LIMIT;
        gridWidth = 8;
        gridHeight = 8;

        isGrayscale = false;
        averagePointsPerMove = 500;

        // 20 frozen cells. Rows 6 and 1 at columns 2..5 give 8, columns 1 and 6 of rows 2..5 give
        // 8, and the central 2 by 2 at columns 3..4, rows 3..4 gives 4.
        frozenItems.Add(new Vector2(2, 6));
        frozenItems.Add(new Vector2(3, 6));
        frozenItems.Add(new Vector2(4, 6));
        frozenItems.Add(new Vector2(5, 6));

        frozenItems.Add(new Vector2(1, 5));
        frozenItems.Add(new Vector2(6, 5));

        frozenItems.Add(new Vector2(1, 4));
        frozenItems.Add(new Vector2(3, 4));
        frozenItems.Add(new Vector2(4, 4));
        frozenItems.Add(new Vector2(6, 4));

        frozenItems.Add(new Vector2(1, 3));
        frozenItems.Add(new Vector2(3, 3));
        frozenItems.Add(new Vector2(4, 3));
        frozenItems.Add(new Vector2(6, 3));

        frozenItems.Add(new Vector2(1, 2));
        frozenItems.Add(new Vector2(6, 2));

        frozenItems.Add(new Vector2(2, 1));
        frozenItems.Add(new Vector2(3, 1));
        frozenItems.Add(new Vector2(4, 1));
        frozenItems.Add(new Vector2(5, 1));

        // Eight stumps with z = 16 sit diagonally off the frozen shape, for example (1,6) and
        // (2,5). None of them shares a cell with a frozen item.
        stumps.Add(new Vector3(1, 6, 16));
        stumps.Add(new Vector3(6, 6, 16));
        stumps.Add(new Vector3(2, 5, 16));
        stumps.Add(new Vector3(5, 5, 16));
        stumps.Add(new Vector3(2, 2, 16));
        stumps.Add(new Vector3(5, 2, 16));
        stumps.Add(new Vector3(1, 1, 16));
        stumps.Add(new Vector3(6, 1, 16));

        tableInitialisers.Add(new TableInitialiser(level, numberOfColors, gridWidth, gridHeight, moves, goal, holes, coloredFields, initialPineconesPositions, pineconesPointsGenerator, frozenItems, mudItems, emptyFields, stumps, orderedClovers, isGrayscale, ordersToCollect, stonedClovers, averagePointsPerMove));
        clearAllVectors();

        //level
        level = LEVEL_86;

        numberOfColors = Colors.AMOUNT_5;
        goal = Task.COLLECT_ORDERED_CLOVERS;
        task_string = TASKS_STRING[(int)goal];
        moves = ACHIEVMENT_CLEAR_THE_MUD_LIMIT;
        gridWidth = 8;
        gridHeight = 8;

        isGrayscale = false;
        averagePointsPerMove = 350;

        // Holes are placed only at the four corner cells.
        holes.Add(new Vector2(0, 7));
        holes.Add(new Vector2(7, 7));
        holes.Add(new Vector2(0, 0));
        holes.Add(new Vector2(7, 0));

        // Sixteen stumps in two layers. The central 2 by 2 at columns 3..4, rows 3..4 has z = 4,
        // and the ring of 12 around it, inside the 4 by 4 square at columns 2..5, rows 2..5, has z
        // = 8.
        stumps.Add(new Vector3(3, 4, 4));
        stumps.Add(new Vector3(4, 4, 4));
        stumps.Add(new Vector3(3, 3, 4));
        stumps.Add(new Vector3(4, 3, 4));

        stumps.Add(new Vector3(2, 5, 8));
        stumps.Add(new Vector3(3, 5, 8));
        stumps.Add(new Vector3(4, 5, 8));
        stumps.Add(new Vector3(5, 5, 8));

        stumps.Add(new Vector3(2, 4, 8));
        stumps.Add(new Vector3(5, 4, 8));

        stumps.Add(new Vector3(2, 3, 8));
        stumps.Add(new Vector3(5, 3, 8));

        stumps.Add(new Vector3(2, 2, 8));
        stumps.Add(new Vector3(3, 2, 8));
        stumps.Add(new Vector3(4, 2, 8));
        stumps.Add(new Vector3(5, 2, 8));

        // A single order, differing from level 79's single order only in x (17 against 20).
        ordersToCollect.Add(new Vector3(17, 255, 16));

        tableInitialisers.Add(new TableInitialiser(level, numberOfColors, gridWidth, gridHeight, moves, goal, holes, coloredFields, initialPineconesPositions, pineconesPointsGenerator, frozenItems, mudItems, emptyFields, stumps, orderedClovers, isGrayscale, ordersToCollect, stonedClovers, averagePointsPerMove));
        clearAllVectors();

        //level
        level = LEVEL_87;

        numberOfColors = Colors.AMOUNT_5;
        goal = Task.CLEAR_THE_MUD;
        task_string = TASKS_STRING[(int)goal];
        moves = 25;
        gridWidth = 8;
        gridHeight = 8;

        isGrayscale = false;
        averagePointsPerMove = 350;

        // Frozen items fill row 4 across all eight columns, plus the two edge cells (0,3) and
        // (7,3) below it.
        frozenItems.Add(new Vector2(0, 4));
        frozenItems.Add(new Vector2(1, 4));
        frozenItems.Add(new Vector2(2, 4));
        frozenItems.Add(new Vector2(3, 4));
        frozenItems.Add(new Vector2(4, 4));
        frozenItems.Add(new Vector2(5, 4));
        frozenItems.Add(new Vector2(6, 4));
        frozenItems.Add(new Vector2(7, 4));
        frozenItems.Add(new Vector2(0, 3));
        frozenItems.Add(new Vector2(7, 3));

        // The starting pinecones sit in row 7 at columns 0, 3, 4 and 7; no holes are set for this
        // level.
        initialPineconesPositions.Add(new Vector3(0, 7, 0));
        initialPineconesPositions.Add(new Vector3(3, 7, 0));
        initialPineconesPositions.Add(new Vector3(4, 7, 0));
        initialPineconesPositions.Add(new Vector3(7, 7, 0));

        // Eight stumps with z = 16 fill the whole bottom row, y = 0.
        stumps.Add(new Vector3(0, 0, 16));
        stumps.Add(new Vector3(1, 0, 16));
        stumps.Add(new Vector3(2, 0, 16));
        stumps.Add(new Vector3(3, 0, 16));
        stumps.Add(new Vector3(4, 0, 16));
        stumps.Add(new Vector3(5, 0, 16));
        stumps.Add(new Vector3(6, 0, 16));
        stumps.Add(new Vector3(7, 0, 16));

        // In this level the generator list is filled after the stumps. All lists are complete
        // before the constructor call below, and that is all the call relies on. The entries run
        // from 3000 to 7000.
        pineconesPointsGenerator.Add(new Vector2(3000, 1));
        pineconesPointsGenerator.Add(new Vector2(4000, 1));
        pineconesPointsGenerator.Add(new Vector2(5000, 1));
        pineconesPointsGenerator.Add(new Vector2(6000, 1));
        pineconesPointsGenerator.Add(new Vector2(7000, 1));

        tableInitialisers.Add(new TableInitialiser(level, numberOfColors, gridWidth, gridHeight, moves, goal, holes, coloredFields, initialPineconesPositions, pineconesPointsGenerator, frozenItems, mudItems, emptyFields, stumps, orderedClovers, isGrayscale, ordersToCollect, stonedClovers, averagePointsPerMove));
        clearAllVectors();

        //level
        level = LEVEL_88;

        numberOfColors = 6;
        goal = Task.MUD;
        task_string = TASKS_STRING[(int)goal];
        moves = ACHIEVMENT_CLEAR_THE_MUD_LIMIT;
        gridWidth = 8;
        gridHeight = 8;

        isGrayscale = false;
        averagePointsPerMove = 350;

        // 24 frozen cells. Together with the 40 mud cells below, they put exactly one of the two
        // in each of the 64 cells. For example, row 5 has frozen items at columns 1, 3, 4 and 6
        // and mud at columns 0, 2, 5 and 7.
        frozenItems.Add(new Vector2(2, 6));
        frozenItems.Add(new Vector2(3, 6));
        frozenItems.Add(new Vector2(4, 6));
        frozenItems.Add(new Vector2(5, 6));
        frozenItems.Add(new Vector2(1, 5));
        frozenItems.Add(new Vector2(3, 5));
        frozenItems.Add(new Vector2(4, 5));
        frozenItems.Add(new Vector2(6, 5));
        frozenItems.Add(new Vector2(1, 4));
        frozenItems.Add(new Vector2(2, 4));
        frozenItems.Add(new Vector2(5, 4));
        frozenItems.Add(new Vector2(6, 4));
        frozenItems.Add(new Vector2(1, 3));
        frozenItems.Add(new Vector2(2, 3));
        frozenItems.Add(new Vector2(5, 3));
        frozenItems.Add(new Vector2(6, 3));
        frozenItems.Add(new Vector2(1, 2));
        frozenItems.Add(new Vector2(3, 2));
        frozenItems.Add(new Vector2(4, 2));
        frozenItems.Add(new Vector2(6, 2));
        frozenItems.Add(new Vector2(2, 1));
        frozenItems.Add(new Vector2(3, 1));
        frozenItems.Add(new Vector2(4, 1));
        frozenItems.Add(new Vector2(5, 1));

        // 40 mud cells with z = 8. Rows 7 and 0 are covered in full (16), and rows 6 to 1 each add
        // the four cells that are not frozen (24), so 16 + 24 = 40 = 64 - 24.
        mudItems.Add(new Vector3(0, 7, 8));
        mudItems.Add(new Vector3(1, 7, 8));
        mudItems.Add(new Vector3(2, 7, 8));
        mudItems.Add(new Vector3(3, 7, 8));
        mudItems.Add(new Vector3(4, 7, 8));
        mudItems.Add(new Vector3(5, 7, 8));
        mudItems.Add(new Vector3(6, 7, 8));
        mudItems.Add(new Vector3(7, 7, 8));
        mudItems.Add(new Vector3(0, 6, 8));
        mudItems.Add(new Vector3(1, 6, 8));
        mudItems.Add(new Vector3(6, 6, 8));
        mudItems.Add(new Vector3(7, 6, 8));
        mudItems.Add(new Vector3(0, 5, 8));
        mudItems.Add(new Vector3(2, 5, 8));
        mudItems.Add(new Vector3(5, 5, 8));
        mudItems.Add(new Vector3(7, 5, 8));
        mudItems.Add(new Vector3(0, 4, 8));
        mudItems.Add(new Vector3(3, 4, 8));
        mudItems.Add(new Vector3(4, 4, 8));
        mudItems.Add(new Vector3(7, 4, 8));
        mudItems.Add(new Vector3(0, 3, 8));
        mudItems.Add(new Vector3(3, 3, 8));
        mudItems.Add(new Vector3(4, 3, 8));
        mudItems.Add(new Vector3(7, 3, 8));
        mudItems.Add(new Vector3(0, 2, 8));
        mudItems.Add(new Vector3(2, 2, 8));
        mudItems.Add(new Vector3(5, 2, 8));
        mudItems.Add(new Vector3(7, 2, 8));
        mudItems.Add(new Vector3(0, 1, 8));
        mudItems.Add(new Vector3(1, 1, 8));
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

        tableInitialisers.Add(new TableInitialiser(level, numberOfColors, gridWidth, gridHeight, moves, goal, holes, coloredFields, initialPineconesPositions, pineconesPointsGenerator, frozenItems, mudItems, emptyFields, stumps, orderedClovers, isGrayscale, ordersToCollect, stonedClovers, averagePointsPerMove));
        clearAllVectors();

        //level
        level = LEVEL_89;

        numberOfColors = Colors.AMOUNT_5;
        goal = Task.COLLECT_CLOVERS;
        task_string = TASKS_STRING[(int)goal];
        // Level 89 is the only level in this method that takes its move budget from
        // POINTS_FOR_SIDE_EFFECT, so any change to that constant also changes this level's moves.
        moves = POINTS_FOR_SIDE_EFFECT;
        gridWidth = 8;
        gridHeight = 8;

        isGrayscale = false;
        averagePointsPerMove = 525;

        // 20 frozen cells. Four 2 by 2 blocks sit at columns 1..2 and 5..6 of rows 5..6 and rows
        // 1..2, and a fifth fills the centre at columns 3..4, rows 3..4.
        frozenItems.Add(new Vector2(1, 6));
        frozenItems.Add(new Vector2(2, 6));
        frozenItems.Add(new Vector2(5, 6));
        frozenItems.Add(new Vector2(6, 6));
        frozenItems.Add(new Vector2(1, 5));
        frozenItems.Add(new Vector2(2, 5));
        frozenItems.Add(new Vector2(5, 5));
        frozenItems.Add(new Vector2(6, 5));
        frozenItems.Add(new Vector2(3, 4));
        frozenItems.Add(new Vector2(4, 4));
        frozenItems.Add(new Vector2(3, 3));
        frozenItems.Add(new Vector2(4, 3));
        frozenItems.Add(new Vector2(1, 2));
        frozenItems.Add(new Vector2(2, 2));
        frozenItems.Add(new Vector2(5, 2));
        frozenItems.Add(new Vector2(6, 2));
        frozenItems.Add(new Vector2(1, 1));
        frozenItems.Add(new Vector2(2, 1));
        frozenItems.Add(new Vector2(5, 1));
        frozenItems.Add(new Vector2(6, 1));

        // Eight stumps with z = 4 surround the frozen centre, two on each side. Two are above it
        // in row 5, two below in row 2, and two each to the left and right in rows 4 and 3.
        stumps.Add(new Vector3(3, 5, 4));
        stumps.Add(new Vector3(4, 5, 4));
        stumps.Add(new Vector3(2, 4, 4));
        stumps.Add(new Vector3(5, 4, 4));
        stumps.Add(new Vector3(2, 3, 4));
        stumps.Add(new Vector3(5, 3, 4));
        stumps.Add(new Vector3(3, 2, 4));
        stumps.Add(new Vector3(4, 2, 4));

        // Stoned clovers with z = 128 fill all eight cells of the top row, y = 7.
        stonedClovers.Add(new Vector3(0, 7, 128));
        stonedClovers.Add(new Vector3(1, 7, 128));
        stonedClovers.Add(new Vector3(2, 7, 128));
        stonedClovers.Add(new Vector3(3, 7, 128));
        stonedClovers.Add(new Vector3(4, 7, 128));
        stonedClovers.Add(new Vector3(5, 7, 128));
        stonedClovers.Add(new Vector3(6, 7, 128));
        stonedClovers.Add(new Vector3(7, 7, 128));

        tableInitialisers.Add(new TableInitialiser(level, numberOfColors, gridWidth, gridHeight, moves, goal, holes, coloredFields, initialPineconesPositions, pineconesPointsGenerator, frozenItems, mudItems, emptyFields, stumps, orderedClovers, isGrayscale, ordersToCollect, stonedClovers, averagePointsPerMove));
        clearAllVectors();

        //level
        level = LEVEL_90;

        numberOfColors = Colors.AMOUNT_5;
        goal = Task.CLEAR_THE_MUD;
        task_string = TASKS_STRING[(int)goal];
        moves = 25;
        gridWidth = 8;
        gridHeight = 8;

        isGrayscale = false;
        averagePointsPerMove = 300;

        // Eight frozen cells alternate across two rows: columns 1, 3, 4 and 6 in row 3, and
        // columns 0, 2, 5 and 7 in row 2.
        frozenItems.Add(new Vector2(1, 3));
        frozenItems.Add(new Vector2(3, 3));
        frozenItems.Add(new Vector2(4, 3));
        frozenItems.Add(new Vector2(6, 3));
        frozenItems.Add(new Vector2(0, 2));
        frozenItems.Add(new Vector2(2, 2));
        frozenItems.Add(new Vector2(5, 2));
        frozenItems.Add(new Vector2(7, 2));

        // The starting pinecones sit at columns 0, 2, 5 and 7 of row 7.
        initialPineconesPositions.Add(new Vector3(0, 7, 0));
        initialPineconesPositions.Add(new Vector3(2, 7, 0));
        initialPineconesPositions.Add(new Vector3(5, 7, 0));
        initialPineconesPositions.Add(new Vector3(7, 7, 0));

        // Four stumps with z = 16 sit at columns 0, 2, 5 and 7 of row 4.
        stumps.Add(new Vector3(0, 4, 16));
        stumps.Add(new Vector3(2, 4, 16));
        stumps.Add(new Vector3(5, 4, 16));
        stumps.Add(new Vector3(7, 4, 16));

        // These stoned clovers (z = 128) sit at columns 0, 2, 5 and 7 of row 5, directly above the
        // stumps.
        stonedClovers.Add(new Vector3(0, 5, 128));
        stonedClovers.Add(new Vector3(2, 5, 128));
        stonedClovers.Add(new Vector3(5, 5, 128));
        stonedClovers.Add(new Vector3(7, 5, 128));
		
        // The row 4 entries at columns 1, 3, 4 and 6 complete row 4 together with the stumps. The
        // row 3 entries at columns 0, 2, 5 and 7 complete row 3 together with the frozen items. As
        // a result, rows 3 and 4 have every cell taken.
        stonedClovers.Add(new Vector3(1, 4, 128));
        stonedClovers.Add(new Vector3(3, 4, 128));
        stonedClovers.Add(new Vector3(4, 4, 128));
        stonedClovers.Add(new Vector3(6, 4, 128));
        stonedClovers.Add(new Vector3(0, 3, 128));
        stonedClovers.Add(new Vector3(2, 3, 128));
        stonedClovers.Add(new Vector3(5, 3, 128));
        stonedClovers.Add(new Vector3(7, 3, 128));

        // Six generator entries from 3000 to 8000 in steps of 1000.
        pineconesPointsGenerator.Add(new Vector2(3000, 1));
        pineconesPointsGenerator.Add(new Vector2(4000, 1));
        pineconesPointsGenerator.Add(new Vector2(5000, 1));
        pineconesPointsGenerator.Add(new Vector2(6000, 1));
        pineconesPointsGenerator.Add(new Vector2(7000, 1));
        pineconesPointsGenerator.Add(new Vector2(8000, 1));

        // This is the last append. After it, the static scalars still hold level 90's values when
        // the method returns.
        tableInitialisers.Add(new TableInitialiser(level, numberOfColors, gridWidth, gridHeight, moves, goal, holes, coloredFields, initialPineconesPositions, pineconesPointsGenerator, frozenItems, mudItems, emptyFields, stumps, orderedClovers, isGrayscale, ordersToCollect, stonedClovers, averagePointsPerMove));
        // This final call leaves the shared lists in the same post-level state as between the
        // earlier levels, before any other code adds to them again.
        clearAllVectors();
    }
}
