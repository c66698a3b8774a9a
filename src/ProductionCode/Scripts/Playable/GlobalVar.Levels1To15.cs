/*
 * Fills tableInitialisers with the definitions of levels 1 to 15, one block per level, all built
 * from the same shared static fields. Each block overwrites the scalar settings, adds cell
 * coordinates to shared collections such as holes, frozenItems, orderedClovers and
 * initialPineconesPositions, then passes every one of those values to a new TableInitialiser and
 * calls clearAllVectors. The order inside a block matters: settings and collections must be
 * complete before the constructor call, and clearAllVectors must follow it before the next block
 * starts adding. Levels are appended in ascending order, level 1 first.
 */
using System.Collections.Generic;
using UnityEngine;

public static partial class GlobalVar
{

    //targets name line
    //current target



    
    private static void CreateLevelsInfoFrom1To15()
    {
        //Level 1
        level = 1;
        // Level 1 is a 6 by 6 board with four colours and only five moves. In every block the
        // first component of each coordinate stays below gridWidth and the second below
        // gridHeight, so x runs along the width and y along the height.
        numberOfColors = 4;
        gridWidth = 6;
        gridHeight = 6;
        moves = 5;
        // Every block in this method sets isGrayscale to false, so the flag handed to
        // TableInitialiser never varies across levels 1 to 15.
        isGrayscale = false;
        // Varies per level, from 22 here to 250 at level 13.
        averagePointsPerMove = 22;
        // goal is cast to byte and then used as an index into TASKS_STRING, so it must stay within
        // that array's bounds; the blocks here use only 0, 2 and 5.
        goal = (byte) 0;
        // task_string is not among the constructor arguments; each block overwrites it, so after
        // the method it holds TASKS_STRING[2], left by level 15.
        task_string = TASKS_STRING[goal];

        // Thirty-six entries, one for every cell of the 6 by 6 board, ordered with x outer from 0
        // to 5 and y inner from 0 to 5; the third component here is always 1, 2, 4 or 8.
        orderedClovers.Add(new Vector3(0, 0, 2));
        orderedClovers.Add(new Vector3(0, 1, 8));
        orderedClovers.Add(new Vector3(0, 2, 4));
        orderedClovers.Add(new Vector3(0, 3, 8));
        orderedClovers.Add(new Vector3(0, 4, 2));
        orderedClovers.Add(new Vector3(0, 5, 1));
        orderedClovers.Add(new Vector3(1, 0, 2));
        orderedClovers.Add(new Vector3(1, 1, 8));
        orderedClovers.Add(new Vector3(1, 2, 1));
        orderedClovers.Add(new Vector3(1, 3, 4));
        orderedClovers.Add(new Vector3(1, 4, 2));
        orderedClovers.Add(new Vector3(1, 5, 2));
        orderedClovers.Add(new Vector3(2, 0, 4));
        orderedClovers.Add(new Vector3(2, 1, 1));
        orderedClovers.Add(new Vector3(2, 2, 2));
        orderedClovers.Add(new Vector3(2, 3, 8));
        orderedClovers.Add(new Vector3(2, 4, 2));
        orderedClovers.Add(new Vector3(2, 5, 1));
        orderedClovers.Add(new Vector3(3, 0, 8));
        orderedClovers.Add(new Vector3(3, 1, 8));
        orderedClovers.Add(new Vector3(3, 2, 4));
        orderedClovers.Add(new Vector3(3, 3, 8));
        orderedClovers.Add(new Vector3(3, 4, 2));
        orderedClovers.Add(new Vector3(3, 5, 2));
        orderedClovers.Add(new Vector3(4, 0, 1));
        orderedClovers.Add(new Vector3(4, 1, 4));
        orderedClovers.Add(new Vector3(4, 2, 2));
        orderedClovers.Add(new Vector3(4, 3, 1));
        orderedClovers.Add(new Vector3(4, 4, 2));
        orderedClovers.Add(new Vector3(4, 5, 8));
        orderedClovers.Add(new Vector3(5, 0, 1));
        orderedClovers.Add(new Vector3(5, 1, 8));
        orderedClovers.Add(new Vector3(5, 2, 2));
        orderedClovers.Add(new Vector3(5, 3, 4));
        orderedClovers.Add(new Vector3(5, 4, 8));
        orderedClovers.Add(new Vector3(5, 5, 1));
        // Collections this method never adds to (coloredFields, pineconesPointsGenerator,
        // mudItems, emptyFields, stumps, ordersToCollect, stonedClovers) are passed as they stand,
        // so for level 1 they carry whatever state they had when the method began.
        tableInitialisers.Add(new TableInitialiser(level, numberOfColors, gridWidth, gridHeight, moves, goal, holes, coloredFields, initialPineconesPositions, pineconesPointsGenerator, frozenItems, mudItems, emptyFields, stumps, orderedClovers, isGrayscale, ordersToCollect, stonedClovers, averagePointsPerMove));
        // Runs after the constructor has received the collections and before the next block adds
        // to them; no other reset of the shared collections happens between blocks here.
        clearAllVectors();

        //Level 2
        level = 2;
        // A 5 by 6 board, the only level here narrower than six columns, so its x values must stay
        // at 4 or below.
        numberOfColors = 6;
        gridWidth = 5;
        gridHeight = 6;
        moves = 5;
        isGrayscale = false;
        averagePointsPerMove = 140;
        goal = (byte) 0;
        task_string = TASKS_STRING[goal];

        // Only six ordered clovers, with no holes or frozen items, so the rest of the board starts
        // without any listed features.
        orderedClovers.Add(new Vector3(0, 4, 1));
        orderedClovers.Add(new Vector3(1, 5, 1));
        orderedClovers.Add(new Vector3(2, 5, 1));
        orderedClovers.Add(new Vector3(4, 0, 4));
        orderedClovers.Add(new Vector3(3, 1, 4));
        orderedClovers.Add(new Vector3(4, 2, 4));
        tableInitialisers.Add(new TableInitialiser(level, numberOfColors, gridWidth, gridHeight, moves, goal, holes, coloredFields, initialPineconesPositions, pineconesPointsGenerator, frozenItems, mudItems, emptyFields, stumps, orderedClovers, isGrayscale, ordersToCollect, stonedClovers, averagePointsPerMove));
        clearAllVectors();

        //Level 3
        level = 3;
        numberOfColors = 6;
        gridWidth = 6;
        // A 6 by 8 board, taller than wide, with 48 cells.
        gridHeight = 8;
        moves = 10;
        isGrayscale = false;
        averagePointsPerMove = 150;
        goal = (byte) 0;
        task_string = TASKS_STRING[goal];

        // A 2 by 2 hole block at each corner: x 0 and 5 combined with y 0, 1, 6 and 7, giving 8
        // hole entries out of 48 cells.
        holes.Add(new Vector2(0, 0));
        holes.Add(new Vector2(0, 1));
        holes.Add(new Vector2(0, 6));
        holes.Add(new Vector2(0, 7));
        holes.Add(new Vector2(5, 0));
        holes.Add(new Vector2(5, 1));
        holes.Add(new Vector2(5, 6));
        holes.Add(new Vector2(5, 7));
        orderedClovers.Add(new Vector3(0, 5, 4));
        orderedClovers.Add(new Vector3(2, 5, 1));
        // The third component 16 appears only in this entry among the ordered clovers of levels 1
        // to 15; the others use 1, 2, 4 or 8.
        orderedClovers.Add(new Vector3(2, 2, 16));
        orderedClovers.Add(new Vector3(3, 2, 8));
        tableInitialisers.Add(new TableInitialiser(level, numberOfColors, gridWidth, gridHeight, moves, goal, holes, coloredFields, initialPineconesPositions, pineconesPointsGenerator, frozenItems, mudItems, emptyFields, stumps, orderedClovers, isGrayscale, ordersToCollect, stonedClovers, averagePointsPerMove));
        clearAllVectors();

        //Level 4
        level = 4;
        numberOfColors = 6;
        gridWidth = 8;
        gridHeight = 8;
        // Eighteen moves and, below, eighteen hole entries on a 64-cell board, with no ordered
        // clovers or frozen items even though goal stays 0.
        moves = 18;
        isGrayscale = false;
        averagePointsPerMove = 80;
        goal = (byte) 0;
        task_string = TASKS_STRING[goal];

        // Two T-shaped groups of five, one topped by the row y 6 from x 1 to 3 and one based on
        // the row y 3 from x 4 to 6, plus 2 by 2 blocks at (0,0)-(1,1) and (6,6)-(7,7).
        holes.Add(new Vector2(2, 4));
        holes.Add(new Vector2(2, 5));
        holes.Add(new Vector2(2, 6));
        holes.Add(new Vector2(1, 6));
        holes.Add(new Vector2(3, 6));
        holes.Add(new Vector2(5, 1));
        holes.Add(new Vector2(5, 2));
        holes.Add(new Vector2(5, 3));
        holes.Add(new Vector2(4, 3));
        holes.Add(new Vector2(6, 3));
        holes.Add(new Vector2(0, 0));
        holes.Add(new Vector2(0, 1));
        holes.Add(new Vector2(1, 0));
        holes.Add(new Vector2(1, 1));
        holes.Add(new Vector2(6, 6));
        holes.Add(new Vector2(6, 7));
        holes.Add(new Vector2(7, 6));
        holes.Add(new Vector2(7, 7));
        tableInitialisers.Add(new TableInitialiser(level, numberOfColors, gridWidth, gridHeight, moves, goal, holes, coloredFields, initialPineconesPositions, pineconesPointsGenerator, frozenItems, mudItems, emptyFields, stumps, orderedClovers, isGrayscale, ordersToCollect, stonedClovers, averagePointsPerMove));
        clearAllVectors();

        //Level 5
        level = 5;
        // Five colours and 14 moves on an 8 by 8 board.
        numberOfColors = 5;
        gridWidth = 8;
        gridHeight = 8;
        moves = 14;
        isGrayscale = false;
        averagePointsPerMove = 130;
        goal = (byte) 0;
        task_string = TASKS_STRING[goal];

        // Two single corner holes at (0,0) and (7,7), then a central block of twelve: rows y 3 and
        // 4 from x 2 to 5, plus (3,2), (4,2), (3,5) and (4,5).
        holes.Add(new Vector2(0, 0));
        holes.Add(new Vector2(7, 7));
        holes.Add(new Vector2(2, 4));
        holes.Add(new Vector2(3, 4));
        holes.Add(new Vector2(4, 4));
        holes.Add(new Vector2(5, 4));
        holes.Add(new Vector2(2, 3));
        holes.Add(new Vector2(3, 3));
        holes.Add(new Vector2(4, 3));
        holes.Add(new Vector2(5, 3));
        holes.Add(new Vector2(3, 5));
        holes.Add(new Vector2(4, 5));
        holes.Add(new Vector2(3, 2));
        holes.Add(new Vector2(4, 2));
        // Frozen items first appear here: four cells on the main diagonal and (2,5), (5,2); none
        // shares a coordinate with a hole in this block.
        frozenItems.Add(new Vector2(1, 1));
        frozenItems.Add(new Vector2(2, 2));
        frozenItems.Add(new Vector2(5, 5));
        frozenItems.Add(new Vector2(6, 6));
        frozenItems.Add(new Vector2(2, 5));
        frozenItems.Add(new Vector2(5, 2));
        tableInitialisers.Add(new TableInitialiser(level, numberOfColors, gridWidth, gridHeight, moves, goal, holes, coloredFields, initialPineconesPositions, pineconesPointsGenerator, frozenItems, mudItems, emptyFields, stumps, orderedClovers, isGrayscale, ordersToCollect, stonedClovers, averagePointsPerMove));
        clearAllVectors();

        //Level 6
        level = 6;
        numberOfColors = 6;
        gridWidth = 6;
        gridHeight = 6;
        // Eleven moves on a plain 6 by 6 board with no holes.
        moves = 11;
        isGrayscale = false;
        averagePointsPerMove = 110;
        goal = (byte) 0;
        task_string = TASKS_STRING[goal];

        // Four ordered clovers, three of them along row y 3 at x 1 to 3.
        orderedClovers.Add(new Vector3(1, 3, 8));
        orderedClovers.Add(new Vector3(2, 3, 4));
        orderedClovers.Add(new Vector3(3, 3, 8));
        orderedClovers.Add(new Vector3(4, 1, 8));
        tableInitialisers.Add(new TableInitialiser(level, numberOfColors, gridWidth, gridHeight, moves, goal, holes, coloredFields, initialPineconesPositions, pineconesPointsGenerator, frozenItems, mudItems, emptyFields, stumps, orderedClovers, isGrayscale, ordersToCollect, stonedClovers, averagePointsPerMove));
        clearAllVectors();

        //Level 7
        level = 7;
        numberOfColors = 6;
        gridWidth = 8;
        gridHeight = 8;
        moves = 15;
        isGrayscale = false;
        // Fifteen moves with an average of 200 points per move.
        averagePointsPerMove = 200;
        goal = (byte) 0;
        task_string = TASKS_STRING[goal];

        // Three-cell groups in both bottom corners, a bent group of four at (2,4)-(2,6) and (1,6),
        // and single holes at (4,4) and (6,6).
        holes.Add(new Vector2(0, 0));
        holes.Add(new Vector2(1, 0));
        holes.Add(new Vector2(0, 1));
        holes.Add(new Vector2(6, 0));
        holes.Add(new Vector2(7, 0));
        holes.Add(new Vector2(7, 1));
        holes.Add(new Vector2(2, 4));
        holes.Add(new Vector2(2, 5));
        holes.Add(new Vector2(2, 6));
        holes.Add(new Vector2(1, 6));
        holes.Add(new Vector2(4, 4));
        holes.Add(new Vector2(6, 6));
        // Two diagonal runs, each step adding one to both x and y: (1,2) to (5,6) and (4,0) to
        // (7,3).
        frozenItems.Add(new Vector2(1, 2));
        frozenItems.Add(new Vector2(2, 3));
        frozenItems.Add(new Vector2(3, 4));
        frozenItems.Add(new Vector2(4, 5));
        frozenItems.Add(new Vector2(5, 6));
        frozenItems.Add(new Vector2(4, 0));
        frozenItems.Add(new Vector2(5, 1));
        frozenItems.Add(new Vector2(6, 2));
        frozenItems.Add(new Vector2(7, 3));
        tableInitialisers.Add(new TableInitialiser(level, numberOfColors, gridWidth, gridHeight, moves, goal, holes, coloredFields, initialPineconesPositions, pineconesPointsGenerator, frozenItems, mudItems, emptyFields, stumps, orderedClovers, isGrayscale, ordersToCollect, stonedClovers, averagePointsPerMove));
        clearAllVectors();

        //Level 8
        level = 8;
        numberOfColors = 5;
        gridWidth = 8;
        // Wider than tall, 8 by 6, so y values here must stay at 5 or below.
        gridHeight = 6;
        moves = 15;
        isGrayscale = false;
        averagePointsPerMove = 234;
        goal = (byte) 0;
        task_string = TASKS_STRING[goal];

        // Sixteen holes: four on the top row y 5 at x 0, 3, 4 and 7, and a six-cell staircase in
        // each bottom corner.
        holes.Add(new Vector2(0, 5));
        holes.Add(new Vector2(3, 5));
        holes.Add(new Vector2(4, 5));
        holes.Add(new Vector2(7, 5));
        holes.Add(new Vector2(0, 0));
        holes.Add(new Vector2(1, 0));
        holes.Add(new Vector2(2, 0));
        holes.Add(new Vector2(0, 1));
        holes.Add(new Vector2(1, 1));
        holes.Add(new Vector2(0, 2));
        holes.Add(new Vector2(5, 0));
        holes.Add(new Vector2(6, 0));
        holes.Add(new Vector2(7, 0));
        holes.Add(new Vector2(6, 1));
        holes.Add(new Vector2(7, 1));
        holes.Add(new Vector2(7, 2));
        // Frozen items fill columns x 3 and 4 from y 0 to 4, directly beneath the holes at (3,5)
        // and (4,5).
        frozenItems.Add(new Vector2(3, 0));
        frozenItems.Add(new Vector2(3, 1));
        frozenItems.Add(new Vector2(3, 2));
        frozenItems.Add(new Vector2(3, 3));
        frozenItems.Add(new Vector2(3, 4));
        frozenItems.Add(new Vector2(4, 0));
        frozenItems.Add(new Vector2(4, 1));
        frozenItems.Add(new Vector2(4, 2));
        frozenItems.Add(new Vector2(4, 3));
        frozenItems.Add(new Vector2(4, 4));
        tableInitialisers.Add(new TableInitialiser(level, numberOfColors, gridWidth, gridHeight, moves, goal, holes, coloredFields, initialPineconesPositions, pineconesPointsGenerator, frozenItems, mudItems, emptyFields, stumps, orderedClovers, isGrayscale, ordersToCollect, stonedClovers, averagePointsPerMove));
        clearAllVectors();

        //Level 9
        level = 9;
        numberOfColors = 5;
        gridWidth = 8;
        gridHeight = 8;
        moves = 15;
        isGrayscale = false;
        // Fifteen moves and five colours on an 8 by 8 board.
        averagePointsPerMove = 227;
        goal = (byte) 0;
        task_string = TASKS_STRING[goal];

        // Twenty-two holes, leaving 42 of the 64 cells without a hole entry: six-cell staircases
        // in both top corners, three-cell groups in both bottom corners, a pair at (3,0), (4,0)
        // and single holes at (2,4) and (5,4).
        holes.Add(new Vector2(2, 4));
        holes.Add(new Vector2(5, 4));
        holes.Add(new Vector2(3, 0));
        holes.Add(new Vector2(4, 0));
        holes.Add(new Vector2(0, 1));
        holes.Add(new Vector2(0, 2));
        holes.Add(new Vector2(1, 2));
        holes.Add(new Vector2(7, 1));
        holes.Add(new Vector2(6, 2));
        holes.Add(new Vector2(7, 2));
        holes.Add(new Vector2(0, 7));
        holes.Add(new Vector2(1, 7));
        holes.Add(new Vector2(2, 7));
        holes.Add(new Vector2(0, 6));
        holes.Add(new Vector2(1, 6));
        holes.Add(new Vector2(0, 5));
        holes.Add(new Vector2(5, 7));
        holes.Add(new Vector2(6, 7));
        holes.Add(new Vector2(7, 7));
        holes.Add(new Vector2(6, 6));
        holes.Add(new Vector2(7, 6));
        holes.Add(new Vector2(7, 5));
        // (3,4) and (4,4) sit between the holes at (2,4) and (5,4); the other four frozen items
        // pair up in columns x 2 and 5 at y 2 and 3.
        frozenItems.Add(new Vector2(3, 4));
        frozenItems.Add(new Vector2(4, 4));
        frozenItems.Add(new Vector2(2, 2));
        frozenItems.Add(new Vector2(2, 3));
        frozenItems.Add(new Vector2(5, 2));
        frozenItems.Add(new Vector2(5, 3));
        tableInitialisers.Add(new TableInitialiser(level, numberOfColors, gridWidth, gridHeight, moves, goal, holes, coloredFields, initialPineconesPositions, pineconesPointsGenerator, frozenItems, mudItems, emptyFields, stumps, orderedClovers, isGrayscale, ordersToCollect, stonedClovers, averagePointsPerMove));
        clearAllVectors();

        //Level 10
        level = 10;
        numberOfColors = 4;
        gridWidth = 8;
        gridHeight = 8;
        moves = 19;
        isGrayscale = false;
        averagePointsPerMove = 190;
        // The first block in this method with a goal other than 0; goal 5 indexes TASKS_STRING
        // just as 0 does.
        goal = (byte) 5;
        task_string = TASKS_STRING[goal];

        // Twelve single holes placed symmetrically: x 1 and 6 at y 1, 3, 4 and 6, plus x 3 and 4
        // at y 1 and 6.
        holes.Add(new Vector2(1, 1));
        holes.Add(new Vector2(1, 3));
        holes.Add(new Vector2(1, 4));
        holes.Add(new Vector2(1, 6));
        holes.Add(new Vector2(6, 1));
        holes.Add(new Vector2(6, 3));
        holes.Add(new Vector2(6, 4));
        holes.Add(new Vector2(6, 6));
        holes.Add(new Vector2(3, 1));
        holes.Add(new Vector2(4, 1));
        holes.Add(new Vector2(3, 6));
        holes.Add(new Vector2(4, 6));
        // Eight frozen items ring the central 2 by 2 area, two on each side.
        frozenItems.Add(new Vector2(3, 5));
        frozenItems.Add(new Vector2(4, 5));
        frozenItems.Add(new Vector2(3, 2));
        frozenItems.Add(new Vector2(4, 2));
        frozenItems.Add(new Vector2(2, 3));
        frozenItems.Add(new Vector2(2, 4));
        frozenItems.Add(new Vector2(5, 3));
        frozenItems.Add(new Vector2(5, 4));
        // The only pinecone entry in this method with a non-zero third component; levels 11, 12,
        // 14 and 15 all use 0.
        initialPineconesPositions.Add(new Vector3(3, 4, 128));
        tableInitialisers.Add(new TableInitialiser(level, numberOfColors, gridWidth, gridHeight, moves, goal, holes, coloredFields, initialPineconesPositions, pineconesPointsGenerator, frozenItems, mudItems, emptyFields, stumps, orderedClovers, isGrayscale, ordersToCollect, stonedClovers, averagePointsPerMove));
        clearAllVectors();

        //Level 11
        level = 11;
        numberOfColors = 5;
        gridWidth = 8;
        gridHeight = 8;
        moves = 10;
        isGrayscale = false;
        averagePointsPerMove = 200;
        // Goal 2 with only ten moves; this goal value is reused by levels 12, 14 and 15.
        goal = (byte) 2;
        task_string = TASKS_STRING[goal];

        // Two-cell holes at each end of the bottom row y 0 and the top row y 7.
        holes.Add(new Vector2(0, 0));
        holes.Add(new Vector2(1, 0));
        holes.Add(new Vector2(6, 0));
        holes.Add(new Vector2(7, 0));
        holes.Add(new Vector2(0, 7));
        holes.Add(new Vector2(1, 7));
        holes.Add(new Vector2(6, 7));
        holes.Add(new Vector2(7, 7));
        // Three pinecones, each with third component 0, and no frozen items in this level.
        initialPineconesPositions.Add(new Vector3(2, 6, 0));
        initialPineconesPositions.Add(new Vector3(6, 2, 0));
        initialPineconesPositions.Add(new Vector3(4, 1, 0));
        tableInitialisers.Add(new TableInitialiser(level, numberOfColors, gridWidth, gridHeight, moves, goal, holes, coloredFields, initialPineconesPositions, pineconesPointsGenerator, frozenItems, mudItems, emptyFields, stumps, orderedClovers, isGrayscale, ordersToCollect, stonedClovers, averagePointsPerMove));
        clearAllVectors();

        //Level 12
        level = 12;
        numberOfColors = 6;
        gridWidth = 8;
        gridHeight = 8;
        moves = 20;
        isGrayscale = false;
        // Twenty moves, the most so far apart from level 14's 22.
        averagePointsPerMove = 160;
        goal = (byte) 2;
        task_string = TASKS_STRING[goal];

        // Three-cell L-shaped holes in all four corners.
        holes.Add(new Vector2(0, 0));
        holes.Add(new Vector2(1, 0));
        holes.Add(new Vector2(1, 1));
        holes.Add(new Vector2(6, 0));
        holes.Add(new Vector2(6, 1));
        holes.Add(new Vector2(7, 0));
        holes.Add(new Vector2(0, 7));
        holes.Add(new Vector2(1, 7));
        holes.Add(new Vector2(1, 6));
        holes.Add(new Vector2(6, 6));
        holes.Add(new Vector2(6, 7));
        holes.Add(new Vector2(7, 7));
        // A single frozen item, the smallest frozen set in these blocks.
        frozenItems.Add(new Vector2(3, 2));
        // Two pinecones side by side in row y 4.
        initialPineconesPositions.Add(new Vector3(3, 4, 0));
        initialPineconesPositions.Add(new Vector3(4, 4, 0));
        tableInitialisers.Add(new TableInitialiser(level, numberOfColors, gridWidth, gridHeight, moves, goal, holes, coloredFields, initialPineconesPositions, pineconesPointsGenerator, frozenItems, mudItems, emptyFields, stumps, orderedClovers, isGrayscale, ordersToCollect, stonedClovers, averagePointsPerMove));
        clearAllVectors();

        //Level 13
        level = 13;
        numberOfColors = 6;
        gridWidth = 8;
        gridHeight = 8;
        moves = 18;
        isGrayscale = false;
        averagePointsPerMove = 250;
        // Goal returns to 0 after two levels using goal 2.
        goal = (byte) 0;
        task_string = TASKS_STRING[goal];

        // Two three-cell groups that map onto each other under (x, y) to (7 - x, 7 - y): (2,1) to
        // (5,6), (1,2) to (6,5), (2,2) to (5,5).
        holes.Add(new Vector2(2, 1));
        holes.Add(new Vector2(1, 2));
        holes.Add(new Vector2(2, 2));
        holes.Add(new Vector2(5, 5));
        holes.Add(new Vector2(6, 5));
        holes.Add(new Vector2(5, 6));
        // Eight frozen items ring the central 2 by 2 square: x 2 and 5 at y 3 and 4, and y 2 and 5
        // at x 3 and 4.
        frozenItems.Add(new Vector2(2, 3));
        frozenItems.Add(new Vector2(2, 4));
        frozenItems.Add(new Vector2(5, 3));
        frozenItems.Add(new Vector2(5, 4));
        frozenItems.Add(new Vector2(3, 2));
        frozenItems.Add(new Vector2(4, 2));
        frozenItems.Add(new Vector2(3, 5));
        frozenItems.Add(new Vector2(4, 5));
        tableInitialisers.Add(new TableInitialiser(level, numberOfColors, gridWidth, gridHeight, moves, goal, holes, coloredFields, initialPineconesPositions, pineconesPointsGenerator, frozenItems, mudItems, emptyFields, stumps, orderedClovers, isGrayscale, ordersToCollect, stonedClovers, averagePointsPerMove));
        clearAllVectors();

        //Level 14
        level = 14;
        numberOfColors = 6;
        gridWidth = 8;
        gridHeight = 8;
        // Twenty-two moves, the most of any level here.
        moves = 22;
        isGrayscale = false;
        averagePointsPerMove = 114;
        goal = (byte) 2;
        task_string = TASKS_STRING[goal];

        // Only the four corner cells are holes.
        holes.Add(new Vector2(0, 0));
        holes.Add(new Vector2(7, 0));
        holes.Add(new Vector2(0, 7));
        holes.Add(new Vector2(7, 7));
        // The two pinecones are not mirror images of each other, unlike the frozen layout below.
        initialPineconesPositions.Add(new Vector3(1, 5, 0));
        initialPineconesPositions.Add(new Vector3(6, 3, 0));
        // Twelve frozen items that map onto each other under x to 7 - x, for example (0,2) with
        // (7,2) and (1,4) with (6,4).
        frozenItems.Add(new Vector2(0, 2));
        frozenItems.Add(new Vector2(7, 2));
        frozenItems.Add(new Vector2(0, 3));
        frozenItems.Add(new Vector2(2, 3));
        frozenItems.Add(new Vector2(5, 3));
        frozenItems.Add(new Vector2(7, 3));
        frozenItems.Add(new Vector2(1, 4));
        frozenItems.Add(new Vector2(2, 4));
        frozenItems.Add(new Vector2(5, 4));
        frozenItems.Add(new Vector2(6, 4));
        frozenItems.Add(new Vector2(2, 5));
        frozenItems.Add(new Vector2(5, 5));
        // This level combines pinecones, frozen items and ordered clovers; the clovers sit on row
        // y 0 at x 1, 2, 5 and 6.
        orderedClovers.Add(new Vector3(1, 0, 4));
        orderedClovers.Add(new Vector3(2, 0, 4));
        orderedClovers.Add(new Vector3(5, 0, 1));
        orderedClovers.Add(new Vector3(6, 0, 1));
        tableInitialisers.Add(new TableInitialiser(level, numberOfColors, gridWidth, gridHeight, moves, goal, holes, coloredFields, initialPineconesPositions, pineconesPointsGenerator, frozenItems, mudItems, emptyFields, stumps, orderedClovers, isGrayscale, ordersToCollect, stonedClovers, averagePointsPerMove));
        clearAllVectors();

        //Level 15
        level = 15;
        numberOfColors = 6;
        gridWidth = 8;
        // An 8 by 6 board, so y values must stay at 5 or below.
        gridHeight = 6;
        moves = 14;
        isGrayscale = false;
        averagePointsPerMove = 138;
        goal = (byte) 2;
        task_string = TASKS_STRING[goal];

        // Two 3 by 2 hole blocks across rows y 3 and 4, at x 0 to 2 and x 5 to 7, leaving only
        // columns x 3 and 4 open in those rows.
        holes.Add(new Vector2(0, 3));
        holes.Add(new Vector2(1, 3));
        holes.Add(new Vector2(2, 3));
        holes.Add(new Vector2(0, 4));
        holes.Add(new Vector2(1, 4));
        holes.Add(new Vector2(2, 4));
        holes.Add(new Vector2(5, 3));
        holes.Add(new Vector2(6, 3));
        holes.Add(new Vector2(7, 3));
        holes.Add(new Vector2(5, 4));
        holes.Add(new Vector2(6, 4));
        holes.Add(new Vector2(7, 4));
        // The only pinecone sits on the top row y 5 at x 4, one of the two open columns.
        initialPineconesPositions.Add(new Vector3(4, 5, 0));
        // Seven frozen items cover the bottom row y 0 except x 4.
        frozenItems.Add(new Vector2(0, 0));
        frozenItems.Add(new Vector2(1, 0));
        frozenItems.Add(new Vector2(2, 0));
        frozenItems.Add(new Vector2(3, 0));
        frozenItems.Add(new Vector2(5, 0));
        frozenItems.Add(new Vector2(6, 0));
        frozenItems.Add(new Vector2(7, 0));
        tableInitialisers.Add(new TableInitialiser(level, numberOfColors, gridWidth, gridHeight, moves, goal, holes, coloredFields, initialPineconesPositions, pineconesPointsGenerator, frozenItems, mudItems, emptyFields, stumps, orderedClovers, isGrayscale, ordersToCollect, stonedClovers, averagePointsPerMove));
        // The last call; the scalar fields still hold level 15's values afterwards, since nothing
        // here resets them.
        clearAllVectors();
    }
}
