/*
 * Close sets wasClosed, plays the hide tweens and pops this state after 0.5 seconds; upgrade flags
 * MetaGameState to buy on its next Init, stops PlayState's tweens and pushes the transition state.
 */
using UnityEngine;

public class NewMetaState : DNGameState {
	public DNButtonUpDownIcon buttonClose;
	public DNButtonUpDownColoredSprite buttonUpgrade;

	public static bool wasClosed;

	public override void Init() {
		buttonClose.SetHandler(OnCloseTouch);
		buttonUpgrade.SetHandler(OnUpgradeTouch);
	}

	void OnCloseTouch() {
		NewMetaState.wasClosed = true;
		RunHideGuiTweens();
		AddGameObject(new DNTimer(delegate() {
			DNStateManager.GetInstance().PopState();
		}, 0.5f, 1));
	}

	void OnUpgradeTouch() {
		MetaGameState.NeedShowUpgradeAnimation();
		PlayState.GetInstance().KillTweens();
		DNStateManager.GetInstance().PushState<PauseToMainMenuTransitionState>();
	}
}
