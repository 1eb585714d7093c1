/// <summary>
/// Implemented by objects that can be hit; TakeDamage returns a bool outcome.
/// </summary>
public interface IFragileDamageable
{
	bool TakeDamage();
}
