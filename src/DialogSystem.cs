/*
 * Runs a paused, page-by-page conversation from a List of Hash lines. StartConversation loads the
 * list and freezes time. Update moves current_line on Space or a left click, following 'jump'
 * labels. OnGUI redraws the text, speaker, portrait and choice buttons. The two callbacks share
 * current_line and turned_page_last_frame: whenever the index changes, the flag makes the next GUI
 * pass re-read that line, show its choices and send its 'function' message, which can reach
 * GiveItem.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using Boo.Lang;

[Serializable]
public class DialogSystem : MonoBehaviour
{
	public GUISkin gui_skin;

	public bool showing = false;
	/// <summary>
	/// True while the current line offers choices; Update then ignores Space and clicks, so only a
	/// button can move the conversation on.
	/// </summary>
	public bool waiting_for_choice = false;
	public List choices_to_display;

	public Rect TEXT_BOX_LOCATION;
	public Rect FIRST_BUTTON_LOCATION;
	public Rect BUTTON_OFFSET;

	public Texture[] portraits;
	public Hash inventory;
	public GUIText money_counter;

	protected List lines;
	protected int current_line;
	protected int end_line;

	protected bool turned_page_last_frame = false;

	protected string text_to_display;
	protected string speaker_name;
	protected Texture portrait_to_display;

	public void Start() {
		//prepare inventory
		inventory = new Hash();
	}

	public void StartConversation(List conversation) {
		lines = conversation;
		current_line = 0;
		end_line = lines.Count;

		showing = true;
		turned_page_last_frame = true;

		//Reset things
		choices_to_display = null;
		waiting_for_choice = false;

		// A time scale of 0 halts time-scaled game code, while Update here still reads input each
		// frame.
		SetPaused(true);
	}

	public void Update() {
		if (showing && !waiting_for_choice) {
			if (Input.GetKeyDown(KeyCode.Space) || Input.GetKeyDown(KeyCode.Mouse0)) {
				Debug.Log("Space was pushed.");

				Debug.Log("Current line: "+current_line);
				Debug.Log("'end' found: "+(((Hash)(lines[current_line])).ContainsKey("end")));

				if (((Hash)(lines[current_line])).ContainsKey("end")) {
					showing = false;
					SetPaused(false);
				}

				//if this line has a "jump" to a label, address that line
				var target_label = ((Hash)(lines[current_line]))["jump"];
				// A missing 'jump' key reads as null and fails ToBool, so the index simply
				// advances by one.
				if (RuntimeServices.ToBool(target_label)) {
					current_line = FindLineWithLabel( (string)target_label);
				} else { //otherwise, go to the next line
					current_line = current_line+1;
				}

				//'page' transition
				turned_page_last_frame = true;

				//attempt to close the text box
				if (current_line==end_line) {
					// Reaching the list's Count, e.g. index 12 in a twelve-line list, hides the
					// box and restores time.
					showing = false;
					SetPaused(false);
				}
			}
		}
	}

	public void OnGUI() {
		if (showing) {

			GUI.skin = gui_skin;

			if (turned_page_last_frame) {

				//refresh texts
				Hash line = ((Hash)(lines[current_line]));
				text_to_display = line["text"] as string;
				object speaker = line["speaker"];
				// A missing speaker becomes the empty string, which hides the name box and skips
				// the portrait lookup, so the portrait from an earlier line stays set.
				speaker_name = (RuntimeServices.ToBool(speaker) ? speaker : string.Empty) as string;
				if (!string.IsNullOrEmpty(speaker_name)) {
					object portrait = line["portrait"];
					string portrait_name = (RuntimeServices.ToBool(portrait) ? portrait : string.Empty) as string;
					// 'portrait' overrides the speaker name for the lookup, so a line can show one
					// name with a differently named texture.
					portrait_to_display = GetPortrait( !string.IsNullOrEmpty(portrait_name) ? portrait_name : speaker_name );
				}
				//see whether this line has choices
				if (line.ContainsKey("choices")) {
					choices_to_display = line["choices"] as List;
					waiting_for_choice = true;
				} else {
					choices_to_display = null;
					waiting_for_choice = false;
				}


				//Clean up the 'fresh page' flag.
				turned_page_last_frame = false;

				//Function?
				var fun = ( (Hash)(lines[current_line]) )["function"] as List;
				// Inside the fresh-page block, so it runs once per page. fun[0] names a method and
				// fun[1] is its single argument, sent to every script on this GameObject, e.g.
				// GiveItem with a name and amount list.
				if (fun != null) {
					gameObject.SendMessage( (string)(fun[0]), fun[1]);
				}
			}

			//Present things.
			GUI.Box(TEXT_BOX_LOCATION, text_to_display);
			if (!string.IsNullOrEmpty(speaker_name)) {
				GUI.Box(new Rect(0,0,150,75), speaker_name);
			}
			if (portrait_to_display) {
				GUI.Box(new Rect(0,75,150,150), portrait_to_display);
			}

			//Choices?
			if (choices_to_display != null) {
				Rect location = FIRST_BUTTON_LOCATION;

				foreach (object choice in choices_to_display) {
					if (GUI.Button(location, (choice as Hash)["text"] as string)) {

						if ( RuntimeServices.ToBool( ( (Hash)choice )["end"] ) ) {

							//End the conversation.
							SetPaused(false);
							showing = false;
							current_line = end_line;
						}

						// A jump changes the line drawn on the next page, so the loop stops and
						// later buttons are not drawn this pass.
						if ( ( (Hash)choice )["jump"] != null) {
							//Skip to the given label.
							current_line = FindLineWithLabel (( (Hash)choice )["jump"] as string);

							//'page' transition
							turned_page_last_frame = true;

							break;
						}


					}
					// Each button is shifted by BUTTON_OFFSET from the previous one; with an
					// offset of (0, 40) the third button sits 80 units below the first.
					location.x += BUTTON_OFFSET.x;
					location.y += BUTTON_OFFSET.y;
				}
			}
		}
	}

	/// <summary>
	/// Linear search by texture name with case-sensitive equality; if nothing matches it warns and
	/// returns null, so no portrait box is drawn.
	/// </summary>
	public Texture GetPortrait(object name) {
		for (int i=0; i<portraits.Length; ++i) {
			if (RuntimeServices.EqualityOperator(portraits[i].name, name)) {
				return portraits[i];
			}
		}
		Debug.LogWarning("Portrait '"+name+"' is missing.");
		return null;
	}

	/// <summary>
	/// Sets the scale to exactly 0 or 1, so any other scale set earlier is not restored.
	/// </summary>
	public void SetPaused(bool paused) {
		if (paused) {
			Time.timeScale = 0;
		} else {
			Time.timeScale = 1;
		}
	}

	public int FindLineWithLabel(string label) {
		for (int i=0; i<end_line; ++i) {
			var line = ((Hash)(lines[i]));
			if ( RuntimeServices.EqualityOperator(line["label"], label) ) {
				return i;
			}
		}
		Debug.LogError("A conversation line was looking for a line with label '"+label+"', but there isn't one.");
		return 0;
	}

	public void GiveItem(List name_and_amount) {
		string item_name = "" + name_and_amount[0];
		int amount = (int)name_and_amount[1];

		object previous = inventory[item_name];
		// A missing item reads as null and counts as 0: giving 100 'money' to an empty inventory
		// stores 100, and a second gift stores 200.
		int previous_amount = RuntimeServices.ToBool(previous) ? RuntimeServices.UnboxInt32(previous) : 0;

		inventory[item_name] = previous_amount + amount;

		object money = inventory["money"];
		// The counter always shows the 'money' total, whichever item was given.
		money_counter.text = "Uranium Pieces: "+(RuntimeServices.ToBool(money) ? RuntimeServices.UnboxInt32(money) : 0);

	}
}
