// Stand-in for Dias Games' Third Person System, the hero's character controller: its parts keep what is set on them; the hero doesn't move by itself.
using UnityEngine;

namespace DiasGames.ThirdPersonSystem
{
    public class ThirdPersonSystem : MonoBehaviour { }
    public class Locomotion : MonoBehaviour { }
    public class JumpAbility : MonoBehaviour { }
    public class FallAbility : MonoBehaviour { }

    public struct InputButton
    {
        public bool held, down, up;
        public void SetButtonState(bool held, bool down, bool up) { this.held = held; this.down = down; this.up = up; }
    }

    public class UnityInputManager : MonoBehaviour
    {
        public Vector2 Move;
        public InputButton jumpButton;
    }
}

namespace DiasGames.ThirdPersonSystem.ClimbingSystem
{
    // The hero holds nothing here: letting go does nothing
    public class ClimbLadderAbility : MonoBehaviour { public void SetLeaveObject() { } }
    public class ClimbingAbility : MonoBehaviour { public void SetLeaveObject() { } }
}
