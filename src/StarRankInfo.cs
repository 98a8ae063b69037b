/// <summary>
/// One row of the star leaderboard, kept in DataAI.StarRankList.
/// </summary>
public class StarRankInfo
{
	public int uid;
	public int rank;
	public string uname;
	public int star;

	public StarRankInfo(int uid, int rank, string uname, int star)
	{
		this.uid = uid;
		this.rank = rank;
		this.uname = uname;
		this.star = star;
	}
}
