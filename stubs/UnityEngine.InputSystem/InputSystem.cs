// Stand-in for the Unity Input System package (not the package): a keyboard and a mouse whose
// controls the host presses and releases by name, the .inputactions assets read from their JSON,
// and PlayerInput reading only its current action map.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;

namespace UnityEngine.InputSystem
{
    /// <summary>A key or mouse button. "This frame" is the frame after the press or release.</summary>
    public sealed class ButtonControl
    {
        private int pressFrame = -1;
        private int releaseFrame = -1;

        internal ButtonControl(string name)
        {
            this.name = name;
        }

        public string name { get; }
        public bool isPressed { get; private set; }
        public bool wasPressedThisFrame => pressFrame == Engine.frameCount;
        public bool wasReleasedThisFrame => releaseFrame == Engine.frameCount;

        internal void Set(bool pressed)
        {
            if (pressed != isPressed)
            {
                isPressed = pressed;
                if (pressed)
                {
                    pressFrame = Engine.frameCount + 1;
                }
                else
                {
                    releaseFrame = Engine.frameCount + 1;
                }
            }
        }
    }

    public static class InputSystem
    {
        private static readonly Dictionary<string, ButtonControl> keyboard = new Dictionary<string, ButtonControl>();
        private static readonly Dictionary<string, ButtonControl> mouse = new Dictionary<string, ButtonControl>();

        static InputSystem()
        {
            string keys = "a b c d e f g h i j k l m n o p q r s t u v w x y z 0 1 2 3 4 5 6 7 8 9 "
                + "space enter tab escape backspace leftShift rightShift leftCtrl rightCtrl leftAlt upArrow downArrow leftArrow rightArrow";
            foreach (string key in keys.Split(' '))
            {
                keyboard[key] = new ButtonControl(key);
            }
            foreach (string button in new[] { "leftButton", "rightButton", "middleButton" })
            {
                mouse[button] = new ButtonControl(button);
            }
        }

        public static IEnumerable<ButtonControl> Controls => keyboard.Values.Concat(mouse.Values);

        /// <summary>A keyboard or mouse control by its name, or null.</summary>
        public static ButtonControl Control(string name) =>
            keyboard.TryGetValue(name, out ButtonControl key) ? key : mouse.TryGetValue(name, out ButtonControl button) ? button : null;

        internal static ButtonControl Control(string device, string name) =>
            (device == "Mouse" ? mouse : device == "Keyboard" ? keyboard : null) is Dictionary<string, ButtonControl> controls
            && controls.TryGetValue(name, out ButtonControl control) ? control : null;

        /// <summary>Holds the control down from the next frame; false when there is no such control.</summary>
        public static bool Press(string name)
        {
            ButtonControl control = Control(name);
            control?.Set(true);
            return control != null;
        }

        public static bool Release(string name)
        {
            ButtonControl control = Control(name);
            control?.Set(false);
            return control != null;
        }

        public static void ReleaseAll()
        {
            foreach (ButtonControl control in Controls)
            {
                control.Set(false);
            }
        }
    }

    public class InputActionAsset : Object
    {
        public List<InputActionMap> actionMaps { get; } = new List<InputActionMap>();

        /// <summary>The action of that name in any map.</summary>
        public InputAction this[string actionName] =>
            actionMaps.SelectMany(m => m.actions).FirstOrDefault(a => a.name == actionName)
            ?? throw new KeyNotFoundException("Cannot find action '" + actionName + "' in '" + name + "'");

        /// <summary>Reads an .inputactions file: its maps, their actions, and the bindings with 2DVector composites.</summary>
        public static InputActionAsset FromJson(string json)
        {
            using JsonDocument document = JsonDocument.Parse(json);
            JsonElement root = document.RootElement;
            var asset = new InputActionAsset { name = root.TryGetProperty("name", out JsonElement n) ? n.GetString() : "" };
            foreach (JsonElement mapJson in root.GetProperty("maps").EnumerateArray())
            {
                var map = new InputActionMap(mapJson.GetProperty("name").GetString());
                foreach (JsonElement actionJson in mapJson.GetProperty("actions").EnumerateArray())
                {
                    map.actions.Add(new InputAction(actionJson.GetProperty("name").GetString(), map));
                }
                InputAction.Composite composite = null;
                foreach (JsonElement bindingJson in mapJson.GetProperty("bindings").EnumerateArray())
                {
                    InputAction action = map.actions.First(a => a.name == bindingJson.GetProperty("action").GetString());
                    string path = bindingJson.GetProperty("path").GetString();
                    // Any composite is read as a 2DVector, whatever its type. Processors,
                    // interactions and control schemes in the JSON are skipped, unlike Unity's
                    // FromJson.
                    if (Flag(bindingJson, "isComposite"))
                    {
                        composite = new InputAction.Composite();
                        action.composites.Add(composite);
                    }
                    else if (Flag(bindingJson, "isPartOfComposite"))
                    {
                        composite.parts[bindingJson.GetProperty("name").GetString()] = ParsePath(path);
                    }
                    else
                    {
                        action.controls.Add(ParsePath(path));
                    }
                }
                asset.actionMaps.Add(map);
            }
            return asset;
        }

