// 战斗中的玩家状态(战斗本身不在此代码中)
public class PlayerManager {
	public enum PlayerState { Resurrection }
	
	/// <summary>
	/// Static and shared; starts as Resurrection, the enum's only value.
	/// </summary>
	public static PlayerState playerState;
}
