using System.Collections.Generic;
using UnityEngine;

// One level of the level table: filled by the CreateLevelsInfoFrom* methods, read by GlobalVar.levelInit and the map stars.
public class TableInitialiser
{
    public byte numberOfColors;
    public byte gridWidth;
    public byte gridHeight;
    public byte moves;
    public byte goal;
    public bool isGrayscale;
    public int averagePointsPerMove;

    // score for one, two and three stars
    public int target;
    public int target2;
    public int target3;

    public List<Vector2> holes;
    public List<ColoredField> coloredFields;
    public List<Vector3> initialPineconesPositions;
    public List<Vector2> pineconesPointsGenerator;
    public List<Vector2> frozenItems;
    public List<Vector3> mudItems;
    public List<Vector2> emptyFields;
    public List<Vector3> stumps;
    public List<Vector3> orderedClovers;
    public List<Vector3> ordersToCollect;
    public List<Vector3> stonedClovers;

    // the lists are copied: the level methods clear GlobalVar's lists (clearAllVectors) right after each level
    public TableInitialiser(int level, byte numberOfColors, byte gridWidth, byte gridHeight, byte moves, byte goal,
        List<Vector2> holes, List<ColoredField> coloredFields, List<Vector3> initialPineconesPositions, List<Vector2> pineconesPointsGenerator,
        List<Vector2> frozenItems, List<Vector3> mudItems, List<Vector2> emptyFields, List<Vector3> stumps, List<Vector3> orderedClovers,
        bool isGrayscale, List<Vector3> ordersToCollect, List<Vector3> stonedClovers, int averagePointsPerMove)
    {
        this.numberOfColors = numberOfColors;
        this.gridWidth = gridWidth;
        this.gridHeight = gridHeight;
        this.moves = moves;
        this.goal = goal;
        this.isGrayscale = isGrayscale;
        this.averagePointsPerMove = averagePointsPerMove;

        this.holes = new List<Vector2>(holes);
        this.coloredFields = new List<ColoredField>(coloredFields);
        this.initialPineconesPositions = new List<Vector3>(initialPineconesPositions);
        this.pineconesPointsGenerator = new List<Vector2>(pineconesPointsGenerator);
        this.frozenItems = new List<Vector2>(frozenItems);
        this.mudItems = new List<Vector3>(mudItems);
        this.emptyFields = new List<Vector2>(emptyFields);
        this.stumps = new List<Vector3>(stumps);
        this.orderedClovers = new List<Vector3>(orderedClovers);
        this.ordersToCollect = new List<Vector3>(ordersToCollect);
        this.stonedClovers = new List<Vector3>(stonedClovers);

        // the three clover markers sit evenly on the score bar (InGameMenu): target3 fills it
        target = moves * averagePointsPerMove;
        target2 = 2 * target;
        target3 = 3 * target;
    }
}
