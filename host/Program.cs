// The start: does Unity's part for the game's scripts. It registers the three scenes that Scenes.cs
// builds, loads scene 0 and runs frames, driven by typed commands read one a line.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>Stands in for a pointer-down/pointer-up trigger on a control that is held.</summary>
public class HoldButton : MonoBehaviour {
	/// <summary>
	/// Scenes.cs wires each held control so that down calls a handler with a direction or throttle
	/// value and up calls it with 0. Releasing the control therefore stops the turn or the speed
	/// change.
	/// </summary>
	public UnityEvent down = new UnityEvent (), up = new UnityEvent ();
}

public static partial class Program {

	static void Main ()
	{
		Start ();
		string line;
		// Reads and runs one command a line until the input ends or Application.isPlaying turns
		// false, which the quit command or Application.Quit can do.
		while (Application.isPlaying && (line = Console.ReadLine ()) != null)
			Run (line);
	}

	public static void Start ()
	{
		Engine.Reset ();
		// The order of adding sets the build indices that LoadScene uses: Splash is 0, menu is 1
		// and gameplay is 2.
		Engine.scenes.Add (("Splash", SplashScene));
		Engine.scenes.Add (("menu", MenuScene));
		Engine.scenes.Add (("gameplay", GameplayScene));
		SceneManager.LoadScene ((int)Constants.Scene.Splash);
		// LoadScene only marks the scene as pending, and this frame builds it, so the splash
		// exists before the first command is read.
		Engine.Frame ();
	}

	public static void Run (string command)
	{
		// An empty or blank line gives no words, so FirstOrDefault returns null and the null case
		// ignores the line.
		string[] word = command.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		switch (word.FirstOrDefault ()) {
		case "click":
			Find<Button> (word [1])?.onClick.Invoke ();
			Engine.Frame ();
			break;
		case "hold":
			HoldButton control = Find<HoldButton> (word [1]);
			control?.down.Invoke ();
			// The control stays held for that many seconds of frames. At 0.02 s a frame, "hold
			// Left 0.5" runs 25 frames between down and up.
			Wait (float.Parse (word [2]));
			control?.up.Invoke ();
			Engine.Frame ();
			break;
		case "slide":
			Slider slider = Find<Slider> (word [1]);
			if (slider)
				slider.value = float.Parse (word [2]);
			Engine.Frame ();
			break;
		case "key":
			// The key counts as pressed for one frame and as released in the next, so GetKeyDown
			// and GetKeyUp are each true in exactly one frame.
			Input.down = Enum.Parse<KeyCode> (word [1]);
			Engine.Frame ();
			Input.up = Input.down;
			Input.down = null;
			Engine.Frame ();
			Input.up = null;
			break;
		case "tilt":
			// No frame runs here, so the new tilt is first read in the next frame that runs.
			Input.acceleration = new Vector3 (float.Parse (word [1]), 0, 0);
			break;
		case "wait":
			Wait (float.Parse (word [1]));
			break;
		case "show":
			foreach (GameObject root in Engine.objects.Where (g => !g.transform.parent).ToList ())
				Show (root.transform, "");
			break;
		case "quit":
			Application.isPlaying = false;
			break;
		case null:
			break;
		default:
			Console.WriteLine ("commands: click NAME, hold NAME SECONDS, slide NAME VALUE, key NAME, tilt X, wait SECONDS, show, quit");
			break;
		}
	}

	static void Wait (float seconds)
	{
		// Rounds to whole frames: 0.1 s gives 5 frames and 0.005 s gives none. The loop stops
		// early once the game has quit.
		for (int i = (int)Math.Round (seconds / Engine.FrameTime); i > 0 && Application.isPlaying; i--)
			Engine.Frame ();
	}

	/// <summary>The active control of that name that is enabled and interactable.</summary>
	static T Find<T> (string name) where T : Behaviour
	{
		// Only behaviours on objects active in the hierarchy are searched. Disabled ones and
		// Selectables that are not interactable are skipped, and among several matches the first
		// in Engine.objects wins.
		T found = UnityEngine.Object.FindObjectsOfType<T> ().FirstOrDefault (c => c.gameObject.name == name && c.enabled && !(c is Selectable s && !s.interactable));
		if (!found)
			Console.WriteLine ("no active " + typeof(T).Name + " " + name);
		return found;
	}

	static void Show (Transform t, string indent)
	{
		// An inactive object is left out together with its whole subtree, even where a child is
		// itself active.
		if (!t.gameObject.activeSelf)
			return;
		string line = indent + t.gameObject.name;
		foreach (Component c in t.gameObject.GetComponents<Component> ())
			line += c switch {
				Text text => text.enabled ? " \"" + text.text.Replace ("\n", " ") + "\"" : " (text hidden)",
				Image image => (image.enabled ? " [x]" : " [ ]") + (image.sprite ? " " + image.sprite.name : ""),
				Button button => button.enabled && button.interactable ? " <click>" : " <can't click>",
				HoldButton => " <hold>",
				Slider slider => " <slide " + slider.value + ">",
				_ => ""
			};
		Console.WriteLine (line);
		// Each level of children prints below its parent, indented two more spaces.
		foreach (Transform child in t)
			Show (child, indent + "  ");
	}
}
