// The host program: does Unity's part for the game's scripts on the stand-ins. It builds the level
// given as its first argument (0, the policy screen, when none), then reads one command a line:
// press NAME, release NAME, tap NAME (a touch on that SWF clip), wait N (frames), show.
using System;
using System.Linq;
using pumpkin.swf;
using UnityEngine;

Scene.levels = Levels.All;
Scene.Load (args.Length > 0 ? int.Parse (args [0]) : 0);
string line;
while ((line = Console.ReadLine ()) != null) {
	string[] words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
	string arg = words.Length > 1 ? words [1] : "";
	switch (words.FirstOrDefault ()) {
	case "press":
	case "release":
		MovieClipOverlayCameraBehaviour.instance.Touch (arg, words [0] == "press");
		break;
	case "tap":
		if (MovieClipOverlayCameraBehaviour.instance.Touch (arg, true)) {
			MovieClipOverlayCameraBehaviour.instance.Touch (arg, false);
		}
		break;
	case "wait":
		int.TryParse (arg, out int frames);
		for (; frames > 0; frames--) {
			Scene.Frame ();
		}
		break;
	case "show":
		Console.Write (MovieClipOverlayCameraBehaviour.instance.Draw ());
		foreach (GameObject o in Scene.objects.Where (o => o.transform.parent == null)) {
			string hidden = o.renderer == null || o.renderer.enabled ? "" : " (hidden)";
			Console.WriteLine (FormattableString.Invariant ($"{o.name} {o.transform.position} heading {o.transform.eulerAngles.y:0}{hidden}"));
		}
		break;
	case null:
		break;
	default:
		Console.WriteLine ("commands: press NAME, release NAME, tap NAME, wait N, show");
		break;
	}
}
