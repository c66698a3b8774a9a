using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

// The clash mode windows (ClashModeWindow, each instantiated by the script whose field holds it): the frame skeleton
// ("Window_Tall" for the clash menu, else "Window_Small") playing every animation the window asks for, its texts and
// buttons. Windows with no setup of their own (entering/leaving clash mode, the rules, not enough items, the bombed level
// lost) are of type BombAgain: its setup only listens for the apply button, which they do not have.
// Handed over by MapScene (Map), GameScene (Game) and the messages window (Messages).
public static class ClashWindows
{
    static readonly string[] Animations = { "Intro", "Idle", "Outro", "ClashModeTogglePressed", "ReturnPressed", "BombReward", "DefuseKitReward",
        "CoinsReward", "ApplyActionPressed", "UseDefuser", "BuyBomb", "BuyDefuseKit", "SendBombOrDefuser", "GameRules", "OKPressed", "BailoutPressed",
        "ExitClashMode", "BuyDefusers" };

    // The map: the clash button's icon (MapUI plays "Press" in clash mode, "Press_Rambo" out of it) and the two windows it opens.
    public static void Map()
    {
        MapUI mapUI = GameObject.Find("UI").GetComponent<MapUI>();
        AnimationGroupItem icon = GameObject.Find("EnterClashButton").AddComponent<AnimationGroupItem>();
        icon.Animations = new List<AnimationMapping> { new AnimationMapping("Press") { Name = "press" }, new AnimationMapping("Press_Rambo") { Name = "press_rambo" } };
        icon.CustomAnimations = new List<AnimationMapping>();
        Transform rules = Info("ClashModeRules", "Bomb a friend's next level: if they fail it, they go one level back. Pass a bombed level, or defuse it, and win a prize.").transform;
        mapUI.EnterClashModePrefab = Toggle("EnterClashMode", "Enter clash mode: send time bombs to your friends' levels.", rules).transform;
        mapUI.ClashMenuPrefab = ClashMenu(rules).transform;
    }

    // The game: the defuse button (shown on a bombed level while there are kits) and the windows for passing or losing a bombed level.
    public static void Game()
    {
        InGameMenu menu = GameObject.Find("InGameCanvas").GetComponent<InGameMenu>();
        GameScene.ButtonChild(menu.transform.FindChild("MainContent").gameObject, "DefuseTheBomb", menu.OnDefuseKitButtonClicked);
        GameUI gameUI = GameObject.Find("Game").GetComponent<GameUI>();
        gameUI.ClashModeSuccessWindowPrefab = Rewards("LevelPassed", ClashModeWindowType.LevelPassed, "You passed the bombed level! Choose your prize.");
        gameUI.ClashModeFailedWindowPrefab = Window("LevelFailed", ClashModeWindowType.BombAgain, "The bomb exploded: you go one level back. Bail out to keep your level.", (go, w) =>
        {
            w.bailoutPrice = Text(go, "BailoutPrice").GetComponent<TextMesh>();
            Button(go, "OKButton", w.LevelFailureOKButton);
            Button(go, "BailoutButton", w.LevelFailureBailoutButton);
        });
    }

    // The messages: a friend's level blew up (choose a prize), a friend passed the level you bombed (bomb again).
    public static void Messages(MessagesUI messages)
    {
        messages.ClashModeMissionSuccessfullPrefab = Rewards("MissionSuccessfull", ClashModeWindowType.MissionSuccessfull, "Mission successful: %name% is one level back! Choose your prize.").transform;
        messages.ClashModeMissionFailedPrefab = Window("BombAgain", ClashModeWindowType.BombAgain, "%name% passed the level you bombed.", (go, w) =>
        {
            Button(go, "ApplyActionButton", w.ApplyActionButton);
            Button(go, "CloseButton", w.XButton);
        }).transform;
    }

    static GameObject Window(string name, ClashModeWindowType type, string description, System.Action<GameObject, ClashModeWindow> build)
    {
        return Prefabs.Prefab(name, go =>
        {
            go.AddComponent<RectTransform>();
            go.AddComponent<AnimationGroup>();
            Prefabs.Animated(Prefabs.Child(type == ClashModeWindowType.ClashMenu ? "Window_Tall" : "Window_Small", go.transform), Animations);
            ClashModeWindow window = go.AddComponent<ClashModeWindow>();
            window.WindowType = type;
            Text(go, "Description", description);
            build(go, window);
        });
    }

