/*
 * Binds the random sprite assignment to a UI RawImage texture.
 */
using UnityEngine;
using UnityEngine.UI;

namespace RandomImageAssignerTool {
    public class RawImageAssigner : Assigner<RawImage> {
    }
}
