// Stand-in for UniSWF's overlay camera behaviour (pumpkin.swf): it holds the stage, passes the
// player's touches to the clips by instance name, and draws the screen as text.
using System;
using System.Collections.Generic;
using System.Text;
using pumpkin.display;
using pumpkin.events;
using pumpkin.text;
using UnityEngine;

namespace pumpkin.swf
{
	public class MovieClipOverlayCameraBehaviour : MonoBehaviour
	{
		public static MovieClipOverlayCameraBehaviour instance;
		public readonly Stage stage = new Stage ();
		readonly List<DisplayObject> held = new List<DisplayObject> ();

		void Awake ()
		{
			instance = this;
		}

		/// <summary>
		/// A press sends MOUSE_ENTER then MOUSE_DOWN, a release MOUSE_UP then MOUSE_LEAVE, to the
		/// clip of that name. A press reaches a clip only while it and its ancestors are visible, it
		/// takes the mouse and they pass it on; a release goes to the clip its press reached.
		/// </summary>
		public bool Touch (string name, bool press)
		{
			DisplayObject target = press ? null : held.Find (o => o.name == name);
			if (target == null) {
				target = Find (stage, name);
				if (target == null || !Reachable (target)) {
					Console.WriteLine ("touch: " + name + " is not there to touch");
					return false;
				}
			}
			if (press) {
				held.Add (target);
			} else {
				held.Remove (target);
			}
			target.dispatchEvent (new MouseEvent (press ? MouseEvent.MOUSE_ENTER : MouseEvent.MOUSE_UP));
			target.dispatchEvent (new MouseEvent (press ? MouseEvent.MOUSE_DOWN : MouseEvent.MOUSE_LEAVE));
			return true;
		}

		static DisplayObject Find (MovieClip clip, string name)
		{
			foreach (DisplayObject c in clip.children) {
				DisplayObject found = c.name == name ? c : c is MovieClip m ? Find (m, name) : null;
				if (found != null) {
					return found;
				}
			}
			return null;
		}

		static bool Reachable (DisplayObject o)
		{
			for (MovieClip p = o.parent; p != null; p = p.parent) {
				if (!p.visible || !p.mouseChildrenEnabled) {
					return false;
				}
			}
			return o.visible && o.mouseEnabled;
		}

		/// <summary>
		/// Each visible object under the stage, one a line, by its path.
		/// </summary>
		public string Draw ()
		{
			var text = new StringBuilder ();
			Draw (stage, "", text);
			return text.ToString ();
		}

		static void Draw (MovieClip clip, string path, StringBuilder text)
		{
			foreach (DisplayObject c in clip.children) {
				if (!c.visible) {
					continue;
				}
				text.Append (FormattableString.Invariant ($"{path}{c.name} x={c.x:0.#} y={c.y:0.#} scale={c.scaleX:0.##} alpha={c.alpha:0.##}"));
				if (c is TextField t) {
					text.Append (" text=\"" + t.text + "\"");
				}
				MovieClip m = c as MovieClip;
				if (m != null && m.totalFrames > 1) {
					text.Append (" frame=" + m.currentFrame + "/" + m.totalFrames);
				}
				text.AppendLine ();
				if (m != null) {
					Draw (m, path + c.name + "/", text);
				}
			}
		}
	}
}
