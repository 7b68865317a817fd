using UnityEngine;

/// <summary>
/// Posts the player's milestones (a zombie bought, a league finished) as stories on the player's
/// Facebook feed, when the player is signed in to Facebook and auto-post is on in the settings.
/// It goes through the Facebook stand-in, which is never signed in, so nothing is posted here.
/// </summary>
public static class FBStoryShare
{
	private const string FEED_PATH = "me/feed";

	/// <summary>
	/// Story texts; {0} takes the localised item key.
	/// </summary>
	private const string KEY_STORY_ZOMBIE_BOUGHT = "KEY_FB_STORY_ZOMBIE_BOUGHT";
	private const string KEY_STORY_LEAGUE_FINISH = "KEY_FB_STORY_LEAGUE_FINISH";

	public static void ShareZombieBought(string a_zombieKey)
	{
		ShareStory(KEY_STORY_ZOMBIE_BOUGHT, a_zombieKey);
	}

	public static void ShareLeagueFinish(string a_leagueKey)
	{
		ShareStory(KEY_STORY_LEAGUE_FINISH, a_leagueKey);
	}

	private static void ShareStory(string a_storyKey, string a_itemKey)
	{
		if (!FB.IsLoggedIn || !GalneLin.GameManager.Instance.CurrentGameConfig.Notification.AutoPost)
		{
			return;
		}

		WWWForm form = new WWWForm();
		form.AddField("message", string.Format(I2.Loc.ScriptLocalization.Get(a_storyKey), I2.Loc.ScriptLocalization.Get(a_itemKey)));
		FB.API(FEED_PATH, Facebook.HttpMethod.POST, OnStoryShared, form);
	}

	private static void OnStoryShared(FBResult a_result)
	{
		Debug.Log("FB story : " + a_result.Text);
	}
}
