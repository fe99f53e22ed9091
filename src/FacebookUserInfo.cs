/// <summary>
/// A plain record for one leaderboard user, holding an id, name, score and picture source.
/// </summary>
public class FacebookUserInfo {
	public string id;
	public string name;
	public int score;
	public string imageSource;
}
