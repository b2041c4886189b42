// Stand-in for the rewarded-video service, not the service: no video is ready unless the host or a
// test says so.
public class PrioritizedRewardedVideo_DailyReward
{
	public static bool willYouWatchAD;
}
