// Stand-in for UniSWF's display list (pumpkin.display, pumpkin.text): a symbol's clips are built
// from its placeholder, Resources/<file>.swf.txt beside the build, one line an instance:
// path under the symbol, kind, width, height and, for a clip, its frame count. Nothing is drawn.
using System;
using System.Collections.Generic;
using System.IO;
using pumpkin.events;

namespace pumpkin.display
{
	public class DisplayObject : EventDispatcher
	{
		public string name;
		public MovieClip parent { get; internal set; }
		public float x;
		public float y;
		public float scaleX = 1;
		public float scaleY = 1;
		public float alpha = 1;
		public bool visible = true;
		public bool mouseEnabled = true;
		internal float baseWidth;
		internal float baseHeight;

		/// <summary>
		/// The placeholder's size times the scale.
		/// </summary>
		public float width { get { return baseWidth * scaleX; } }

		public float height { get { return baseHeight * scaleY; } }
	}

	public class MovieClip : DisplayObject
	{
		internal readonly List<DisplayObject> children = new List<DisplayObject> ();
		public bool mouseChildrenEnabled = true;
		public int currentFrame { get; private set; } = 1;
		public int totalFrames { get; private set; } = 1;

		public MovieClip ()
		{
		}

		/// <summary>
		/// Builds the instance tree of a symbol named as "File.swf:Symbol".
		/// </summary>
		public MovieClip (string symbol)
		{
			string[] parts = symbol.Split (':');
			name = parts [1];
			var clips = new Dictionary<string, MovieClip> { { name, this } };
			foreach (string line in File.ReadAllLines (Path.Combine (AppContext.BaseDirectory, "Resources", parts [0] + ".txt"))) {
				string[] f = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
				if (f.Length < 4 || !f [0].StartsWith (name + "/")) {
					continue;
				}
				int cut = f [0].LastIndexOf ('/');
				DisplayObject o = f [1] == "TextField" ? new pumpkin.text.TextField () : new MovieClip ();
				o.name = f [0].Substring (cut + 1);
				o.baseWidth = int.Parse (f [2]);
				o.baseHeight = int.Parse (f [3]);
				if (o is MovieClip clip) {
					clip.totalFrames = f.Length > 4 ? int.Parse (f [4]) : 1;
					clips [f [0]] = clip;
				}
				clips [f [0].Substring (0, cut)].addChild (o);
			}
			if (children.Count == 0) {
				throw new ArgumentException ("no symbol " + parts [1] + " in " + parts [0]);
			}
		}

		public void addChild (DisplayObject child)
		{
			child.parent = this;
			children.Add (child);
		}

		public DisplayObject getChildByName (string name)
		{
			return children.Find (c => c.name == name);
		}

		public void gotoAndStop (int frame)
		{
			currentFrame = Math.Clamp (frame, 1, totalFrames);
		}
	}

	/// <summary>
	/// The root container.
	/// </summary>
	public class Stage : MovieClip
	{
	}
}

namespace pumpkin.text
{
	public class TextField : pumpkin.display.DisplayObject
	{
		public string text = "";
	}
}
