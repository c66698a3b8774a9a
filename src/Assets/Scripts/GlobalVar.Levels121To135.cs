/*
 * Builds the level definitions for levels 121 to 135 and appends one TableInitialiser per level to
 * the shared tableInitialisers list, in level order. For each level it assigns the shared static
 * scalars (level, colours, goal, moves, grid size, grayscale flag, average points), adds that
 * level's cells to shared collections such as holes, mudItems, frozenItems, stumps, coloredFields,
 * stonedClovers and ordersToCollect, passes all of them to the constructor, then calls
 * clearAllVectors. Levels depend on that order: set and add first, construct next, clear last, or
 * one level's entries would carry into the next one's.
 */
using UnityEngine;

public static partial class GlobalVar 
{

    /// <summary>
    /// Relies on the shared collections already being in the post-clearAllVectors state on entry,
    /// because level 121 adds holes and orders without clearing first. All nine scalars are
    /// reassigned in each of the fifteen levels, so none carry over from one level to the next.
    /// Only the collections depend on the clear call. Coordinates in the shown data stay within
    /// 0..gridWidth-1 and 0..gridHeight-1; for example, level 124 is 7 wide and never uses an x
    /// above 6.
    /// </summary>
    private static void CreateLevelsInfoFrom121To135()
    {
        //Level 121
        level = 121;
        
        // Level 121 is an 8x8 board with four colours and goal 4. It has 24 holes and a single
        // order entry, and it adds nothing to any other collection.
        numberOfColors = 4;
        goal = 4;
        // goal is cast to int and used as an array index, so TASKS_STRING must have an entry at
        // every goal used here: 0, 2, 3 and 4. A goal beyond the array's length would throw at
        // this line.
        task_string = TASKS_STRING[(int)goal];
        moves = POINTS_FOR_SIDE_EFFECT;
        gridWidth = 8;
        gridHeight = 8;
        isGrayscale = false;
        averagePointsPerMove = 430;
        //holes
        holes.Add(new Vector2(0, 7));
        // The holes are mirror-symmetric around the vertical centre line: each (x, y) has a
        // partner (7 - x, y). For example, (1, 6) pairs with (6, 6) and (3, 4) with (4, 4), which
        // gives a lattice of open cells across the 8x8 grid.
        holes.Add(new Vector2(7, 7));
        holes.Add(new Vector2(1, 6));
        holes.Add(new Vector2(3, 6));
        holes.Add(new Vector2(4, 6));
        holes.Add(new Vector2(6, 6));
        holes.Add(new Vector2(2, 5));
        holes.Add(new Vector2(5, 5));
        holes.Add(new Vector2(1, 4));
        holes.Add(new Vector2(3, 4));
        holes.Add(new Vector2(4, 4));
        holes.Add(new Vector2(6, 4));
        holes.Add(new Vector2(1, 3));
        holes.Add(new Vector2(3, 3));
        holes.Add(new Vector2(4, 3));
        holes.Add(new Vector2(6, 3));
        holes.Add(new Vector2(2, 2));
        holes.Add(new Vector2(5, 2));
        holes.Add(new Vector2(1, 1));
        holes.Add(new Vector2(3, 1));
        holes.Add(new Vector2(4, 1));
        holes.Add(new Vector2(6, 1));
        holes.Add(new Vector2(0, 0));
        holes.Add(new Vector2(7, 0));
        //ordersToCollect
        ordersToCollect.Add(new Vector3(12, 255, 15));


        // Arguments are positional and must stay in this exact order for every level. Every
        // collection is passed even when the level added nothing to it, so the empty ones reach
        // the constructor as they stand after the previous clear.
        tableInitialisers.Add(new TableInitialiser(level, numberOfColors, gridWidth, gridHeight, moves, goal,
                                                    holes, coloredFields, initialPineconesPositions, pineconesPointsGenerator,
                                                    frozenItems, mudItems, emptyFields, stumps, orderedClovers, isGrayscale, ordersToCollect, stonedClovers, averagePointsPerMove));
        
        // The constructor has just received these same list objects, so any change to what
        // clearAllVectors does to them must take that sharing into account. The next level's Add
        // calls follow directly after this call.
        clearAllVectors();

        //Level 122
        level = 122;

        // Level 122 is 8x8 with four colours and goal 3. It combines 20 holes with 24 mud items.
        numberOfColors = 4;
        goal = 3;
        task_string = TASKS_STRING[(int)goal];
        moves = START_ENABLING_CLOVER_GIFT_TUTORIAL_ON_LEVEL;
        gridWidth = 8;
        gridHeight = 8;
        isGrayscale = false;
        averagePointsPerMove = 500;
        //holes
        holes.Add(new Vector2(2, 7));
        // Columns 2 and 5 are holed from top to bottom except rows 3 and 4, and rows 5 and 2 are
        // holed across the full width. Together they cut the board into a centre block and four
        // side pockets.
        holes.Add(new Vector2(5, 7));
        holes.Add(new Vector2(2, 6));
        holes.Add(new Vector2(5, 6));
        holes.Add(new Vector2(0, 5));
        holes.Add(new Vector2(1, 5));
        holes.Add(new Vector2(2, 5));
        holes.Add(new Vector2(5, 5));
        holes.Add(new Vector2(6, 5));
        holes.Add(new Vector2(7, 5));
        holes.Add(new Vector2(0, 2));
        holes.Add(new Vector2(1, 2));
        holes.Add(new Vector2(2, 2));
        holes.Add(new Vector2(5, 2));
        holes.Add(new Vector2(6, 2));
        holes.Add(new Vector2(7, 2));
        holes.Add(new Vector2(2, 1));
        holes.Add(new Vector2(5, 1));
        holes.Add(new Vector2(2, 0));
        holes.Add(new Vector2(5, 0));
        //mudItems
        mudItems.Add(new Vector3(0, 7, 8));
        // Mud covers only columns 0, 1, 6 and 7 in rows 7, 6, 4, 3, 1 and 0: 4 columns × 6 rows =
        // 24 entries, all with third component 8. None of these cells appears in the hole list
        // above.
        mudItems.Add(new Vector3(1, 7, 8));
        mudItems.Add(new Vector3(6, 7, 8));
        mudItems.Add(new Vector3(7, 7, 8));
        mudItems.Add(new Vector3(0, 6, 8));
        mudItems.Add(new Vector3(1, 6, 8));
        mudItems.Add(new Vector3(6, 6, 8));
        mudItems.Add(new Vector3(7, 6, 8));
        mudItems.Add(new Vector3(0, 4, 8));
        mudItems.Add(new Vector3(1, 4, 8));
        mudItems.Add(new Vector3(6, 4, 8));
        mudItems.Add(new Vector3(7, 4, 8));
        mudItems.Add(new Vector3(0, 3, 8));
        mudItems.Add(new Vector3(1, 3, 8));
        mudItems.Add(new Vector3(6, 3, 8));
        mudItems.Add(new Vector3(7, 3, 8));
        mudItems.Add(new Vector3(0, 1, 8));
        mudItems.Add(new Vector3(1, 1, 8));
        mudItems.Add(new Vector3(6, 1, 8));
        mudItems.Add(new Vector3(7, 1, 8));
        mudItems.Add(new Vector3(0, 0, 8));
        mudItems.Add(new Vector3(1, 0, 8));
        mudItems.Add(new Vector3(6, 0, 8));
        mudItems.Add(new Vector3(7, 0, 8));


        tableInitialisers.Add(new TableInitialiser(level, numberOfColors, gridWidth, gridHeight, moves, goal,
                                                    holes, coloredFields, initialPineconesPositions, pineconesPointsGenerator,
                                                    frozenItems, mudItems, emptyFields, stumps, orderedClovers, isGrayscale, ordersToCollect, stonedClovers, averagePointsPerMove));
        
        clearAllVectors();

        //Level 123
        level = 123;

        // Level 123 is 8x8 with goal 4 and 28 moves. It has no holes, and its blockers come from
        // frozen items and coloured fields instead.
        numberOfColors = 4;
        goal = 4;
        task_string = TASKS_STRING[(int)goal];
        moves = 28;
        gridWidth = 8;
        gridHeight = 8;
        isGrayscale = false;
        averagePointsPerMove = 500;
        //frozenItems
        frozenItems.Add(new Vector2(3, 7));
        // Rows 0 and 1 are frozen across all eight columns (16 entries). Four more entries sit at
        // (3, 7), (4, 7), (2, 2) and (5, 2), for 20 in total.
        frozenItems.Add(new Vector2(4, 7));
        frozenItems.Add(new Vector2(2, 2));
        frozenItems.Add(new Vector2(5, 2));
        frozenItems.Add(new Vector2(0, 1));
        frozenItems.Add(new Vector2(1, 1));
        frozenItems.Add(new Vector2(2, 1));
        frozenItems.Add(new Vector2(3, 1));
        frozenItems.Add(new Vector2(4, 1));
        frozenItems.Add(new Vector2(5, 1));
        frozenItems.Add(new Vector2(6, 1));
        frozenItems.Add(new Vector2(7, 1));
        frozenItems.Add(new Vector2(0, 0));
        frozenItems.Add(new Vector2(1, 0));
        frozenItems.Add(new Vector2(2, 0));
        frozenItems.Add(new Vector2(3, 0));
        frozenItems.Add(new Vector2(4, 0));
        frozenItems.Add(new Vector2(5, 0));
        frozenItems.Add(new Vector2(6, 0));
        frozenItems.Add(new Vector2(7, 0));
        //coloredFields
        coloredFields.Add(new ColoredField(new Vector2(0, 7), IS_SPECIAL_BLOCKER_THREE_LAYERS));
        // Four corner-area cells get IS_SPECIAL_BLOCKER_THREE_LAYERS and four inner cells get
        // IS_SPECIAL_T. Both sets are mirror pairs about the vertical centre, for example (2, 4)
        // and (5, 4).
        coloredFields.Add(new ColoredField(new Vector2(7, 7), IS_SPECIAL_BLOCKER_THREE_LAYERS));
        coloredFields.Add(new ColoredField(new Vector2(1, 6), IS_SPECIAL_BLOCKER_THREE_LAYERS));
        coloredFields.Add(new ColoredField(new Vector2(6, 6), IS_SPECIAL_BLOCKER_THREE_LAYERS));
        coloredFields.Add(new ColoredField(new Vector2(2, 4), IS_SPECIAL_T));
        coloredFields.Add(new ColoredField(new Vector2(5, 4), IS_SPECIAL_T));
        coloredFields.Add(new ColoredField(new Vector2(3, 2), IS_SPECIAL_T));
        coloredFields.Add(new ColoredField(new Vector2(4, 2), IS_SPECIAL_T));
        //ordersToCollect
        ordersToCollect.Add(new Vector3(10, 16, 15));
        // Two order entries differ only in their second component, 16 and 32. Their first and
        // third components (10 and 15) are the same.
        ordersToCollect.Add(new Vector3(10, 32, 15));


        tableInitialisers.Add(new TableInitialiser(level, numberOfColors, gridWidth, gridHeight, moves, goal,
                                                    holes, coloredFields, initialPineconesPositions, pineconesPointsGenerator,
                                                    frozenItems, mudItems, emptyFields, stumps, orderedClovers, isGrayscale, ordersToCollect, stonedClovers, averagePointsPerMove));
        clearAllVectors();

        //Level 124
        level = 124;

        // Level 124 uses a 7-wide, 8-high grid with five colours and goal 2. It is one of two
        // levels here that set initial pinecones, the other being level 130.
        numberOfColors = 5;
        goal = 2;
        task_string = TASKS_STRING[(int)goal];
        moves = IS_SPECIAL_BLOCKER_THREE_LAYERS;

        gridWidth = 7;
        gridHeight = 8;
        isGrayscale = false;
        averagePointsPerMove = 425;
        //holes
        holes.Add(new Vector2(0, 7));
        // With a width of 7 the last column is x = 6, so these four entries are exactly the four
        // corners of the 7x8 board.
        holes.Add(new Vector2(6, 7));
        holes.Add(new Vector2(0, 0));
        holes.Add(new Vector2(6, 0));
        //frozenItems
        frozenItems.Add(new Vector2(0, 4));
        // The frozen cells alternate across rows 4, 3 and 2. Even x values are used on rows 4 and
        // 2, and odd x values (1, 3, 5) on row 3, giving 4 + 3 + 4 = 11 entries.
        frozenItems.Add(new Vector2(2, 4));
        frozenItems.Add(new Vector2(4, 4));
        frozenItems.Add(new Vector2(6, 4));
        frozenItems.Add(new Vector2(1, 3));
        frozenItems.Add(new Vector2(3, 3));
        frozenItems.Add(new Vector2(5, 3));
        frozenItems.Add(new Vector2(0, 2));
        frozenItems.Add(new Vector2(2, 2));
        frozenItems.Add(new Vector2(4, 2));
        frozenItems.Add(new Vector2(6, 2));
        //initialPineconesPositions
        initialPineconesPositions.Add(new Vector3(1, 7, 0));
        // All four pinecones start in row 7 with third component 0. They are listed in the order x
        // = 1, 5, 3, 4, and that order is kept in the list handed to the constructor.
        initialPineconesPositions.Add(new Vector3(5, 7, 0));
        initialPineconesPositions.Add(new Vector3(3, 7, 0));
        initialPineconesPositions.Add(new Vector3(4, 7, 0));
        //stumps
        stumps.Add(new Vector3(1, 2, 4));
        // The stump third component grows toward row 0: 4 on row 2, 8 on row 1 and 16 on row 0.
        // The row 0 stumps sit at x = 2 and 4, between the odd-x stumps of the rows above.
        stumps.Add(new Vector3(3, 2, 4));
        stumps.Add(new Vector3(5, 2, 4));
        stumps.Add(new Vector3(1, 1, 8));
        stumps.Add(new Vector3(3, 1, 8));
        stumps.Add(new Vector3(5, 1, 8));
        stumps.Add(new Vector3(2, 0, 16));
        stumps.Add(new Vector3(4, 0, 16));


        tableInitialisers.Add(new TableInitialiser(level, numberOfColors, gridWidth, gridHeight, moves, goal,
                                                    holes, coloredFields, initialPineconesPositions, pineconesPointsGenerator,
                                                    frozenItems, mudItems, emptyFields, stumps, orderedClovers, isGrayscale, ordersToCollect, stonedClovers, averagePointsPerMove));
        
        clearAllVectors();

        //Level 125
        level = 125;

        // Level 125 is 8x8 with goal 4 and 26 moves. It has corner holes, a 6-cell stump block,
        // coloured fields and four orders.
        numberOfColors = 4;
        goal = 4;
        task_string = TASKS_STRING[(int)goal];
        moves = 26;
        gridWidth = 8;
        gridHeight = 8;
        isGrayscale = false;
        averagePointsPerMove = 500;
        //holes
        holes.Add(new Vector2(0, 7));
        holes.Add(new Vector2(7, 7));
        holes.Add(new Vector2(0, 0));
        holes.Add(new Vector2(7, 0));
        //stumps
        stumps.Add(new Vector3(2, 3, 16));
        // Every stump here has third component 16. Rows 3 and 2 form a U shape: only x = 2 and 5
        // on row 3, and x = 2 to 5 on row 2, which leaves (3, 3) and (4, 3) free for coloured
        // fields.
        stumps.Add(new Vector3(5, 3, 16));
        stumps.Add(new Vector3(2, 2, 16));
        stumps.Add(new Vector3(3, 2, 16));
        stumps.Add(new Vector3(4, 2, 16));
        stumps.Add(new Vector3(5, 2, 16));
        //coloredFields
        coloredFields.Add(new ColoredField(new Vector2(3, 4), IS_SPECIAL_BLOCKER_THREE_LAYERS));
        // The coloured fields come in horizontal pairs, with the three-layer blocker on the left
        // cell and IS_SPECIAL_T on the right. Two pairs are stacked above the stumps at x = 3 and
        // 4, and the third pair sits on row 7 at x = 1 and 6.
        coloredFields.Add(new ColoredField(new Vector2(4, 4), IS_SPECIAL_T));
        coloredFields.Add(new ColoredField(new Vector2(3, 3), IS_SPECIAL_BLOCKER_THREE_LAYERS));
        coloredFields.Add(new ColoredField(new Vector2(4, 3), IS_SPECIAL_T));
        coloredFields.Add(new ColoredField(new Vector2(1, 7), IS_SPECIAL_BLOCKER_THREE_LAYERS));
        coloredFields.Add(new ColoredField(new Vector2(6, 7), IS_SPECIAL_T));
        //ordersToCollect
        ordersToCollect.Add(new Vector3(5, 1, 15));
        // The four entries share first component 5 and third component 15, and their second
        // components are 1, 8, 2 and 4. Levels 127 and 129 reuse the same set of second components
        // in different orders.
        ordersToCollect.Add(new Vector3(5, 8, 15));
        ordersToCollect.Add(new Vector3(5, 2, 15));
        ordersToCollect.Add(new Vector3(5, 4, 15));


        tableInitialisers.Add(new TableInitialiser(level, numberOfColors, gridWidth, gridHeight, moves, goal,
                                                    holes, coloredFields, initialPineconesPositions, pineconesPointsGenerator,
                                                    frozenItems, mudItems, emptyFields, stumps, orderedClovers, isGrayscale, ordersToCollect, stonedClovers, averagePointsPerMove));
        clearAllVectors();

        //Level 126
        level = 126;

        // Level 126 is a 7-wide, 8-high board with five colours and goal 3. Mud covers half of its
        // cells.
        numberOfColors = 5;
        goal = 3;
        task_string = TASKS_STRING[(int)goal];
        moves = 26;
        gridWidth = 7;
        gridHeight = 8;
        isGrayscale = false;
        averagePointsPerMove = 430;
        //mudItems
        mudItems.Add(new Vector3(0, 7, 8));
        // Mud sits on every cell where x + y is odd, for example (0, 7) gives 7 and (1, 0) gives
        // 1. On a 7x8 board that is 56 / 2 = 28 entries, each with third component 8.
        mudItems.Add(new Vector3(2, 7, 8));
        mudItems.Add(new Vector3(4, 7, 8));
        mudItems.Add(new Vector3(6, 7, 8));
        mudItems.Add(new Vector3(1, 6, 8));
        mudItems.Add(new Vector3(3, 6, 8));
        mudItems.Add(new Vector3(5, 6, 8));
        mudItems.Add(new Vector3(0, 5, 8));
        mudItems.Add(new Vector3(2, 5, 8));
        mudItems.Add(new Vector3(4, 5, 8));
        mudItems.Add(new Vector3(6, 5, 8));
        mudItems.Add(new Vector3(1, 4, 8));
        mudItems.Add(new Vector3(3, 4, 8));
        mudItems.Add(new Vector3(5, 4, 8));
        mudItems.Add(new Vector3(0, 3, 8));
        mudItems.Add(new Vector3(2, 3, 8));
        mudItems.Add(new Vector3(4, 3, 8));
        mudItems.Add(new Vector3(6, 3, 8));
        mudItems.Add(new Vector3(1, 2, 8));
        mudItems.Add(new Vector3(3, 2, 8));
        mudItems.Add(new Vector3(5, 2, 8));
        mudItems.Add(new Vector3(0, 1, 8));
        mudItems.Add(new Vector3(2, 1, 8));
        mudItems.Add(new Vector3(4, 1, 8));
        mudItems.Add(new Vector3(6, 1, 8));
        mudItems.Add(new Vector3(1, 0, 8));
        mudItems.Add(new Vector3(3, 0, 8));
        mudItems.Add(new Vector3(5, 0, 8));
        //coloredFields
        coloredFields.Add(new ColoredField(new Vector2(0, 6), IS_SPECIAL_T));
        // Every coloured field has x + y even, for example (2, 6) gives 8, so none of them
        // overlaps a mud cell. The eight fields fill the even-x cells of rows 6 and 2.
        coloredFields.Add(new ColoredField(new Vector2(2, 6), IS_SPECIAL_T));
        coloredFields.Add(new ColoredField(new Vector2(4, 6), IS_SPECIAL_T));
        coloredFields.Add(new ColoredField(new Vector2(6, 6), IS_SPECIAL_T));
        coloredFields.Add(new ColoredField(new Vector2(0, 2), IS_SPECIAL_T));
        coloredFields.Add(new ColoredField(new Vector2(2, 2), IS_SPECIAL_T));
        coloredFields.Add(new ColoredField(new Vector2(4, 2), IS_SPECIAL_T));
        coloredFields.Add(new ColoredField(new Vector2(6, 2), IS_SPECIAL_T));


        tableInitialisers.Add(new TableInitialiser(level, numberOfColors, gridWidth, gridHeight, moves, goal,
                                                    holes, coloredFields, initialPineconesPositions, pineconesPointsGenerator,
                                                    frozenItems, mudItems, emptyFields, stumps, orderedClovers, isGrayscale, ordersToCollect, stonedClovers, averagePointsPerMove));
        clearAllVectors();

        //Level 127
        level = 127;

        // Level 127 is 8x8 with goal 4 and 24 moves. It adds entries to ordersToCollect only, so
        // every other collection reaches the constructor as left by the previous clear.
        numberOfColors = 4;
        goal = 4;
        task_string = TASKS_STRING[(int)goal];
        moves = 24;
        gridWidth = 8;
        gridHeight = 8;
        isGrayscale = false;
        averagePointsPerMove = 475;
        //ordersToCollect
        ordersToCollect.Add(new Vector3(5, 1, 16));
        // These are the same four second components as level 125 in the same order. The third
        // component alternates 16, 15, 16, 15 instead of all 15.
        ordersToCollect.Add(new Vector3(5, 8, 15));
        ordersToCollect.Add(new Vector3(5, 2, 16));
        ordersToCollect.Add(new Vector3(5, 4, 15));


        tableInitialisers.Add(new TableInitialiser(level, numberOfColors, gridWidth, gridHeight, moves, goal,
                                                    holes, coloredFields, initialPineconesPositions, pineconesPointsGenerator,
                                                    frozenItems, mudItems, emptyFields, stumps, orderedClovers, isGrayscale, ordersToCollect, stonedClovers, averagePointsPerMove));
        clearAllVectors();

        //Level 128
        level = 128;
        
        // Level 128 uses goal 0, so task_string reads TASKS_STRING[0]. The board has 24 holes, a
        // 2x2 stump block and 16 stoned clovers.
        numberOfColors = 4;
        goal = 0;
        task_string = TASKS_STRING[(int)goal];
        moves = POINTS_FOR_SIDE_EFFECT;
        gridWidth = 8;
        gridHeight = 8;
        isGrayscale = false;
        averagePointsPerMove = 500;
        //holes
        holes.Add(new Vector2(2, 7));
        // The holes trace a ring around the centre: four cells on rows 7 and 0 (x = 2 to 5), and
        // pairs stepping outward through rows 6, 5, 2 and 1. Rows 4 and 3 are holed only at the
        // edges, x = 0 and 7.
        holes.Add(new Vector2(3, 7));
        holes.Add(new Vector2(4, 7));
        holes.Add(new Vector2(5, 7));
        holes.Add(new Vector2(2, 6));
        holes.Add(new Vector2(5, 6));
        holes.Add(new Vector2(0, 5));
        holes.Add(new Vector2(1, 5));
        holes.Add(new Vector2(6, 5));
        holes.Add(new Vector2(7, 5));
        holes.Add(new Vector2(0, 4));
        holes.Add(new Vector2(7, 4));
        holes.Add(new Vector2(0, 3));
        holes.Add(new Vector2(7, 3));
        holes.Add(new Vector2(0, 2));
        holes.Add(new Vector2(1, 2));
        holes.Add(new Vector2(6, 2));
        holes.Add(new Vector2(7, 2));
        holes.Add(new Vector2(2, 1));
        holes.Add(new Vector2(5, 1));
        holes.Add(new Vector2(2, 0));
        holes.Add(new Vector2(3, 0));
        holes.Add(new Vector2(4, 0));
        holes.Add(new Vector2(5, 0));
        //stumps
        stumps.Add(new Vector3(3, 4, 16));
        // The four stumps fill the central 2x2 square (x 3 to 4, y 3 to 4), each with third
        // component 16.
        stumps.Add(new Vector3(4, 4, 16));
        stumps.Add(new Vector3(3, 3, 16));
        stumps.Add(new Vector3(4, 3, 16));
        //stonedClovers
        stonedClovers.Add(new Vector3(0, 7, 256));
        // Each corner gets a 2x2 block of stoned clovers, all with third component 256. That makes
        // 4 blocks × 4 = 16 entries, and they lie outside the hole ring above.
        stonedClovers.Add(new Vector3(1, 7, 256));
        stonedClovers.Add(new Vector3(0, 6, 256));
        stonedClovers.Add(new Vector3(1, 6, 256));
        stonedClovers.Add(new Vector3(6, 7, 256));
        stonedClovers.Add(new Vector3(7, 7, 256));
        stonedClovers.Add(new Vector3(6, 6, 256));
        stonedClovers.Add(new Vector3(7, 6, 256));
        stonedClovers.Add(new Vector3(0, 0, 256));
        stonedClovers.Add(new Vector3(1, 0, 256));
        stonedClovers.Add(new Vector3(0, 1, 256));
        stonedClovers.Add(new Vector3(1, 1, 256));
        stonedClovers.Add(new Vector3(6, 0, 256));
        stonedClovers.Add(new Vector3(7, 0, 256));
        stonedClovers.Add(new Vector3(6, 1, 256));
        stonedClovers.Add(new Vector3(7, 1, 256));



        tableInitialisers.Add(new TableInitialiser(level, numberOfColors, gridWidth, gridHeight, moves, goal,
                                                    holes, coloredFields, initialPineconesPositions, pineconesPointsGenerator,
                                                    frozenItems, mudItems, emptyFields, stumps, orderedClovers, isGrayscale, ordersToCollect, stonedClovers, averagePointsPerMove));
        clearAllVectors();

        //Level 129
        level = 129;

        // Level 129 is 8x8 with goal 4 and a budget of 35 moves. It has two hole columns and four
        // orders.
        numberOfColors = 4;
        goal = 4;
        task_string = TASKS_STRING[(int)goal];
        moves = 35;
        gridWidth = 8;
        gridHeight = 8;
        isGrayscale = false;
        averagePointsPerMove = 500;
        //holes
        holes.Add(new Vector2(2, 6));
        // Columns 2 and 5 are holed from row 1 to row 6 (12 entries), while rows 0 and 7 stay open
        // in those columns. That splits the board into three vertical lanes joined only at the top
        // and bottom rows.
        holes.Add(new Vector2(5, 6));
        holes.Add(new Vector2(2, 5));
        holes.Add(new Vector2(5, 5));
        holes.Add(new Vector2(2, 4));
        holes.Add(new Vector2(5, 4));
        holes.Add(new Vector2(2, 3));
        holes.Add(new Vector2(5, 3));
        holes.Add(new Vector2(2, 2));
        holes.Add(new Vector2(5, 2));
        holes.Add(new Vector2(2, 1));
        holes.Add(new Vector2(5, 1));
        //ordersToCollect
        ordersToCollect.Add(new Vector3(7, 1, 15));
        // The four orders all use first component 7 and third component 15, with second components
        // 1, 4, 2 and 8.
        ordersToCollect.Add(new Vector3(7, 4, 15));
        ordersToCollect.Add(new Vector3(7, 2, 15));
        ordersToCollect.Add(new Vector3(7, 8, 15));


        tableInitialisers.Add(new TableInitialiser(level, numberOfColors, gridWidth, gridHeight, moves, goal,
                                                    holes, coloredFields, initialPineconesPositions, pineconesPointsGenerator,
                                                    frozenItems, mudItems, emptyFields, stumps, orderedClovers, isGrayscale, ordersToCollect, stonedClovers, averagePointsPerMove));
        clearAllVectors();

        //Level 130
        level = 130;

        // Level 130 is 8x8 with six colours and goal 2. It sets eight pinecones on row 1 and eight
        // stumps on row 0.
        numberOfColors = 6;
        goal = 2;
        task_string = TASKS_STRING[(int)goal];
        moves = IS_SPECIAL_T;

        gridWidth = 8;
        gridHeight = 8;
        isGrayscale = false;
        averagePointsPerMove = 380;
        //initialPineconesPositions
        initialPineconesPositions.Add(new Vector3(0, 1, 0));
        // One pinecone is placed in each column of row 1, with third component 0, listed from x =
        // 0 to 7.
        initialPineconesPositions.Add(new Vector3(1, 1, 0));
        initialPineconesPositions.Add(new Vector3(2, 1, 0));
        initialPineconesPositions.Add(new Vector3(3, 1, 0));
        initialPineconesPositions.Add(new Vector3(4, 1, 0));
        initialPineconesPositions.Add(new Vector3(5, 1, 0));
        initialPineconesPositions.Add(new Vector3(6, 1, 0));
        initialPineconesPositions.Add(new Vector3(7, 1, 0));
        //stumps
        stumps.Add(new Vector3(0, 0, 16));
        // The stumps fill every column of row 0, directly under the pinecone row, each with third
        // component 16.
        stumps.Add(new Vector3(1, 0, 16));
        stumps.Add(new Vector3(2, 0, 16));
        stumps.Add(new Vector3(3, 0, 16));
        stumps.Add(new Vector3(4, 0, 16));
        stumps.Add(new Vector3(5, 0, 16));
        stumps.Add(new Vector3(6, 0, 16));
        stumps.Add(new Vector3(7, 0, 16));


        tableInitialisers.Add(new TableInitialiser(level, numberOfColors, gridWidth, gridHeight, moves, goal,
                                                    holes, coloredFields, initialPineconesPositions, pineconesPointsGenerator,
                                                    frozenItems, mudItems, emptyFields, stumps, orderedClovers, isGrayscale, ordersToCollect, stonedClovers, averagePointsPerMove));
        clearAllVectors();

        //Level 131
        level = 131;

        // Level 131 is 8x8 with five colours, goal 4 and 25 moves. Columns 3 and 4 hold a vertical
        // stack of stumps and stoned clovers.
        numberOfColors = 5;
        goal = 4;
        task_string = TASKS_STRING[(int)goal];
        moves = 25;
        gridWidth = 8;
        gridHeight = 8;
        isGrayscale = false;
        averagePointsPerMove = 400;
        //stumps
        stumps.Add(new Vector3(3, 6, 16));
        // The stumps take the even rows (6, 4, 2, 0) in columns 3 and 4. The stoned clovers below
        // take the odd rows (7, 5, 3, 1), so the two columns alternate between the two kinds all
        // the way down.
        stumps.Add(new Vector3(4, 6, 16));
        stumps.Add(new Vector3(3, 4, 16));
        stumps.Add(new Vector3(4, 4, 16));
        stumps.Add(new Vector3(3, 2, 16));
        stumps.Add(new Vector3(4, 2, 16));
        stumps.Add(new Vector3(3, 0, 16));
        stumps.Add(new Vector3(4, 0, 16));
        //stonedClovers
        stonedClovers.Add(new Vector3(3, 7, 256));
        stonedClovers.Add(new Vector3(4, 7, 256));
        stonedClovers.Add(new Vector3(3, 5, 256));
        stonedClovers.Add(new Vector3(4, 5, 256));
        stonedClovers.Add(new Vector3(3, 3, 256));
        stonedClovers.Add(new Vector3(4, 3, 256));
        stonedClovers.Add(new Vector3(3, 1, 256));
        stonedClovers.Add(new Vector3(4, 1, 256));
        //ordersToCollect
        ordersToCollect.Add(new Vector3(10, 255, 15));
        // This level has two orders, both with second component 255, the same value used by levels
        // 121 and 133. The first and third components differ between the two: 10 and 15, then 8
        // and 16.
        ordersToCollect.Add(new Vector3(8, 255, 16));


        tableInitialisers.Add(new TableInitialiser(level, numberOfColors, gridWidth, gridHeight, moves, goal,
                                                    holes, coloredFields, initialPineconesPositions, pineconesPointsGenerator,
                                                    frozenItems, mudItems, emptyFields, stumps, orderedClovers, isGrayscale, ordersToCollect, stonedClovers, averagePointsPerMove));

        clearAllVectors();

        //Level 132
        level = 132;

        // Level 132 is 8x8 with six colours and goal 3. Mud, coloured fields and stoned clovers
        // together cover every cell of rows 0 to 2.
        numberOfColors = 6;
        goal = 3;
        task_string = TASKS_STRING[(int)goal];
        moves = 25;
        gridWidth = 8;
        gridHeight = 8;
        isGrayscale = false;
        averagePointsPerMove = 400;
        //mudItems
        mudItems.Add(new Vector3(0, 7, 8));
        // Mud fills rows 3 to 7 completely (5 × 8 = 40 entries), then narrows to x = 2 to 5 on row
        // 2 and x = 3 to 4 on rows 1 and 0. That gives 40 + 4 + 2 + 2 = 48 entries, all with third
        // component 8.
        mudItems.Add(new Vector3(1, 7, 8));
        mudItems.Add(new Vector3(2, 7, 8));
        mudItems.Add(new Vector3(3, 7, 8));
        mudItems.Add(new Vector3(4, 7, 8));
        mudItems.Add(new Vector3(5, 7, 8));
        mudItems.Add(new Vector3(6, 7, 8));
        mudItems.Add(new Vector3(7, 7, 8));
        mudItems.Add(new Vector3(0, 6, 8));
        mudItems.Add(new Vector3(1, 6, 8));
        mudItems.Add(new Vector3(2, 6, 8));
        mudItems.Add(new Vector3(3, 6, 8));
        mudItems.Add(new Vector3(4, 6, 8));
        mudItems.Add(new Vector3(5, 6, 8));
        mudItems.Add(new Vector3(6, 6, 8));
        mudItems.Add(new Vector3(7, 6, 8));
        mudItems.Add(new Vector3(0, 5, 8));
        mudItems.Add(new Vector3(1, 5, 8));
        mudItems.Add(new Vector3(2, 5, 8));
        mudItems.Add(new Vector3(3, 5, 8));
        mudItems.Add(new Vector3(4, 5, 8));
        mudItems.Add(new Vector3(5, 5, 8));
        mudItems.Add(new Vector3(6, 5, 8));
        mudItems.Add(new Vector3(7, 5, 8));
        mudItems.Add(new Vector3(0, 4, 8));
        mudItems.Add(new Vector3(1, 4, 8));
        mudItems.Add(new Vector3(2, 4, 8));
        mudItems.Add(new Vector3(3, 4, 8));
        mudItems.Add(new Vector3(4, 4, 8));
        mudItems.Add(new Vector3(5, 4, 8));
        mudItems.Add(new Vector3(6, 4, 8));
        mudItems.Add(new Vector3(7, 4, 8));
        mudItems.Add(new Vector3(0, 3, 8));
        mudItems.Add(new Vector3(1, 3, 8));
        mudItems.Add(new Vector3(2, 3, 8));
        mudItems.Add(new Vector3(3, 3, 8));
        mudItems.Add(new Vector3(4, 3, 8));
        mudItems.Add(new Vector3(5, 3, 8));
        mudItems.Add(new Vector3(6, 3, 8));
        mudItems.Add(new Vector3(7, 3, 8));
        mudItems.Add(new Vector3(2, 2, 8));
        mudItems.Add(new Vector3(3, 2, 8));
        mudItems.Add(new Vector3(4, 2, 8));
        mudItems.Add(new Vector3(5, 2, 8));
        mudItems.Add(new Vector3(3, 1, 8));
        mudItems.Add(new Vector3(4, 1, 8));
        mudItems.Add(new Vector3(3, 0, 8));
        mudItems.Add(new Vector3(4, 0, 8));
        //coloredFields
        coloredFields.Add(new ColoredField(new Vector2(0, 0), IS_SPECIAL_O));
        // The two IS_SPECIAL_O fields sit at the bottom corners, (0, 0) and (7, 0), which neither
        // mud nor stoned clovers occupy.
        coloredFields.Add(new ColoredField(new Vector2(7, 0), IS_SPECIAL_O));
        //stonedClovers
        stonedClovers.Add(new Vector3(0, 2, 256));
        // The stoned clovers are the exact complement of the mud and the O fields in rows 0 to 2.
        // For example, row 1 has mud at x = 3 and 4 and stones at 0, 1, 2, 5, 6 and 7, so no cell
        // is listed twice.
        stonedClovers.Add(new Vector3(1, 2, 256));
        stonedClovers.Add(new Vector3(6, 2, 256));
        stonedClovers.Add(new Vector3(7, 2, 256));

        stonedClovers.Add(new Vector3(0, 1, 256));
        stonedClovers.Add(new Vector3(1, 1, 256));
        stonedClovers.Add(new Vector3(2, 1, 256));
        stonedClovers.Add(new Vector3(5, 1, 256));
        stonedClovers.Add(new Vector3(6, 1, 256));
        stonedClovers.Add(new Vector3(7, 1, 256));

        stonedClovers.Add(new Vector3(1, 0, 256));
        stonedClovers.Add(new Vector3(2, 0, 256));
        stonedClovers.Add(new Vector3(5, 0, 256));
        stonedClovers.Add(new Vector3(6, 0, 256));


        tableInitialisers.Add(new TableInitialiser(level, numberOfColors, gridWidth, gridHeight, moves, goal,
                                                    holes, coloredFields, initialPineconesPositions, pineconesPointsGenerator,
                                                    frozenItems, mudItems, emptyFields, stumps, orderedClovers, isGrayscale, ordersToCollect, stonedClovers, averagePointsPerMove));
        clearAllVectors();

        //Level 133
        level = 133;

        // Level 133 is 8x8 with six colours, goal 4 and 22 moves. It has corner holes, a ring of
        // frozen cells around a stump core, and one order.
        numberOfColors = 6;
        goal = 4;
        task_string = TASKS_STRING[(int)goal];
        moves = 22;
        gridWidth = 8;
        gridHeight = 8;
        isGrayscale = false;
        averagePointsPerMove = 400;
        //holes
        holes.Add(new Vector2(0, 7));
        holes.Add(new Vector2(7, 7));
        holes.Add(new Vector2(0, 0));
        holes.Add(new Vector2(7, 0));
        //frozenItems
        frozenItems.Add(new Vector2(3, 6));
        // The 12 frozen cells form a diamond-shaped ring, symmetric about the vertical centre. It
        // runs from (3, 6) and (4, 6) down to (3, 1) and (4, 1) and is widest at rows 4 and 3 (x =
        // 1 and 6).
        frozenItems.Add(new Vector2(4, 6));
        frozenItems.Add(new Vector2(2, 5));
        frozenItems.Add(new Vector2(5, 5));
        frozenItems.Add(new Vector2(1, 4));
        frozenItems.Add(new Vector2(6, 4));
        frozenItems.Add(new Vector2(1, 3));
        frozenItems.Add(new Vector2(6, 3));
        frozenItems.Add(new Vector2(2, 2));
        frozenItems.Add(new Vector2(5, 2));
        frozenItems.Add(new Vector2(3, 1));
        frozenItems.Add(new Vector2(4, 1));
        //stumps
        stumps.Add(new Vector3(3, 5, 16));
        // The 12 stumps fill the inside of the frozen ring: two cells on rows 5 and 2, and four
        // cells on rows 4 and 3. None of them overlaps a frozen cell.
        stumps.Add(new Vector3(4, 5, 16));
        stumps.Add(new Vector3(2, 4, 16));
        stumps.Add(new Vector3(3, 4, 16));
        stumps.Add(new Vector3(4, 4, 16));
        stumps.Add(new Vector3(5, 4, 16));
        stumps.Add(new Vector3(2, 3, 16));
        stumps.Add(new Vector3(3, 3, 16));
        stumps.Add(new Vector3(4, 3, 16));
        stumps.Add(new Vector3(5, 3, 16));
        stumps.Add(new Vector3(3, 2, 16));
        stumps.Add(new Vector3(4, 2, 16));
        //ordersToCollect
        ordersToCollect.Add(new Vector3(13, 255, 15));


        tableInitialisers.Add(new TableInitialiser(level, numberOfColors, gridWidth, gridHeight, moves, goal,
                                                    holes, coloredFields, initialPineconesPositions, pineconesPointsGenerator,
                                                    frozenItems, mudItems, emptyFields, stumps, orderedClovers, isGrayscale, ordersToCollect, stonedClovers, averagePointsPerMove));
        clearAllVectors();

        //Level 134
        level = 134;

        // Level 134 uses goal 0 with five colours and 25 moves. Frozen cells, stumps, T fields and
        // two stoned clovers form a central structure.
        numberOfColors = 5;
        goal = 0;
        task_string = TASKS_STRING[(int)goal];
        moves = 25;
        gridWidth = 8;
        gridHeight = 8;
        isGrayscale = false;
        averagePointsPerMove = 500;
        //frozenItems
        frozenItems.Add(new Vector2(2, 7));
        // The frozen cells sit at x = 2 and 5 on rows 7 and 6, and at x = 2 to 5 on row 2. That
        // forms the sides and the floor around the stump area.
        frozenItems.Add(new Vector2(5, 7));
        frozenItems.Add(new Vector2(2, 6));
        frozenItems.Add(new Vector2(5, 6));
        frozenItems.Add(new Vector2(2, 2));
        frozenItems.Add(new Vector2(3, 2));
        frozenItems.Add(new Vector2(4, 2));
        frozenItems.Add(new Vector2(5, 2));
        //stumps
        stumps.Add(new Vector3(3, 6, 16));
        // The stumps surround the central T fields. (2, 5) and (5, 5) are appended after the row 3
        // entries, not grouped with the other row 5 cells, so the list order is not row by row.
        stumps.Add(new Vector3(4, 6, 16));
        stumps.Add(new Vector3(3, 5, 16));
        stumps.Add(new Vector3(4, 5, 16));
        stumps.Add(new Vector3(2, 4, 16));
        stumps.Add(new Vector3(5, 4, 16));
        stumps.Add(new Vector3(2, 3, 16));
        stumps.Add(new Vector3(5, 3, 16));
        stumps.Add(new Vector3(2, 5, 16));
        stumps.Add(new Vector3(5, 5, 16));
        //coloredFields
        coloredFields.Add(new ColoredField(new Vector2(3, 4), IS_SPECIAL_T));
        // The four IS_SPECIAL_T fields occupy the central 2x2 square, which the stumps listed
        // above enclose.
        coloredFields.Add(new ColoredField(new Vector2(4, 4), IS_SPECIAL_T));
        coloredFields.Add(new ColoredField(new Vector2(3, 3), IS_SPECIAL_T));
        coloredFields.Add(new ColoredField(new Vector2(4, 3), IS_SPECIAL_T));
        //stonedClovers
        stonedClovers.Add(new Vector3(3, 7, 256));
        // The two stoned clovers take row 7 at x = 3 and 4, directly above the stumps at (3, 6)
        // and (4, 6).
        stonedClovers.Add(new Vector3(4, 7, 256));


        tableInitialisers.Add(new TableInitialiser(level, numberOfColors, gridWidth, gridHeight, moves, goal,
                                                    holes, coloredFields, initialPineconesPositions, pineconesPointsGenerator,
                                                    frozenItems, mudItems, emptyFields, stumps, orderedClovers, isGrayscale, ordersToCollect, stonedClovers, averagePointsPerMove));
        clearAllVectors();

        //Level 135
        level = 135;

        // Level 135 is 8x8 with six colours, goal 4 and a budget of 17 moves. It has a 2x2 hole in
        // the centre and one order.
        numberOfColors = 6;
        goal = 4;
        task_string = TASKS_STRING[(int)goal];
        moves = 17;
        gridWidth = 8;
        gridHeight = 8;
        isGrayscale = false;
        averagePointsPerMove = 480;
        //holes
        holes.Add(new Vector2(3, 4));
        // The holes remove the central 2x2 square (x 3 to 4, y 3 to 4), leaving the rest of the
        // 8x8 board open.
        holes.Add(new Vector2(4, 4));
        holes.Add(new Vector2(3, 3));
        holes.Add(new Vector2(4, 3));
        //ordersToCollect
        ordersToCollect.Add(new Vector3(5, 0, 15));
        // Same positional argument list as the earlier levels, written on a single line. The order
        // of arguments must stay identical.
        tableInitialisers.Add(new TableInitialiser(level, numberOfColors, gridWidth, gridHeight, moves, goal, holes, coloredFields, initialPineconesPositions, pineconesPointsGenerator, frozenItems, mudItems, emptyFields, stumps, orderedClovers, isGrayscale, ordersToCollect, stonedClovers, averagePointsPerMove));
        // The final clear runs even though no level follows, so the method returns with the shared
        // collections in the same post-clear state that each level after 121 started from.
        clearAllVectors();
    }
}
