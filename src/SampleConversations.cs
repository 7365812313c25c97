/*
 * Holds three demonstration conversations, each a List of Hash lines keyed by 'speaker' and 'text'
 * and optionally 'label', 'choices', 'jump', 'function' and 'end'. Pressing 1, 2 or 3 hands one of
 * them to the referenced DialogSystem. While a conversation is showing, Update does nothing, so
 * the dialog system keeps control of input until it closes the box.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using Boo.Lang;

[Serializable]
public class SampleConversations : MonoBehaviour
{

	/// <summary>
	/// Must be assigned in the Inspector: Update reads its showing flag every frame and calls
	/// StartConversation on it.
	/// </summary>
	public DialogSystem ds;

	/// <summary>
	/// A linear conversation of twelve lines with no labels or jumps; each page turn adds one to
	/// the index, and the box closes when the index reaches 12.
	/// </summary>
	protected readonly List CONV_TUTORIAL = new List {
		new Hash { {"speaker", "Harek"}, {"text", "Hi there! We retired fantasy adventurers are here to demonstrate a simple dialog system! (Hit Space or left-click to turn the page.)"} },
		new Hash { {"speaker", "Harek"}, {"text", "To set this system up, create an empty GameObject in your project and attach this script to it, eg. by dragging and dropping."} },
		new Hash { {"speaker", "Rollo"}, {"text", "Each conversation is a List of Hash (dictionary) objects. Each item in that List normally contains a field called 'text' which is what we say, and one called 'speaker' which identifies the name and portrait to show."} },
		new Hash { {"speaker", "Hazel"}, {"text", "For instance, a typical line looks like this: {\"speaker\":\"Harek\",\"text\":\"Hazel, you're way more awesome than me.\"},"} },
		new Hash { {"speaker", "Harek"}, {"text", "Haz... I mean, hey!"} },
		new Hash { {"speaker", "Harek"}, {"text", "Word wrapping is important for long monologs like this one. You should specify a GUISkin other than the default. Do that by dragging one over to the public variable 'gui_skin' on this script's GameObject. We're using the JGUI skin by Tobias Vane, free on the Asset Store. (Thanks!) Click on the skin, in this case called APT, select 'Box', and check the checkbox marked 'Word Wrap'. You might want to set 'Alignment' to 'Upper Left' too."} },
		new Hash { {"speaker", "Hazel"}, {"text", "Upper left alignment? I thought you were Chaotic, not Lawful."} },
		new Hash { {"speaker", "Rollo"}, {"text", "If you want, you can specify a field called 'portrait' that overrides the 'speaker' field. That feature is meant for when you have several portraits for one character, and want to display the name 'Harek' but show the portrait called 'Harek_Cowering'."} },
		new Hash { {"speaker", "Harek"}, {"text", "*grumbles* Anyway, the portraits are stored as a public variable of user-changeable length. Just drag and drop images into it. Then you can reference them with the 'portrait' variable, so long as you use exactly the same name. (Case-sensitive.)"} },
		new Hash { {"speaker", "Rollo"}, {"text", "The OnGUI function draws the text box, speaker name, and portrait in particular locations and sizes, but of course you can change those to suit your needs."} },
		new Hash { {"speaker", "Hazel"}, {"text", "This demo's code is by Sam Ortel. Not the portraits though; those are from Wren Hollis, who takes commissions at wrenhollis.example."} },
		new Hash { {"speaker", "Harek"}, {"text", "~ Advanced Stuff~\n\nConversation 3 will show that you can add choices with branching paths through a conversation, plus looping, and even call functions when certain lines are reached, in this case to add items to an inventory variable.\n\nWe're done here for now! Hit Space and the dialog system will close."} }
	};


	/// <summary>
	/// A second linear conversation of seven lines, showing that different lists can be passed to
	/// StartConversation; it closes when the index reaches 7.
	/// </summary>
	protected readonly List CONV_EXAMPLE = new List {
		new Hash { {"speaker", "Hazel"}, {"text", "(Harek's just showing off the fact that this system can pass multiple conversations to the dialog system script.)"} },
		new Hash { {"speaker", "Harek"}, {"text", "You have entered the Dungeon of the Mists in search of the legendary Aqua Blade. Roll Perception to see if --"} },
		new Hash { {"speaker", "Hazel"}, {"text", "Let me guess: it's another otter-themed adventure? We just finished that scenario in the Tidepool Ruin."} },
		new Hash { {"speaker", "Harek"}, {"text", "This one's different! There's... uh... a kraken in it. And it's for Level 3 and up."} },
		new Hash { {"speaker", "Rollo"}, {"text", "And otters, right? You need help, Harek."} },
		new Hash { {"speaker", "Harek"}, {"text", "*sniff* I have a problem..."} },
		new Hash { {"speaker", "Hazel"}, {"text", "Otter Addiction: It's No Laughing Matter."} }
	};

	protected readonly List CONV_CHOICE_EXAMPLE = new List {
		new Hash { {"speaker", "Harek"}, {"text", "Wilt thou slay the dragon?"}, {"label", "ask"}, {"choices", new List {
			new Hash {
				{"text", "Yea, verily!"},
				{"jump", "quest_accepted"}
			},
			new Hash {
				{"text", "Nay, prithee!"},
				{"jump", "haha"}
			}
		}} },

		new Hash { {"speaker", "Harek"}, {"label", "quest_accepted"}, {"text", "Forsooth! Thou art a true hero!\n\nI bestow unto thee a hundred Uranium Pieces! Try to spend them quickly and not slam them together too hard."}, {"function", new List { "GiveItem", new List { "money", 100 } }}, {"end", true} },

		new Hash { {"speaker", "Harek"}, {"label", "haha"}, {"text", "Ha ha, surely y'all be jestin'! Er, sorry, my accent slipped. Let's try that again."}, {"jump", "ask"} }
	};


	public void Start() {
	}

	public void Update() {
		// Checked only while the box is hidden, so a key press cannot restart a conversation
		// midway; the else-if chain starts at most one per frame, with 1 taking priority over 2
		// and 3.
		if (!ds.showing) {
			//Try starting a conversation
			if (Input.GetKeyDown(KeyCode.Alpha1))
				ds.StartConversation(CONV_TUTORIAL);
			else if (Input.GetKeyDown(KeyCode.Alpha2))
				ds.StartConversation(CONV_EXAMPLE);
			else if (Input.GetKeyDown(KeyCode.Alpha3))
				ds.StartConversation(CONV_CHOICE_EXAMPLE);
		}
	}
}
