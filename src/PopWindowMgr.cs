/*
 * Singleton that opens popup prefabs from Resources/PopWindows under the Canvas and tracks them by
 * object name. Opening a name that is already open returns the existing window. Close and CloseAll
 * call each window's own Close after dropping entries whose objects were destroyed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class PopWindowMgr : Singleton<PopWindowMgr>
{
	private List<PopWindow> m_OpenedWindow = new List<PopWindow>();

	bool m_IsInited = false;
	RectTransform m_Parent;

	private PopWindowMgr()
	{
	}

	public T Open<T>(string winName, WindowAnimationType animType = WindowAnimationType.None, Action onPreOpen = null, Action onPostOpen = null, Action onPostClose = null, bool closeOthers = false) where T : PopWindow
	{
		if (m_Parent == null)
		{
			m_Parent = GameObject.Find("Canvas").transform as RectTransform;
		}

		// Destroyed windows compare equal to null under Unity's check, so closed popups leave the
		// list here.
		m_OpenedWindow.RemoveAll(t => t == null);
		var com = m_OpenedWindow.Find(t => t.name == winName);
		if (com != null)
		{
			return com as T;
		}

		string winPath = "PopWindows/" + winName;
		var windowPrefab = Resources.Load<GameObject>(winPath);
		if (windowPrefab == null)
		{
			Debug.Log(string.Format("ERROR: the window named:{0} can not load prefab", winName));
		}

		var windowObject = GameObject.Instantiate(windowPrefab);
		// Naming the instance after winName is what lets the duplicate lookup match it later.
		windowObject.name = winName;
		T window = windowObject.GetComponent<T>();
		if (window == null)
		{
			Debug.Log(string.Format("ERROR: the window typed:{0} can not get script", typeof(T).Name));
		}

		window.rectTransform.SetParent(m_Parent);
		window.rectTransform.localScale = Vector3.one;
		window.rectTransform.localPosition = Vector3.zero;
		// Last sibling draws on top of the other Canvas children.
		window.rectTransform.SetAsLastSibling();

		window.Open(animType, onPreOpen, onPostOpen, onPostClose);

		if (closeOthers)
		{
			// CloseAll runs before the new window is added, so the new window stays open.
			CloseAll();
		}

		m_OpenedWindow.Add(window);

		return window;
	}

	public void Close(string winName, WindowAnimationType animType = WindowAnimationType.None)
	{
		m_OpenedWindow.RemoveAll(t => t == null);
		var com = m_OpenedWindow.Find(t => t.name == winName);
		if (com == null)
		{
			return;
		}

		// None means the window replays the animation it was opened with.
		if (animType == WindowAnimationType.None)
		{
			com.Close();
		}
		else
		{
			com.Close(animType);
		}
	}

	public void CloseAll()
	{
		m_OpenedWindow.RemoveAll(t => t == null);
		// Windows are not removed here; they leave the list at the next cleanup once destroyed.
		for (int i = 0; i < m_OpenedWindow.Count; i++)
		{
			var window = m_OpenedWindow[i];
			window.Close();
		}
	}
}
