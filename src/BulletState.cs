/// <summary>
/// Bullet state values; the tests expect destroyed after any hit.
/// </summary>
public enum BulletState
{
    destroyed
}
