using UnityEngine;

/// <summary>
/// Game constants.
/// All constantes for the game, that cannot bee accessed iw sscriptable obektc are saved here
/// </summary>
public class GameConstants : MonoBehaviour {

	/// <summary>
	/// Set by BackgroundSceneLoader on launch.
	/// </summary>
	public static bool InTutorial = false;

	public static Mission MissionToLaunch = null;

	// Survival / Seamless
	public static int SectionCountEASY = 10;
	public static int SectionCountMEDIUM = 15;
	public static int SectionCountHARD = 15000;
	public static int SectionCountEXTREME = 10000;

	// Power UP Duration
	public static int PowerUpDuration = 12;

	// Freebies
	public static int FreeMoneyForAd = 100;

	// Parchment
	public static int ParchmentPrice = 500;

	public static int ChestApparitionPercentage = 20;
	public static int ShopPercentage = 15;
	public static int OrbOnKillPercentage = 30;

	public static int PowerUpFreeWithAdPercentage = 75;
	public static int TeleportFreeWithAdPercentage = 75;

	public static string LeaderboardIdAndroid = "YOUR_ANDROID_LEADERBOARD_ID";
	public static string LeaderboardIdIOS = "YOUR_IOS_LEADERBOARD_ID";

	/// <summary>
	/// Unlockable item ids; codes are lower-cased before comparison, so these entries must stay
	/// lower case.
	/// </summary>
	public static string[] IAP_NonConsumableIds = {
		"8_bit_ninja",
		"hood",
		"blinded",
		"kunoichi",
		"samfi",
		"spartan",
		"skeleton",
		"suit",
		"wolf",
		"banana",
		"daft",
		"hipster",
		"karateka",
		"plumber",
		"puncher",
		"santa",
		"shaolin",
		"yeti",
		"zombie",
		"badrobot", 
		"creator_one",
		"diver",
		"creator_two",
		"frankenstein",
		"geisha",
		"rabbit",
		"demon",
		"glitch",
		"hydrant",
		"monkey",
		"nurse",
		"policeman",
		"princess",
		"soldier",
		"squirrel",
		"angel",
		"trinity",
		"dealabs",
		"creator_three",
		"creator_four",
		"phonecats"
	};

	public static string[] IAP_ConsumableIds = 
	{
		"orb_smallpack",
		"orb_mediumpack",
		"orb_bigpack",
		"orb_giantpack"

	};

	/// <summary>
	/// Same order as IAP_ConsumableIds; entry i is the orb count for pack i.
	/// </summary>
	public static int[] IAP_OrbPackContent = 
	{
		1000,
		6000,
		12500,
		20000
	};

	/// <summary>
	/// Case-insensitive only because the list is all lower case. A null code throws.
	/// </summary>
	public static bool RewardCodeIsUnlockable(string code)
	{
		for(int i = 0 ; i < IAP_NonConsumableIds.Length ; i++)
		{
			if(string.Equals(code.ToLower(), IAP_NonConsumableIds[i]))
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Known packs come first, then "orb_N" or "orbs_N" codes: "orb_250" yields 250 and "orbs_300"
	/// (which does not contain "orb_") yields 300. Case is not ignored here, and anything else
	/// returns 0.
	/// </summary>
	public static int GetRewardOrbAmount(string code)
	{
		for(int i = 0 ; i < IAP_ConsumableIds.Length ; i++)
		{
			if(string.Equals(code.ToLower(), IAP_ConsumableIds[i]))
			{
				return IAP_OrbPackContent[i];
			}
		}
		if(code.Contains("orb_"))
		{
			int amount = 0;
			string o = code.Replace("orb_", string.Empty);
			bool result = int.TryParse(o, out amount);
			if(result)
			{
				return amount;
			}
		}
		else if(code.Contains("orbs_"))
		{
			int amount = 0;
			string o = code.Replace("orbs_", string.Empty);
			bool result = int.TryParse(o, out amount);
			if(result)
			{
				return amount;
			}
		}

		return 0;
	}



}
