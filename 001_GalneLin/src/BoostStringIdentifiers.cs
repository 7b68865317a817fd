/*
 * Holds string constants whose values equal their own names, so each can be stored or compared as
 * plain text.
 */
using UnityEngine;

public static class BoostStringIdentifiers
{
	public const string SPECIAL_BOOST = "SPECIAL_BOOST";

	public const string INVINCIBILITY = "INVINCIBILITY";

	public const string HEALTH_REFILL = "HEALTH_REFILL";

	public const string DOUBLE_DAMAGE = "DOUBLE_DAMAGE";

	public const string REFLEXES = "REFLEXES";

	public const string ORGAN_DONAR = "ORGAN_DONAR";
}
