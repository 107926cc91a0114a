// Stand-in for the Android native plug-in and its event library (UnionAssets.FLE): an event
// dispatcher, a dialog that prints itself and is answered by the host, and immersive mode. No device.
using System;
using System.Collections.Generic;
using System.Linq;
using UnionAssets.FLE;

namespace UnionAssets.FLE {
	public class CEvent {
		public EventDispatcher dispatcher;
		public object data;
	}

	public class EventDispatcher {
		readonly List<(string name, Delegate handler)> listeners = new List<(string, Delegate)>();

		public void addEventListener(string name, Action handler) { listeners.Add((name, handler)); }
		public void addEventListener(string name, Action<CEvent> handler) { listeners.Add((name, handler)); }
		public void removeEventListener(string name, Action handler) { listeners.Remove((name, handler)); }
		public void removeEventListener(string name, Action<CEvent> handler) { listeners.Remove((name, handler)); }

		public void dispatch(string name, object data = null) {
			foreach (var (listened, handler) in listeners.ToList()) {
				if (listened != name) {
					continue;
				}
				if (handler is Action plain) {
					plain();
				}
				else {
					((Action<CEvent>)handler)(new CEvent { dispatcher = this, data = data });
				}
			}
		}
	}
}

public enum AndroidDialogResult { YES, NO }

public class AndroidDialog : EventDispatcher {
	public static AndroidDialog current;	// the open dialog, which the host answers

	public static AndroidDialog Create(string title, string message) {
		Console.WriteLine("dialog: " + title + " " + message + " [yes/no]");
		return current = new AndroidDialog();
	}

	/// <summary>Closes the dialog: "complete" goes out with the result boxed as an int.</summary>
	public void Answer(AndroidDialogResult result) {
		current = null;
		dispatch("complete", (int)result);
	}
}

public class SA_Singleton<T> where T : new() {
	public static T instance { get; } = new T();
}

public class ImmersiveMode : SA_Singleton<ImmersiveMode> {
	public void EnableImmersiveMode() {
		Console.WriteLine("immersive mode on");
	}
}
