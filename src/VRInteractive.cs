using System;
using UnityEngine;

/// <summary>
/// An object the head's gaze can rest on; the gaze pointer calls Over and Out as the gaze enters
/// and leaves it.
/// </summary>
public class VRInteractive : MonoBehaviour {
	public event Action OnOver;
	public event Action OnOut;

	public void Over() {
		if (OnOver != null)
			OnOver();
	}

	public void Out() {
		if (OnOut != null)
			OnOut();
	}
}
