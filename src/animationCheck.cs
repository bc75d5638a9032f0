using UnityEngine;

/// <summary>
/// Sits on a ramp; SwitchControls polls startRace to hand the race over once the ramp's animation
/// has finished.
/// </summary>
public class animationCheck : MonoBehaviour {
	public bool startRace;

	void Update() {
		if (!animation.isPlaying) {
			startRace = true;
		}
	}
}
