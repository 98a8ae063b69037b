/// <summary>
/// 排行榜联网状态: 1连接中 2获取数据成功 -1获取数据失败
/// </summary>
public enum EConNetPage
{
	connectOff = -1,
	inConnect = 1,
	connectSuccess = 2,
}
