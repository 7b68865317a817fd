using GalneLin;
using UnityEngine;

/// <summary>
/// The lab (store) screen's objects as the menu scene holds them: its controller with its
/// manager, the top bar, the zombie screen's 3D preview and the equip sounds.
/// </summary>
internal sealed class LabScene
{
    public LabManagerController Controller;
    public LabManager Lab;

    public static LabScene Build()
    {
        LabScene scene = new LabScene();
        GameObject screens = new GameObject("(Lab Screens)");
        screens.SetActive(false);

        MenuTopBarController topBar = Scene.Fill(Scene.Add<MenuTopBarController>("TopBar", screens));
        LabZombieStatsController stats = Scene.Add<LabZombieStatsController>("ZombieStats", screens);
        Scene.Set(stats, "m_playerController", Scene.Add<Player3DController>("Player3D", screens));
        LabZombieScreenController zombieScreen = Scene.Add<LabZombieScreenController>("ZombieScreen", screens);
        zombieScreen.m_labStatsScreenController = stats;

        scene.Controller = Scene.Add<LabManagerController>("(Lab)");
        Scene.Set(scene.Controller, "m_zombieScreenController", zombieScreen);
        Scene.Set(scene.Controller, "m_zombieEquipHandler", Scene.Fill(Scene.Add<ZombieEquipSoundHandler>("ZombieSounds", screens)));
        Scene.Set(scene.Controller, "m_equipmentSoundHandler", Scene.Fill(Scene.Add<EquipmentEquipSoundHandler>("EquipmentSounds", screens)));
        scene.Controller.TopBarController = topBar;
        scene.Controller.CreateManager();
        scene.Lab = scene.Controller.LabManager;
        return scene;
    }

    /// <summary>The coin type the lab's buy button charges for this price.</summary>
    public eCurrencyType CurrencyOf(CurrencyHolder a_price)
    {
        return Controller.CheckCurrencyType(a_price);
    }
}
