using GalneLin;

/// <summary>
/// Checks the player's selected zombie and its equipment against the current fight's conditions:
/// the zombie class the fight asks for, a specific zombie, knuckles only (no weapon), and enough
/// brain power for the fight.
/// </summary>
public class PreFightConditionsManager
{
    /// <summary>
    /// One flag per condition; true means the selected zombie meets it.
    /// </summary>
    public class PreFightResult
    {
        public bool CharacterClassRes;
        public bool SpecificCharacterRes;
        public bool KnucklesOnlyRes;
        public bool ZombieBrainPowerRes;
    }

    private GameManager GameMgr
    {
        get { return GameManager.Instance; }
    }

    /// <summary>
    /// eZombieType.MAX means any class and "NULL" (or no value) any zombie. A knuckles-only fight
    /// is met only without a weapon. The brain power filled must reach the fight's
    /// ZombieBattleUse.
    /// </summary>
    public PreFightResult CheckPreFightConditionsResult()
    {
        FightModeBase fight = GameMgr.CurrentFightMode;
        PlayerZombieConfig zombieConfig = GameMgr.PlayerProfile.ZombieConfigMgr.SelectedZombieConfig;
        Zombie zombie = zombieConfig.MyZombie;

        PreFightResult result = new PreFightResult();

        result.CharacterClassRes = fight.ZombieClass == eZombieType.MAX || fight.ZombieClass == zombie.Type;

        result.SpecificCharacterRes = string.IsNullOrEmpty(fight.ZombieId) || fight.ZombieId == "NULL" || fight.ZombieId == zombie.Key;

        result.KnucklesOnlyRes = fight.KnucklesOnly != eFightEquipmentPermission.YES || zombieConfig.MyWeapon == null;

        result.ZombieBrainPowerRes = zombie.BrainPowerFilledSlots >= fight.ZombieBattleUse;

        return result;
    }

    /// <summary>
    /// Run as the fight starts: a weapon still equipped in a knuckles-only fight is taken off the
    /// selected zombie. The other conditions are settled on the pre-fight screen.
    /// </summary>
    public void HandlePreFightConditions(PreFightResult a_result)
    {
        if (!a_result.KnucklesOnlyRes)
        {
            GameMgr.PlayerProfile.ZombieConfigMgr.SelectedZombieConfig.UnEquipWeapon();
        }
    }
}
