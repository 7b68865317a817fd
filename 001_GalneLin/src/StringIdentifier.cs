/// <summary>
/// Resource paths of the game's textures and the localisation keys and sprite names that are
/// picked by index. The class tables follow eZombieType (BRUTE, MAULER, STALKER); the move type
/// names follow eMoveTypes.
/// </summary>
public static class StringIdentifier
{
	#region paths
	private const string NPC_PATH = "UI/UITextures/NPC/";
	private const string ZOMBIE_TEXTURE_PATH = "UI/UITextures/Zombies/";
	private const string WEAPON_TEXTURE_PATH = "UI/UITextures/Weapons/";
	private const string ARMOR_TEXTURE_PATH = "UI/UITextures/Armors/";
	#endregion

	#region class_tables
	/// <summary>
	/// Name key of each zombie class.
	/// </summary>
	public static string[] ZOMBIE_CLASS_KEY = { "KEY_BRUTE_CLASS", "KEY_MAULER_CLASS", "KEY_STALKER_CLASS" };

	/// <summary>
	/// Key of the "this class only" message of each zombie class.
	/// </summary>
	public static string[] KEY_CLASS_ONLY = { "KEY_BRUTE_ONLY", "KEY_MAULER_ONLY", "KEY_STALKER_ONLY" };

	/// <summary>
	/// Key of the locked-move message of each zombie class; {0} takes the move's name.
	/// </summary>
	public static string[] MOVE_UNLOCK_MSG = { "KEY_BRUTE_MOVE_UNLOCK_MSG", "KEY_MAULER_MOVE_UNLOCK_MSG", "KEY_STALKER_MOVE_UNLOCK_MSG" };

	/// <summary>
	/// Sprite name of the icon of each zombie class.
	/// </summary>
	public static string[] SPRITE_CLASS_ICON = { "icon_class_brute", "icon_class_mauler", "icon_class_stalker" };
	#endregion

	#region move_tables
	/// <summary>
	/// Heading key of each move type, from BLOCK to REST_IN_PIECES.
	/// </summary>
	public static string[] KEY_MOVE_TYPE_NAME =
	{
		"KEY_MOVE_TYPE_BLOCK",
		"KEY_MOVE_TYPE_LIGHT_ATTACK",
		"KEY_MOVE_TYPE_MEDIUM_ATTACK",
		"KEY_MOVE_TYPE_HEAVY_ATTACK",
		"KEY_MOVE_TYPE_SECRET_ATTACK",
		"KEY_MOVE_TYPE_SPECIAL_ATTACK",
		"KEY_MOVE_TYPE_REST_IN_PIECES"
	};
	#endregion

	#region texture_paths
	/// <summary>
	/// Resources path of a character portrait: "npc1_Lucrezia" gives "UI/UITextures/NPC/npc1_Lucrezia".
	/// </summary>
	public static string GetNPCPath(string a_npcKey)
	{
		return NPC_PATH + a_npcKey;
	}

	/// <summary>
	/// Resources path of the card texture of the config's zombie, named by the zombie's key.
	/// </summary>
	public static string GetZombieTexturePath(GalneLin.AbstractZombieConfig a_zombieConfig)
	{
		return ZOMBIE_TEXTURE_PATH + a_zombieConfig.MyZombie.Key;
	}

	/// <summary>
	/// Resources path of the card texture of a weapon, named by its key.
	/// </summary>
	public static string GetWeaponTexturePath(Equipment a_weapon)
	{
		return WEAPON_TEXTURE_PATH + a_weapon.Key;
	}

	/// <summary>
	/// Resources path of the card texture of an armour, named by its key.
	/// </summary>
	public static string GetArmorTexturePath(Equipment a_armor)
	{
		return ARMOR_TEXTURE_PATH + a_armor.Key;
	}
	#endregion
}
