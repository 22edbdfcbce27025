// Stand-in for UnityEngine.Input: one touch, the mouse button it presses, keys and tilt, all fed by the player's commands.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public Vector2 deltaPosition;
		public float deltaTime;
		public int tapCount;
		public TouchPhase phase;
	}

	public enum KeyCode { None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32, Menu = 319 }

	public static class Input
	{
		static bool touching;
		static Touch touch;
		static bool mouseDown, mouseUp, mouseHeld;
		static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>(), keysUp = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> keysHeld = new HashSet<KeyCode>();

		public static Vector3 mousePosition;
		public static Vector3 acceleration = new Vector3(0f, 0f, -1f);
		public static bool multiTouchEnabled;

		public static int touchCount { get { return touching ? 1 : 0; } }
		public static Touch[] touches { get { return touching ? new[] { touch } : new Touch[0]; } }
		public static Touch GetTouch(int index) { return touches[index]; }
		public static bool GetMouseButton(int button) { return button == 0 && mouseHeld; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && mouseUp; }
		public static bool GetKey(KeyCode key) { return keysHeld.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return keysUp.Contains(key); }
		public static bool anyKeyDown { get { return keysDown.Count > 0 || mouseDown; } }

		// ---- fed by the player ----
		// A finger goes down at a screen point (origin bottom left), pressing mouse button 0 there.
		public static void TouchDown(Vector2 position)
		{
			touching = true;
			touch = new Touch { fingerId = 0, position = position, tapCount = 1, phase = TouchPhase.Began };
			mousePosition = new Vector3(position.x, position.y, 0f);
			mouseDown = true; mouseHeld = true;
		}
		// The held finger moves to a screen point: Moved for this frame; the mouse follows.
		public static void TouchMove(Vector2 position)
		{
			if (!touching) return;
			touch.deltaPosition = position - touch.position;
			touch.position = position;
			touch.phase = TouchPhase.Moved;
			mousePosition = new Vector3(position.x, position.y, 0f);
		}
		// The finger comes up: Ended for this frame, gone after it.
		public static void TouchUp()
		{
			if (!touching) return;
			touch.phase = TouchPhase.Ended;
			touch.deltaPosition = Vector2.zero;
			mouseUp = true; mouseHeld = false;
		}
		public static bool IsTouching { get { return touching && touch.phase != TouchPhase.Ended; } }
		public static void KeyPress(KeyCode key) { keysDown.Add(key); keysHeld.Add(key); }

		internal static void EndFrame()
		{
			mouseDown = false; mouseUp = false;
			if (touching)
			{
				if (touch.phase == TouchPhase.Ended) touching = false;
				else { touch.phase = TouchPhase.Stationary; touch.deltaPosition = Vector2.zero; }
			}
			keysUp.Clear();
			foreach (KeyCode k in keysDown) { keysHeld.Remove(k); keysUp.Add(k); }
			keysDown.Clear();
		}
		internal static void Reset()
		{
			touching = mouseDown = mouseUp = mouseHeld = false;
			keysDown.Clear(); keysUp.Clear(); keysHeld.Clear();
			acceleration = new Vector3(0f, 0f, -1f);
		}
	}
}
