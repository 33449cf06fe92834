/// <summary>
/// Holds the identifier strings for ten achievements and one best-score leaderboard as compile-time
/// constants. Const values are copied into referencing code at build time, so anything that uses
/// them must be rebuilt after a value changes. The declaration order does not follow the numbering.
/// </summary>
public static class GPGSIds
{
	public const string achievement_3 = "ACHIEVEMENT_3_ID_PLACEHOLDER";
	public const string achievement_4 = "ACHIEVEMENT_4_ID_PLACEHOLDER";
	public const string achievement_5 = "ACHIEVEMENT_5_ID_PLACEHOLDER";
	public const string achievement_6 = "ACHIEVEMENT_6_ID_PLACEHOLDER";
	public const string achievement_7 = "ACHIEVEMENT_7_ID_PLACEHOLDER";
	public const string achievement_8 = "ACHIEVEMENT_8_ID_PLACEHOLDER";
	public const string achievement_9 = "ACHIEVEMENT_9_ID_PLACEHOLDER";
	public const string achievement_10 = "ACHIEVEMENT_10_ID_PLACEHOLDER";
	public const string leaderboard_best_score = "LEADERBOARD_BEST_SCORE_ID_PLACEHOLDER";
	public const string achievement_1 = "ACHIEVEMENT_1_ID_PLACEHOLDER";
	public const string achievement_2 = "ACHIEVEMENT_2_ID_PLACEHOLDER";
}
