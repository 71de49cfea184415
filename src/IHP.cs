/// <summary>
/// Anything the player's attacks can hurt.
/// </summary>
public interface IHP
{
    float EnemyHP { get; }
    void TakeDamage(float damage);
}
