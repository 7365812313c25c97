// The start: does the engine's part for one scene. It wires the scene as the inspector would, then reads
// commands from standard input and runs frames with them.
using System;
using UnityEngine;

public class Scene
{
	const string USAGE = "Commands: 1, 2 or 3 (press that number key), space (press Space), click X Y (left click at GUI point X,Y).";

	public readonly DialogSystem ds;
	public readonly SampleConversations samples;

	public Scene() {
		GameObject game_object = new GameObject();
		ds = game_object.AddComponent<DialogSystem>();
		samples = game_object.AddComponent<SampleConversations>();
		samples.ds = ds;
		ds.portraits = new Texture[] { new Texture { name = "Harek" }, new Texture { name = "Rollo" }, new Texture { name = "Hazel" } };
		ds.money_counter = new GUIText();
		ds.TEXT_BOX_LOCATION = new Rect(150, 0, 450, 225);
		ds.FIRST_BUTTON_LOCATION = new Rect(10, 300, 200, 30);
		ds.BUTTON_OFFSET = new Rect(0, 40, 0, 0);
		ds.Start();
		samples.Start();
	}

	/// <summary>Runs one frame with the given input and one more with none, and returns what the last one shows.</summary>
	public string Run(KeyCode? key = null, float click_x = 0, float click_y = 0) {
		Frame(key, click_x, click_y);
		Frame(null, 0, 0);
		string screen = string.Join("\n", GUI.drawn);
		if (!string.IsNullOrEmpty(ds.money_counter.text)) {
			screen += "\n" + ds.money_counter.text;
		}
		return screen.TrimStart('\n');
	}

	void Frame(KeyCode? key, float click_x, float click_y) {
		Input.key_down = key;
		Input.click_x = click_x;
		Input.click_y = click_y;
		GUI.drawn.Clear();
		ds.Update();
		samples.Update();
		ds.OnGUI();
	}

	/// <summary>Runs one typed command and returns the screen, or the usage for a line it doesn't know.</summary>
	public string Command(string line) {
		string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		float click_x, click_y;
		switch (words.Length == 1 ? words[0] : "") {
			case "1": return Run(KeyCode.Alpha1);
			case "2": return Run(KeyCode.Alpha2);
			case "3": return Run(KeyCode.Alpha3);
			case "space": return Run(KeyCode.Space);
		}
		if (words.Length == 3 && words[0] == "click" && float.TryParse(words[1], out click_x) && float.TryParse(words[2], out click_y)) {
			return Run(KeyCode.Mouse0, click_x, click_y);
		}
		return USAGE;
	}

	public static void Main() {
		Scene scene = new Scene();
		Console.WriteLine(USAGE);
		string line;
		while ((line = Console.ReadLine()) != null) {
			Console.WriteLine(scene.Command(line));
			Console.WriteLine("----");
		}
	}
}
