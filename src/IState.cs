/// <summary>
/// One animation state: entered once, updated each frame while current, exited when replaced.
/// </summary>
public interface IState
{
    void Enter();
    void Update();
    void Exit();
}
