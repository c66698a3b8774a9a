/*
 * Binds the random sprite assignment to a UI Image component.
 */
using UnityEngine.UI;

namespace RandomImageAssignerTool{
    public class ImageAssigner : Assigner<Image>
    {
    }
}
