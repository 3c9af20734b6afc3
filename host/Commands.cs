// The host's typed commands: what a player does on the screen, and the screen print that stands in
// for the renderer.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using Assets.Scripts.Ui.Base;
using Assets.Scripts.Ui.Widgets;
using Game.Lane;
using Ui.Widgets;
using Ui.Screens.Battle;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Host
{
    /// <summary>
    /// Runs one command line at a time. A command that lets the game run ("frames N",
    /// "seconds S") leaves the frames or seconds to run in Frames and Seconds for the caller.
    /// </summary>
    public class Commands
    {
        public const string Help =
            "commands: frames N | seconds S | click NAME | tap NAME | type NAME TEXT | toggle NAME on|off | " +
            "slider NAME VALUE | scroll NAME X | drag SLOT LANE | screens | quit   (NAME: an object's name, \"Parent/Name\", " +
            "or the text or picture a button shows; a parent may be named by a picture it shows)";

        private readonly TextWriter _output;

        public Commands(TextWriter output)
        {
            _output = output;
        }

        public int Frames { get; private set; }
        public float Seconds { get; private set; }
        public bool Quit { get; private set; }

        public void Execute(string line)
        {
            Frames = 0;
            Seconds = 0;
            var words = line.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0 || words[0].StartsWith("#"))
            {
                return;
            }
            _output.WriteLine("> " + line.Trim());
            try
            {
                Run(words);
            }
            catch (Exception exception)
            {
                _output.WriteLine("! " + exception.Message);
            }
        }

        private void Run(string[] words)
        {
            switch (words[0])
            {
                case "frames":
                    Frames = int.Parse(words[1], CultureInfo.InvariantCulture);
                    break;
                case "seconds":
                    Seconds = float.Parse(words[1], CultureInfo.InvariantCulture);
                    break;
                case "click":
                case "tap":
                    Click(Find(Rest(words)));
                    break;
                case "type":
                    Type(Find(words[1]), words.Length > 2 ? words[2] : string.Empty);
                    break;
                case "toggle":
                    Find(words[1]).GetComponent<Toggle>().isOn = words[2] == "on";
                    break;
                case "slider":
                    Find(words[1]).GetComponent<Slider>().value = float.Parse(words[2], CultureInfo.InvariantCulture);
                    break;
                case "scroll":
                    Scroll(Find(words[1]), float.Parse(words[2], CultureInfo.InvariantCulture));
                    break;
                case "drag":
                    Drag(int.Parse(words[1]), int.Parse(words[2]));
                    break;
                case "screens":
                    PrintScreens();
                    break;
                case "quit":
                    Quit = true;
                    break;
                default:
                    _output.WriteLine(Help);
                    break;
            }
        }

        /// <summary>
        /// The first live component of that type in the scene.
        /// </summary>
        public static T FindComponent<T>() where T : Component
        {
            return Engine.Objects.Select(o => o.GetComponent<T>()).First(component => component != null);
        }

        private static string Rest(string[] words)
        {
            return string.Join(" ", words.Skip(1));
        }

        /// <summary>
        /// The most recent active object with that name (or path), or whose own or child Text or
        /// Image shows that text or picture (sprite), that can be clicked, typed into or set.
        /// </summary>
        public static GameObject Find(string name)
        {
            var path = name.Split('/');
            var found = Engine.Objects.Where(o => o.activeInHierarchy).Reverse()
                .FirstOrDefault(o => IsAt(o.transform, path) || Shows(o, name));
            if (found == null)
            {
                throw new ArgumentException("nothing on screen is called \"" + name + "\"");
            }
            return found;
        }

        private static bool IsAt(Transform transform, string[] path)
        {
            for (var i = path.Length - 1; i >= 0; i--)
            {
                if (transform == null || NameOf(transform.gameObject) != path[i] &&
                    (i == path.Length - 1 || !Pictures(transform.gameObject, path[i])))
                {
                    return false;
                }
                transform = transform.parent;
            }
            return true;
        }

        private static bool Shows(GameObject gameObject, string text)
        {
            return gameObject.GetComponent<IPointerClickHandler>() != null &&
                   (gameObject.GetComponentsInChildren<Text>().Any(label => label.text == text) || Pictures(gameObject, text));
        }

        private static bool Pictures(GameObject gameObject, string sprite)
        {
            return gameObject.GetComponentsInChildren<Image>().Any(image => image.sprite != null && image.sprite.name == sprite);
        }

        private static string NameOf(GameObject gameObject)
        {
            return gameObject.name.Replace("(Clone)", string.Empty);
        }

        private static void Click(GameObject target)
        {
            var handler = target.GetComponent<IPointerClickHandler>();
            if (handler == null)
            {
                throw new ArgumentException(NameOf(target) + " takes no clicks");
            }
            handler.OnPointerClick(new PointerEventData(EventSystem.current) { position = Vector2.zero });
        }

        private static void Type(GameObject target, string text)
        {
            var field = target.GetComponent<InputField>();
            if (field != null)
            {
                field.text = text;
            }
            else
            {
                target.GetComponent<Text>().text = text;
            }
        }

        /// <summary>
        /// Drags a scroll view across to the horizontal position x (0 to 1) as a finger does: through
        /// its drag handlers, in small moves, the content moving against the finger.
        /// </summary>
        private static void Scroll(GameObject target, float x)
        {
            var scrollRect = target.GetComponent<ScrollRect>();
            var pointer = new PointerEventData(EventSystem.current) { dragging = true };
            Array.ForEach(target.GetComponents<IBeginDragHandler>(), handler => handler.OnBeginDrag(pointer));
            var step = x > scrollRect.normalizedPosition.x ? 0.01f : -0.01f;
            scrollRect.velocity = new Vector2(step > 0 ? -1000f : 1000f, 0f);
            while (scrollRect.normalizedPosition.x != x)
            {
                var next = scrollRect.normalizedPosition.x + step;
                next = step > 0 ? Math.Min(x, next) : Math.Max(x, next);
                scrollRect.normalizedPosition = new Vector2(next, scrollRect.normalizedPosition.y);
            }
            Array.ForEach(target.GetComponents<IEndDragHandler>(), handler => handler.OnEndDrag(pointer));
            scrollRect.velocity = Vector2.zero;
        }

        /// <summary>
        /// Drags the battle's hand card in that slot onto the lane with that number, a quarter of
        /// the way along it, through the card's own drag handlers.
        /// </summary>
        private static void Drag(int slot, int laneNumber)
        {
            var battleScreen = FindComponent<BattleScreen>();
            var lane = Engine.Objects.Select(o => o.GetComponent<LaneView>())
                .First(view => view != null && view.GetNumber() == laneNumber);
            // The lane runs along its z axis from the player's end at -Length/2.
            var world = lane.transform.TransformPoint(new Vector3(0f, 0f, -lane.Length / 4f));
            Vector2 screen = Camera.main.WorldToScreenPoint(world);
            var card = battleScreen.Cards[slot];
            var pointer = new PointerEventData(EventSystem.current) { position = screen, dragging = true };
            card.OnBeginDrag(pointer);
            card.OnDrag(pointer);
            card.OnEndDrag(pointer);
        }

        /// <summary>
        /// Every open screen under the canvas with the texts it shows and its buttons.
        /// </summary>
        public void PrintScreens()
        {
            var canvas = FindComponent<UIManager>().transform;
            foreach (Transform screen in canvas)
            {
                // The dock and the top bar hide by leaving their slot at zero height.
                var rect = screen as RectTransform;
                if (!screen.gameObject.activeInHierarchy || rect != null && rect.anchoredPosition.y != 0f)
                {
                    continue;
                }
                _output.WriteLine("[" + NameOf(screen.gameObject) + "]");
                foreach (var child in screen.GetComponentsInChildren<Transform>())
                {
                    var text = child.GetComponent<Text>();
                    if (text != null && text.enabled && text.color.a > 0f && text.material.color.a > 0f && !string.IsNullOrEmpty(text.text))
                    {
                        _output.WriteLine("  " + NameOf(child.gameObject) + ": " + text.text.Replace("\n", " / "));
                    }
                    var image = child.GetComponent<Image>();
                    if (image != null && image.sprite != null)
                    {
                        _output.WriteLine("  " + NameOf(child.gameObject) + ": <" + image.sprite.name + ">");
                    }
                    var state = State(child);
                    if (state != null)
                    {
                        _output.WriteLine("  " + NameOf(child.gameObject) + " = " + state);
                    }
                    var button = child.GetComponent<Button>();
                    if (button != null)
                    {
                        _output.WriteLine("  (" + NameOf(child.gameObject) + (button.interactable ? ")" : ", off)"));
                    }
                }
            }
        }

        /// <summary>
        /// What a switch or toggle (on, off) or a slider (its value) shows; null for anything else.
        /// </summary>
        private static string State(Transform control)
        {
            var toggleView = control.GetComponent<ToggleView>();
            var toggle = control.GetComponent<Toggle>();
            var slider = control.GetComponent<Slider>();
            if (toggleView != null || toggle != null)
            {
                return (toggleView != null ? toggleView.IsOn() : toggle.isOn) ? "on" : "off";
            }
            return slider != null ? slider.value.ToString(CultureInfo.InvariantCulture) : null;
        }
    }
}
