/// <summary>
/// A body that a hit can freeze for a while.
/// </summary>
public interface IFreezable
{
    float FreezeTime { get; set; }
}
