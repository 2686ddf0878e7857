// Stand-in for UniSWF's events (pumpkin.events): listeners by event type, and the four mouse
// events that the overlay camera's touches send. Only what the game's scripts call.
using System;
using System.Collections.Generic;

namespace pumpkin.events
{
	public class CEvent
	{
		public readonly string type;
		/// <summary>
		/// The object whose listener runs.
		/// </summary>
		public object currentTarget;

		public CEvent (string type)
		{
			this.type = type;
		}
	}

	public class MouseEvent : CEvent
	{
		public const string MOUSE_ENTER = "mouseEnter";
		public const string MOUSE_DOWN = "mouseDown";
		public const string MOUSE_UP = "mouseUp";
		public const string MOUSE_LEAVE = "mouseLeave";

		public MouseEvent (string type) : base (type)
		{
		}
	}

	public class EventDispatcher
	{
		readonly List<(string, Action<CEvent>)> listeners = new List<(string, Action<CEvent>)> ();

		public void addEventListener (string type, Action<CEvent> listener)
		{
			listeners.Add ((type, listener));
		}

		public void removeEventListener (string type, Action<CEvent> listener)
		{
			listeners.Remove ((type, listener));
		}

		internal void dispatchEvent (CEvent e)
		{
			e.currentTarget = this;
			foreach ((string type, Action<CEvent> listener) in listeners.ToArray ()) {
				if (type == e.type) {
					listener (e);
				}
			}
		}
	}
}

namespace pumpkin.tween { }
namespace pumpkin.external { }
namespace pumpkin.media { }
namespace pumpkin.printing { }
namespace pumpkin.geom { }
namespace pumpkin.filesystem { }
namespace pumpkin.net { }
namespace pumpkin.display3d { }
namespace pumpkin.utils { }
namespace pumpkin.crypto { }
