/*
 * Converts a Unity animation event into an EventData record and passes it to any subscribers of
 * onDragonBoneEvent.
 */
using UnityEngine;
using System;
namespace Bones2D {
	[System.Serializable]
	public class EventData {
		public string eventName;
		public string stringParam;
		public int intParam;
		public float floatParam;
		public string sound;
	}

	[DisallowMultipleComponent]
	public class AnimEvent : MonoBehaviour {
		public event Action<EventData> onDragonBoneEvent;
		
		public void OnAnimEvent(AnimationEvent evt) {
			if (onDragonBoneEvent != null) {
				EventData ed = new EventData();
				if (!string.IsNullOrEmpty(evt.stringParameter) && evt.stringParameter.Length > 0) {
					// The string parameter is split on '$': "hit$left$boom" gives eventName "hit",
					// stringParam "left" and sound "boom", and an empty segment leaves its field
					// null.
					string[] strs = evt.stringParameter.Split(new char[]{'$'});
					ed.eventName = strs[0];
					if (strs.Length > 1 && !string.IsNullOrEmpty(strs[1])) {
						ed.stringParam = strs[1];
					}
					if (strs.Length > 2 && !string.IsNullOrEmpty(strs[2])) {
						ed.sound = strs[2];
					}
				}
				ed.intParam = evt.intParameter;
				ed.floatParam = evt.floatParameter;
				onDragonBoneEvent(ed);
			}
		}
	}

}
