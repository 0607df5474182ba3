/// <summary>
/// After 0.3 s of its own updates, empties the whole state stack and pushes the farm state.
/// </summary>
public class PauseToMainMenuTransitionState : DNGameState {
	public override void Init() {
		AddGameObject(new DNTimer(delegate() {
			DNStateManager manager = DNStateManager.GetInstance();
			while (manager.stack.Count > 0) {
				manager.PopState();
			}
			manager.PushState<MetaGameState>();
		}, 0.3f, 1));
	}
}
