/*
 * A play state reachable through GetInstance after Awake; KillTweens stops every running DOTween
 * tween.
 */
using DG.Tweening;

public class PlayState : DNGameState {
	static PlayState instance;

	public static PlayState GetInstance() {
		return instance;
	}

	void Awake() {
		instance = this;
	}

	public void KillTweens() {
		DOTween.KillAll();
	}
}
