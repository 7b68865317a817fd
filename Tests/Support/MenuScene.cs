using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The main menu as far as the boost and store jobs need it: its controller, its top bar and its
/// state machine. The menu's screens are not built, so the machine has no states; the controller's
/// object stays inactive and its own Start (which would build the screens) does not run.
/// </summary>
internal sealed class MenuScene
{
    public MainMenuUIController Menu;
    public MenuTopBarController TopBar;

    public static MenuScene Build()
    {
        MenuScene scene = new MenuScene();
        GameObject root = new GameObject("(Main Menu)");
        root.SetActive(false);
        scene.Menu = root.AddComponent<MainMenuUIController>();
        scene.Menu.m_menuStateBaseGO = new List<MenuBaseObjects>();
        scene.TopBar = Scene.Fill(Scene.Add<MenuTopBarController>("TopBar", root));
        Scene.Set(scene.Menu, "m_topBarController", scene.TopBar);
        MainMenuUIManager manager = new MainMenuUIManager();
        Scene.Set(scene.Menu, "m_menuUIManager", manager);
        manager.CreateStateManager(scene.Menu);
        return scene;
    }

    /// <summary>The pre-fight screen's boost popup, with one tab per boost, as the screen opens it.</summary>
    public BoostTabController OpenBoostPopup(int a_tabs)
    {
        PreFightUIManager preFight = new PreFightUIManager();
        preFight.UIController = Menu;
        BoostTabController popup = Scene.Fill(Scene.Add<BoostTabController>("BoostPopup"));
        BoostTabbutton[] tabs = new BoostTabbutton[a_tabs];
        for (int i = 0; i < a_tabs; i++)
            tabs[i] = Scene.Fill(Scene.Add<BoostTabbutton>("BoostTab" + i, popup.gameObject));
        Scene.Set(popup, "m_tabs", tabs);
        popup.m_currentTab = null;
        popup.m_normalEquipBtn().gameObject.AddComponent<BoxCollider>();
        popup.SetBoostPopup(preFight, null);
        return popup;
    }
}

internal static class BoostPopupFields
{
    public static UIButton m_normalEquipBtn(this BoostTabController a_popup)
    {
        return Scene.Get<UIButton>(a_popup, "m_normalEquipBtn");
    }
}
