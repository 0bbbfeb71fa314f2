// 各场景的状态，顺序与各自 SetState 的分支一致

public enum JINXING_STATE
{
	FALLDOWN,
	FALLDOWN0,
	DAIJI,
	MODE1,
	MODE2,
	MODE3,
	DANCE,
	XIUXIAN
}

public enum MARS_STATE
{
	FALLDOWN,
	FALLDOWN0,
	DAIJI,
	HUDONG,
	BIANSHEN,
	FENG,
	CAR
}

public enum TUXING_STATE
{
	FALLDOWN,
	FALLDOWN0,
	SHAKE,
	DAIJI,
	XUANZHUAN,
	RETURN
}

public enum HAIWANG_STATE
{
	DAIJI,
	YIGUI,
	CHUANYIFU
}

/// <summary>
/// 琪琪的状态，EarthControl.SetQiQiState 与 QiQimode 用同样的值
/// </summary>
public static class QIQI_STATE
{
	public const int DAIJI = 0;
	public const int FLY = 1;
	public const int FIREGUN = 2;
	public const int HAPPY = 3;
	public const int FLYGOBACK = 4;
}

/// <summary>
/// 琪琪手上的道具
/// </summary>
public enum TOOL
{
	WATERGUN
}

/// <summary>
/// 场景特效
/// </summary>
public enum FXTYPE
{
	WATERGUN,
	XUANFENG,
	FENG
}
