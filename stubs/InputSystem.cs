// Stand-in for Unity's Input System (UnityEngine.InputSystem): devices whose control values the host sets each frame.
using System.Collections.Generic;

namespace UnityEngine.InputSystem {
	/// <summary>
	/// This stub has only Began and Stationary; Unity's TouchPhase also has None, Moved, Ended and
	/// Canceled.
	/// </summary>
	public enum TouchPhase { Began, Stationary }

	public class ButtonControl {
		static List<ButtonControl> all = new List<ButtonControl>();
		public float value;
		bool pressedLastFrame;

		public ButtonControl(){ all.Add(this); }

		public float ReadUnprocessedValue() => value;
		public bool isPressed => value >= 0.5f;
		public bool wasPressedThisFrame => isPressed && !pressedLastFrame;

		public static void ReleaseAll(){ all.ForEach(c => c.value = 0f); }
		public static void EndFrame(){ all.ForEach(c => c.pressedLastFrame = c.isPressed); }
	}

	// Both a stick and the dpad.
	public class StickControl {
		public ButtonControl up = new ButtonControl(), down = new ButtonControl(), left = new ButtonControl(), right = new ButtonControl();
	}

	public class Vector2Control {
		public Vector2 value;
		public Vector2 ReadValue() => value;
	}

	public class Keyboard {
		public static Keyboard current = new Keyboard();
		public ButtonControl upArrowKey = new ButtonControl(), downArrowKey = new ButtonControl(), leftArrowKey = new ButtonControl(), rightArrowKey = new ButtonControl();
		public ButtonControl wKey = new ButtonControl(), sKey = new ButtonControl(), aKey = new ButtonControl(), dKey = new ButtonControl();
		public ButtonControl escapeKey = new ButtonControl(), ctrlKey = new ButtonControl(), rKey = new ButtonControl(), pKey = new ButtonControl(), nKey = new ButtonControl(), gKey = new ButtonControl();
	}

	public class Mouse {
		public static Mouse current = new Mouse();
		public ButtonControl leftButton = new ButtonControl();
		public Vector2Control position = new Vector2Control();
	}

	public class Gamepad {
		// Null until the host connects one.
		public static Gamepad current;
		public StickControl leftStick = new StickControl(), rightStick = new StickControl(), dpad = new StickControl();
		public ButtonControl startButton = new ButtonControl(), selectButton = new ButtonControl(), xButton = new ButtonControl(), yButton = new ButtonControl(), bButton = new ButtonControl();
	}
}

namespace UnityEngine.InputSystem.EnhancedTouch {
	public static class EnhancedTouchSupport {
		internal static bool enabled;
		public static void Enable(){ enabled = true; }
	}

	public struct Touch {
		// The touches on the screen now, set by the host.
		public static List<Touch> held = new List<Touch>();
		/// <summary>
		/// Before EnhancedTouchSupport.Enable this stub gives an empty list, unlike Unity, which
		/// throws an InvalidOperationException.
		/// </summary>
		public static IReadOnlyList<Touch> activeTouches => EnhancedTouchSupport.enabled ? held : new List<Touch>();
		public TouchPhase phase;
		public Vector2 screenPosition;
	}
}
