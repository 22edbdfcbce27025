using UnityEngine;
using System.Collections;

// The D-pad before the race starts: brings the 3-2-1-GO countdown (raceStart) and is shown dimmed (inactive)
// until the start destroys this component.
public class DPadInitialControl : MonoBehaviour {
	public GameObject raceStart;

	void Start() {
		// Skipped if a RaceStart clone already exists, so only one countdown runs.
		if (!GameObject.Find("RaceStart(Clone)"))
			Instantiate(raceStart);
		SetColor(new Color(0.25f, 0.25f, 0.25f, 0.25f));
	}

	void OnDestroy() {
		// 0.5 grey is the untinted GUITexture colour.
		SetColor(new Color(0.5f, 0.5f, 0.5f, 0.5f));
	}

	private void SetColor(Color c) {
		foreach (GUITexture g in GetComponentsInChildren(typeof(GUITexture)))
			g.color = c;
	}
}
