/*
 * Fills a caller-owned PluginsManager with per-project settings. InitilizePlugins picks a case
 * from the ProjectNames value and writes each plugin's on/off flag, the platform game ids and the
 * service endpoints. A final pass then blanks every endpoint whose flag ended up false. The method
 * only mutates the object it is given, so any field a case does not write keeps its earlier value.
 * GetPushNotificationUrl builds a push endpoint from a short domain token and a name, and one case
 * uses it instead of a literal.
 */
using obvivio;

namespace ZalreLia
{
	/// <summary>
	/// Holds no state of its own; every result lands on the PluginsManager passed into
	/// InitilizePlugins.
	/// </summary>
	class ProjectManager
	{
		/// <summary>
		/// Returns nothing and works by side effect on pluginManager. The manager is dereferenced
		/// on every path, including the default case through the final pass, so a null manager
		/// throws NullReferenceException. Calling it twice with different projects overwrites most
		/// fields, but any field the second case skips keeps the first call's value.
		/// </summary>
		internal static void InitilizePlugins(PluginsManager pluginManager, ProjectNames selectedProject)
		{
			// Every case writes the five core flags, the three game ids and the rga, pricing, game
			// variable, IAP verification, Android project and push fields. Only two cases also
			// touch the inbox fields. A value that matches no case leaves the manager untouched
			// before the final pass.
			switch (selectedProject)
			{
				// Flags are written before the URLs in each case, but what matters is that they
				// are set before the pass after the switch, which reads them to decide which of
				// the URLs below survive.
				case ProjectNames.KKSoccer_Testing:
					pluginManager.isAnalyticsEnabled = true;
					pluginManager.isPricingPluginEnabled = true;
					pluginManager.isIAPVerificationEnabled = true;
					pluginManager.isGameBalancingPluginEnabled = true;
					pluginManager.isPushNotificationEnabled = true;

					// The final pass never touches game ids, so these stay set even in a case that
					// turns every plugin off.
					pluginManager.gameIdAndroid = "YOUR_ANDROID_GAME_ID";
					pluginManager.gameIdIOS = "YOUR_IOS_GAME_ID";
					pluginManager.gameIdAmazon = "YOUR_AMAZON_GAME_ID";

					pluginManager.rgaCheckUrl = "http://aefwrb.studio.example/svc/getInValidEvents/";
					pluginManager.pricingToolUrl = "http://api.studio.example/svc/";
					pluginManager.gameVariableApiUrl = "http://api.studio.example/svc/getGameVariable";
					pluginManager.iapVerificationUrl = "";
					pluginManager.androidProjectId = "YOUR_ANDROID_PROJECT_ID";
					pluginManager.pushNotificationUrl = "http://global.publisher.example/KKSoccer/";
					break;
				// Pricing, game balancing and push are off here and their URLs are already empty,
				// so the final pass changes nothing for this case.
				case ProjectNames.RealSteel:
					pluginManager.isAnalyticsEnabled = true;
					pluginManager.isPricingPluginEnabled = false;
					pluginManager.isIAPVerificationEnabled = true;
					pluginManager.isGameBalancingPluginEnabled = false;
					pluginManager.isPushNotificationEnabled = false;

					pluginManager.gameIdAndroid = "YOUR_ANDROID_GAME_ID";
					pluginManager.gameIdIOS = "YOUR_IOS_GAME_ID";
					pluginManager.gameIdAmazon = "YOUR_AMAZON_GAME_ID";

					pluginManager.rgaCheckUrl = "http://api.studio.example/svc/getInValidEvents/";
					pluginManager.pricingToolUrl = "";
					pluginManager.gameVariableApiUrl = "";
					pluginManager.iapVerificationUrl = "http://aws.verify.example/";
					pluginManager.androidProjectId = "";
					pluginManager.pushNotificationUrl = "";
					break;
				case ProjectNames.HitTheMarble:
					pluginManager.isAnalyticsEnabled = true;
					pluginManager.isPricingPluginEnabled = true;
					pluginManager.isIAPVerificationEnabled = true;
					pluginManager.isGameBalancingPluginEnabled = true;
					// Push is off while a push URL is still assigned further down. The pass after
					// the switch therefore replaces that URL with an empty string, and the literal
					// below never reaches a caller.
					pluginManager.isPushNotificationEnabled = false;

					pluginManager.gameIdAndroid = "YOUR_ANDROID_GAME_ID";
					pluginManager.gameIdIOS = "YOUR_IOS_GAME_ID";
					pluginManager.gameIdAmazon = "YOUR_AMAZON_GAME_ID";

					pluginManager.rgaCheckUrl = "http://aefhtm.studio.example/svc/getInValidEvents/";
					pluginManager.pricingToolUrl = "http://pricinghtm.studio.example/svc/";
					pluginManager.gameVariableApiUrl = "http://gvhtm.studio.example/svc/getGameVariable/";
					pluginManager.iapVerificationUrl = "http://antihtm.studio.example/";
					pluginManager.androidProjectId = "";
					pluginManager.pushNotificationUrl = "http://pushhtm.studio.example/HitTheMarble/";
					break;
				// One of only two cases that write inbox fields, and the only one that sets the
				// inbox flag.
				case ProjectNames.TagTeam3_URF:
					pluginManager.isAnalyticsEnabled = true;
					pluginManager.isPricingPluginEnabled = true;
					pluginManager.isIAPVerificationEnabled = true;
					pluginManager.isGameBalancingPluginEnabled = true;
					pluginManager.isPushNotificationEnabled = true;
					// No other case assigns isInboxSystemEnabled. In all the others the flag keeps
					// whatever the manager held before the call, and that inherited value decides
					// whether inboxSystemUrl survives the final pass.
					pluginManager.isInboxSystemEnabled = true;

					pluginManager.gameIdAndroid = "YOUR_ANDROID_GAME_ID";
					pluginManager.gameIdIOS = "YOUR_IOS_GAME_ID";
					pluginManager.gameIdAmazon = "YOUR_AMAZON_GAME_ID";

					pluginManager.rgaCheckUrl = "http://aeft3.studio.example/svc/getInValidEvents/";
					pluginManager.pricingToolUrl = "http://pricingt3.studio.example/svc/";
					pluginManager.gameVariableApiUrl = "http://gvt3.studio.example/svc/getGameVariable/";
					pluginManager.iapVerificationUrl = "http://antitagteam3.studio.example/";
					// Survives the final pass because the inbox flag was set true a few lines up.
					pluginManager.inboxSystemUrl = "http://api.studio.example/svc/getRewardList";
					pluginManager.androidProjectId = "YOUR_ANDROID_PROJECT_ID";
					pluginManager.pushNotificationUrl = "http://pushtagteam3.studio.example/TagTeam3/";
					break;
				case ProjectNames.PuzzleHench_MiniMonsterMania:
					pluginManager.isAnalyticsEnabled = true;
					pluginManager.isPricingPluginEnabled = true;
					pluginManager.isIAPVerificationEnabled = true;
					pluginManager.isGameBalancingPluginEnabled = false;
					pluginManager.isPushNotificationEnabled = true;

					pluginManager.gameIdAndroid = "YOUR_ANDROID_GAME_ID";
					pluginManager.gameIdIOS = "YOUR_IOS_GAME_ID";
					pluginManager.gameIdAmazon = "YOUR_AMAZON_GAME_ID";

					pluginManager.rgaCheckUrl = "http://aefph.studio.example/svc/getInValidEvents/";
					pluginManager.pricingToolUrl = "http://pricingph.studio.example/svc/";
					pluginManager.gameVariableApiUrl = "http://gvph.studio.example/svc/getGameVariable/";
					pluginManager.iapVerificationUrl = "http://antiph.studio.example/";
					pluginManager.androidProjectId = "YOUR_ANDROID_PROJECT_ID";
					pluginManager.pushNotificationUrl = "http://pushph.studio.example/PuzzleHench/";
					break;
				case ProjectNames.DiscoPanda:
					pluginManager.isAnalyticsEnabled = true;
					pluginManager.isPricingPluginEnabled = true;
					pluginManager.isIAPVerificationEnabled = true;
					pluginManager.isGameBalancingPluginEnabled = false;
					pluginManager.isPushNotificationEnabled = true;

					pluginManager.gameIdAndroid = "YOUR_ANDROID_GAME_ID";
					pluginManager.gameIdIOS = "YOUR_IOS_GAME_ID";
					pluginManager.gameIdAmazon = "YOUR_AMAZON_GAME_ID";

					pluginManager.rgaCheckUrl = "http://aefdiscopanda.studio.example/svc/getInValidEvents/";
					pluginManager.pricingToolUrl = "http://pricingdiscopanda.studio.example/svc/";
					pluginManager.gameVariableApiUrl = "";
					pluginManager.iapVerificationUrl = "http://antidisco.studio.example/";
					pluginManager.androidProjectId = "YOUR_ANDROID_PROJECT_ID";
					// Instead of a literal, the push URL is built from the token "dp" plus this
					// enum member's own name via Enum.GetName. Renaming that ProjectNames member
					// therefore changes the path segment of the resulting URL.
					pluginManager.pushNotificationUrl = GetPushNotificationUrl("dp", selectedProject);
					break;
				case ProjectNames.UZF:
					pluginManager.isAnalyticsEnabled = true;
					pluginManager.isPricingPluginEnabled = true;
					pluginManager.isIAPVerificationEnabled = true;
					pluginManager.isGameBalancingPluginEnabled = true;
					pluginManager.isPushNotificationEnabled = true;

					pluginManager.gameIdAndroid = "YOUR_ANDROID_GAME_ID";
					pluginManager.gameIdIOS = "YOUR_IOS_GAME_ID";
					pluginManager.gameIdAmazon = "YOUR_AMAZON_GAME_ID";

					pluginManager.rgaCheckUrl = "http://aefufz.studio.example/svc/getInValidEvents/";
					pluginManager.pricingToolUrl = "http://pricingufz.studio.example/svc/";
					pluginManager.gameVariableApiUrl = "http://gvufz.studio.example/svc/getGameVariable/";
					pluginManager.iapVerificationUrl = "http://antiufz.studio.example/";
					pluginManager.androidProjectId = "YOUR_ANDROID_PROJECT_ID";
					pluginManager.pushNotificationUrl = "http://pushufz.studio.example/UFZ/";
					break;
				case ProjectNames.WRB:
					pluginManager.isAnalyticsEnabled = true;
					pluginManager.isPricingPluginEnabled = true;
					pluginManager.isIAPVerificationEnabled = true;
					pluginManager.isGameBalancingPluginEnabled = true;
					pluginManager.isPushNotificationEnabled = true;

					pluginManager.gameIdAndroid = "YOUR_ANDROID_GAME_ID";
					pluginManager.gameIdIOS = "YOUR_IOS_GAME_ID";
					pluginManager.gameIdAmazon = "YOUR_AMAZON_GAME_ID";

					pluginManager.rgaCheckUrl = "http://aefwrb.studio.example/svc/getInValidEvents/";
					pluginManager.pricingToolUrl = "http://pricingwrbnew.studio.example/svc/";
					pluginManager.gameVariableApiUrl = "http://gvwrb.studio.example/svc/getGameVariable/";
					pluginManager.iapVerificationUrl = "http://aws.verify.example/";
					// Writes an empty inbox URL without touching isInboxSystemEnabled, so the
					// inbox endpoint comes out empty here whatever the inherited flag says.
					pluginManager.inboxSystemUrl = "";
					pluginManager.androidProjectId = "YOUR_ANDROID_PROJECT_ID";
					pluginManager.pushNotificationUrl = "http://global.publisher.example/WRB/";
					break;
				case ProjectNames.RealSteelChampions:
					pluginManager.isAnalyticsEnabled = true;
					pluginManager.isPricingPluginEnabled = true;
					pluginManager.isIAPVerificationEnabled = true;
					pluginManager.isGameBalancingPluginEnabled = true;
					pluginManager.isPushNotificationEnabled = true;

					pluginManager.gameIdAndroid = "YOUR_ANDROID_GAME_ID";
					pluginManager.gameIdIOS = "YOUR_IOS_GAME_ID";
					pluginManager.gameIdAmazon = "YOUR_AMAZON_GAME_ID";

					pluginManager.rgaCheckUrl = "http://aefrschamp.studio.example/svc/getInValidEvents/";
					pluginManager.pricingToolUrl = "http://pricingrschamp.studio.example/svc/";
					pluginManager.gameVariableApiUrl = "http://gvrschamp.studio.example/svc/getGameVariable/";
					pluginManager.iapVerificationUrl = "http://antirschamp.studio.example/";
					pluginManager.androidProjectId = "YOUR_ANDROID_PROJECT_ID";
					pluginManager.pushNotificationUrl = "http://pushrschamp.studio.example/RS_CHAMP/";
					break;
				case ProjectNames.DungeonAndDash:
					pluginManager.isAnalyticsEnabled = true;
					pluginManager.isPricingPluginEnabled = true;
					pluginManager.isIAPVerificationEnabled = true;
					pluginManager.isGameBalancingPluginEnabled = true;
					pluginManager.isPushNotificationEnabled = true;

					pluginManager.gameIdAndroid = "YOUR_ANDROID_GAME_ID";
					pluginManager.gameIdIOS = "YOUR_IOS_GAME_ID";
					pluginManager.gameIdAmazon = "YOUR_AMAZON_GAME_ID";

					pluginManager.rgaCheckUrl = "http://aefdnd.studio.example/svc/getInValidEvents/";
					pluginManager.pricingToolUrl = "http://pricingdnd.studio.example/svc/";
					pluginManager.gameVariableApiUrl = "http://gvdnd.studio.example/svc/getGameVariable/";
					pluginManager.iapVerificationUrl = "http://antidnd.studio.example/";
					pluginManager.androidProjectId = "YOUR_ANDROID_PROJECT_ID";
					pluginManager.pushNotificationUrl = "http://pushdnd.studio.example/DongenDash/";
					break;
				case ProjectNames.JellyRush:
					pluginManager.isAnalyticsEnabled = true;
					pluginManager.isPricingPluginEnabled = true;
					pluginManager.isIAPVerificationEnabled = true;
					pluginManager.isGameBalancingPluginEnabled = true;
					pluginManager.isPushNotificationEnabled = true;

					pluginManager.gameIdAndroid = "YOUR_ANDROID_GAME_ID";
					pluginManager.gameIdIOS = "YOUR_IOS_GAME_ID";
					pluginManager.gameIdAmazon = "YOUR_AMAZON_GAME_ID";

					pluginManager.rgaCheckUrl = "http://aefjr.studio.example/svc/getInValidEvents/";
					pluginManager.pricingToolUrl = "http://pricingjr.studio.example/svc/";
					pluginManager.gameVariableApiUrl = "http://gvjr.studio.example/svc/getGameVariable/";
					pluginManager.iapVerificationUrl = "http://antijr.studio.example/";
					pluginManager.androidProjectId = "YOUR_ANDROID_PROJECT_ID";
					pluginManager.pushNotificationUrl = "http://pushjr.studio.example/JellyRush/";
					break;
				case ProjectNames.MonsterTrucks:
					pluginManager.isAnalyticsEnabled = true;
					pluginManager.isPricingPluginEnabled = true;
					pluginManager.isIAPVerificationEnabled = true;
					pluginManager.isGameBalancingPluginEnabled = true;
					pluginManager.isPushNotificationEnabled = true;

					pluginManager.gameIdAndroid = "YOUR_ANDROID_GAME_ID";
					pluginManager.gameIdIOS = "YOUR_IOS_GAME_ID";
					pluginManager.gameIdAmazon = "YOUR_AMAZON_GAME_ID";

					pluginManager.rgaCheckUrl = "http://aefmt.studio.example/svc/getInValidEvents/";
					pluginManager.pricingToolUrl = "http://pricingmt.studio.example/svc/";
					pluginManager.gameVariableApiUrl = "http://gvmt.studio.example/svc/getGameVariable/";
					pluginManager.iapVerificationUrl = "http://antimt.studio.example/";
					pluginManager.androidProjectId = "YOUR_ANDROID_PROJECT_ID";
					pluginManager.pushNotificationUrl = "http://pushmt.studio.example/MonsterTruck/";
					break;
				case ProjectNames.DuckDynasty:
					pluginManager.isAnalyticsEnabled = true;
					pluginManager.isPricingPluginEnabled = true;
					pluginManager.isIAPVerificationEnabled = true;
					pluginManager.isGameBalancingPluginEnabled = true;
					// Same situation as the earlier case with push off: the push URL assigned
					// below is cleared by the final pass because this flag is false.
					pluginManager.isPushNotificationEnabled = false;

					pluginManager.gameIdAndroid = "YOUR_ANDROID_GAME_ID";
					pluginManager.gameIdIOS = "YOUR_IOS_GAME_ID";
					pluginManager.gameIdAmazon = "YOUR_AMAZON_GAME_ID";

					pluginManager.rgaCheckUrl = "http://aefdd.studio.example/svc/getInValidEvents/";
					pluginManager.pricingToolUrl = "http://pricingdd.studio.example/svc/";
					pluginManager.gameVariableApiUrl = "http://gvdd.studio.example/svc/getGameVariable/";
					pluginManager.iapVerificationUrl = "http://antidd.studio.example/";
					pluginManager.androidProjectId = "";
					pluginManager.pushNotificationUrl = "http://pushdd.studio.example/DuckDynasty/";
					break;
				case ProjectNames.Drones:
					pluginManager.isAnalyticsEnabled = true;
					pluginManager.isPricingPluginEnabled = true;
					pluginManager.isIAPVerificationEnabled = true;
					pluginManager.isGameBalancingPluginEnabled = false;
					pluginManager.isPushNotificationEnabled = true;

					pluginManager.gameIdAndroid = "YOUR_ANDROID_GAME_ID";
					pluginManager.gameIdIOS = "YOUR_IOS_GAME_ID";
					pluginManager.gameIdAmazon = "YOUR_AMAZON_GAME_ID";

					pluginManager.rgaCheckUrl = "http://aefdrones.studio.example/svc/getInValidEvents/";
					pluginManager.pricingToolUrl = "http://pricingdronesnew.studio.example/svc/";
					pluginManager.gameVariableApiUrl = "http://gvfrones.studio.example/svc/getGameVariable/";
					pluginManager.iapVerificationUrl = "http://antidrones.studio.example/";
					pluginManager.androidProjectId = "YOUR_ANDROID_PROJECT_ID";
					pluginManager.pushNotificationUrl = "http://pushdrones.studio.example/Drones/";
					break;
				case ProjectNames.RealSteelFriends:
					// Analytics, IAP verification, balancing and push are off and only pricing
					// stays on. After the final pass, pricingToolUrl is the only non-empty
					// endpoint this case produces. The iOS and Amazon game ids are emptied here
					// directly, since the final pass does not cover ids.
					pluginManager.isAnalyticsEnabled = false;
					pluginManager.isPricingPluginEnabled = true;
					pluginManager.isIAPVerificationEnabled = false;
					pluginManager.isGameBalancingPluginEnabled = false;
					pluginManager.isPushNotificationEnabled = false;

					pluginManager.gameIdAndroid = "YOUR_ANDROID_GAME_ID";
					pluginManager.gameIdIOS = "";
					pluginManager.gameIdAmazon = "";

					pluginManager.rgaCheckUrl = "";
					pluginManager.pricingToolUrl = "http://pricingdronesnew.studio.example/svc/";
					pluginManager.gameVariableApiUrl = "";
					pluginManager.iapVerificationUrl = "";
					pluginManager.androidProjectId = "";
					pluginManager.pushNotificationUrl = "";
					break;
				// An unmatched project writes nothing. Flags and URLs from the manager's previous
				// state go straight into the pass below, so it can still blank URLs whose old
				// flags are false.
				default:
					break;
			}

			// send blank url strings if the plugin is disabled
			pluginManager.rgaCheckUrl = pluginManager.isAnalyticsEnabled ? pluginManager.rgaCheckUrl : "";
			// Runs after the switch so it reads the flags that case just wrote; moving these lines
			// above the switch would filter against stale flags. Each ternary keeps the URL only
			// when its paired flag is true. For example, a case with isPricingPluginEnabled false
			// ends with pricingToolUrl equal to "" even if it assigned an address.
			pluginManager.pricingToolUrl = pluginManager.isPricingPluginEnabled ? pluginManager.pricingToolUrl : "";
			pluginManager.gameVariableApiUrl = pluginManager.isGameBalancingPluginEnabled ? pluginManager.gameVariableApiUrl : "";
			pluginManager.iapVerificationUrl = pluginManager.isIAPVerificationEnabled ? pluginManager.iapVerificationUrl : "";
			pluginManager.pushNotificationUrl = pluginManager.isPushNotificationEnabled ? pluginManager.pushNotificationUrl : "";
			// Most cases never set isInboxSystemEnabled, so this result depends on the manager's
			// state before the call. That holds even when a case has just assigned inboxSystemUrl.
			pluginManager.inboxSystemUrl = pluginManager.isInboxSystemEnabled ? pluginManager.inboxSystemUrl : "";

		}

		/// <summary>
		/// Concatenates a fixed scheme with the push prefix, the gameDomain token, a fixed host
		/// suffix, the enum member name and a trailing slash. For the token "dp", the host label
		/// becomes push followed by dp, and the path is the member name between two slashes.
		/// </summary>
		private static string GetPushNotificationUrl(string gameDomain, ProjectNames projectName)
		{
			// Enum.GetName returns the declared member name for a defined value and null
			// otherwise. String concatenation treats null as empty, so an undefined value yields a
			// URL ending in two slashes.
			string projName = System.Enum.GetName(typeof(ProjectNames), projectName);
			return "http://push" + gameDomain + ".studio.example/" + projName + "/";
		}

		/// <summary>
		/// Produces the same URL shape as the overload above, but the caller supplies the path
		/// segment as a plain string, so it need not match any ProjectNames member. A null gameName
		/// concatenates as empty.
		/// </summary>
		static string GetPushNotificationUrl(string gameDomain, string gameName)
		{
			return "http://push" + gameDomain + ".studio.example/" + gameName + "/";
		}
	}
}
