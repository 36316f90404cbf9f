// Stand-in for the input devices (UnityEngine.Input, TouchScreenKeyboard and InControl's
// InputManager): standard input drives them, one command a line (see README "Input commands").
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

namespace UnityEngine
{
	/// <summary>
	/// Only Escape exists in this stub; Unity's KeyCode names every key.
	/// </summary>
	public enum KeyCode { Escape }

	public static class Input
	{
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		internal static readonly Dictionary<InControl.InputControlType, float> pad = new Dictionary<InControl.InputControlType, float>();
		static readonly HashSet<KeyCode> pendingKeys = new HashSet<KeyCode>(), keysDown = new HashSet<KeyCode>();
		// The axes that the game's input settings define; any other name is a bad command.
		static readonly HashSet<string> defined = new HashSet<string> { "KeyHorizontal", "KeyVertical", "Horizontal", "Vertical", "KeyHyperattack", "KeyHyperdefense", "Submit", "KEY_U", "KEY_Y", "KEY_SYS" };
		static bool mouseHeld, pendingDown, pendingUp, downThisFrame, upThisFrame;
		public static Vector3 mousePosition;

		internal static void Reset()
		{
			axes.Clear(); pad.Clear(); pendingKeys.Clear(); keysDown.Clear();
			mouseHeld = pendingDown = pendingUp = downThisFrame = upThisFrame = false;
			mousePosition = Vector3.zero;
			TouchScreenKeyboard.current = null;
		}

		internal static void BeginFrame()
		{
			keysDown.Clear(); keysDown.UnionWith(pendingKeys); pendingKeys.Clear();
			downThisFrame = pendingDown; pendingDown = false;
			upThisFrame = pendingUp; pendingUp = false;
		}
		internal static void EndFrame() { keysDown.Clear(); downThisFrame = upThisFrame = false; }

		/// <summary>
		/// An axis never set gives 0, and a value is returned exactly as set, unlike Unity, which
		/// smooths keyboard axes and throws on a name missing from the input settings.
		/// </summary>
		public static float GetAxis(string name) => axes.TryGetValue(name, out var v) ? v : 0f;
		public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
		/// <summary>
		/// Only button 0 is ever held or pressed in this stub; Unity also reports the right and
		/// middle buttons.
		/// </summary>
		public static bool GetMouseButton(int button) => button == 0 && (mouseHeld || downThisFrame);
		public static bool GetMouseButtonDown(int button) => button == 0 && downThisFrame;
		public static bool GetMouseButtonUp(int button) => button == 0 && upThisFrame;

		static float Number(string s) => float.Parse(s, CultureInfo.InvariantCulture);

		/// <summary>Carries out one input command; false when the run should end.</summary>
		public static bool Execute(string line)
		{
			var parts = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
			if (parts.Length == 0 || parts[0].StartsWith("#")) return true;
			try
			{
				switch (parts[0])
				{
					case "wait": Engine.Frames(parts.Length > 1 ? int.Parse(parts[1]) : 1); break;
					case "axis": axes[Defined(parts[1])] = Number(parts[2]); break;
					case "press": axes[Defined(parts[1])] = 1; Engine.Frames(1); axes[parts[1]] = 0; break;
					case "pad": pad[Control(parts[1])] = Number(parts[2]); break;
					case "tap": { var c = Control(parts[1]); pad[c] = 1; Engine.Frames(1); pad[c] = 0; break; }
					case "key": pendingKeys.Add(Enum.Parse<KeyCode>(parts[1], true)); Engine.Frames(1); break;
					case "mouse": mousePosition = new Vector3(Number(parts[1]), Number(parts[2]), 0); break;
					case "click": mouseHeld = true; pendingDown = true; Engine.Frames(1); mouseHeld = false; pendingUp = true; Engine.Frames(1); break;
					case "mousedown": mouseHeld = true; pendingDown = true; break;
					case "mouseup": mouseHeld = false; pendingUp = true; break;
					case "type": TouchScreenKeyboard.Type(line.Trim().Length > 5 ? line.Trim().Substring(5) : ""); break;
					case "show": Screen.Show(); break;
					case "quit": return false;
					default: Console.Error.WriteLine($"unknown command: {line}"); break;
				}
			}
			catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException)
			{
				Console.Error.WriteLine($"bad command: {line}");
			}
			return !Engine.QuitRequested;
		}

		static string Defined(string name) => defined.Contains(name) ? name : throw new ArgumentException(name);
		static InControl.InputControlType Control(string name) => Enum.Parse<InControl.InputControlType>(name, true);
	}

	/// <summary>The on-screen keyboard: `type TEXT` is what the open keyboard returns, marked done.</summary>
	public class TouchScreenKeyboard
	{
		internal static TouchScreenKeyboard current;
		public string text = "";
		public bool done;
		public static TouchScreenKeyboard Open(string text) => current = new TouchScreenKeyboard { text = text ?? "" };
		internal static void Type(string text)
		{
			if (current == null) { Console.Error.WriteLine("no keyboard is open"); return; }
			current.text = text; current.done = true;
		}
	}
}

namespace InControl
{
	public enum InputControlType
	{
		LeftStickX, LeftStickY, RightStickX, RightStickY, Action1, Action2, Action3, Action4,
		LeftBumper, RightBumper, LeftTrigger, RightTrigger, Menu, Start, System, DPadX, DPadY
	}

	public class InputControl
	{
		readonly InputControlType type;
		internal InputControl(InputControlType type) { this.type = type; }
		public float Value => Input.pad.TryGetValue(type, out var v) ? v : 0f;
		public bool State => Math.Abs(Value) > 0.5f;
	}

	public class TwoAxisInputControl
	{
		readonly InputControl x, y;
		internal TwoAxisInputControl(InputControlType x, InputControlType y) { this.x = new InputControl(x); this.y = new InputControl(y); }
		public float X => x.Value;
		public float Y => y.Value;
	}

	/// <summary>The one pad: its controls read what the `pad` and `tap` commands hold.</summary>
	public class InputDevice
	{
		public TwoAxisInputControl LeftStick { get; } = new TwoAxisInputControl(InputControlType.LeftStickX, InputControlType.LeftStickY);
		public TwoAxisInputControl RightStick { get; } = new TwoAxisInputControl(InputControlType.RightStickX, InputControlType.RightStickY);
		public TwoAxisInputControl DPad { get; } = new TwoAxisInputControl(InputControlType.DPadX, InputControlType.DPadY);
		public InputControl Action1 => GetControl(InputControlType.Action1);
		public InputControl Action2 => GetControl(InputControlType.Action2);
		public InputControl Action3 => GetControl(InputControlType.Action3);
		public InputControl Action4 => GetControl(InputControlType.Action4);
		public InputControl LeftBumper => GetControl(InputControlType.LeftBumper);
		public InputControl RightBumper => GetControl(InputControlType.RightBumper);
		public InputControl LeftTrigger => GetControl(InputControlType.LeftTrigger);
		public InputControl RightTrigger => GetControl(InputControlType.RightTrigger);
		public InputControl GetControl(InputControlType type) => new InputControl(type);
	}

	public static class InputManager
	{
		public static InputDevice ActiveDevice { get; } = new InputDevice();
	}
}
