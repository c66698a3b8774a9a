/*
 * Appends fifteen level definitions to tableInitialisers, one per block in
 * CreateLevelsInfoFrom46To60. Each block works in the same order. It assigns the shared static
 * scalars: level, numberOfColors, gridWidth, gridHeight, moves, isGrayscale, averagePointsPerMove,
 * goal and task_string. It then adds cells to the shared static lists and passes everything to a
 * new TableInitialiser in a fixed nineteen-argument order. Last, it calls clearAllVectors before
 * the next block begins. All blocks read and write the same static fields and lists, so they
 * depend on running in sequence with that call between them.
 */
using UnityEngine;

public static partial class GlobalVar{

	/// <summary>
	/// The method is private, so only code in the GlobalVar partial class can call it. It takes no
	/// arguments and returns nothing, and it works only through static state. Nothing here checks
	/// whether tableInitialisers already holds these levels, so each call appends fifteen more
	/// entries.
	/// </summary>
	private static void CreateLevelsInfoFrom46To60(){

		// Level 46 uses a 7-wide, 8-high grid, so x runs 0 to 6 and y runs 0 to 7. Every cell
		// listed in this block has x from 2 to 4.
		level = 46;
		numberOfColors = 4;
		gridWidth = 7;
		gridHeight = 8;
		// moves takes the value of a named constant rather than a literal, so editing that
		// constant also changes this level's move count. Levels 47, 49, 50, 51, 52, 54 and 58 do
		// the same with other constants.
		moves = START_ENABLING_CLOVER_GIFT_TUTORIAL_ON_LEVEL;
		isGrayscale = false;
		averagePointsPerMove = 125;
		goal = 4;
		// goal is cast to int to index TASKS_STRING. Goals in this method reach 5 (level 60), so
		// that array needs at least six entries. task_string is not among the TableInitialiser
		// arguments, so after the method returns it holds the entry for the last block.
		task_string = TASKS_STRING[(int)goal];
		// There are eighteen holes, covering rows 0, 1, 3, 4, 6 and 7 of columns 2 to 4. With the
		// stumps on rows 2 and 5 below, those three columns are fully taken.
		holes.Add (new Vector2(2,0));
		holes.Add (new Vector2(3,0));
		holes.Add (new Vector2(4,0));

		holes.Add (new Vector2(2,1));
		holes.Add (new Vector2(3,1));
		holes.Add (new Vector2(4,1));

		holes.Add (new Vector2(2,3));
		holes.Add (new Vector2(3,3));
		holes.Add (new Vector2(4,3));

		holes.Add (new Vector2(2,4));
		holes.Add (new Vector2(3,4));
		holes.Add (new Vector2(4,4));

		holes.Add (new Vector2(2,6));
		holes.Add (new Vector2(3,6));
		holes.Add (new Vector2(4,6));

		holes.Add (new Vector2(2,7));
		holes.Add (new Vector2(3,7));
		holes.Add (new Vector2(4,7));



		// Every stump in this method has third component 16, except those of level 49, which use
		// 4.
		stumps.Add (new Vector3(2,2, 16));
		stumps.Add (new Vector3(3,2, 16));
		stumps.Add (new Vector3(4,2, 16));

		stumps.Add (new Vector3(2,5, 16));
		stumps.Add (new Vector3(3,5, 16));
		stumps.Add (new Vector3(4,5, 16));




		// Each order has first component 28 and third component 0. The second components 1, 8, 4
		// and 2 are distinct powers of two. In every block here that adds orders, all entries
		// share one first component: 28, 40, 30 and 60.
		ordersToCollect.Add (new Vector3 (28, 1, 0));
		ordersToCollect.Add (new Vector3 (28, 8, 0));
		ordersToCollect.Add (new Vector3 (28, 4, 0));
		ordersToCollect.Add (new Vector3 (28, 2, 0));

		// The argument order must match the TableInitialiser constructor's parameters, and all
		// fifteen calls pass the same nineteen fields in the same order. coloredFields,
		// emptyFields and orderedClovers are never added to in this method, so they are passed in
		// whatever state they already hold.
		tableInitialisers.Add(new TableInitialiser(	   
			level,
			numberOfColors,
			gridWidth,
			gridHeight,
			moves,
			goal,
			holes,
			coloredFields,
			initialPineconesPositions,
			pineconesPointsGenerator,
			frozenItems,
			mudItems,
			emptyFields,
			stumps,
			orderedClovers,
			isGrayscale,
			ordersToCollect,
			stonedClovers,
			averagePointsPerMove
		));

		// This call sits between recording one level and filling the lists for the next. The next
		// block only ever adds to the lists, so it relies on this call for any reset.
		clearAllVectors ();


		// Level 47 uses an 8 by 8 grid, as do the other blocks except 46 and 58, so x and y both
		// run 0 to 7.
		level = 47;
		numberOfColors = 4;
		gridWidth = 8;
		gridHeight = 8;
		moves = ACHIEVMENT_DROP_THE_PINECONES_LIMIT;
		isGrayscale = false;
		averagePointsPerMove = 160;
		goal = 2;
		task_string = TASKS_STRING[(int)goal];

		// There are eighteen holes. Two are in row 0, twelve form a 3 by 2 block on rows 3 and 4
		// at each side, and four sit in columns 2 and 5 at rows 6 and 7.
		holes.Add (new Vector2(3,0));
		holes.Add (new Vector2(4,0));

		holes.Add (new Vector2(0,3));
		holes.Add (new Vector2(1,3));
		holes.Add (new Vector2(2,3));

		holes.Add (new Vector2(0,4));
		holes.Add (new Vector2(1,4));
		holes.Add (new Vector2(2,4));


		holes.Add (new Vector2(5,3));
		holes.Add (new Vector2(6,3));
		holes.Add (new Vector2(7,3));

		holes.Add (new Vector2(5,4));
		holes.Add (new Vector2(6,4));
		holes.Add (new Vector2(7,4));

		holes.Add (new Vector2(2,6));
		holes.Add (new Vector2(2,7));

		holes.Add (new Vector2(5,6));
		holes.Add (new Vector2(5,7));


		// Pinecones start in row 7 at x 0, 1, 6 and 7, each with third component 0. Every goal-2
		// block (47, 51, 55, 59) adds pinecones, and only level 60 gives them a third component
		// other than 0.
		initialPineconesPositions.Add (new Vector3 (0,7, 0));
		initialPineconesPositions.Add (new Vector3 (1,7, 0));
		initialPineconesPositions.Add (new Vector3 (6,7, 0));
		initialPineconesPositions.Add (new Vector3 (7,7, 0));


		// The frozen cells (3,2) and (4,2) share columns with the row-0 holes (3,0) and (4,0).
		frozenItems.Add (new Vector2(3,2));
		frozenItems.Add (new Vector2(4,2));


		// Six stumps fill row 0 except x 3 and 4, which are holes, so no cell of row 0 is left
		// plain.
		stumps.Add (new Vector3(0,0, 16));
		stumps.Add (new Vector3(1,0, 16));
		stumps.Add (new Vector3(2,0, 16));
		stumps.Add (new Vector3(5,0, 16));
		stumps.Add (new Vector3(6,0, 16));
		stumps.Add (new Vector3(7,0, 16));




		tableInitialisers.Add(new TableInitialiser(	   
			level,
			numberOfColors,
			gridWidth,
			gridHeight,
			moves,
			goal,
			holes,
			coloredFields,
			initialPineconesPositions,
			pineconesPointsGenerator,
			frozenItems,
			mudItems,
			emptyFields,
			stumps,
			orderedClovers,
			isGrayscale,
			ordersToCollect,
			stonedClovers,
			averagePointsPerMove
		));

		clearAllVectors ();

		// Level 48 has six colours and 25 literal moves. Its goal is 0, shared with levels 52 and
		// 56, and none of those blocks adds orders or pinecones.
		level = 48;
		numberOfColors = 6;
		gridWidth = 8;
		gridHeight = 8;
		moves = 25;
		isGrayscale = false;
		averagePointsPerMove = 450;
		goal = 0;
		task_string = TASKS_STRING[(int)goal];


		// The holes cut a six-cell staircase from each corner: three cells on the edge row, two on
		// the next and one on the third, e.g. (0,0),(1,0),(2,0),(0,1),(1,1),(0,2). That makes 24
		// holes, leaving 40 of 64 cells.
		holes.Add (new Vector2(0,0));
		holes.Add (new Vector2(1,0));
		holes.Add (new Vector2(2,0));

		holes.Add (new Vector2(0,1));
		holes.Add (new Vector2(1,1));

		holes.Add (new Vector2(0,2));



		holes.Add (new Vector2(5,0));
		holes.Add (new Vector2(6,0));
		holes.Add (new Vector2(7,0));

		holes.Add (new Vector2(6,1));
		holes.Add (new Vector2(7,1));

		holes.Add (new Vector2(7,2));


		holes.Add (new Vector2(5,7));
		holes.Add (new Vector2(6,7));
		holes.Add (new Vector2(7,7));


		holes.Add (new Vector2(6,6));
		holes.Add (new Vector2(7,6));

		holes.Add (new Vector2(7,5));



		holes.Add (new Vector2(0,7));
		holes.Add (new Vector2(1,7));
		holes.Add (new Vector2(2,7));

		holes.Add (new Vector2(0,6));
		holes.Add (new Vector2(1,6));

		holes.Add (new Vector2(0,5));



		// Frozen cells fill the 4 by 4 centre block, x 2 to 5 and y 2 to 5 (16 cells). None of
		// them is a hole.
		frozenItems.Add (new Vector2(2,2));
		frozenItems.Add (new Vector2(3,2));
		frozenItems.Add (new Vector2(4,2));
		frozenItems.Add (new Vector2(5,2));

		frozenItems.Add (new Vector2(2,3));
		frozenItems.Add (new Vector2(3,3));
		frozenItems.Add (new Vector2(4,3));
		frozenItems.Add (new Vector2(5,3));

		frozenItems.Add (new Vector2(2,4));
		frozenItems.Add (new Vector2(3,4));
		frozenItems.Add (new Vector2(4,4));
		frozenItems.Add (new Vector2(5,4));

		frozenItems.Add (new Vector2(2,5));
		frozenItems.Add (new Vector2(3,5));
		frozenItems.Add (new Vector2(4,5));
		frozenItems.Add (new Vector2(5,5));



		tableInitialisers.Add(new TableInitialiser(	   
			level,
			numberOfColors,
			gridWidth,
			gridHeight,
			moves,
			goal,
			holes,
			coloredFields,
			initialPineconesPositions,
			pineconesPointsGenerator,
			frozenItems,
			mudItems,
			emptyFields,
			stumps,
			orderedClovers,
			isGrayscale,
			ordersToCollect,
			stonedClovers,
			averagePointsPerMove
		));

		clearAllVectors ();


        // moves comes from IS_SPECIAL_BLOCKER_THREE_LAYERS, whose value is not set in this method.
        // Whatever that constant holds becomes this level's move count.
        level = 49;
		numberOfColors = 5;
		gridWidth = 8;
		gridHeight = 8;
		moves = IS_SPECIAL_BLOCKER_THREE_LAYERS;
		isGrayscale = false;
		averagePointsPerMove = 200;
		goal = 3;
		task_string = TASKS_STRING[(int)goal];


        // The ten holes lie on the two diagonals. (1,1),(2,2),(5,5) and (6,6) have x equal to y,
        // and the other six have x + y = 7, e.g. (4,3) and (3,4).
        holes.Add (new Vector2(1,1));
        holes.Add (new Vector2(2,2));
        holes.Add (new Vector2(5,5));
        holes.Add (new Vector2(6,6));

        holes.Add (new Vector2(6,1));
        holes.Add (new Vector2(5,2));

        holes.Add (new Vector2(4,3));
        holes.Add (new Vector2(3,4));

        holes.Add (new Vector2(2,5));
        holes.Add (new Vector2(1,6));



        // There are fifteen frozen cells. Eight are columns 0 and 7 from y 0 to 3, and the rest
        // are (1,2),(1,3),(2,3),(3,3),(6,2),(5,3) and (6,3).
        frozenItems.Add (new Vector2(0,0));
        frozenItems.Add (new Vector2(0,1));
        frozenItems.Add (new Vector2(0,2));
        frozenItems.Add (new Vector2(0,3));

        frozenItems.Add (new Vector2(7,0));
        frozenItems.Add (new Vector2(7,1));
        frozenItems.Add (new Vector2(7,2));
        frozenItems.Add (new Vector2(7,3));


        frozenItems.Add (new Vector2(1,2));
        frozenItems.Add (new Vector2(1,3));
        frozenItems.Add (new Vector2(2,3));
        frozenItems.Add (new Vector2(3,3));

        frozenItems.Add (new Vector2(6,2));
        frozenItems.Add (new Vector2(5,3));
        frozenItems.Add (new Vector2(6,3));

        // Stumps here use third component 4 and fill row 4 except x 3, where (3,4) is already a
        // hole.
        stumps.Add (new Vector3(0,4,4));
        stumps.Add (new Vector3(1,4,4));
        stumps.Add (new Vector3(2,4,4));
        stumps.Add (new Vector3(4,4,4));
        stumps.Add (new Vector3(5,4,4));
        stumps.Add (new Vector3(6,4,4));
        stumps.Add (new Vector3(7,4,4));

        // Mud with third component 8 forms a wedge that narrows as y grows: six cells in row 0,
        // four in row 1 and two in row 2. With the frozen cells (0,0) and (7,0), row 0 is fully
        // covered. No mud cell repeats a hole or frozen cell of this level.
        mudItems.Add (new Vector3(1,0,8));
        mudItems.Add (new Vector3(2,0,8));
        mudItems.Add (new Vector3(3,0,8));
        mudItems.Add (new Vector3(4,0,8));
        mudItems.Add (new Vector3(5,0,8));
        mudItems.Add (new Vector3(6,0,8));


        mudItems.Add (new Vector3(2,1,8));
        mudItems.Add (new Vector3(3,1,8));
        mudItems.Add (new Vector3(4,1,8));
        mudItems.Add (new Vector3(5,1,8));


        mudItems.Add (new Vector3(3,2,8));
        mudItems.Add (new Vector3(4,2,8));




		tableInitialisers.Add(new TableInitialiser(	   
			level,
			numberOfColors,
			gridWidth,
			gridHeight,
			moves,
			goal,
			holes,
			coloredFields,
			initialPineconesPositions,
			pineconesPointsGenerator,
			frozenItems,
			mudItems,
			emptyFields,
			stumps,
			orderedClovers,
			isGrayscale,
			ordersToCollect,
			stonedClovers,
			averagePointsPerMove
		));

		clearAllVectors ();

        // The level number comes from a constant rather than a literal, so changing
        // ACHIEVMENT_BREAK_THE_ICE_LIMIT also renumbers this entry.
        level = ACHIEVMENT_BREAK_THE_ICE_LIMIT;
        numberOfColors = 4;
        gridWidth = 8;
        gridHeight = 8;
        // This is the same constant level 54 uses for its moves, so both levels change together.
        moves = ACHIEVMENT_CLEAR_THE_MUD_LIMIT;
        isGrayscale = false;
        averagePointsPerMove = 150;
        goal = 4;
        task_string = TASKS_STRING[(int)goal];


        // The 24 holes form a cross: rows 3 and 4 from x 1 to 6, columns 3 and 4 from y 1 to 6,
        // plus the four corners. The cells at the ends of the arms, such as (0,3), (3,0), (7,4)
        // and (4,7), stay open, leaving 40 open cells.
        holes.Add (new Vector2(1,3));
        holes.Add (new Vector2(2,3));
        holes.Add (new Vector2(3,3));
        holes.Add (new Vector2(4,3));
        holes.Add (new Vector2(5,3));
        holes.Add (new Vector2(6,3));

        holes.Add (new Vector2(1,4));
        holes.Add (new Vector2(2,4));
        holes.Add (new Vector2(3,4));
        holes.Add (new Vector2(4,4));
        holes.Add (new Vector2(5,4));
        holes.Add (new Vector2(6,4));


        holes.Add (new Vector2(3,1));
        holes.Add (new Vector2(4,1));

        holes.Add (new Vector2(3,2));
        holes.Add (new Vector2(4,2));


        holes.Add (new Vector2(3,5));
        holes.Add (new Vector2(4,5));

        holes.Add (new Vector2(3,6));
        holes.Add (new Vector2(4,6));

        holes.Add (new Vector2(0,0));
        holes.Add (new Vector2(0,7));
        holes.Add (new Vector2(7,0));
        holes.Add (new Vector2(7,7));


        // There are two orders, both with first component 40 and third component 0. Apart from
        // holes, this block adds to no other list.
        ordersToCollect.Add (new Vector3 (40, 2, 0));
        ordersToCollect.Add (new Vector3 (40, 4, 0));


		tableInitialisers.Add(new TableInitialiser(	   
			level,
			numberOfColors,
			gridWidth,
			gridHeight,
			moves,
			goal,
			holes,
			coloredFields,
			initialPineconesPositions,
			pineconesPointsGenerator,
			frozenItems,
			mudItems,
			emptyFields,
			stumps,
			orderedClovers,
			isGrayscale,
			ordersToCollect,
			stonedClovers,
			averagePointsPerMove
		));

		clearAllVectors ();

        // POINTS_FOR_SIDE_EFFECT supplies the move count here and again for levels 52 and 58.
        level = 51;
        numberOfColors = 4;
        gridWidth = 8;
        gridHeight = 8;
        moves = POINTS_FOR_SIDE_EFFECT;
        isGrayscale = false;
        averagePointsPerMove = 170;
        goal = 2;
        task_string = TASKS_STRING[(int)goal];


        // There are 22 holes, mirrored by x to 7 - x. They are a three-cell notch at each corner
        // such as (0,0),(1,1),(2,0), pairs in columns 3 and 4 at y 1, 4 and 6, and the diagonal
        // pairs (1,4),(2,3) and (6,4),(5,3).
        holes.Add (new Vector2(0,0));
        holes.Add (new Vector2(1,1));
        holes.Add (new Vector2(2,0));

        holes.Add (new Vector2(5,0));
        holes.Add (new Vector2(6,1));
        holes.Add (new Vector2(7,0));



        holes.Add (new Vector2(0,7));
        holes.Add (new Vector2(1,6));
        holes.Add (new Vector2(2,7));

        holes.Add (new Vector2(5,7));
        holes.Add (new Vector2(6,6));
        holes.Add (new Vector2(7,7));



        holes.Add (new Vector2(3,1));
        holes.Add (new Vector2(4,1));


        holes.Add (new Vector2(3,4));
        holes.Add (new Vector2(4,4));


        holes.Add (new Vector2(3,6));
        holes.Add (new Vector2(4,6));


        holes.Add (new Vector2(1,4));
        holes.Add (new Vector2(2,3));

        holes.Add (new Vector2(5,3));
        holes.Add (new Vector2(6,4));



        // The frozen cells come in mirrored pairs under x to 7 - x: (1,0) with (6,0), (2,1) with
        // (5,1), and (2,6) with (5,6).
        frozenItems.Add (new Vector2(1,0));
        frozenItems.Add (new Vector2(2,1));

        frozenItems.Add (new Vector2(6,0));
        frozenItems.Add (new Vector2(5,1));

        frozenItems.Add (new Vector2(2,6));
        frozenItems.Add (new Vector2(5,6));


        // Pinecones go at x 1, 3, 4 and 6 of row 7. The other cells of that row, x 0, 2, 5 and 7,
        // are holes, so row 7 is fully taken.
        initialPineconesPositions.Add (new Vector3 (1,7, 0));
        initialPineconesPositions.Add (new Vector3 (3,7, 0));
        initialPineconesPositions.Add (new Vector3 (4,7, 0));
        initialPineconesPositions.Add (new Vector3 (6,7, 0));

		tableInitialisers.Add(new TableInitialiser(	   
			level,
			numberOfColors,
			gridWidth,
			gridHeight,
			moves,
			goal,
			holes,
			coloredFields,
			initialPineconesPositions,
			pineconesPointsGenerator,
			frozenItems,
			mudItems,
			emptyFields,
			stumps,
			orderedClovers,
			isGrayscale,
			ordersToCollect,
			stonedClovers,
			averagePointsPerMove
		));

		clearAllVectors ();


        // Level 52 has five colours, goal 0 and the highest averagePointsPerMove in this method,
        // 500.
        level = 52;
        numberOfColors = 5;
        gridWidth = 8;
        gridHeight = 8;
        moves = POINTS_FOR_SIDE_EFFECT;
        isGrayscale = false;
        averagePointsPerMove = 500;
        goal = 0;
        task_string = TASKS_STRING[(int)goal];


        // The twelve holes are four three-cell L shapes one cell in from each corner, e.g.
        // (1,1),(2,1),(1,2) and its mirror (6,2),(5,2),(5,1).
        holes.Add (new Vector2(1,1));
        holes.Add (new Vector2(2,1));
        holes.Add (new Vector2(1,2));

        holes.Add (new Vector2(5,1));
        holes.Add (new Vector2(5,2));
        holes.Add (new Vector2(6,2));

        holes.Add (new Vector2(1,5));
        holes.Add (new Vector2(1,6));
        holes.Add (new Vector2(2,6));

        holes.Add (new Vector2(6,5));
        holes.Add (new Vector2(6,6));
        holes.Add (new Vector2(5,6));




        // Taken together, the frozen cells in this block cover x 2 to 5, y 2 to 5 except (5,2).
        // Level 48 freezes that centre area in full.
        frozenItems.Add (new Vector2(3,3));
        frozenItems.Add (new Vector2(3,4));
        frozenItems.Add (new Vector2(4,4));


        frozenItems.Add (new Vector2(2,2));
        frozenItems.Add (new Vector2(3,2));
        frozenItems.Add (new Vector2(4,2));


        frozenItems.Add (new Vector2(2,3));
        frozenItems.Add (new Vector2(2,4));

        frozenItems.Add (new Vector2(5,3));
        frozenItems.Add (new Vector2(5,4));

        frozenItems.Add (new Vector2(4,3));
        frozenItems.Add (new Vector2(2,2));
        frozenItems.Add (new Vector2(3,2));
        frozenItems.Add (new Vector2(4,2));


        frozenItems.Add (new Vector2(2,5));
        frozenItems.Add (new Vector2(3,5));
        frozenItems.Add (new Vector2(4,5));
        frozenItems.Add (new Vector2(5,5));



		tableInitialisers.Add(new TableInitialiser(	   
			level,
			numberOfColors,
			gridWidth,
			gridHeight,
			moves,
			goal,
			holes,
			coloredFields,
			initialPineconesPositions,
			pineconesPointsGenerator,
			frozenItems,
			mudItems,
			emptyFields,
			stumps,
			orderedClovers,
			isGrayscale,
			ordersToCollect,
			stonedClovers,
			averagePointsPerMove
		));

		clearAllVectors ();



        // Level 53 has 11 moves, the fewest among the literal move counts in this method.
        level = 53;
        numberOfColors = 4;
        gridWidth = 8;
        gridHeight = 8;
        moves = 11;
        isGrayscale = false;
        averagePointsPerMove = 220;
        goal = 3;
        task_string = TASKS_STRING[(int)goal];


        // There are 24 holes: columns 0, 2, 5 and 7 at rows 0 to 2 and 5 to 7. This leaves open
        // lanes in columns 1, 3, 4 and 6 of those rows.
        holes.Add (new Vector2(0,0));
        holes.Add (new Vector2(0,1));
        holes.Add (new Vector2(0,2));

        holes.Add (new Vector2(2,0));
        holes.Add (new Vector2(2,1));
        holes.Add (new Vector2(2,2));


        holes.Add (new Vector2(5,0));
        holes.Add (new Vector2(5,1));
        holes.Add (new Vector2(5,2));

        holes.Add (new Vector2(7,0));
        holes.Add (new Vector2(7,1));
        holes.Add (new Vector2(7,2));


        holes.Add (new Vector2(0,7));
        holes.Add (new Vector2(0,6));
        holes.Add (new Vector2(0,5));

        holes.Add (new Vector2(2,7));
        holes.Add (new Vector2(2,6));
        holes.Add (new Vector2(2,5));

        holes.Add (new Vector2(5,7));
        holes.Add (new Vector2(5,6));
        holes.Add (new Vector2(5,5));

        holes.Add (new Vector2(7,7));
        holes.Add (new Vector2(7,6));
        holes.Add (new Vector2(7,5));


        // Mud here uses two third-component values. The side blocks at x 0 to 2 and 5 to 7 on rows
        // 3 and 4 use 4. Columns 3 and 4 from y 0 to 4, ten cells, use 8.
        mudItems.Add (new Vector3(0,3,4));
        mudItems.Add (new Vector3(1,3,4));
        mudItems.Add (new Vector3(2,3,4));

        mudItems.Add (new Vector3(0,4,4));
        mudItems.Add (new Vector3(1,4,4));
        mudItems.Add (new Vector3(2,4,4));



        mudItems.Add (new Vector3(5,3,4));
        mudItems.Add (new Vector3(6,3,4));
        mudItems.Add (new Vector3(7,3,4));

        mudItems.Add (new Vector3(5,4,4));
        mudItems.Add (new Vector3(6,4,4));
        mudItems.Add (new Vector3(7,4,4));


        // Cells (3,3), (3,4), (4,3) and (4,4) belong to this column strip, which uses 8, not to
        // the side blocks.
        mudItems.Add (new Vector3(3,0,8));
        mudItems.Add (new Vector3(3,1,8));
        mudItems.Add (new Vector3(3,2,8));
        mudItems.Add (new Vector3(3,3,8));
        mudItems.Add (new Vector3(3,4,8));

        mudItems.Add (new Vector3(4,0,8));
        mudItems.Add (new Vector3(4,1,8));
        mudItems.Add (new Vector3(4,2,8));
        mudItems.Add (new Vector3(4,3,8));
        mudItems.Add (new Vector3(4,4,8));

        // Stoned clovers, each with third component 128, sit on row 7 in the open lanes x 1, 3, 4
        // and 6. (1,7) and (6,7) each lie between two holes.
        stonedClovers.Add (new Vector3(1,7,128));
        stonedClovers.Add (new Vector3(6,7,128));
        stonedClovers.Add (new Vector3(3,7,128));
        stonedClovers.Add (new Vector3(4,7,128));




		tableInitialisers.Add(new TableInitialiser(	   
			level,
			numberOfColors,
			gridWidth,
			gridHeight,
			moves,
			goal,
			holes,
			coloredFields,
			initialPineconesPositions,
			pineconesPointsGenerator,
			frozenItems,
			mudItems,
			emptyFields,
			stumps,
			orderedClovers,
			isGrayscale,
			ordersToCollect,
			stonedClovers,
			averagePointsPerMove
		));

		clearAllVectors ();

        // Level 54 has six colours. Its moves come from the same constant as level 50, and its
        // goal is 4.
        level = 54;
        numberOfColors = 6;
        gridWidth = 8;
        gridHeight = 8;
        moves = ACHIEVMENT_CLEAR_THE_MUD_LIMIT;
        isGrayscale = false;
        averagePointsPerMove = 150;
        goal = 4;
        task_string = TASKS_STRING[(int)goal];


        // Each Add targets its own list, so placing stoned clovers among the hole lines changes
        // nothing about either list. The two groups are point-symmetric under (x, y) to (7 - x, 7
        // - y): (2,2) pairs with (5,5), (0,3) with (7,4), and stoned (2,5) with (5,2).
        holes.Add (new Vector2(2,2));
        holes.Add (new Vector2(2,3));
        holes.Add (new Vector2(0,3));
        holes.Add (new Vector2(1,3));
        stonedClovers.Add (new Vector3(2,5,128));


        holes.Add (new Vector2(5,4));
        holes.Add (new Vector2(5,5));
        holes.Add (new Vector2(6,4));
        holes.Add (new Vector2(7,4));
        stonedClovers.Add (new Vector3(5,2,128));



        // There are four orders, each with first component 30. Their second components are 16, 8,
        // 1 and 4.
        ordersToCollect.Add (new Vector3 (30, 16, 0));
        ordersToCollect.Add (new Vector3 (30, 8, 0));
        ordersToCollect.Add (new Vector3 (30, 1, 0));
        ordersToCollect.Add (new Vector3 (30, 4, 0));


        // (2,4) and (5,3) follow the same point symmetry as the holes.
        frozenItems.Add (new Vector2(2,4));
        frozenItems.Add (new Vector2(5,3));


		tableInitialisers.Add(new TableInitialiser(	   
			level,
			numberOfColors,
			gridWidth,
			gridHeight,
			moves,
			goal,
			holes,
			coloredFields,
			initialPineconesPositions,
			pineconesPointsGenerator,
			frozenItems,
			mudItems,
			emptyFields,
			stumps,
			orderedClovers,
			isGrayscale,
			ordersToCollect,
			stonedClovers,
			averagePointsPerMove
		));

		clearAllVectors ();

        // Level 55 has five colours, 22 literal moves and goal 2, so it places pinecones like the
        // other goal-2 levels.
        level = 55;
        numberOfColors = 5;
        gridWidth = 8;
        gridHeight = 8;
        moves = 22;
        isGrayscale = false;
        averagePointsPerMove = 150;
        goal = 2;
        task_string = TASKS_STRING[(int)goal];


        // These are three-cell corner triangles at (0,0) and (7,7).
        holes.Add (new Vector2(0,0));
        holes.Add (new Vector2(1,0));

        holes.Add (new Vector2(0,1));


        holes.Add (new Vector2(7,6));

        holes.Add (new Vector2(6,7));
        holes.Add (new Vector2(7,7));


        // These are two five-cell plus-shaped hole groups, centred on (2,5) and (5,2).
        holes.Add (new Vector2(2,4));
        holes.Add (new Vector2(1,5));
        holes.Add (new Vector2(2,5));
        holes.Add (new Vector2(3,5));
        holes.Add (new Vector2(2,6));

        holes.Add (new Vector2(5,1));
        holes.Add (new Vector2(4,2));
        holes.Add (new Vector2(5,2));
        holes.Add (new Vector2(6,2));
        holes.Add (new Vector2(5,3));







        // Frozen cells fill row 0 from x 2 to 7. With holes (0,0) and (1,0), all of row 0 is
        // covered.
        frozenItems.Add (new Vector2(2,0));

        frozenItems.Add (new Vector2(3,0));

        frozenItems.Add (new Vector2(4,0));
        frozenItems.Add (new Vector2(5,0));
        frozenItems.Add (new Vector2(6,0));
        frozenItems.Add (new Vector2(7,0));


        // The stumps, with third component 16, form a third plus shape centred on (3,3).
        stumps.Add (new Vector3(2,3, 16));
        stumps.Add (new Vector3(3,2, 16));
        stumps.Add (new Vector3(3,3, 16));
        stumps.Add (new Vector3(4,3, 16));
        stumps.Add (new Vector3(3,4, 16));







        // Only two pinecones, (3,7) and (4,7), the fewest of any goal-2 block here.
        initialPineconesPositions.Add (new Vector3 (3,7, 0));
        initialPineconesPositions.Add (new Vector3 (4,7, 0));


		tableInitialisers.Add(new TableInitialiser(	   
			level,
			numberOfColors,
			gridWidth,
			gridHeight,
			moves,
			goal,
			holes,
			coloredFields,
			initialPineconesPositions,
			pineconesPointsGenerator,
			frozenItems,
			mudItems,
			emptyFields,
			stumps,
			orderedClovers,
			isGrayscale,
			ordersToCollect,
			stonedClovers,
			averagePointsPerMove
		));

		clearAllVectors ();

        // Level 56 has 18 literal moves and goal 0. Like level 52, it adds no orders or pinecones.
        level = 56;
        numberOfColors = 5;
        gridWidth = 8;
        gridHeight = 8;
        moves = 18;
        isGrayscale = false;
        averagePointsPerMove = 380;
        goal = 0;
        task_string = TASKS_STRING[(int)goal];


        // Holes take the middle four cells of each edge: x 2 to 5 on rows 0 and 7, and y 2 to 5 on
        // columns 0 and 7. Each corner keeps an open 2 by 2 block, such as
        // (0,0),(1,0),(0,1),(1,1).
        holes.Add (new Vector2(2,0));
        holes.Add (new Vector2(3,0));
        holes.Add (new Vector2(4,0));
        holes.Add (new Vector2(5,0));


        holes.Add (new Vector2(2,7));
        holes.Add (new Vector2(3,7));
        holes.Add (new Vector2(4,7));
        holes.Add (new Vector2(5,7));




        holes.Add (new Vector2(0,2));
        holes.Add (new Vector2(0,3));
        holes.Add (new Vector2(0,4));
        holes.Add (new Vector2(0,5));


        holes.Add (new Vector2(7,2));
        holes.Add (new Vector2(7,3));
        holes.Add (new Vector2(7,4));
        holes.Add (new Vector2(7,5));






        // (2,3),(2,4),(5,3) and (5,4) flank the four central stumps. So rows 3 and 4 from x 2 to 5
        // are all holes or stumps.
        holes.Add (new Vector2(2,3));
        holes.Add (new Vector2(2,4));

        holes.Add (new Vector2(5,3));
        holes.Add (new Vector2(5,4));



        stumps.Add (new Vector3(3,3, 16));
        stumps.Add (new Vector3(3,4, 16));
        stumps.Add (new Vector3(4,3, 16));
        stumps.Add (new Vector3(4,4, 16));





        // The two stoned clovers lie inside the open corner blocks at y 6 and 7: (1,6) and (6,6).
        stonedClovers.Add (new Vector3(1,6,128));
        stonedClovers.Add (new Vector3(6,6,128));


		tableInitialisers.Add(new TableInitialiser(	   
			level,
			numberOfColors,
			gridWidth,
			gridHeight,
			moves,
			goal,
			holes,
			coloredFields,
			initialPineconesPositions,
			pineconesPointsGenerator,
			frozenItems,
			mudItems,
			emptyFields,
			stumps,
			orderedClovers,
			isGrayscale,
			ordersToCollect,
			stonedClovers,
			averagePointsPerMove
		));

		clearAllVectors ();


        // Level 57 has 33 moves, the most among the literal move counts in this method.
        level = 57;
        numberOfColors = 4;
        gridWidth = 8;
        gridHeight = 8;
        moves = 33;
        isGrayscale = false;
        averagePointsPerMove = 170;
        goal = 3;
        task_string = TASKS_STRING[(int)goal];


        // There are 24 holes. They are 2 by 2 blocks in the corners at y 0 and 1, single corners
        // (0,7) and (7,7), (2,6) and (5,6), and columns 1, 3, 4 and 6 from y 3 to 5.
        holes.Add (new Vector2(0,0));
        holes.Add (new Vector2(0,1));

        holes.Add (new Vector2(1,0));
        holes.Add (new Vector2(1,1));



        holes.Add (new Vector2(6,0));
        holes.Add (new Vector2(6,1));

        holes.Add (new Vector2(7,0));
        holes.Add (new Vector2(7,1));



        holes.Add (new Vector2(0,7));
        holes.Add (new Vector2(7,7));



        holes.Add (new Vector2(2,6));


        holes.Add (new Vector2(5,6));

        holes.Add (new Vector2(1,3));
        holes.Add (new Vector2(1,4));
        holes.Add (new Vector2(1,5));

        holes.Add (new Vector2(3,3));
        holes.Add (new Vector2(3,4));
        holes.Add (new Vector2(3,5));

        holes.Add (new Vector2(4,3));
        holes.Add (new Vector2(4,4));
        holes.Add (new Vector2(4,5));

        holes.Add (new Vector2(6,3));
        holes.Add (new Vector2(6,4));
        holes.Add (new Vector2(6,5));



        // Twenty mud cells, each with third component 8, are laid out as follows: rows 0 and 1
        // from x 2 to 5, and columns 0, 2, 5 and 7 from y 3 to 5. Together with the holes, every
        // cell of rows 3 to 5 is mud or a hole.
        mudItems.Add (new Vector3(2,0,8));
        mudItems.Add (new Vector3(3,0,8));
        mudItems.Add (new Vector3(4,0,8));
        mudItems.Add (new Vector3(5,0,8));


        mudItems.Add (new Vector3(0,3,8));
        mudItems.Add (new Vector3(0,4,8));
        mudItems.Add (new Vector3(0,5,8));


        mudItems.Add (new Vector3(2,3,8));
        mudItems.Add (new Vector3(2,4,8));
        mudItems.Add (new Vector3(2,5,8));


        mudItems.Add (new Vector3(5,3,8));
        mudItems.Add (new Vector3(5,4,8));
        mudItems.Add (new Vector3(5,5,8));


        mudItems.Add (new Vector3(7,3,8));
        mudItems.Add (new Vector3(7,4,8));
        mudItems.Add (new Vector3(7,5,8));



        mudItems.Add (new Vector3(2,1,8));
        mudItems.Add (new Vector3(3,1,8));
        mudItems.Add (new Vector3(4,1,8));
        mudItems.Add (new Vector3(5,1,8));



        // The last six frozen cells, (2,3) to (2,5) and (5,3) to (5,5), are also listed in
        // mudItems above, so each of them appears in both lists.
        frozenItems.Add (new Vector2(1,6));
        frozenItems.Add (new Vector2(3,6));
        frozenItems.Add (new Vector2(4,6));
        frozenItems.Add (new Vector2(6,6));

        frozenItems.Add (new Vector2(2,3));
        frozenItems.Add (new Vector2(2,4));
        frozenItems.Add (new Vector2(2,5));

        frozenItems.Add (new Vector2(5,3));
        frozenItems.Add (new Vector2(5,4));
        frozenItems.Add (new Vector2(5,5));



        // There are two stoned clovers, (2,7) and (5,7), on the same row as the corner holes (0,7)
        // and (7,7).
        stonedClovers.Add (new Vector3(2,7,128));

        stonedClovers.Add (new Vector3(5,7,128));


		tableInitialisers.Add(new TableInitialiser(	   
			level,
			numberOfColors,
			gridWidth,
			gridHeight,
			moves,
			goal,
			holes,
			coloredFields,
			initialPineconesPositions,
			pineconesPointsGenerator,
			frozenItems,
			mudItems,
			emptyFields,
			stumps,
			orderedClovers,
			isGrayscale,
			ordersToCollect,
			stonedClovers,
			averagePointsPerMove
		));

		clearAllVectors ();

        // Level 58 is the only 7 by 7 grid here, so x and y run 0 to 6. It also has the fewest
        // colours, three.
        level = 58;
        numberOfColors = 3;
        gridWidth = 7;
        gridHeight = 7;
        moves = POINTS_FOR_SIDE_EFFECT;
        isGrayscale = false;
        averagePointsPerMove = 400;
        goal = 4;
        task_string = TASKS_STRING[(int)goal];




        // Holes go at every cell where x and y are both odd (1, 3 or 5), nine in all. Four more go
        // where both are 2 or 4. That makes 13 holes, leaving 36 of 49 cells.
        holes.Add (new Vector2(1,1));
        holes.Add (new Vector2(1,3));
        holes.Add (new Vector2(1,5));
        holes.Add (new Vector2(3,1));
        holes.Add (new Vector2(3,3));
        holes.Add (new Vector2(3,5));
        holes.Add (new Vector2(5,1));
        holes.Add (new Vector2(5,3));
        holes.Add (new Vector2(5,5));


        holes.Add (new Vector2(2,2));
        holes.Add (new Vector2(2,4));
        holes.Add (new Vector2(4,2));
        holes.Add (new Vector2(4,4));


        // The four frozen cells sit on the four sides of the centre hole (3,3).
        frozenItems.Add (new Vector2(2,3));
        frozenItems.Add (new Vector2(4,3));

        frozenItems.Add (new Vector2(3,2));
        frozenItems.Add (new Vector2(3,4));

        stonedClovers.Add (new Vector3(2,5,128));
        stonedClovers.Add (new Vector3(4,5,128));

        // There are three orders, each with first component 60. Their second components are 4, 2
        // and 1.
        ordersToCollect.Add (new Vector3 (60, 4, 0));
        ordersToCollect.Add (new Vector3 (60, 2, 0));
        ordersToCollect.Add (new Vector3 (60, 1, 0));




		tableInitialisers.Add(new TableInitialiser(	   
			level,
			numberOfColors,
			gridWidth,
			gridHeight,
			moves,
			goal,
			holes,
			coloredFields,
			initialPineconesPositions,
			pineconesPointsGenerator,
			frozenItems,
			mudItems,
			emptyFields,
			stumps,
			orderedClovers,
			isGrayscale,
			ordersToCollect,
			stonedClovers,
			averagePointsPerMove
		));

		clearAllVectors ();

        // Level 59 has 18 literal moves and goal 2, so pinecones are placed below.
        level = 59;
        numberOfColors = 4;
        gridWidth = 8;
        gridHeight = 8;
        moves = 18;
        isGrayscale = false;
        averagePointsPerMove = 300;
        goal = 2;
        task_string = TASKS_STRING[(int)goal];




        // There are two zig-zag hole walls, mirrored by x to 7 - x. For example (0,1) pairs with
        // (7,1) and (2,3) with (5,3).
        holes.Add (new Vector2(0,1));
        holes.Add (new Vector2(1,2));
        holes.Add (new Vector2(2,3));
        holes.Add (new Vector2(2,4));
        holes.Add (new Vector2(1,5));
        holes.Add (new Vector2(0,6));

        holes.Add (new Vector2(7,1));
        holes.Add (new Vector2(6,2));
        holes.Add (new Vector2(5,3));
        holes.Add (new Vector2(5,4));
        holes.Add (new Vector2(6,5));
        holes.Add (new Vector2(7,6));


        // These holes are the middle two cells of rows 0 and 7.
        holes.Add (new Vector2(3,0));
        holes.Add (new Vector2(4,0));
        holes.Add (new Vector2(3,7));
        holes.Add (new Vector2(4,7));



        // Six pinecones with third component 0 fill row 7 apart from the holes at x 3 and 4.
        initialPineconesPositions.Add (new Vector3 (0,7, 0));
        initialPineconesPositions.Add (new Vector3 (1,7, 0));
        initialPineconesPositions.Add (new Vector3 (2,7, 0));
        initialPineconesPositions.Add (new Vector3 (5,7, 0));
        initialPineconesPositions.Add (new Vector3 (6,7, 0));
        initialPineconesPositions.Add (new Vector3 (7,7, 0));


        // The two stumps are mirrored by x to 7 - x.
        stumps.Add (new Vector3(1,1, 16));
        stumps.Add (new Vector3(6,1, 16));



        // Frozen cells fill the centre 2 by 2 block. They also fill row 0 apart from the holes at
        // x 3 and 4, so row 0 is fully covered.
        frozenItems.Add (new Vector2(3,3));
        frozenItems.Add (new Vector2(4,3));
        frozenItems.Add (new Vector2(3,4));
        frozenItems.Add (new Vector2(4,4));


        frozenItems.Add (new Vector2(0,0));
        frozenItems.Add (new Vector2(1,0));
        frozenItems.Add (new Vector2(2,0));
        frozenItems.Add (new Vector2(5,0));
        frozenItems.Add (new Vector2(6,0));
        frozenItems.Add (new Vector2(7,0));

		tableInitialisers.Add(new TableInitialiser(	   
			level,
			numberOfColors,
			gridWidth,
			gridHeight,
			moves,
			goal,
			holes,
			coloredFields,
			initialPineconesPositions,
			pineconesPointsGenerator,
			frozenItems,
			mudItems,
			emptyFields,
			stumps,
			orderedClovers,
			isGrayscale,
			ordersToCollect,
			stonedClovers,
			averagePointsPerMove
		));

		clearAllVectors ();


        // Level 60 is the only block with goal 5. It is also the only one that adds to
        // pineconesPointsGenerator.
        level = 60;
        numberOfColors = 4;
        gridWidth = 8;
        gridHeight = 8;
        moves = 27;
        isGrayscale = false;
        averagePointsPerMove = 350;
        goal = 5;
        task_string = TASKS_STRING[(int)goal];




        // All 18 holes are point-symmetric under (x, y) to (7 - x, 7 - y). The six-cell clusters
        // around (1,6) and (6,1) match, as do (1,1) with (6,6), (1,3) with (6,4), and (3,3) with
        // (4,4).
        holes.Add (new Vector2(1,7));
        holes.Add (new Vector2(0,6));
        holes.Add (new Vector2(1,6));
        holes.Add (new Vector2(2,6));
        holes.Add (new Vector2(1,5));
        holes.Add (new Vector2(2,5));



        holes.Add (new Vector2(6,0));
        holes.Add (new Vector2(5,1));
        holes.Add (new Vector2(6,1));
        holes.Add (new Vector2(7,1));
        holes.Add (new Vector2(5,2));
        holes.Add (new Vector2(6,2));




        holes.Add (new Vector2(1,1));
        holes.Add (new Vector2(1,3));
        holes.Add (new Vector2(3,3));
        holes.Add (new Vector2(4,4));
        holes.Add (new Vector2(6,4));
        holes.Add (new Vector2(6,6));





        // These are the only pinecones in this method with third component 128 rather than 0. The
        // eight start cells follow the same point symmetry as the holes, e.g. (0,7) with (7,0) and
        // (2,4) with (5,3).
        initialPineconesPositions.Add (new Vector3 (0,7, 128));
        initialPineconesPositions.Add (new Vector3 (7,0, 128));
        initialPineconesPositions.Add (new Vector3 (2,4, 128));
        initialPineconesPositions.Add (new Vector3 (3,4, 128));
        initialPineconesPositions.Add (new Vector3 (3,5, 128));
        initialPineconesPositions.Add (new Vector3 (4,2, 128));
        initialPineconesPositions.Add (new Vector3 (4,3, 128));
        initialPineconesPositions.Add (new Vector3 (5,3, 128));




        // There are eight entries, as many as the pinecones above, each with second component 128.
        // The first components rise from 1000 to 6500 in steps of 1000 or 500: 1000, 2000, 3000,
        // 4000, 4500, 5000, 6000, 6500.
        pineconesPointsGenerator.Add(new Vector2(1000, 128));
        pineconesPointsGenerator.Add(new Vector2(2000, 128));
        pineconesPointsGenerator.Add(new Vector2(3000, 128));
        pineconesPointsGenerator.Add(new Vector2(4000, 128));
        pineconesPointsGenerator.Add(new Vector2(4500, 128));
        pineconesPointsGenerator.Add(new Vector2(5000, 128));
        pineconesPointsGenerator.Add(new Vector2(6000, 128));
        pineconesPointsGenerator.Add(new Vector2(6500, 128));




		tableInitialisers.Add(new TableInitialiser(	   
			level,
			numberOfColors,
			gridWidth,
			gridHeight,
			moves,
			goal,
			holes,
			coloredFields,
			initialPineconesPositions,
			pineconesPointsGenerator,
			frozenItems,
			mudItems,
			emptyFields,
			stumps,
			orderedClovers,
			isGrayscale,
			ordersToCollect,
			stonedClovers,
			averagePointsPerMove
		));

		// After this final call, the scalar fields still hold level 60's values. Nothing else in
		// this method touches the shared lists.
		clearAllVectors ();

		}
}
