/// <summary>
/// The explosion ids, matched against BulletPool.id. Shot pools use other ids.
/// </summary>
public class ExplosonInfoDatabase
{
	public const int bubbleExploSmall = 0;
	public const int bubbleExploMeduim = 1;
	public const int bubbleExploLarge = 2;
	public const int xplosionLarge = 3;
}
