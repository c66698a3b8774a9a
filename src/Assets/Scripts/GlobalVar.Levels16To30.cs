/*
 * Builds fifteen level definitions and appends each one to tableInitialisers as a
 * TableInitialiser. Every block follows the same steps on shared static fields of GlobalVar. It
 * assigns the scalar settings, appends (x, y) cells to shared collections such as holes and
 * frozenItems, builds the TableInitialiser from all of them, and then calls clearAllVectors before
 * the next block starts. The blocks reuse the same fields and collections, so the order of steps
 * inside a block matters. The clearAllVectors call between blocks is what keeps one level's cells
 * out of the next.
 */
using UnityEngine;

public static partial class GlobalVar {

    /// <summary>
    /// Nothing here reads back the TableInitialisers it creates. The lasting effects are the
    /// fifteen entries added to tableInitialisers and the values left in the shared fields by the
    /// final block, which sets goal = 2. The method does not check whether tableInitialisers
    /// already holds entries before adding more.
    /// </summary>
    private static void CreateLevelsInfoFrom16To30() {






        // Coordinates are (x, y) cells inside gridWidth by gridHeight. On this 8x8 board both run
        // from 0 to 7.
        level = IS_SPECIAL_BLOCKER_THREE_LAYERS;
        // Every block in this method uses 4, 5 or 6 colours.
        numberOfColors = 6;
        gridWidth = 8;
        gridHeight = 8;
        moves = 22;
        // Every block in this method passes isGrayscale as false.
        isGrayscale = false;
        // This is the last constructor argument in every block. Values here range from 100 to 450.
        averagePointsPerMove = 250;
        goal = 0;
        // TASKS_STRING is indexed by goal's integer value, so every goal used in this method (0,
        // 2, 3, 4 and 5) must be a valid index. task_string is not a constructor argument; each
        // block only overwrites it.
        task_string = TASKS_STRING[(int)goal];
        // The sixteen holes are the four corners, two more cells on each edge and the central 2x2
        // from (3,3) to (4,4). The pattern is symmetric under x → 7 − x and y → 7 − y, e.g. (2,0)
        // pairs with (5,7) and (0,2) with (7,5).
        holes.Add(new Vector2(0, 0));
        holes.Add(new Vector2(2, 0));
        holes.Add(new Vector2(5, 0));
        holes.Add(new Vector2(7, 0));
        holes.Add(new Vector2(0, 7));
        holes.Add(new Vector2(2, 7));
        holes.Add(new Vector2(5, 7));
        holes.Add(new Vector2(7, 7));
        holes.Add(new Vector2(0, 2));
        holes.Add(new Vector2(0, 5));
        holes.Add(new Vector2(7, 2));
        holes.Add(new Vector2(7, 5));
        holes.Add(new Vector2(3, 3));
        holes.Add(new Vector2(4, 3));
        holes.Add(new Vector2(3, 4));
        holes.Add(new Vector2(4, 4));
        // Rows 3 and 4 end up fully blocked. Columns 0–2 and 5–7 are frozen, and columns 3–4 are
        // the central holes above, so each row has 6 + 2 = 8 cells covered.
        frozenItems.Add(new Vector2(0, 3));
        frozenItems.Add(new Vector2(1, 3));
        frozenItems.Add(new Vector2(2, 3));
        frozenItems.Add(new Vector2(5, 3));
        frozenItems.Add(new Vector2(6, 3));
        frozenItems.Add(new Vector2(7, 3));
        frozenItems.Add(new Vector2(0, 4));
        frozenItems.Add(new Vector2(1, 4));
        frozenItems.Add(new Vector2(2, 4));
        frozenItems.Add(new Vector2(5, 4));
        frozenItems.Add(new Vector2(6, 4));
        frozenItems.Add(new Vector2(7, 4));
        // The nineteen arguments are positional and must keep this order in every block.
        // Collections the block never touched are passed as they are. coloredFields, emptyFields,
        // stumps and orderedClovers get no Add call anywhere in this method.
        tableInitialisers.Add(new TableInitialiser(level, numberOfColors, gridWidth, gridHeight, moves, goal, holes,
                                                     coloredFields, initialPineconesPositions, pineconesPointsGenerator,
                                                     frozenItems, mudItems, emptyFields, stumps, orderedClovers, isGrayscale, ordersToCollect, stonedClovers, averagePointsPerMove));
        // This must run after the constructor call and before the next block's Add calls. The
        // following blocks append to the same shared collections and rely on it to keep this
        // level's cells out of theirs.
        clearAllVectors();





        // This block adds no holes, frozen cells or pinecones. Its only additions are two
        // ordersToCollect entries.
        level = 17;
        numberOfColors = 5;
        gridWidth = 8;
        gridHeight = 8;
        moves = ACHIEVMENT_DROP_THE_PINECONES_LIMIT;
        isGrayscale = false;
        averagePointsPerMove = 200;
        // In this method, ordersToCollect is filled in exactly the blocks whose goal is 4, and in
        // no others.
        goal = 4;
        task_string = TASKS_STRING[(int)goal];
        // Every order in this method has third component 0. Here both first components are 20, and
        // the second components differ (1 and 8).
        ordersToCollect.Add(new Vector3(20, 1, 0));
        ordersToCollect.Add(new Vector3(20, 8, 0));
        tableInitialisers.Add(new TableInitialiser(level, numberOfColors, gridWidth, gridHeight, moves, goal, holes,
                                                    coloredFields, initialPineconesPositions, pineconesPointsGenerator,
                                                    frozenItems, mudItems, emptyFields, stumps, orderedClovers, isGrayscale, ordersToCollect, stonedClovers, averagePointsPerMove));

        clearAllVectors();





        // The goal 2 blocks in this method each place initial pinecones with third component 0 and
        // add no orders.
        level = 18;
        numberOfColors = 6;
        gridWidth = 8;
        gridHeight = 8;
        moves = 25;
        isGrayscale = false;
        averagePointsPerMove = 170;
        goal = 2;
        task_string = TASKS_STRING[(int)goal];
        holes.Add(new Vector2(0, 0));
        holes.Add(new Vector2(7, 0));
        holes.Add(new Vector2(0, 7));
        holes.Add(new Vector2(7, 7));
        // Pinecones start at (1,6) and (6,6), one cell in from the sides next to the corner holes
        // (0,7) and (7,7).
        initialPineconesPositions.Add(new Vector3(1, 6, 0));
        initialPineconesPositions.Add(new Vector3(6, 6, 0));
        // The fourteen frozen cells mirror across x → 7 − x, as seven pairs such as (2,0)/(5,0),
        // (1,2)/(6,2) and (2,4)/(5,4).
        frozenItems.Add(new Vector2(2, 0));
        frozenItems.Add(new Vector2(2, 1));
        frozenItems.Add(new Vector2(1, 2));
        frozenItems.Add(new Vector2(5, 0));
        frozenItems.Add(new Vector2(5, 1));
        frozenItems.Add(new Vector2(6, 2));
        frozenItems.Add(new Vector2(1, 7));
        frozenItems.Add(new Vector2(2, 7));
        frozenItems.Add(new Vector2(2, 6));
        frozenItems.Add(new Vector2(2, 4));
        frozenItems.Add(new Vector2(5, 7));
        frozenItems.Add(new Vector2(6, 7));
        frozenItems.Add(new Vector2(5, 6));
        frozenItems.Add(new Vector2(5, 4));
        tableInitialisers.Add(new TableInitialiser(level, numberOfColors, gridWidth, gridHeight, moves, goal, holes,
                                                    coloredFields, initialPineconesPositions, pineconesPointsGenerator,
                                                    frozenItems, mudItems, emptyFields, stumps, orderedClovers, isGrayscale, ordersToCollect, stonedClovers, averagePointsPerMove));
        clearAllVectors();





        level = 19;
        numberOfColors = 6;
        gridWidth = 8;
        gridHeight = 8;
        moves = POINTS_FOR_SIDE_EFFECT;
        isGrayscale = false;
        averagePointsPerMove = 100;
        goal = 4;
        task_string = TASKS_STRING[(int)goal];
        // There are twenty-four holes, six in each corner 3x3 block. In the (0..2, 0..2) block the
        // open cells are (1,1) and (1,2), while (2,2) is frozen below.
        holes.Add(new Vector2(0, 0));
        holes.Add(new Vector2(1, 0));
        holes.Add(new Vector2(2, 0));
        holes.Add(new Vector2(0, 1));
        holes.Add(new Vector2(2, 1));
        holes.Add(new Vector2(0, 2));
        holes.Add(new Vector2(5, 0));
        holes.Add(new Vector2(6, 0));
        holes.Add(new Vector2(7, 0));
        holes.Add(new Vector2(5, 1));
        holes.Add(new Vector2(7, 1));
        holes.Add(new Vector2(7, 2));
        holes.Add(new Vector2(0, 7));
        holes.Add(new Vector2(1, 7));
        holes.Add(new Vector2(2, 7));
        holes.Add(new Vector2(0, 6));
        holes.Add(new Vector2(2, 6));
        holes.Add(new Vector2(0, 5));
        holes.Add(new Vector2(5, 7));
        holes.Add(new Vector2(6, 7));
        holes.Add(new Vector2(7, 7));
        holes.Add(new Vector2(5, 6));
        holes.Add(new Vector2(7, 6));
        holes.Add(new Vector2(7, 5));

        // The twelve frozen cells are the border of the 4x4 square from (2,2) to (5,5). That is 16
        // cells minus the inner four, (3,3), (4,3), (3,4) and (4,4), which stay playable.
        frozenItems.Add(new Vector2(2, 2));
        frozenItems.Add(new Vector2(3, 2));
        frozenItems.Add(new Vector2(4, 2));
        frozenItems.Add(new Vector2(5, 2));
        frozenItems.Add(new Vector2(2, 5));
        frozenItems.Add(new Vector2(3, 5));
        frozenItems.Add(new Vector2(4, 5));
        frozenItems.Add(new Vector2(5, 5));
        frozenItems.Add(new Vector2(2, 3));
        frozenItems.Add(new Vector2(2, 4));
        frozenItems.Add(new Vector2(5, 3));
        frozenItems.Add(new Vector2(5, 4));

        // There are three orders, each with first component 12 and distinct second components 1, 8
        // and 2.
        ordersToCollect.Add(new Vector3(12, 1, 0));
        ordersToCollect.Add(new Vector3(12, 8, 0));
        ordersToCollect.Add(new Vector3(12, 2, 0));
        tableInitialisers.Add(new TableInitialiser(level, numberOfColors, gridWidth, gridHeight, moves, goal, holes,
                                                    coloredFields, initialPineconesPositions, pineconesPointsGenerator,
                                                    frozenItems, mudItems, emptyFields, stumps, orderedClovers, isGrayscale, ordersToCollect, stonedClovers, averagePointsPerMove));
        clearAllVectors();






        level = POINTS_FOR_SIDE_EFFECT;
        numberOfColors = 5;
        gridWidth = 8;
        gridHeight = 8;
        moves = 18;
        isGrayscale = false;
        averagePointsPerMove = 250;
        goal = 2;
        task_string = TASKS_STRING[(int)goal];
        // There are twenty holes, four per corner plus the central 2x2. Each corner has three
        // cells along row 0 or 7 and one on the side column, e.g. (0,0), (1,0), (2,0) and (0,1).
        holes.Add(new Vector2(0, 0));
        holes.Add(new Vector2(1, 0));
        holes.Add(new Vector2(2, 0));
        holes.Add(new Vector2(0, 1));
        holes.Add(new Vector2(5, 0));
        holes.Add(new Vector2(6, 0));
        holes.Add(new Vector2(7, 0));
        holes.Add(new Vector2(7, 1));
        holes.Add(new Vector2(0, 7));
        holes.Add(new Vector2(1, 7));
        holes.Add(new Vector2(2, 7));
        holes.Add(new Vector2(0, 6));
        holes.Add(new Vector2(5, 7));
        holes.Add(new Vector2(6, 7));
        holes.Add(new Vector2(7, 7));
        holes.Add(new Vector2(7, 6));
        holes.Add(new Vector2(3, 3));
        holes.Add(new Vector2(4, 3));
        holes.Add(new Vector2(3, 4));
        holes.Add(new Vector2(4, 4));
        // Frozen cells are (2,1) and (5,1) on row 1, plus a run of four on row 6 from x = 2 to 5.
        frozenItems.Add(new Vector2(2, 1));
        frozenItems.Add(new Vector2(5, 1));
        frozenItems.Add(new Vector2(2, 6));
        frozenItems.Add(new Vector2(3, 6));
        frozenItems.Add(new Vector2(4, 6));
        frozenItems.Add(new Vector2(5, 6));
        // On row 7, x = 0..2 and 5..7 are holes, so (3,7) and (4,7), where the pinecones start,
        // are the only open cells of that row.
        initialPineconesPositions.Add(new Vector3(3, 7, 0));
        initialPineconesPositions.Add(new Vector3(4, 7, 0));
        tableInitialisers.Add(new TableInitialiser(level, numberOfColors, gridWidth, gridHeight, moves, goal, holes,
                                                    coloredFields, initialPineconesPositions, pineconesPointsGenerator,
                                                    frozenItems, mudItems, emptyFields, stumps, orderedClovers, isGrayscale, ordersToCollect, stonedClovers, averagePointsPerMove));
        clearAllVectors();

        //level 21!!!
        level = START_ENABLING_CLOVER_GIFT_TUTORIAL_ON_LEVEL;
        numberOfColors = 4;
        gridWidth = 8;
        gridHeight = 8;
        moves = POINTS_FOR_SIDE_EFFECT;
        isGrayscale = false;
        averagePointsPerMove = 350;
        goal = 4;
        task_string = TASKS_STRING[(int)goal];
        // The twelve holes form three diamonds, each made of the four neighbours of one centre
        // cell. For example, (1,1), (2,0), (3,1) and (2,2) surround (2,1); the other centres are
        // (2,5) and (5,3). Three of the next four frozen cells are these centres, and the fourth
        // is (3,3).
        holes.Add(new Vector2(1, 1));
        holes.Add(new Vector2(2, 0));
        holes.Add(new Vector2(3, 1));
        holes.Add(new Vector2(2, 2));
        holes.Add(new Vector2(1, 5));
        holes.Add(new Vector2(2, 4));
        holes.Add(new Vector2(3, 5));
        holes.Add(new Vector2(2, 6));
        holes.Add(new Vector2(4, 3));
        holes.Add(new Vector2(5, 2));
        holes.Add(new Vector2(6, 3));
        holes.Add(new Vector2(5, 4));

        frozenItems.Add(new Vector2(2, 1));
        frozenItems.Add(new Vector2(3, 3));
        frozenItems.Add(new Vector2(5, 3));
        frozenItems.Add(new Vector2(2, 5));

        // Four more frozen cells sit at x = 3..4 on rows 2 and 4, on either side of row 3, where
        // (3,3) is frozen and (4,3) is a hole.
        frozenItems.Add(new Vector2(3, 2));
        frozenItems.Add(new Vector2(4, 2));
        frozenItems.Add(new Vector2(3, 4));
        frozenItems.Add(new Vector2(4, 4));

        // There are four orders, each with first component 30 and second components 1, 4, 8 and 2.
        ordersToCollect.Add(new Vector3(30, 1, 0));
        ordersToCollect.Add(new Vector3(30, 4, 0));
        ordersToCollect.Add(new Vector3(30, 8, 0));
        ordersToCollect.Add(new Vector3(30, 2, 0));
        tableInitialisers.Add(new TableInitialiser(level, numberOfColors, gridWidth, gridHeight, moves, goal, holes,
                                                    coloredFields, initialPineconesPositions, pineconesPointsGenerator,
                                                    frozenItems, mudItems, emptyFields, stumps, orderedClovers, isGrayscale, ordersToCollect, stonedClovers, averagePointsPerMove));
        clearAllVectors();






        level = 22;
        numberOfColors = 4;
        gridWidth = 8;
        gridHeight = 8;
        moves = ACHIEVMENT_DROP_THE_PINECONES_LIMIT;
        isGrayscale = false;
        averagePointsPerMove = 300;
        goal = 5;
        task_string = TASKS_STRING[(int)goal];
        // There are twenty-six holes. Columns x = 0 and 7 are holes for y = 1..6 (12 cells),
        // columns 1 and 6 for y = 2..5 (8 cells), and the block x = 3..4, y = 3..5 adds 6.
        holes.Add(new Vector2(0, 1));
        holes.Add(new Vector2(0, 2));
        holes.Add(new Vector2(0, 3));
        holes.Add(new Vector2(0, 4));
        holes.Add(new Vector2(0, 5));
        holes.Add(new Vector2(0, 6));
        holes.Add(new Vector2(7, 1));
        holes.Add(new Vector2(7, 2));
        holes.Add(new Vector2(7, 3));
        holes.Add(new Vector2(7, 4));
        holes.Add(new Vector2(7, 5));
        holes.Add(new Vector2(7, 6));
        holes.Add(new Vector2(1, 2));
        holes.Add(new Vector2(1, 3));
        holes.Add(new Vector2(1, 4));
        holes.Add(new Vector2(1, 5));
        holes.Add(new Vector2(6, 2));
        holes.Add(new Vector2(6, 3));
        holes.Add(new Vector2(6, 4));
        holes.Add(new Vector2(6, 5));

        holes.Add(new Vector2(3, 3));
        holes.Add(new Vector2(3, 4));
        holes.Add(new Vector2(3, 5));
        holes.Add(new Vector2(4, 3));
        holes.Add(new Vector2(4, 4));
        holes.Add(new Vector2(4, 5));

        // Both pinecones carry 128 as their third component, which matches the second component of
        // the single pineconesPointsGenerator entry. This is the only block in this method that
        // adds to pineconesPointsGenerator, and the only one with goal 5.
        initialPineconesPositions.Add(new Vector3(2, 7, 128));
        initialPineconesPositions.Add(new Vector3(5, 7, 128));
        pineconesPointsGenerator.Add(new Vector2(900, 128));
        // Frozen cells sit past the ends of the x = 1 and x = 6 hole columns, which cover y =
        // 2..5. They are at y = 6..7 and y = 1 in those columns, plus (2,1), (5,1), (3,0) and
        // (4,0).
        frozenItems.Add(new Vector2(1, 6));
        frozenItems.Add(new Vector2(1, 7));
        frozenItems.Add(new Vector2(6, 6));
        frozenItems.Add(new Vector2(6, 7));
        frozenItems.Add(new Vector2(1, 1));
        frozenItems.Add(new Vector2(2, 1));
        frozenItems.Add(new Vector2(5, 1));
        frozenItems.Add(new Vector2(6, 1));
        frozenItems.Add(new Vector2(3, 0));
        frozenItems.Add(new Vector2(4, 0));
        tableInitialisers.Add(new TableInitialiser(level, numberOfColors, gridWidth, gridHeight, moves, goal, holes,
                                                    coloredFields, initialPineconesPositions, pineconesPointsGenerator,
                                                    frozenItems, mudItems, emptyFields, stumps, orderedClovers, isGrayscale, ordersToCollect, stonedClovers, averagePointsPerMove));
        clearAllVectors();






        level = 23;
        numberOfColors = 4;
        gridWidth = 8;
        gridHeight = 8;
        moves = 25;
        isGrayscale = false;
        averagePointsPerMove = 300;
        goal = 4;
        task_string = TASKS_STRING[(int)goal];
        // Thirty-six holes fill the four corner 3x3 blocks (4 × 9). That leaves a plus shape of 64
        // − 36 = 28 playable cells: columns 3 and 4 on every row, and rows 3 and 4 across every
        // column.
        holes.Add(new Vector2(0, 0));
        holes.Add(new Vector2(1, 0));
        holes.Add(new Vector2(2, 0));
        holes.Add(new Vector2(0, 1));
        holes.Add(new Vector2(1, 1));
        holes.Add(new Vector2(2, 1));
        holes.Add(new Vector2(0, 2));
        holes.Add(new Vector2(1, 2));
        holes.Add(new Vector2(2, 2));
        holes.Add(new Vector2(5, 0));
        holes.Add(new Vector2(6, 0));
        holes.Add(new Vector2(7, 0));
        holes.Add(new Vector2(5, 1));
        holes.Add(new Vector2(6, 1));
        holes.Add(new Vector2(7, 1));
        holes.Add(new Vector2(5, 2));
        holes.Add(new Vector2(6, 2));
        holes.Add(new Vector2(7, 2));
        holes.Add(new Vector2(0, 5));
        holes.Add(new Vector2(1, 5));
        holes.Add(new Vector2(2, 5));
        holes.Add(new Vector2(0, 6));
        holes.Add(new Vector2(1, 6));
        holes.Add(new Vector2(2, 6));
        holes.Add(new Vector2(0, 7));
        holes.Add(new Vector2(1, 7));
        holes.Add(new Vector2(2, 7));
        holes.Add(new Vector2(5, 5));
        holes.Add(new Vector2(6, 5));
        holes.Add(new Vector2(7, 5));
        holes.Add(new Vector2(5, 6));
        holes.Add(new Vector2(6, 6));
        holes.Add(new Vector2(7, 6));
        holes.Add(new Vector2(5, 7));
        holes.Add(new Vector2(6, 7));
        holes.Add(new Vector2(7, 7));

        // The four frozen cells are the 2x2 where the two arms of the plus cross.
        frozenItems.Add(new Vector2(3, 3));
        frozenItems.Add(new Vector2(4, 3));
        frozenItems.Add(new Vector2(3, 4));
        frozenItems.Add(new Vector2(4, 4));
        // There are two orders, both with first component 25 and second components 1 and 8.
        ordersToCollect.Add(new Vector3(25, 1, 0));
        ordersToCollect.Add(new Vector3(25, 8, 0));
        tableInitialisers.Add(new TableInitialiser(level, numberOfColors, gridWidth, gridHeight, moves, goal, holes,
                                                    coloredFields, initialPineconesPositions, pineconesPointsGenerator,
                                                    frozenItems, mudItems, emptyFields, stumps, orderedClovers, isGrayscale, ordersToCollect, stonedClovers, averagePointsPerMove));
        clearAllVectors();





        level = 24;
        numberOfColors = 5;
        // The width is 7 here, so x runs from 0 to 6 and the centre column is x = 3. Every
        // coordinate in this block stays within that range.
        gridWidth = 7;
        gridHeight = 8;
        moves = 28;
        isGrayscale = false;
        averagePointsPerMove = 300;
        goal = 2;
        task_string = TASKS_STRING[(int)goal];
        // The ten holes form two T shapes on the centre column, mirrored under y → 7 − y. One is
        // (3,0), (3,1) with the bar (2,2), (3,2), (4,2); the other is (3,7), (3,6) with the bar
        // (2,5), (3,5), (4,5).
        holes.Add(new Vector2(2, 2));
        holes.Add(new Vector2(3, 2));
        holes.Add(new Vector2(4, 2));
        holes.Add(new Vector2(3, 0));
        holes.Add(new Vector2(3, 1));
        holes.Add(new Vector2(2, 5));
        holes.Add(new Vector2(3, 5));
        holes.Add(new Vector2(4, 5));
        holes.Add(new Vector2(3, 6));
        holes.Add(new Vector2(3, 7));

        // Frozen cells cover x = 0, 1, 5 and 6 on rows 3 and 4. On those rows x = 2..4 stays open,
        // and none of those cells are holes.
        frozenItems.Add(new Vector2(0, 3));
        frozenItems.Add(new Vector2(1, 3));
        frozenItems.Add(new Vector2(5, 3));
        frozenItems.Add(new Vector2(6, 3));
        frozenItems.Add(new Vector2(0, 4));
        frozenItems.Add(new Vector2(1, 4));
        frozenItems.Add(new Vector2(5, 4));
        frozenItems.Add(new Vector2(6, 4));

        // Four pinecones sit on row 7, two on each side of the hole at (3,7). (2,7) and (4,7)
        // remain ordinary cells.
        initialPineconesPositions.Add(new Vector3(0, 7, 0));
        initialPineconesPositions.Add(new Vector3(1, 7, 0));
        initialPineconesPositions.Add(new Vector3(5, 7, 0));
        initialPineconesPositions.Add(new Vector3(6, 7, 0));
        tableInitialisers.Add(new TableInitialiser(level, numberOfColors, gridWidth, gridHeight, moves, goal, holes,
                                                    coloredFields, initialPineconesPositions, pineconesPointsGenerator,
                                                    frozenItems, mudItems, emptyFields, stumps, orderedClovers, isGrayscale, ordersToCollect, stonedClovers, averagePointsPerMove));
        clearAllVectors();






        level = 25;
        numberOfColors = 6;
        gridWidth = 8;
        gridHeight = 8;
        moves = ACHIEVMENT_CLEAR_THE_MUD_LIMIT;
        isGrayscale = false;
        averagePointsPerMove = 200;
        goal = 4;
        task_string = TASKS_STRING[(int)goal];
        // There are sixteen holes: the four corners, (3,1), (4,1), (2,2) and (5,2), and two 2x2
        // blocks at x = 1..2 and x = 5..6 on rows 4..5.
        holes.Add(new Vector2(0, 0));
        holes.Add(new Vector2(7, 0));
        holes.Add(new Vector2(0, 7));
        holes.Add(new Vector2(7, 7));
        holes.Add(new Vector2(2, 2));
        holes.Add(new Vector2(5, 2));
        holes.Add(new Vector2(3, 1));
        holes.Add(new Vector2(4, 1));

        holes.Add(new Vector2(1, 4));
        holes.Add(new Vector2(2, 4));
        holes.Add(new Vector2(1, 5));
        holes.Add(new Vector2(2, 5));
        holes.Add(new Vector2(5, 4));
        holes.Add(new Vector2(6, 4));
        holes.Add(new Vector2(5, 5));
        holes.Add(new Vector2(6, 5));

        // The eight frozen cells form a diamond: (3,2) and (4,2) on row 2, the run (2,3)..(5,3) on
        // row 3, and (3,4) and (4,4) on row 4.
        frozenItems.Add(new Vector2(3, 2));
        frozenItems.Add(new Vector2(4, 2));
        frozenItems.Add(new Vector2(2, 3));
        frozenItems.Add(new Vector2(3, 3));
        frozenItems.Add(new Vector2(4, 3));
        frozenItems.Add(new Vector2(5, 3));
        frozenItems.Add(new Vector2(3, 4));
        frozenItems.Add(new Vector2(4, 4));

        // There are four orders, all with first component 20 and second components 1, 8, 2 and 4.
        ordersToCollect.Add(new Vector3(20, 1, 0));
        ordersToCollect.Add(new Vector3(20, 8, 0));
        ordersToCollect.Add(new Vector3(20, 2, 0));
        ordersToCollect.Add(new Vector3(20, 4, 0));
        tableInitialisers.Add(new TableInitialiser(level, numberOfColors, gridWidth, gridHeight, moves, goal, holes,
                                                    coloredFields, initialPineconesPositions, pineconesPointsGenerator,
                                                    frozenItems, mudItems, emptyFields, stumps, orderedClovers, isGrayscale, ordersToCollect, stonedClovers, averagePointsPerMove));
        clearAllVectors();





        level = 26;
        numberOfColors = 5;
        // This is a 7x7 board, so every coordinate is in 0..6. This block and the width-7 block
        // above are the only ones here that are not 8x8.
        gridWidth = 7;
        gridHeight = 7;
        moves = 12;
        isGrayscale = false;
        averagePointsPerMove = 200;
        goal = 3;
        task_string = TASKS_STRING[(int)goal];
        // There are thirteen holes. They follow the first block's edge pattern scaled to width 7:
        // the corners, x = 2 and 4 on rows 0 and 6, and y = 2 and 4 on columns 0 and 6. A single
        // centre hole sits at (3,3).
        holes.Add(new Vector2(0, 0));
        holes.Add(new Vector2(2, 0));
        holes.Add(new Vector2(4, 0));
        holes.Add(new Vector2(6, 0));
        holes.Add(new Vector2(0, 6));
        holes.Add(new Vector2(2, 6));
        holes.Add(new Vector2(4, 6));
        holes.Add(new Vector2(6, 6));
        holes.Add(new Vector2(0, 2));
        holes.Add(new Vector2(6, 2));
        holes.Add(new Vector2(0, 4));
        holes.Add(new Vector2(6, 4));
        holes.Add(new Vector2(3, 3));

        // Every mud entry here has third component 4. These three cells are (2,4), (3,4) and
        // (4,4), one row past the centre hole.
        mudItems.Add(new Vector3(2, 4, 4));
        mudItems.Add(new Vector3(3, 4, 4));
        mudItems.Add(new Vector3(4, 4, 4));

        // Row 0 ends up fully covered, with holes at x = 0, 2, 4, 6 and mud at x = 1, 3, 5,
        // filling all seven cells of width 7.
        mudItems.Add(new Vector3(1, 0, 4));
        mudItems.Add(new Vector3(3, 0, 4));
        mudItems.Add(new Vector3(5, 0, 4));

        // All seven cells of row 1, from x = 0 to 6, get mud.
        mudItems.Add(new Vector3(0, 1, 4));
        mudItems.Add(new Vector3(1, 1, 4));
        mudItems.Add(new Vector3(2, 1, 4));
        mudItems.Add(new Vector3(3, 1, 4));
        mudItems.Add(new Vector3(4, 1, 4));
        mudItems.Add(new Vector3(5, 1, 4));
        mudItems.Add(new Vector3(6, 1, 4));
        tableInitialisers.Add(new TableInitialiser(level, numberOfColors, gridWidth, gridHeight, moves, goal, holes,
                                                    coloredFields, initialPineconesPositions, pineconesPointsGenerator,
                                                    frozenItems, mudItems, emptyFields, stumps, orderedClovers, isGrayscale, ordersToCollect, stonedClovers, averagePointsPerMove));
        clearAllVectors();






        level = 27;
        numberOfColors = 6;
        gridWidth = 8;
        gridHeight = 8;
        moves = ACHIEVMENT_DROP_THE_PINECONES_LIMIT;
        isGrayscale = false;
        averagePointsPerMove = 450;
        goal = 0;
        task_string = TASKS_STRING[(int)goal];
        // There are fourteen holes, all on rows 0, 1, 6 and 7. Three-cell L shapes sit at the
        // (0,0) and (7,0) corners, and vertical pairs at x = 0, 2, 5 and 7 cover rows 6..7.
        holes.Add(new Vector2(0, 0));
        holes.Add(new Vector2(1, 0));
        holes.Add(new Vector2(0, 1));
        holes.Add(new Vector2(6, 0));
        holes.Add(new Vector2(7, 0));
        holes.Add(new Vector2(7, 1));
        holes.Add(new Vector2(0, 6));
        holes.Add(new Vector2(0, 7));
        holes.Add(new Vector2(2, 6));
        holes.Add(new Vector2(2, 7));
        holes.Add(new Vector2(5, 6));
        holes.Add(new Vector2(5, 7));
        holes.Add(new Vector2(7, 6));
        holes.Add(new Vector2(7, 7));

        // Columns x = 3 and 4 are frozen for y = 0..6, giving fourteen cells in all.
        frozenItems.Add(new Vector2(3, 0));
        frozenItems.Add(new Vector2(3, 1));
        frozenItems.Add(new Vector2(3, 2));
        frozenItems.Add(new Vector2(3, 3));
        frozenItems.Add(new Vector2(3, 4));
        frozenItems.Add(new Vector2(3, 5));
        frozenItems.Add(new Vector2(3, 6));

        frozenItems.Add(new Vector2(4, 0));
        frozenItems.Add(new Vector2(4, 1));
        frozenItems.Add(new Vector2(4, 2));
        frozenItems.Add(new Vector2(4, 3));
        frozenItems.Add(new Vector2(4, 4));
        frozenItems.Add(new Vector2(4, 5));
        frozenItems.Add(new Vector2(4, 6));

        // Stoned clovers, each with third component 128, take x = 1, 3, 4 and 6 of row 7. With the
        // row 7 holes at x = 0, 2, 5 and 7, all eight cells of that row are covered, and (3,7) and
        // (4,7) cap the two frozen columns. This is the only block here that adds to
        // stonedClovers.
        stonedClovers.Add(new Vector3(1, 7, 128));
        stonedClovers.Add(new Vector3(3, 7, 128));
        stonedClovers.Add(new Vector3(4, 7, 128));
        stonedClovers.Add(new Vector3(6, 7, 128));
        tableInitialisers.Add(new TableInitialiser(level, numberOfColors, gridWidth, gridHeight, moves, goal, holes,
                                                    coloredFields, initialPineconesPositions, pineconesPointsGenerator,
                                                    frozenItems, mudItems, emptyFields, stumps, orderedClovers, isGrayscale, ordersToCollect, stonedClovers, averagePointsPerMove));
        clearAllVectors();






        level = 28;
        numberOfColors = 5;
        gridWidth = 8;
        gridHeight = 8;
        moves = 13;
        isGrayscale = false;
        averagePointsPerMove = 300;
        goal = 3;
        task_string = TASKS_STRING[(int)goal];
        // There are fourteen holes: the four corners, vertical pairs at x = 2 and 5 on rows 1..2
        // and 4..5, and (3,3) and (4,3) in the middle.
        holes.Add(new Vector2(0, 0));
        holes.Add(new Vector2(0, 7));
        holes.Add(new Vector2(7, 0));
        holes.Add(new Vector2(7, 7));

        holes.Add(new Vector2(2, 1));
        holes.Add(new Vector2(2, 2));

        holes.Add(new Vector2(2, 4));
        holes.Add(new Vector2(2, 5));

        holes.Add(new Vector2(5, 1));
        holes.Add(new Vector2(5, 2));

        holes.Add(new Vector2(5, 4));
        holes.Add(new Vector2(5, 5));

        holes.Add(new Vector2(3, 3));
        holes.Add(new Vector2(4, 3));

        // Mud, with third component 8 in every entry, rings the middle holes. (3,2) and (4,2) sit
        // on row 2, (3,4) and (4,4) on row 4, and (2,3) and (5,3) at the two ends of row 3.
        mudItems.Add(new Vector3(3, 2, 8));
        mudItems.Add(new Vector3(4, 2, 8));

        mudItems.Add(new Vector3(3, 4, 8));
        mudItems.Add(new Vector3(4, 4, 8));

        mudItems.Add(new Vector3(2, 3, 8));
        mudItems.Add(new Vector3(5, 3, 8));

        // Frozen cells sit one step further out than the mud. (3,1) and (4,1) lie past the row 2
        // mud, (3,5) and (4,5) past the row 4 mud, and (1,3) and (6,3) past (2,3) and (5,3).
        frozenItems.Add(new Vector2(3, 1));
        frozenItems.Add(new Vector2(4, 1));

        frozenItems.Add(new Vector2(3, 5));
        frozenItems.Add(new Vector2(4, 5));

        frozenItems.Add(new Vector2(1, 3));
        frozenItems.Add(new Vector2(6, 3));
        tableInitialisers.Add(new TableInitialiser(level, numberOfColors, gridWidth, gridHeight, moves, goal, holes,
                                                    coloredFields, initialPineconesPositions, pineconesPointsGenerator,
                                                    frozenItems, mudItems, emptyFields, stumps, orderedClovers, isGrayscale, ordersToCollect, stonedClovers, averagePointsPerMove));
        clearAllVectors();






        level = 29;
        numberOfColors = 6;
        gridWidth = 8;
        gridHeight = 8;
        moves = 28;
        isGrayscale = false;
        averagePointsPerMove = 250;
        goal = 4;
        task_string = TASKS_STRING[(int)goal];
        // There are twelve holes in four three-cell L shapes, one per quadrant. For example,
        // (2,1), (1,2) and (2,2) mirror to (5,1), (6,2) and (5,2) under x → 7 − x.
        holes.Add(new Vector2(2, 1));
        holes.Add(new Vector2(1, 2));
        holes.Add(new Vector2(2, 2));

        holes.Add(new Vector2(1, 5));
        holes.Add(new Vector2(2, 5));
        holes.Add(new Vector2(2, 6));

        holes.Add(new Vector2(5, 1));
        holes.Add(new Vector2(5, 2));
        holes.Add(new Vector2(6, 2));

        holes.Add(new Vector2(5, 5));
        holes.Add(new Vector2(6, 5));
        holes.Add(new Vector2(5, 6));

        // There are sixteen frozen cells in four 2x2 blocks: x = 3..4 on rows 1..2 and 5..6, and x
        // = 1..2 and 5..6 on rows 3..4. The centre 2x2 from (3,3) to (4,4) is neither hole nor
        // frozen.
        frozenItems.Add(new Vector2(3, 1));
        frozenItems.Add(new Vector2(4, 1));

        frozenItems.Add(new Vector2(3, 2));
        frozenItems.Add(new Vector2(4, 2));

        frozenItems.Add(new Vector2(3, 5));
        frozenItems.Add(new Vector2(4, 5));

        frozenItems.Add(new Vector2(3, 6));
        frozenItems.Add(new Vector2(4, 6));

        frozenItems.Add(new Vector2(1, 3));
        frozenItems.Add(new Vector2(2, 3));

        frozenItems.Add(new Vector2(1, 4));
        frozenItems.Add(new Vector2(2, 4));

        frozenItems.Add(new Vector2(5, 3));
        frozenItems.Add(new Vector2(6, 3));

        frozenItems.Add(new Vector2(5, 4));
        frozenItems.Add(new Vector2(6, 4));

        // This is the only block here whose orders use different first components. Those with
        // second components 2 and 16 have 10, and those with 32 and 4 have 20.
        ordersToCollect.Add(new Vector3(10, 2, 0));
        ordersToCollect.Add(new Vector3(10, 16, 0));
        ordersToCollect.Add(new Vector3(20, 32, 0));
        ordersToCollect.Add(new Vector3(20, 4, 0));
        tableInitialisers.Add(new TableInitialiser(level, numberOfColors, gridWidth, gridHeight, moves, goal, holes,
                                                    coloredFields, initialPineconesPositions, pineconesPointsGenerator,
                                                    frozenItems, mudItems, emptyFields, stumps, orderedClovers, isGrayscale, ordersToCollect, stonedClovers, averagePointsPerMove));
        clearAllVectors();





        level = ACHIEVMENT_CLEAR_THE_MUD_LIMIT;
        numberOfColors = 4;
        gridWidth = 8;
        gridHeight = 8;
        moves = IS_SPECIAL_BLOCKER_THREE_LAYERS;
        isGrayscale = false;
        averagePointsPerMove = 350;
        goal = 2;
        task_string = TASKS_STRING[(int)goal];
        // There are ten holes, five on each of rows 2 and 5, running from x = 3 to the x = 7 edge.
        holes.Add(new Vector2(3, 2));
        holes.Add(new Vector2(4, 2));
        holes.Add(new Vector2(5, 2));
        holes.Add(new Vector2(6, 2));
        holes.Add(new Vector2(7, 2));

        holes.Add(new Vector2(3, 5));
        holes.Add(new Vector2(4, 5));
        holes.Add(new Vector2(5, 5));
        holes.Add(new Vector2(6, 5));
        holes.Add(new Vector2(7, 5));

        // Frozen cells cover x = 4..7 on rows 0 and 1 (8 cells) and x = 5..7 on rows 3 and 4 (6
        // cells), all on the high-x side.
        frozenItems.Add(new Vector2(4, 0));
        frozenItems.Add(new Vector2(5, 0));
        frozenItems.Add(new Vector2(6, 0));
        frozenItems.Add(new Vector2(7, 0));

        frozenItems.Add(new Vector2(4, 1));
        frozenItems.Add(new Vector2(5, 1));
        frozenItems.Add(new Vector2(6, 1));
        frozenItems.Add(new Vector2(7, 1));

        frozenItems.Add(new Vector2(5, 3));
        frozenItems.Add(new Vector2(6, 3));
        frozenItems.Add(new Vector2(7, 3));

        frozenItems.Add(new Vector2(5, 4));
        frozenItems.Add(new Vector2(6, 4));
        frozenItems.Add(new Vector2(7, 4));

        // Six pinecones fill the 3x2 block at x = 5..7, y = 6..7, next to the row 5 holes at the
        // same x values.
        initialPineconesPositions.Add(new Vector3(5, 7, 0));
        initialPineconesPositions.Add(new Vector3(6, 7, 0));
        initialPineconesPositions.Add(new Vector3(7, 7, 0));

        initialPineconesPositions.Add(new Vector3(5, 6, 0));
        initialPineconesPositions.Add(new Vector3(6, 6, 0));
        initialPineconesPositions.Add(new Vector3(7, 6, 0));
        tableInitialisers.Add(new TableInitialiser(level, numberOfColors, gridWidth, gridHeight, moves, goal, holes,
                                                    coloredFields, initialPineconesPositions, pineconesPointsGenerator,
                                                    frozenItems, mudItems, emptyFields, stumps, orderedClovers, isGrayscale, ordersToCollect, stonedClovers, averagePointsPerMove));
        // This also runs after the final constructor call, so whatever runs next starts with the
        // shared collections in the same state as they are between blocks.
        clearAllVectors();
    }
}
