/// <summary>
/// Three world labels; MovableLabObstacle moves its synchronised obstacle in Down.
/// </summary>
public enum WorldType
{
	Up,
	Down,
	Hologram,
}
