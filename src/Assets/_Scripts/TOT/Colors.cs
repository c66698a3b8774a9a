/*
 * Shared card tints: dimmed cover and prize colours for revealed cards, and white for the cover
 * fade while dealing.
 */
using UnityEngine;
namespace TOT
{
    public static class Colors
    {
        public static Color dimmedCardCover = new Color(0.4f, 0.3f, 0.3f, 1f);
        public static Color dimmedCardPrize = new Color(0.5f, 0.5f, 0.5f, 1f);
        public static Color inactiveCardColor = Color.white;

    }
}
