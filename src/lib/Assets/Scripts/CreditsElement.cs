/*
 * Fills one credits entry's title and name texts and moves the name down one step per extra title
 * line, returning the extra height the entry needs.
 */
using UnityEngine;
using UnityEngine.UI;

public class CreditsElement : MonoBehaviour
{
    private const float positionBellowTitleRow = 7.4f;
    private const float additionalTitleRowIncrease = 0.575f;
    private const float additionalNameRowIncrease = 0.7125f;

    private string title;
    private string name;

    /// <summary>
    /// Child 0 must be the title Text and child 1 the name Text. For example, a 5-line title with a
    /// 1-line name moves the name down 4 × 7.4 = 29.6 and returns 4 × 0.575 = 2.3.
    /// </summary>
    public float Initialize(string title, string name)
    {
        transform.GetChild(0).GetComponent<Text>().text = title;

        int numberOfTitleRows = title.Split('\n').Length;
        int numberOfNameRows = name.Split('\n').Length;

        Transform nameText = transform.GetChild(1);

        nameText.localPosition -= (numberOfTitleRows - 1)*new Vector3(0f, 1f * positionBellowTitleRow, 0f);

        nameText.GetComponent<Text>().text = name;
        
        this.title = title;
        this.name = name;

        return additionalTitleRowIncrease*(numberOfTitleRows-1) + additionalNameRowIncrease*(numberOfNameRows-1);
    }
}