    static GameObject Text(GameObject parent, string name, string text = "")
    {
        GameObject go = Prefabs.Child(name, parent.transform, typeof(TextMesh));
        go.GetComponent<TextMesh>().text = text;
        return go;
    }

    static GameObject Button(GameObject parent, string name, UnityAction onClick)
    {
        GameObject go = Prefabs.Child(name, parent.transform);
        Prefabs.Button(go, onClick);
        return go;
    }

    static GameObject Info(string name, string description)
    {
        return Window(name, ClashModeWindowType.BombAgain, description, (go, w) => Button(go, "CloseButton", w.XButton));
    }

    // Entering or leaving clash mode: the toggle, the rules.
    static GameObject Toggle(string name, string description, Transform rules)
    {
        return Window(name, ClashModeWindowType.BombAgain, description, (go, w) =>
        {
            w.ClashModeRulesPrefab = rules;
            Button(go, "ClashModeToggleButton", w.ClashModeToggleButton);
            Button(go, "RulesButton", w.ClashModeRulesButtonClicked);
            Button(go, "ReturnButton", w.ReturnButton);
            Button(go, "CloseButton", w.XButton);
        });
    }

    // The prize for passing a bombed level or for a friend's exploded level: a bomb, a defuse kit or gold ("CashText").
    static GameObject Rewards(string name, ClashModeWindowType type, string description)
    {
        return Window(name, type, description, (go, w) =>
        {
            Text(go, "CashText");
            Button(go, "BombRewardButton", w.BombRewardButton);
            Button(go, "DefuseKitRewardButton", w.DefuseKitRewardButton);
            Button(go, "CloverCashRewardButton", w.CloverCashRewardButton);
        });
    }

    // Two tabs (bombs, defuse kits), each with the friends who play and "select all"; buying bombs and kits with gold, sending.
    static GameObject ClashMenu(Transform rules)
    {
        Transform exit = Toggle("ExitClashMode", "Leave clash mode? Your bombs and defuse kits stay yours.", rules).transform;
        Transform notEnough = Info("NotEnoughItems", "You need %count% more %item_type%: buy them with gold.").transform;
        return Window("ClashMenu", ClashModeWindowType.ClashMenu, "Send time bombs to your friends' next levels, or defuse kits to help them.", (go, w) =>
        {
            w.ClashModeRulesPrefab = rules;
            w.ExitClashModePrefab = exit;
            w.NotEnoughItems = notEnough;
            TabPanel tabs = Prefabs.Child("TabPanel", go.transform).AddComponent<TabPanel>();
            foreach (string tab in new[] { "BombsTab", "DefuseKitsTab" })
            {
                GameObject content = Prefabs.Child(tab + "Content", tabs.transform);
                WindowPrefabs.FriendsListObject(content.transform, FriendsListDataType.CloverFriends, FriendsListPreviewType.CompactTwoRows);
                WindowPrefabs.CheckboxObject(content.transform, "SelectAllCheckbox");
                ClashMenuTab button = Prefabs.Child(tab, go.transform).AddComponent<ClashMenuTab>();
                button.tabs = tabs;
                button.index = tabs.TabContents.Count;
                Prefabs.Button(button.gameObject, button.Show);
                tabs.TabContents.Add(content.transform);
            }
            Text(Prefabs.Child("Button", Button(go, "BuyBomb", w.BuyBombButton).transform), "Text");
            Text(Prefabs.Child("Button", Button(go, "BuyDefuseKit", w.BuyDefuseKitButton).transform), "Text");
            Text(go, "BombsCountText");
            Text(go, "DefusersCountText");
            Button(go, "SendButton", w.SendBombOrDefuserButtonClicked);
            Button(go, "ExitClashModeButton", w.ExitClashModeButtonClicked);
            Button(go, "RulesButton", w.ClashModeRulesButtonClicked);
            Button(go, "CloseButton", w.XButton);
        });
    }
}

// A clash menu tab's button: shows its tab.
public class ClashMenuTab : MonoBehaviour
{
    public TabPanel tabs;
    public int index;

    public void Show()
    {
        tabs.ActivateTab(index);
    }
}