        private static bool Flag(JsonElement element, string property) =>
            element.TryGetProperty(property, out JsonElement value) && value.ValueKind == JsonValueKind.True;

        /// <summary>"&lt;Keyboard&gt;/space" names the keyboard's space key.</summary>
        private static ButtonControl ParsePath(string path)
        {
            string[] parts = path.Split('/');
            ButtonControl control = InputSystem.Control(parts[0].Trim('<', '>'), parts[1]);
            // An unknown or non-button path such as "<Mouse>/position" throws here. Unity keeps
            // such a binding and resolves it to whatever controls match, possibly none.
            return control ?? throw new FormatException("Unknown control path '" + path + "'");
        }
    }

    public class InputActionMap
    {
        internal PlayerInput owner;

        internal InputActionMap(string name)
        {
            this.name = name;
        }

        public string name { get; }
        public List<InputAction> actions { get; } = new List<InputAction>();

        /// <summary>Read only while it is the current map of a live, active PlayerInput.</summary>
        public bool enabled => Object.IsAlive(owner) && owner.isActiveAndEnabled && owner.inputActive && owner.currentActionMap == this;
    }

    public class InputAction
    {
        internal readonly List<ButtonControl> controls = new List<ButtonControl>();
        internal readonly List<Composite> composites = new List<Composite>();
        private readonly InputActionMap map;

        internal InputAction(string name, InputActionMap map)
        {
            this.name = name;
            this.map = map;
        }

        public string name { get; }

        private IEnumerable<ButtonControl> AllControls => controls.Concat(composites.SelectMany(c => c.parts.Values));

        /// <summary>A 2DVector reads its pressed parts, normalized; a button reads 1 while pressed.</summary>
        public TValue ReadValue<TValue>() where TValue : struct
        {
            if (typeof(TValue) == typeof(Vector2))
            {
                Vector2 sum = Vector2.zero;
                if (map.enabled)
                {
                    foreach (Composite composite in composites)
                    {
                        // Composites are summed before normalizing, so two pressed 2DVector
                        // bindings add up. Unity instead reads the binding with the largest
                        // magnitude.
                        sum.x += composite.Axis("right") - composite.Axis("left");
                        sum.y += composite.Axis("up") - composite.Axis("down");
                    }
                }
                return (TValue)(object)sum.normalized;
            }
            return (TValue)(object)(IsPressed() ? 1f : 0f);
        }

        public bool IsPressed() => map.enabled && AllControls.Any(c => c.isPressed);

        public bool WasPressedThisFrame() => map.enabled && AllControls.Any(c => c.wasPressedThisFrame);

        public bool WasReleasedThisFrame() => map.enabled && !IsPressed() && AllControls.Any(c => c.wasReleasedThisFrame);

        internal sealed class Composite
        {
            internal readonly Dictionary<string, ButtonControl> parts = new Dictionary<string, ButtonControl>();

            internal float Axis(string part) => parts.TryGetValue(part, out ButtonControl c) && c.isPressed ? 1f : 0f;
        }
    }

    public class PlayerInput : MonoBehaviour
    {
        private InputActionAsset actionsValue;
        internal bool inputActive;

        public InputActionMap currentActionMap { get; private set; }

        /// <summary>A new asset keeps the current map's name when it has it, else its first map.</summary>
        public InputActionAsset actions
        {
            get => actionsValue;
            set
            {
                string mapName = currentActionMap?.name;
                actionsValue = value;
                SetMap(value?.actionMaps.FirstOrDefault(m => m.name == mapName) ?? value?.actionMaps.FirstOrDefault());
            }
        }

        public void ActivateInput()
        {
            inputActive = true;
            SetMap(currentActionMap);
        }

        public void SwitchCurrentActionMap(string mapNameOrId)
        {
            // Matches a map by name only, while Unity also accepts an id.
            SetMap(actionsValue.actionMaps.First(m => m.name == mapNameOrId));
        }

        private void SetMap(InputActionMap map)
        {
            currentActionMap = map;
            if (map != null)
            {
                map.owner = this;
            }
        }
    }
}
