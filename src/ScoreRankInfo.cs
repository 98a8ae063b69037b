/// <summary>
/// One row of the score leaderboard, kept in DataAI.ScoreRankList.
/// </summary>
public class ScoreRankInfo
{
	public int uid;
	public int rank;
	public string uname;
	public int score;

	public ScoreRankInfo(int uid, int rank, string uname, int score)
	{
		this.uid = uid;
		this.rank = rank;
		this.uname = uname;
		this.score = score;
	}
}
