/*
 * Shows a message popup that adds each frame's time to its age and closes itself once
 * WindowDuration seconds (1.2 by default) have passed.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class AlertWindow : PopWindow {
    public Text msgText;
	[System.NonSerialized]public float WindowDuration = 1.2f;
    private float m_ExistTime = 0;
    public override void Start() {
        base.Start();
	}

    public void SetText(string msg)
    {
        msgText.text = msg;
    }

	void Update() {
		m_ExistTime += Time.deltaTime;
		if (m_ExistTime >= WindowDuration) {
			Close();
		}
	}
}
