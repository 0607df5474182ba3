/// <summary>
/// The contract for objects that a DNGameState updates each frame and removes once they are dead.
/// </summary>
public interface IUpdatable
{
    void UpdateLogic(float dt);
    void ForceUpdate(float dt);
    void LateUpdateLogic(float dt);
    void KillObject();
    bool IsDead();
    void OnDead();
    void Init();
}
