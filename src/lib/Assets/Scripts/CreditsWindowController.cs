/*
 * Builds a self-scrolling credits list. Start sizes the scroll content, spawns one CreditsElement
 * per row of creditsContainer, and grows the content by the extra height those entries report.
 * FixedUpdate lowers a normalised position each step, and the scroll view's change listener copies
 * any user drag back into it, so auto-scroll carries on from wherever the user left it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class CreditsWindowController : MonoBehaviour
{
    public Transform CreditElementPrefab;

    private ScrollRect scrollRect;
    private RectTransform container;
    /// <summary>
    /// Running total of extra height, summed in ObtainCredits; it also pushes each later element
    /// further down.
    /// </summary>
    private float increase = 0f;

    /// <summary>
    /// In content units until Start divides it by the final content height, after which it is a
    /// normalised step per FixedUpdate.
    /// </summary>
    private float speed = 0.02696f;
    public float sizeOfOneElement = 1.5f;
    public float verticalOffsetInPositionOfEachElement = 0.35f;

    /// <summary>
    /// Each row is a title and a name; embedded newlines set the line counts that CreditsElement
    /// turns into extra spacing.
    /// </summary>
    public string[,] creditsContainer =
    {
        { "LEAD ARTIST/ARTISTS/\nCONCEPT ART/LEAD\nARTIST ASSISTANT/\nINTRO ARTIST/\nMARKETING DESIGN", "ALAN SMITH" },
        { "LEAD PROGRAMMER/\nLEAD PROGRAMMER\nASSISTANT/\nDATABASE LORD/\nQA MANAGER", "DAVID JONES" },
        { "LEAD ANIMATION/INTRO\nANIMATION/GAME\nTRAILER ANIMATION/\nVFX ANIMATOR/LEAD\nANIMATOR ASSISTANT/\nRIGGER", "VICTOR BROWN" },
        { "GAME DESIGN/\nLEAD PROJECT\nMANAGER/\nSTORY LINE/\nGAME CONCEPT", "BELLA CLARK" },
        { "ADDITIONAL\nPROGRAMMING", "BRENDA WHITE,\nSAM GREEN,\nMARK HILL,\nALAN KING" },
        { "SOUND DESIGN/MUSIC/\nSOUND EFFECTS", "OWEN WOOD" },
        { "LEVEL DESIGN/\nGAME MATHEMATICIAN", "ARTHUR FIELD" },
        { "QA", "TEST HOUSE" },
        { "PARTNER STUDIO", "JANE MILLER,\nSEAN TAYLOR,\nRYAN MOORE,\nVERA HALL"},
        { "GAME FRIENDS", "DEAN BAKER,\nVALERIE TURNER,\nVINCENT BELL, AMY,\nNICK, NATHAN,\nRALPH, NATHAN,\nMIA, NICK"}
    };
    private List<CreditsElement> credits = new List<CreditsElement>();

    /// <summary>
    /// 1 is the top of the range and 0 the bottom. It is clamped to 0 when written, so the view
    /// stays at the end.
    /// </summary>
    private float tickPosition = 1f;

    void Start()
    {
        scrollRect = GetComponent<ScrollRect>();
        scrollRect.onValueChanged.AddListener(UpdatePosition);

        container = transform.FindChild("Content").GetComponent<RectTransform>();

        scrollRect.vertical = true;

        // Base height is rows plus five element heights; with 10 rows and the default 1.5 that is
        // 13 × 1.5 + 3 = 22.5, before the extra height is added.
        container.sizeDelta = new Vector2(8.02f, (creditsContainer.GetLength(0) + 3) * sizeOfOneElement) + new Vector2(0f, 2.0f * sizeOfOneElement);

        ObtainCredits();
        container.sizeDelta += new Vector2(0f, increase);
        // Makes the step a fraction of the final height, so the scroll speed in content units does
        // not depend on list length.
        speed /= container.sizeDelta.y;

        foreach (CreditsElement credit in credits)
        {
            // The container grew by increase after the elements were placed, so each one is raised
            // by that amount plus 1.
            credit.transform.localPosition += new Vector3(0f, increase + 1f, 0f);
        }
    }

    void FixedUpdate()
    {
        tickPosition -= speed;

        scrollRect.verticalNormalizedPosition = Mathf.Max(tickPosition, 0f);
    }

    private void UpdatePosition(Vector2 inputPosition)
    {
        // Also fires on the auto-scroll's own writes; either way the next step continues from the
        // shown position.
        tickPosition = inputPosition.y;
    }

    private void ObtainCredits()
    {
        int N = creditsContainer.GetLength(0);

        // Row i is placed at (N + 1 − 0.35 − i) × 1.5 minus the extra height gathered so far; with
        // N = 10, row 0 sits at 10.65 × 1.5 = 15.975. Because SetParent keeps local values, this
        // position acts as a local position. Each row then adds its own extra height plus 0.35 ×
        // 2.8 = 0.98.
        for(int i = 0; i < N; ++i)
        {
            Transform credit = Instantiate(CreditElementPrefab,
                new Vector3(0f, (N + 1 - verticalOffsetInPositionOfEachElement - i) * sizeOfOneElement, 0f) + new Vector3(0f, -increase, 0f),
                Quaternion.identity) as Transform;

            credit.SetParent(container, false);

            CreditsElement creditElement = credit.GetComponent<CreditsElement>();
            increase += creditElement.Initialize(creditsContainer[i, 0], creditsContainer[i, 1]) + verticalOffsetInPositionOfEachElement * 2.8f;

            credits.Add(creditElement);
        }
    }
}
