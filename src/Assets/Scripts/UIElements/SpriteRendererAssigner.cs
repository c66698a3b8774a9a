/*
 * Binds the random sprite assignment to a SpriteRenderer component.
 */
using UnityEngine;

namespace RandomImageAssignerTool {
    public class SpriteRendererAssigner : Assigner<SpriteRenderer>{
    }
}
