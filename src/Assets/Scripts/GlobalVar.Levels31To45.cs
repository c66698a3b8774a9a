/*
 * Builds the board setups for levels 31 through 45 and appends one TableInitialiser per level to
 * the shared tableInitialisers list. Each of the fifteen blocks follows the same order: overwrite
 * the static scalar fields (level, colours, grid size, moves, score rate, goal), add that level's
 * cells to the shared static lists, pass all of them to a new TableInitialiser, then call
 * clearAllVectors. The lists and scalars belong to the GlobalVar partial class, so every block
 * writes into the same storage the previous block used. Blocks appear in level order, so the
 * initialisers are appended in that order too.
 */
using UnityEngine;

public static partial class GlobalVar{
	
	
	


	/// <summary>
	/// Only appends to tableInitialisers and never clears it, so the fifteen new entries land after
	/// whatever earlier calls already added. Any list a block leaves empty (coloredFields,
	/// emptyFields and orderedClovers are never filled here) is still passed to the constructor in
	/// its current state. Cells are Vector2 (x, y) pairs, or Vector3 whose third component is
	/// passed through exactly as written.
	/// </summary>
	private static void CreateLevelsInfoFrom31To45(){
		// ==================================== LEVEL 31 =====================================
		level = 31;
		// Every block assigns all of level, numberOfColors, gridWidth, gridHeight, moves,
		// isGrayscale, averagePointsPerMove, goal and task_string. If a new block skipped one of
		// these, it would silently inherit the previous level's value.
		numberOfColors = 5;
		gridWidth = 7;
		gridHeight = 7;
		moves = 14;
		isGrayscale = false;
		averagePointsPerMove = 250;
		// The enum is cast to int because goal is stored as an int and is also used as an array
		// index on the next line.
		goal = (int)Goal.Resin;
		// Indexing TASKS_STRING with goal throws IndexOutOfRangeException if the enum value is not
		// below the array length. task_string is not passed to the TableInitialiser below.
		task_string = TASKS_STRING[goal];
		
		// ============ HOLES =============
		holes.Add(new Vector2(0,6));
		// Every coordinate in this level stays within 0..6, inside the 7×7 grid. The top row gets
		// holes at x 0, 3 and 6, which leaves x 1, 2, 4 and 5 open.
		holes.Add(new Vector2(3,6));
		holes.Add(new Vector2(6,6));
		
		// Two mirrored triangular blocks of six holes cut the bottom-left and bottom-right
		// corners. Mirroring maps x to 6 − x, so (2,0) pairs with (4,0) and (0,2) pairs with
		// (6,2).
		holes.Add(new Vector2(0,0));
		holes.Add(new Vector2(1,0));
		holes.Add(new Vector2(2,0));
		holes.Add(new Vector2(0,1));
		holes.Add(new Vector2(1,1));
		holes.Add(new Vector2(0,2));
		
		holes.Add(new Vector2(4,0));
		holes.Add(new Vector2(5,0));
		holes.Add(new Vector2(6,0));
		holes.Add(new Vector2(5,1));
		holes.Add(new Vector2(6,1));
		holes.Add(new Vector2(6,2));
		// =================================
		
		// ============ STUMPS =============
		stumps.Add(new Vector3(3,0,4));
		// After the corner triangles, the only open cell in row 0 is (3,0), and row 1 keeps x 2, 3
		// and 4 open. The stumps fill (3,0), (2,1) and (4,1), leaving (3,1) as the only playable
		// cell among them.
		stumps.Add(new Vector3(2,1,4));
		stumps.Add(new Vector3(4,1,4));
		// =================================
		
		// ========= PINECONES =============
		initialPineconesPositions.Add (new Vector3(1, 6,0)); 
		// These four pinecones sit exactly on the top-row cells that the holes at x 0, 3 and 6
		// leave open.
		initialPineconesPositions.Add (new Vector3(2, 6,0)); 
		initialPineconesPositions.Add (new Vector3(4, 6,0)); 
		initialPineconesPositions.Add (new Vector3(5, 6,0)); 
		// =================================
		
		
		tableInitialisers.Add (new TableInitialiser (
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
														averagePointsPerMove));
		// Runs after the constructor call so that the next level's Add calls do not append to this
		// level's cells in the same shared lists.
		clearAllVectors ();
		// ==================================== END LEVEL 31 =====================================
	
		
		// ==================================== LEVEL 32 (TUTORIAL) =====================================
		level =  IS_SPECIAL_T;
		numberOfColors = 5;
		gridWidth = 8;
		gridHeight = 8;
		moves = 18;
		isGrayscale = false;
		averagePointsPerMove = 175;
		goal = (int)Goal.Fir;
		task_string = TASKS_STRING[goal];
		
		// ============ HOLES =============
		holes.Add(new Vector2(0,7));
		// Each corner of the 8×8 board loses seven cells, 28 holes in all. The four groups mirror
		// each other, for example (0,7) with (7,7) and (0,0) with (7,0).
		holes.Add(new Vector2(1,7));
		holes.Add(new Vector2(0,6));
		holes.Add(new Vector2(1,6));
		holes.Add(new Vector2(2,6));
		holes.Add(new Vector2(1,5));
		holes.Add(new Vector2(2,5));

		holes.Add(new Vector2(6,0));
		holes.Add(new Vector2(7,0));
		holes.Add(new Vector2(5,1));
		holes.Add(new Vector2(6,1));
		holes.Add(new Vector2(7,1));
		holes.Add(new Vector2(5,2));
		holes.Add(new Vector2(6,2));

		holes.Add(new Vector2(6,7));
		holes.Add(new Vector2(7,7));
		holes.Add(new Vector2(5,6));
		holes.Add(new Vector2(6,6));
		holes.Add(new Vector2(7,6));
		holes.Add(new Vector2(5,5));
		holes.Add(new Vector2(6,5));
		
		holes.Add(new Vector2(0,0));
		holes.Add(new Vector2(1,0));
		holes.Add(new Vector2(0,1));
		holes.Add(new Vector2(1,1));
		holes.Add(new Vector2(2,1));
		holes.Add(new Vector2(1,2));
		holes.Add(new Vector2(2,2));
		// =================================
		
		// ========= FROZEN ITEMS ==========
		frozenItems.Add (new Vector2(3,3));
		// The frozen cells form a central 2×2 block, (3..4, 3..4), plus (2,4) and (5,4), which
		// widen row 4 to x 2..5.
		frozenItems.Add (new Vector2(4,3));
		frozenItems.Add (new Vector2(3,4));
		frozenItems.Add (new Vector2(4,4));
		frozenItems.Add (new Vector2(2,4));
		frozenItems.Add (new Vector2(5,4));
		// =================================
		
		// ======== STONED CLOVERS =========
		stonedClovers.Add(new Vector3(0, 5, 128));
		// Two stoned clovers sit at the edges of row 5 and two at the centre of the top row, all
		// with the same third component, 128.
		stonedClovers.Add(new Vector3(7, 5, 128));
		
		stonedClovers.Add(new Vector3(3, 7, 128));
		stonedClovers.Add(new Vector3(4, 7, 128));
		// =================================
		
		// ============== MUD ==============
		mudItems.Add (new Vector3(2,0,4));
		// The bottom corner holes leave row 0 open only at x 2..5 and row 1 only at x 3..4. These
		// six mud entries fill exactly those cells, with third component 4 in row 0 and 8 in row
		// 1.
		mudItems.Add (new Vector3(3,0,4));
		mudItems.Add (new Vector3(4,0,4));
		mudItems.Add (new Vector3(5,0,4));
		mudItems.Add (new Vector3(3,1,8));
		mudItems.Add (new Vector3(4,1,8));
		// =================================
		
		
		tableInitialisers.Add (new TableInitialiser (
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
														averagePointsPerMove));
		// Clears the shared lists before level 33 starts adding to them.
		clearAllVectors ();
		// ==================================== END LEVEL 32 (TUTORIAL) =====================================

		
		// ==================================== LEVEL 33 =====================================
		level = 33;
		// Level 33 uses an 8×8 grid with a CherryPie goal, and its block also fills
		// ordersToCollect.
		numberOfColors = 5;
		gridWidth = 8;
		gridHeight = 8;
		moves = 17;
		isGrayscale = false;
		averagePointsPerMove = 250;
		goal = (int)Goal.CherryPie;
		task_string = TASKS_STRING[goal];
		
		// ============ HOLES =============
		holes.Add(new Vector2(0,0));
		// Each corner gets a three-cell V of holes: a corner cell, the cell two steps along the
		// edge, and the diagonal cell between them, e.g. (0,0), (2,0) and (1,1).
		holes.Add(new Vector2(1,1));
		holes.Add(new Vector2(2,0));

		holes.Add(new Vector2(5,0));
		holes.Add(new Vector2(6,1));
		holes.Add(new Vector2(7,0));
		
		holes.Add(new Vector2(0,7));
		holes.Add(new Vector2(1,6));
		holes.Add(new Vector2(2,7));
		
		holes.Add(new Vector2(5,7));
		holes.Add(new Vector2(6,6));
		holes.Add(new Vector2(7,7));
		// =================================
		
		// ============ STUMPS =============
		stumps.Add(new Vector3(3,3,16));
		// All four stumps share the third component 16 and occupy the central 2×2 block, (3..4,
		// 3..4).
		stumps.Add(new Vector3(3,4,16));
		stumps.Add(new Vector3(4,3,16));
		stumps.Add(new Vector3(4,4,16));
		// =================================
		
		// ========= FROZEN ITEMS ==========
		frozenItems.Add (new Vector2(0,3));
		// The frozen cells cover x 0..2 and 5..7 in rows 3 and 4. Together with the central
		// stumps, they span the full width of both rows.
		frozenItems.Add (new Vector2(1,3));
		frozenItems.Add (new Vector2(2,3));
		
		frozenItems.Add (new Vector2(5,3));
		frozenItems.Add (new Vector2(6,3));
		frozenItems.Add (new Vector2(7,3));
		
		frozenItems.Add (new Vector2(0,4));
		frozenItems.Add (new Vector2(1,4));
		frozenItems.Add (new Vector2(2,4));
		
		frozenItems.Add (new Vector2(5,4));
		frozenItems.Add (new Vector2(6,4));
		frozenItems.Add (new Vector2(7,4));
		// =================================
		
		
		ordersToCollect.Add (new Vector3(20,8,0));
		// Two order entries, both with first component 20 and third component 0. In this file,
		// only the CherryPie levels (33, 39 and 41) add to ordersToCollect.
		ordersToCollect.Add (new Vector3(20,4,0));
		
		tableInitialisers.Add (new TableInitialiser (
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
														averagePointsPerMove));
		// Clears the shared lists before level 34.
		clearAllVectors ();
		// =================================== END LEVEL 33 =====================================
		
		
		
		// ======================================= LEVEL 34 ======================================
		level = 34;
		isGrayscale = false;
		averagePointsPerMove = 300;
		numberOfColors = 5;
		gridWidth = 8;
		gridHeight = 8;
		// The move count comes from the shared constant POINTS_FOR_SIDE_EFFECT rather than a
		// literal, so changing that constant elsewhere also changes this level.
		moves = POINTS_FOR_SIDE_EFFECT;
		goal = (int)Goal.FrozenCollector;
		task_string = TASKS_STRING[goal];

		// ============ HOLES =============
		holes.Add(new Vector2(0,0));
		// Besides a three-cell L in each corner, holes sit at (3..4, 1) and (3..4, 6) and on the
		// four diagonal cells (2,2), (5,2), (2,5) and (5,5).
		holes.Add(new Vector2(1,0));
		holes.Add(new Vector2(0,1));
		
		holes.Add(new Vector2(6,0));
		holes.Add(new Vector2(7,0));
		holes.Add(new Vector2(7,1));
		
		holes.Add(new Vector2(0,7));
		holes.Add(new Vector2(1,7));
		holes.Add(new Vector2(0,6));
		
		holes.Add(new Vector2(6,7));
		holes.Add(new Vector2(7,7));
		holes.Add(new Vector2(7,6));
		
		holes.Add(new Vector2(3,1));
		holes.Add(new Vector2(4,1));
		
		holes.Add(new Vector2(3,6));
		holes.Add(new Vector2(4,6));
		
		holes.Add(new Vector2(2,2));
		holes.Add(new Vector2(5,2));
		holes.Add(new Vector2(2,5));
		holes.Add(new Vector2(5,5));
		// =================================
		
		// ========= FROZEN ITEMS ==========
		frozenItems.Add (new Vector2(1,3));
		// The frozen cells cluster around the centre: columns 1, 2, 5 and 6 in rows 3..4, plus
		// (3,2) and (4,2) directly below the middle.
		frozenItems.Add (new Vector2(1,4));
		frozenItems.Add (new Vector2(6,3));
		frozenItems.Add (new Vector2(6,4));
		
		frozenItems.Add (new Vector2(3,2));
		frozenItems.Add (new Vector2(4,2));
		frozenItems.Add (new Vector2(3,2));
		frozenItems.Add (new Vector2(4,2));
		
		frozenItems.Add (new Vector2(2,3));
		frozenItems.Add (new Vector2(2,4));
		frozenItems.Add (new Vector2(5,3));
		frozenItems.Add (new Vector2(5,4));
		// =================================
		
		// ========= PINECONES =============
		initialPineconesPositions.Add (new Vector3(2, 7,128)); 
		// Four pinecones fill the top-row cells x 2..5, between the corner holes. Each has third
		// component 128.
		initialPineconesPositions.Add (new Vector3(3, 7,128)); 
		initialPineconesPositions.Add (new Vector3(4, 7,128)); 
		initialPineconesPositions.Add (new Vector3(5, 7,128)); 
		
		// Three generator entries, listed with ascending first components (1200, 2500, 3500) and
		// the same second component, 128.
		pineconesPointsGenerator.Add (new Vector2(1200, 128)); 
		pineconesPointsGenerator.Add (new Vector2(2500, 128)); 
		pineconesPointsGenerator.Add (new Vector2(3500, 128)); 
		// =================================
		
		tableInitialisers.Add (new TableInitialiser (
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
														averagePointsPerMove));
		// Clears the shared lists before level 35.
		clearAllVectors ();
		// ==================================== LEVEL 34 =====================================
		
		
		
		// ==================================== LEVEL 35 =====================================
		level = 35;
		// Level 35 raises numberOfColors to 6 on the 8×8 grid.
		numberOfColors = 6;
		gridWidth = 8;
		gridHeight = 8;
		moves = 22;
		isGrayscale = false;
		averagePointsPerMove = 350;
		goal = (int)Goal.Acorns;
		task_string = TASKS_STRING[goal];
		
		
		
		// ============ HOLES =============
		holes.Add(new Vector2(0,0));
		// The sixteen holes form a lattice: every combination of x in {0, 2, 5, 7} with y in {0,
		// 2, 5, 7}.
		holes.Add(new Vector2(2,0));
		holes.Add(new Vector2(5,0));
		holes.Add(new Vector2(7,0));

		holes.Add(new Vector2(0,2));
		holes.Add(new Vector2(2,2));
		holes.Add(new Vector2(5,2));
		holes.Add(new Vector2(7,2));
		
		holes.Add(new Vector2(0,5));
		holes.Add(new Vector2(2,5));
		holes.Add(new Vector2(5,5));
		holes.Add(new Vector2(7,5));
		
		holes.Add(new Vector2(0,7));
		holes.Add(new Vector2(2,7));
		holes.Add(new Vector2(5,7));
		holes.Add(new Vector2(7,7));
		// =================================
		
		// ============ STUMPS =============
		stumps.Add(new Vector3(1,1,16));
		// The stumps fill the lattice gaps at (1,1), (6,1), (1,6) and (6,6). Level 39 reuses these
		// same four cells for frozen items.
		stumps.Add(new Vector3(6,1,16));
		stumps.Add(new Vector3(1,6,16));
		stumps.Add(new Vector3(6,6,16));
		// =================================
		
		// ========= FROZEN ITEMS ==========
		frozenItems.Add (new Vector2(3,2));
		// Eight frozen cells fill the central column pair x 3..4 from y 2 to y 5.
		frozenItems.Add (new Vector2(4,2));
		frozenItems.Add (new Vector2(3,5));
		frozenItems.Add (new Vector2(4,5));
		frozenItems.Add (new Vector2(3,3));
		frozenItems.Add (new Vector2(3,4));
		frozenItems.Add (new Vector2(4,3));
		frozenItems.Add (new Vector2(4,4));
		// =================================
		
		tableInitialisers.Add (new TableInitialiser (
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
														averagePointsPerMove));
		// Clears the shared lists before level 36.
		clearAllVectors ();
		// ==================================== END LEVEL 35 =====================================
		
		
		
		// ==================================== LEVEL 36 =====================================
		level = 36;
		numberOfColors = 6;
		gridWidth = 8;
		gridHeight = 8;
		moves = 27;
		isGrayscale = false;
		averagePointsPerMove = 170;
		goal = (int)Goal.Fir;
		task_string = TASKS_STRING[goal];
		
		// ============ HOLES =============
		holes.Add(new Vector2(1,2));
		// Holes come in horizontal pairs at x 1..2 and x 5..6 in rows 2 and 5.
		holes.Add(new Vector2(2,2));
		holes.Add(new Vector2(1,5));
		holes.Add(new Vector2(2,5));
		holes.Add(new Vector2(5,2));
		holes.Add(new Vector2(6,2));
		holes.Add(new Vector2(5,5));
		holes.Add(new Vector2(6,5));

		holes.Add(new Vector2(1,2));
		holes.Add(new Vector2(2,2));
		holes.Add(new Vector2(1,5));
		holes.Add(new Vector2(2,5));
		
		// A central 2×2 block of holes, (3..4, 3..4), is removed from the board.
		holes.Add(new Vector2(3,3));
		holes.Add(new Vector2(4,3));
		holes.Add(new Vector2(3,4));
		holes.Add(new Vector2(4,4));
		// =================================
		
		// ============== MUD ==============
		mudItems.Add (new Vector3(0,0,8));
		// Mud covers all eight cells of row 0 with third component 8, plus (3,1) and (4,1) with 4.
		mudItems.Add (new Vector3(1,0,8));
		mudItems.Add (new Vector3(2,0,8));
		mudItems.Add (new Vector3(3,0,8));
		mudItems.Add (new Vector3(4,0,8));
		mudItems.Add (new Vector3(5,0,8));
		mudItems.Add (new Vector3(6,0,8));
		mudItems.Add (new Vector3(7,0,8));
		mudItems.Add (new Vector3(3,1,4));
		mudItems.Add (new Vector3(4,1,4));
		// =================================
		
		// ========= FROZEN ITEMS ==========
		frozenItems.Add (new Vector2(1,1));
		// Frozen cells sit directly below the row-2 hole pairs at (1..2, 1) and (5..6, 1), and
		// beside the central holes at x 2 and x 5 in rows 3..4.
		frozenItems.Add (new Vector2(2,1));
		frozenItems.Add (new Vector2(5,1));
		frozenItems.Add (new Vector2(6,1));
		
		frozenItems.Add (new Vector2(2,3));
		frozenItems.Add (new Vector2(2,4));
		frozenItems.Add (new Vector2(5,3));
		frozenItems.Add (new Vector2(5,4));
		// =================================
		
		
		
		
		tableInitialisers.Add (new TableInitialiser (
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
														averagePointsPerMove));
		// Clears the shared lists before level 37.
		clearAllVectors ();
		// ==================================== END LEVEL 36 =====================================
		
		
		
		// ==================================== LEVEL 37 =====================================
		level = 37;
		// Level 37 returns to five colours with an Acorns goal.
		numberOfColors = 5;
		gridWidth = 8;
		gridHeight = 8;
		moves = 19;
		isGrayscale = false;
		averagePointsPerMove = 350;
		goal = (int)Goal.Acorns;
		task_string = TASKS_STRING[goal];
		
		// ============ HOLES =============
		holes.Add(new Vector2(1,1));
		// Columns 1 and 6 lose rows 1, 2, 5 and 6.
		holes.Add(new Vector2(1,2));
		holes.Add(new Vector2(1,5));
		holes.Add(new Vector2(1,6));
		
		holes.Add(new Vector2(6,1));
		holes.Add(new Vector2(6,2));
		holes.Add(new Vector2(6,5));
		holes.Add(new Vector2(6,6));
		
		holes.Add(new Vector2(3,2));
		// In columns 3 and 4, holes alternate rows: x 3 at y 2, 4 and 6, and x 4 at y 1, 3 and 5.
		holes.Add(new Vector2(3,4));
		holes.Add(new Vector2(3,6));
		holes.Add(new Vector2(4,1));
		holes.Add(new Vector2(4,3));
		holes.Add(new Vector2(4,5));
		// =================================
		
		// ========= FROZEN ITEMS ==========
		frozenItems.Add (new Vector2(3,1));
		// The frozen cells take the other half of that checkerboard, x 3 at y 1, 3 and 5 and x 4
		// at y 2, 4 and 6, so rows 1..6 of both columns are fully split between holes and frozen
		// items.
		frozenItems.Add (new Vector2(4,2));
		
		frozenItems.Add (new Vector2(3,3));
		frozenItems.Add (new Vector2(4,4));
		
		frozenItems.Add (new Vector2(3,5));
		frozenItems.Add (new Vector2(4,6));
		// =================================
		
		// ======== STONED CLOVERS =========
		stonedClovers.Add(new Vector3(3, 7, 128));
		// Stoned clovers cap the top of columns 3 and 4.
		stonedClovers.Add(new Vector3(4, 7, 128));
		// =================================
		
		
		tableInitialisers.Add (new TableInitialiser (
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
														averagePointsPerMove));
		// Clears the shared lists before level 38.
		clearAllVectors ();
		// ==================================== END LEVEL 37 =====================================
		
		
		// ==================================== LEVEL 38 =====================================
		level = 38;
		// Level 38 uses a 7×7 grid, so every coordinate in this block stays within 0..6.
		numberOfColors = 6;
		gridWidth = 7;
		gridHeight = 7;
		moves = 22;
		isGrayscale = false;
		averagePointsPerMove = 175;
		goal = (int)Goal.Fir;
		task_string = TASKS_STRING[goal];
		
		// ============ HOLES =============
		holes.Add(new Vector2(1,1));
		// Holes sit at the odd cells (1,1), (3,1), (5,1), (1,5), (3,5), (5,5) and at the centre
		// (3,3).
		holes.Add(new Vector2(3,1));
		holes.Add(new Vector2(5,1));
		holes.Add(new Vector2(3,3));
		holes.Add(new Vector2(1,5));
		holes.Add(new Vector2(3,5));
		holes.Add(new Vector2(5,5));
		// =================================
		
		
		// ============== MUD ==============
		mudItems.Add (new Vector3(0,0,8));
		// All seven cells of row 0 get mud with 8. In row 1, mud takes the even x cells with 4, so
		// row 1 alternates mud and holes.
		mudItems.Add (new Vector3(1,0,8));
		mudItems.Add (new Vector3(2,0,8));
		mudItems.Add (new Vector3(3,0,8));
		mudItems.Add (new Vector3(4,0,8));
		mudItems.Add (new Vector3(5,0,8));
		mudItems.Add (new Vector3(6,0,8));
		mudItems.Add (new Vector3(0,1,4));
		mudItems.Add (new Vector3(2,1,4));
		mudItems.Add (new Vector3(4,1,4));
		mudItems.Add (new Vector3(6,1,4));
		// =================================
		
		// ============ STUMPS =============
		stumps.Add(new Vector3(2,2,8));
		// Six stumps surround the central hole. The lower two and the side two use 8, while (2,4)
		// and (4,4) use 16.
		stumps.Add(new Vector3(4,2,8));
		stumps.Add(new Vector3(2,4,16));
		stumps.Add(new Vector3(4,4,16));
		stumps.Add(new Vector3(1,3,8));
		stumps.Add(new Vector3(5,3,8));
		// =================================
		
		tableInitialisers.Add (new TableInitialiser (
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
														averagePointsPerMove));
		// Clears the shared lists before level 39.
		clearAllVectors ();
		// ==================================== END LEVEL 38 =====================================
		
		
		// ==================================== LEVEL 39 =====================================
		level = 39;
		numberOfColors = 6;
		gridWidth = 8;
		gridHeight = 8;
		// The move count comes from the shared constant ACHIEVMENT_DROP_THE_PINECONES_LIMIT, which
		// level 44 also uses.
		moves = ACHIEVMENT_DROP_THE_PINECONES_LIMIT;
		isGrayscale = false;
		averagePointsPerMove = 130;
		goal = (int)Goal.CherryPie;
		task_string = TASKS_STRING[goal];
		
		// ============ HOLES =============
		holes.Add(new Vector2(0,0));
		// Same sixteen-hole lattice as level 35: x in {0, 2, 5, 7} crossed with y in {0, 2, 5, 7}.
		holes.Add(new Vector2(2,0));
		holes.Add(new Vector2(5,0));
		holes.Add(new Vector2(7,0));
		
		holes.Add(new Vector2(0,2));
		holes.Add(new Vector2(2,2));
		holes.Add(new Vector2(5,2));
		holes.Add(new Vector2(7,2));
		
		holes.Add(new Vector2(0,5));
		holes.Add(new Vector2(2,5));
		holes.Add(new Vector2(5,5));
		holes.Add(new Vector2(7,5));
		
		holes.Add(new Vector2(0,7));
		holes.Add(new Vector2(2,7));
		holes.Add(new Vector2(5,7));
		holes.Add(new Vector2(7,7));
		// =================================
		
		// ========= FROZEN ITEMS ==========
		frozenItems.Add (new Vector2(1,1));
		// Frozen cells take the four lattice gaps where level 35 had stumps, plus the central 2×2
		// block.
		frozenItems.Add (new Vector2(6,1));
		frozenItems.Add (new Vector2(1,6));
		frozenItems.Add (new Vector2(6,6));
		
		frozenItems.Add (new Vector2(3,3));
		frozenItems.Add (new Vector2(4,3));
		frozenItems.Add (new Vector2(3,4));
		frozenItems.Add (new Vector2(4,4));
		// =================================
		
		ordersToCollect.Add (new Vector3(15,32,0));
		// Two order entries, both with first component 15, for this CherryPie level.
		ordersToCollect.Add (new Vector3(15,1,0));

		tableInitialisers.Add (new TableInitialiser (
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
														averagePointsPerMove));
		// Clears the shared lists before level 40.
		clearAllVectors ();
		// ==================================== END LEVEL 39 =====================================
		
		
		
		// ==================================== LEVEL 40 =====================================
		level = 40;
		isGrayscale = false;
		averagePointsPerMove = 180;
		numberOfColors = 6;
		gridWidth = 8;
		gridHeight = 8;
		moves = 18;
		goal = (int)Goal.Fir;
		task_string = TASKS_STRING[goal];
		
		// ============ HOLES =============
		holes.Add(new Vector2(3,0));
		// Columns 3..4 lose rows 0..2 and 5..7, leaving only rows 3 and 4 open in the middle pair
		// of columns.
		holes.Add(new Vector2(3,1));
		holes.Add(new Vector2(3,2));
		holes.Add(new Vector2(4,0));
		holes.Add(new Vector2(4,1));
		holes.Add(new Vector2(4,2));
		
		holes.Add(new Vector2(3,7));
		holes.Add(new Vector2(3,6));
		holes.Add(new Vector2(3,5));
		holes.Add(new Vector2(4,7));
		holes.Add(new Vector2(4,6));
		holes.Add(new Vector2(4,5));
		// =================================
		
		// ============== MUD ==============
		mudItems.Add (new Vector3(0,0,4));
		// Mud fills the rest of row 0 (x 0..2 and 5..7) with 4, and the central 2×2 block between
		// the two hole groups with 8.
		mudItems.Add (new Vector3(1,0,4));
		mudItems.Add (new Vector3(2,0,4));
		mudItems.Add (new Vector3(5,0,4));
		mudItems.Add (new Vector3(6,0,4));
		mudItems.Add (new Vector3(7,0,4));
		
		mudItems.Add (new Vector3(3,3,8));
		mudItems.Add (new Vector3(4,3,8));
		mudItems.Add (new Vector3(3,4,8));
		mudItems.Add (new Vector3(4,4,8));
		// =================================
		
		// ========= FROZEN ITEMS ==========
		frozenItems.Add (new Vector2(0,1));
		// Frozen cells cover row 1 outside the hole columns, and columns 2 and 5 from y 2 to y 5.
		frozenItems.Add (new Vector2(1,1));
		frozenItems.Add (new Vector2(2,1));
		frozenItems.Add (new Vector2(5,1));
		frozenItems.Add (new Vector2(6,1));
		frozenItems.Add (new Vector2(7,1));
		
		
		frozenItems.Add (new Vector2(2,2));
		frozenItems.Add (new Vector2(2,3));
		frozenItems.Add (new Vector2(2,4));
		frozenItems.Add (new Vector2(2,5));
		frozenItems.Add (new Vector2(5,2));
		frozenItems.Add (new Vector2(5,3));
		frozenItems.Add (new Vector2(5,4));
		frozenItems.Add (new Vector2(5,5));
		// =================================
		
		// ======== STONED CLOVERS =========
		stonedClovers.Add(new Vector3(2, 6, 128));
		// The stoned clovers sit at (2,6) and (5,6), directly above the frozen columns.
		stonedClovers.Add(new Vector3(5, 6, 128));
		// =================================
		tableInitialisers.Add (new TableInitialiser (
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
														averagePointsPerMove));
		// Clears the shared lists before level 41.
		clearAllVectors ();
		// ==================================== END LEVEL 40 =====================================
		
		
		// ==================================== LEVEL 41 =====================================
		level = 41;
		// Level 41 uses only four colours.
		numberOfColors = 4;
		gridWidth = 8;
		gridHeight = 8;
		moves = 26;
		isGrayscale = false;
		averagePointsPerMove = 250;
		goal = (int)Goal.CherryPie;
		task_string = TASKS_STRING[goal];
		
		// ============ HOLES =============
		holes.Add(new Vector2(0,1));
		// Columns 0 and 7 lose rows 1..6, and two-cell notches at x 1..2 and x 5..6 cut into rows
		// 2 and 5.
		holes.Add(new Vector2(0,2));
		holes.Add(new Vector2(0,3));
		holes.Add(new Vector2(0,4));
		holes.Add(new Vector2(0,5));
		holes.Add(new Vector2(0,6));
		holes.Add(new Vector2(1,2));
		holes.Add(new Vector2(2,2));
		holes.Add(new Vector2(1,5));
		holes.Add(new Vector2(2,5));
		
		
		holes.Add(new Vector2(7,1));
		holes.Add(new Vector2(7,2));
		holes.Add(new Vector2(7,3));
		holes.Add(new Vector2(7,4));
		holes.Add(new Vector2(7,5));
		holes.Add(new Vector2(7,6));
		holes.Add(new Vector2(5,2));
		holes.Add(new Vector2(6,2));
		holes.Add(new Vector2(5,5));
		holes.Add(new Vector2(6,5));
		// =================================
		
		// ========= FROZEN ITEMS ==========
		frozenItems.Add (new Vector2(3,0));
		// Two 2×2 frozen blocks sit at the bottom centre (3..4, 0..1) and the top centre (3..4,
		// 6..7).
		frozenItems.Add (new Vector2(3,1));
		frozenItems.Add (new Vector2(4,0));
		frozenItems.Add (new Vector2(4,1));
		
		frozenItems.Add (new Vector2(3,6));
		frozenItems.Add (new Vector2(3,7));
		frozenItems.Add (new Vector2(4,6));
		frozenItems.Add (new Vector2(4,7));
		// =================================
		
		// ============ STUMPS =============
		stumps.Add(new Vector3(3,3,16));
		// A central 2×2 block of stumps, each with third component 16, fills the space between the
		// two frozen blocks.
		stumps.Add(new Vector3(4,3,16));
		stumps.Add(new Vector3(3,4,16));
		stumps.Add(new Vector3(4,4,16));
		// =================================
		
		ordersToCollect.Add (new Vector3(50, 4,0));
		// Four order entries, each with first component 50 and a different second component.
		ordersToCollect.Add (new Vector3(50,8,0));
		ordersToCollect.Add (new Vector3(50,1,0));
		ordersToCollect.Add (new Vector3(50,2,0));
		
		// ======== STONED CLOVERS =========
		stonedClovers.Add(new Vector3(1, 7, 128));
		// The stoned clovers sit on the top row at x 1 and x 6.
		stonedClovers.Add(new Vector3(6, 7, 128));
		// =================================
		
		tableInitialisers.Add (new TableInitialiser (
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
														averagePointsPerMove));
		// Clears the shared lists before level 42.
		clearAllVectors ();
		// ==================================== END LEVEL 41 =====================================
		
		
		// ==================================== LEVEL 42 =====================================
		level = 42;
		numberOfColors = 6;
		gridWidth = 8;
		gridHeight = 8;
		moves = 23;
		isGrayscale = false;
		averagePointsPerMove = 200;
		goal = (int)Goal.Fir;
		task_string = TASKS_STRING[goal];
		
		// ============ HOLES =============
		holes.Add(new Vector2(3,0));
		// Columns 3..4 lose rows 0..2 and 5..6, and the two top corners are removed.
		holes.Add(new Vector2(3,1));
		holes.Add(new Vector2(3,2));
		holes.Add(new Vector2(4,0));
		holes.Add(new Vector2(4,1));
		holes.Add(new Vector2(4,2));
		
		holes.Add(new Vector2(3,5));
		holes.Add(new Vector2(4,5));
		holes.Add(new Vector2(3,6));
		holes.Add(new Vector2(4,6));
		
		holes.Add(new Vector2(0,7));
		holes.Add(new Vector2(7,7));
		// =================================
		
		// ========= FROZEN ITEMS ==========
		frozenItems.Add (new Vector2(0,4));
		// Frozen items fill all eight cells of row 4, across the whole board.
		frozenItems.Add (new Vector2(1,4));
		frozenItems.Add (new Vector2(2,4));
		frozenItems.Add (new Vector2(3,4));
		frozenItems.Add (new Vector2(4,4));
		frozenItems.Add (new Vector2(5,4));
		frozenItems.Add (new Vector2(6,4));
		frozenItems.Add (new Vector2(7,4));
		// =================================
		
		// ============== MUD ==============
		mudItems.Add (new Vector3(0,0,8));
		// Two 3×3 mud blocks, all with 8, fill x 0..2 and x 5..7 in rows 0..2 on either side of
		// the lower hole columns. (3,3) and (4,3) add mud just above those holes.
		mudItems.Add (new Vector3(1,0,8));
		mudItems.Add (new Vector3(2,0,8));
		mudItems.Add (new Vector3(0,1,8));
		mudItems.Add (new Vector3(1,1,8));
		mudItems.Add (new Vector3(2,1,8));
		mudItems.Add (new Vector3(0,2,8));
		mudItems.Add (new Vector3(1,2,8));
		mudItems.Add (new Vector3(2,2,8));
		
		mudItems.Add (new Vector3(5,0,8));
		mudItems.Add (new Vector3(6,0,8));
		mudItems.Add (new Vector3(7,0,8));
		mudItems.Add (new Vector3(5,1,8));
		mudItems.Add (new Vector3(6,1,8));
		mudItems.Add (new Vector3(7,1,8));
		mudItems.Add (new Vector3(5,2,8));
		mudItems.Add (new Vector3(6,2,8));
		mudItems.Add (new Vector3(7,2,8));
		
		mudItems.Add (new Vector3(3,3,8));
		mudItems.Add (new Vector3(4,3,8));
		// =================================
		
		// ======== STONED CLOVERS =========
		stonedClovers.Add(new Vector3(2, 7, 128));
		// The stoned clovers in the top row sit directly above the stumps at x 2 and x 5.
		stonedClovers.Add(new Vector3(5, 7, 128));
		// =================================
		
		// ============ STUMPS =============
		stumps.Add(new Vector3(2,5,4));
		// The stumps flank the upper holes in rows 5..6, each with third component 4.
		stumps.Add(new Vector3(2,6,4));
		stumps.Add(new Vector3(5,5,4));
		stumps.Add(new Vector3(5,6,4));
		// =================================
		
		tableInitialisers.Add (new TableInitialiser (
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
														averagePointsPerMove));
		// Clears the shared lists before level 43.
		clearAllVectors ();
		// ==================================== END LEVEL 42 =====================================
		
		// ==================================== LEVEL 43 =====================================
		level = 43;
		numberOfColors = 5;
		gridWidth = 8;
		gridHeight = 8;
		moves = 28;
		isGrayscale = false;
		averagePointsPerMove = 250;
		goal = (int)Goal.Resin;
		task_string = TASKS_STRING[goal];
		
		// ============ HOLES =============
		holes.Add(new Vector2(1,1));
		// Holes remove the four cells one step in from each corner, plus (3..4, 1) and (3..4, 6).
		holes.Add(new Vector2(1,6));
		holes.Add(new Vector2(6,1));
		holes.Add(new Vector2(6,6));
		
		holes.Add(new Vector2(3,1));
		holes.Add(new Vector2(4,1));
		holes.Add(new Vector2(3,6));
		holes.Add(new Vector2(4,6));
		// =================================
		
		// ========= FROZEN ITEMS ==========
		frozenItems.Add (new Vector2(0,0));
		// Frozen items fill columns 0 and 7 from y 0 to y 6.
		frozenItems.Add (new Vector2(0,1));
		frozenItems.Add (new Vector2(0,2));
		frozenItems.Add (new Vector2(0,3));
		frozenItems.Add (new Vector2(0,4));
		frozenItems.Add (new Vector2(0,5));
		frozenItems.Add (new Vector2(0,6));
		
		frozenItems.Add (new Vector2(7,0));
		frozenItems.Add (new Vector2(7,1));
		frozenItems.Add (new Vector2(7,2));
		frozenItems.Add (new Vector2(7,3));
		frozenItems.Add (new Vector2(7,4));
		frozenItems.Add (new Vector2(7,5));
		frozenItems.Add (new Vector2(7,6));
		// =================================
		
		// ============ STUMPS =============
		stumps.Add(new Vector3(1,3,16));
		// Stumps fill columns 1 and 6 from y 2 to y 5, all with 16.
		stumps.Add(new Vector3(1,4,16));
		stumps.Add(new Vector3(6,3,16));
		stumps.Add(new Vector3(6,4,16));
		
		stumps.Add(new Vector3(1,2,16));
		stumps.Add(new Vector3(6,2,16));
		stumps.Add(new Vector3(1,5,16));
		stumps.Add(new Vector3(6,5,16));
		// =================================
		
		// ========= PINECONES =============
		initialPineconesPositions.Add (new Vector3(0, 7,0)); 
		// Each pinecone tops one of the frozen edge columns, at (0,7) and (7,7).
		initialPineconesPositions.Add (new Vector3(7, 7,0)); 
		// =================================
		
		tableInitialisers.Add (new TableInitialiser (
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
														averagePointsPerMove));
		// Clears the shared lists before level 44.
		clearAllVectors ();
		// ==================================== END LEVEL 43 =====================================
		
		
		// ==================================== LEVEL 44 =====================================
		level = 44;
		numberOfColors = 6;
		gridWidth = 8;
		gridHeight = 8;
		// This level shares the same move constant as level 39.
		moves = ACHIEVMENT_DROP_THE_PINECONES_LIMIT;
		isGrayscale = false;
		averagePointsPerMove = 225;
		goal = (int)Goal.Fir;
		task_string = TASKS_STRING[goal];
		
		// ============ HOLES =============
		holes.Add(new Vector2(1,4));
		// Twelve holes form two arcs mirrored top to bottom. For example, (1,4) pairs with (1,3)
		// and (3,6) pairs with (3,1), enclosing a region in the middle.
		holes.Add(new Vector2(2,5));
		holes.Add(new Vector2(3,6));
		holes.Add(new Vector2(4,6));
		holes.Add(new Vector2(5,5));
		holes.Add(new Vector2(6,4));
		
		holes.Add(new Vector2(1,3));
		holes.Add(new Vector2(2,2));
		holes.Add(new Vector2(3,1));
		holes.Add(new Vector2(4,1));
		holes.Add(new Vector2(5,2));
		holes.Add(new Vector2(6,3));
		// =================================
		
		// ============ STUMPS =============
		stumps.Add(new Vector3(2,1,16));
		// The eight stumps, all with 16, sit outside the ring of holes, two beside each diagonal
		// edge.
		stumps.Add(new Vector3(1,2,16));
		stumps.Add(new Vector3(1,5,16));
		stumps.Add(new Vector3(2,6,16));
		
		stumps.Add(new Vector3(5,1,16));
		stumps.Add(new Vector3(6,2,16));
		stumps.Add(new Vector3(5,6,16));
		stumps.Add(new Vector3(6,5,16));
		// =================================
		
		// ============== MUD ==============
		mudItems.Add (new Vector3(3,2,8));
		// Mud, all with 8, fills the enclosed region: (3..4, 2), (3..4, 5) and the full x 2..5
		// span of rows 3 and 4.
		mudItems.Add (new Vector3(4,2,8));
		mudItems.Add (new Vector3(3,5,8));
		mudItems.Add (new Vector3(4,5,8));
		
		mudItems.Add (new Vector3(2,3,8));
		mudItems.Add (new Vector3(3,3,8));
		mudItems.Add (new Vector3(4,3,8));
		mudItems.Add (new Vector3(5,3,8));
		mudItems.Add (new Vector3(2,4,8));
		mudItems.Add (new Vector3(3,4,8));
		mudItems.Add (new Vector3(4,4,8));
		mudItems.Add (new Vector3(5,4,8));
		// =================================
		
		tableInitialisers.Add (new TableInitialiser (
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
														averagePointsPerMove));
		// Clears the shared lists before level 45.
		clearAllVectors ();
		// ==================================== END LEVEL 44 =====================================
		
		
		// ==================================== LEVEL 45 =====================================
		level = 45;
		numberOfColors = 4;
		gridWidth = 8;
		gridHeight = 8;
		// The move count comes from the shared constant ACHIEVMENT_CLEAR_THE_MUD_LIMIT.
		moves = ACHIEVMENT_CLEAR_THE_MUD_LIMIT;
		isGrayscale = false;
		averagePointsPerMove = 400;
		goal = (int)Goal.FrozenCollector;
		task_string = TASKS_STRING[goal];
		
		// ============ HOLES =============
		holes.Add(new Vector2(0,1));
		// Columns 0, 2, 5 and 7 lose their odd rows.
		holes.Add(new Vector2(0,3));
		holes.Add(new Vector2(0,5));
		holes.Add(new Vector2(0,7));
		
		holes.Add(new Vector2(2,1));
		holes.Add(new Vector2(2,3));
		holes.Add(new Vector2(2,5));
		holes.Add(new Vector2(2,7));
		
		holes.Add(new Vector2(5,1));
		holes.Add(new Vector2(5,3));
		holes.Add(new Vector2(5,5));
		holes.Add(new Vector2(5,7));
		
		holes.Add(new Vector2(7,1));
		holes.Add(new Vector2(7,3));
		holes.Add(new Vector2(7,5));
		holes.Add(new Vector2(7,7));
		
		holes.Add(new Vector2(1,0));
		// Columns 1 and 6 lose their even rows, the reverse pattern of the columns around them.
		holes.Add(new Vector2(1,2));
		holes.Add(new Vector2(1,4));
		holes.Add(new Vector2(1,6));
		
		holes.Add(new Vector2(6,0));
		holes.Add(new Vector2(6,2));
		holes.Add(new Vector2(6,4));
		holes.Add(new Vector2(6,6));
		// =================================
		
		// ============ STUMPS =============
		stumps.Add(new Vector3(2,0,16));
		// Stumps, all with 16, fill the even rows of columns 2 and 5, so those columns alternate
		// stump and hole from bottom to top.
		stumps.Add(new Vector3(2,2,16));
		stumps.Add(new Vector3(2,4,16));
		stumps.Add(new Vector3(2,6,16));
		
		stumps.Add(new Vector3(5,0,16));
		stumps.Add(new Vector3(5,2,16));
		stumps.Add(new Vector3(5,4,16));
		stumps.Add(new Vector3(5,6,16));
		// =================================
		
		// ========= FROZEN ITEMS ==========
		frozenItems.Add (new Vector2(0,0));
		// Frozen items fill the cells left in columns 0, 1, 6 and 7. Together with the holes,
		// those four columns are fully covered, and only columns 3 and 4 stay open.
		frozenItems.Add (new Vector2(0,2));
		frozenItems.Add (new Vector2(0,4));
		frozenItems.Add (new Vector2(0,6));
		frozenItems.Add (new Vector2(7,0));
		frozenItems.Add (new Vector2(7,2));
		frozenItems.Add (new Vector2(7,4));
		frozenItems.Add (new Vector2(7,6));
		
		frozenItems.Add (new Vector2(1,1));
		frozenItems.Add (new Vector2(1,3));
		frozenItems.Add (new Vector2(1,5));
		frozenItems.Add (new Vector2(1,7));
		frozenItems.Add (new Vector2(6,1));
		frozenItems.Add (new Vector2(6,3));
		frozenItems.Add (new Vector2(6,5));
		frozenItems.Add (new Vector2(6,7));
		// =================================
		
		// ========= PINECONES =============
		initialPineconesPositions.Add (new Vector3(4, 7,128));
		// Both pinecones sit at the top of the open centre columns 3 and 4.
		initialPineconesPositions.Add (new Vector3(3, 7,128));
		// =================================
		
		// ========= PINECONES POINTS GENERATOR ========
		pineconesPointsGenerator.Add (new Vector2(1000, 128));
		// Eight generator entries, listed with ascending first components from 1000 to 8000 and
		// the same second component, 128.
		pineconesPointsGenerator.Add (new Vector2(2000, 128));
		pineconesPointsGenerator.Add (new Vector2(3000, 128));
		pineconesPointsGenerator.Add (new Vector2(4000, 128));
		pineconesPointsGenerator.Add (new Vector2(5000, 128));
		pineconesPointsGenerator.Add (new Vector2(6000, 128));
		pineconesPointsGenerator.Add (new Vector2(6500, 128));
		pineconesPointsGenerator.Add (new Vector2(8000, 128));
		// ==========================================
		tableInitialisers.Add (new TableInitialiser (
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
														averagePointsPerMove));
		// This final clear leaves the shared lists for whatever code runs after this method.
		clearAllVectors ();
		// ==================================== LEVEL 45 =====================================
		

	}
}
