/*
 * Holds string identifiers for one leaderboard and eleven achievements, so code that reports
 * progress can refer to each one by a shared constant name instead of repeating its string.
 */
using UnityEngine;

namespace DaaDooPlanetExpress
{
	/// <summary>
	/// Each value is a const, so it is compiled into every caller; after changing one, rebuild the
	/// code that uses it.
	/// </summary>
	public static class GPGSIDs
	{
		public const string leaderboard_leaderboard_of_awesomeness = "LEADERBOARD_ID_OF_AWESOMENESS";
		public const string achievement_film_fan = "ACHIEVEMENT_ID_FILM_FAN";
		public const string achievement_hyperjumped = "ACHIEVEMENT_ID_HYPERJUMPED";
		public const string achievement_ready_to_hyperjump = "ACHIEVEMENT_ID_READY_TO_HYPERJUMP";
		public const string achievement_hyperjump_god = "ACHIEVEMENT_ID_HYPERJUMP_GOD";
		public const string achievement_crystall_boss = "ACHIEVEMENT_ID_CRYSTALL_BOSS";
		public const string achievement_good_one = "ACHIEVEMENT_ID_GOOD_ONE";
		public const string achievement_sniper = "ACHIEVEMENT_ID_SNIPER";
		public const string achievement_you_can_better = "ACHIEVEMENT_ID_YOU_CAN_BETTER";
		public const string achievement_best_of_the_best = "ACHIEVEMENT_ID_BEST_OF_THE_BEST";
		public const string achievement_awesome_crystal_collection = "ACHIEVEMENT_ID_AWESOME_CRYSTAL_COLLECTION";
		public const string achievement_good_start = "ACHIEVEMENT_ID_GOOD_START";
	}
}
