// Stand-in for Unity's Input System package, not Unity: a keyboard and a mouse that the host feeds
// and that can be turned off.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.InputSystem
{
    public class InputDevice
    {
        public bool enabled { get; internal set; } = true;
    }

    public class KeyControl
    {
        internal InputDevice device;
        internal bool held, down;
        public bool isPressed => held && device.enabled;
        public bool wasPressedThisFrame => down && device.enabled;
    }

    public class Keyboard : InputDevice
    {
        public static Keyboard current { get; internal set; } = new Keyboard();
        readonly Dictionary<string, KeyControl> keys = new Dictionary<string, KeyControl>();
        public readonly KeyControl wKey, aKey, sKey, dKey, eKey, iKey, uKey, tabKey, escapeKey, spaceKey;

        public Keyboard()
        {
            wKey = Key("w"); aKey = Key("a"); sKey = Key("s"); dKey = Key("d"); eKey = Key("e");
            iKey = Key("i"); uKey = Key("u"); tabKey = Key("tab"); escapeKey = Key("esc"); spaceKey = Key("space");
        }

        KeyControl Key(string name) => keys[name] = new KeyControl { device = this };

        // die Tasten dieses Frames; gedrückt wurde, was vorher nicht gehalten war
        internal void Hold(string[] names)
        {
            foreach (var (name, key) in keys)
            {
                bool now = names.Contains(name);
                key.down = now && !key.held;
                key.held = now;
            }
        }
    }

    public class Vector2Control
    {
        internal InputDevice device;
        internal Vector2 value;
        public Vector2 ReadValue() => device.enabled ? value : Vector2.zero;
    }

    public class Mouse : InputDevice
    {
        public static Mouse current { get; internal set; } = new Mouse();
        public readonly Vector2Control position;
        public Mouse() { position = new Vector2Control { device = this }; }
    }

    public static class InputSystem
    {
        /// <summary>
        /// Nothing here turns a device back on. Once disabled, its keys read as unpressed and its
        /// position as zero until Host.Start makes new devices, whereas Unity has
        /// InputSystem.EnableDevice.
        /// </summary>
        public static void DisableDevice(InputDevice device) => device.enabled = false;
    }
}
