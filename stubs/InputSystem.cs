// Stand-in for the Input System's keyboard device (UnityEngine.InputSystem): the host sets which keys
// are held.
using UnityEngine.InputSystem.Controls;

namespace UnityEngine.InputSystem.Controls
{
    public class KeyControl
    {
        public bool isPressed;
    }
}

namespace UnityEngine.InputSystem
{
    public class Keyboard
    {
        public static Keyboard current = new Keyboard();
        public KeyControl aKey = new KeyControl(), dKey = new KeyControl(), wKey = new KeyControl(), sKey = new KeyControl();
    }
}
