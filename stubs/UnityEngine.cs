// Plain stand-in for the Unity engine, not the engine itself: only the members that src/ and the start
// call. GUI stands in for the renderer and records what a frame draws; Input answers from what the start
// sets for the frame.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		/// <summary>An object tests true when it exists.</summary>
		public static implicit operator bool(Object o) {
			return o != null;
		}
	}

	public class Texture : Object
	{
	}

	public class GUISkin : Object
	{
	}

	public class GUIText : Object
	{
		public string text;
	}

	public class MonoBehaviour : Object
	{
		public GameObject gameObject;
	}

	public class GameObject : Object
	{
		readonly List<MonoBehaviour> components = new List<MonoBehaviour>();

		public T AddComponent<T>() where T : MonoBehaviour, new() {
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		/// <summary>Calls the named method, with the value, on each component of this GameObject that has it.</summary>
		public void SendMessage(string method_name, object value) {
			foreach (MonoBehaviour component in components) {
				component.GetType().GetMethod(method_name)?.Invoke(component, new[] { value });
			}
		}
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height) {
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		public override string ToString() {
			return x + "," + y + "," + width + "," + height;
		}
	}

	public enum KeyCode
	{
		Space, Mouse0, Alpha1, Alpha2, Alpha3
	}

	public static class Input
	{
		/// <summary>Set by the start for each frame: the key pressed in it, if any, and where a left click lies.</summary>
		public static KeyCode? key_down;
		public static float click_x, click_y;

		public static bool GetKeyDown(KeyCode key) {
			return key_down == key;
		}
	}

	public static class Time
	{
		public static float timeScale = 1;
	}

	public static class GUI
	{
		public static GUISkin skin;

		/// <summary>What the current frame has drawn, a line each.</summary>
		public static readonly List<string> drawn = new List<string>();

		public static void Box(Rect position, string text) {
			drawn.Add("[box " + position + "] " + text);
		}

		public static void Box(Rect position, Texture image) {
			drawn.Add("[box " + position + "] portrait " + image.name);
		}

		/// <summary>Draws a button and tells whether this frame's left click lies inside it.</summary>
		public static bool Button(Rect position, string text) {
			drawn.Add("[button " + position + "] " + text);
			return Input.key_down == KeyCode.Mouse0
				&& Input.click_x >= position.x && Input.click_x < position.x + position.width
				&& Input.click_y >= position.y && Input.click_y < position.y + position.height;
		}
	}

	public static class Debug
	{
		public static void Log(object message) {
			Console.Error.WriteLine(message);
		}

		public static void LogWarning(object message) {
			Console.Error.WriteLine("Warning: " + message);
		}

		public static void LogError(object message) {
			Console.Error.WriteLine("Error: " + message);
		}
	}
}
