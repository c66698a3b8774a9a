using System.Linq;
using UnityEngine;
using Xunit;

public class BonusGameTests
{
    // A level past TOT_UNLOCK_LEVEL in the Game scene; three neighbouring clovers made horseshoes of one colour and
    // swiped together open the horseshoes window; then its start button.
    static TOT.Grid StartCardGame(out Board board)
    {
        GameStateSaver.current = new GameStateSaver();
        if (GlobalVar.tableInitialisers.Count == 0)
        {
            GlobalVar.TASKS_STRING = Enumerable.Range(0, 6).Select(i => "task " + i).ToArray();
            GlobalVar.createLevelsInfoContainer();
        }
        GlobalVar.levelInit(8);
        Harness.Start(scene: "Game");
        Engine.Run(1f);
        Harness.Click("Button");
        Engine.Run(4f);
        board = Object.FindObjectOfType<Board>();
        Clover[] three = { board.cloverMatrix[0, 0], board.cloverMatrix[1, 0], board.cloverMatrix[2, 0] };
        foreach (Clover clover in three)
        {
            clover.isSpecial = 1024;
            clover.color = three[0].color;
        }
        Harness.Drag(three.Select(c => (Vector2)c.transform.position).ToArray());
        Engine.Run(4f);
        Assert.NotNull(Harness.Find("TOTwindow(Clone)"));
        Harness.Click("StartButton");
        Engine.Run(8f);
        return TOT.Grid.instance;
    }

    static TOT.Card CardIn(TOT.Grid grid, int row, TOT.CardPrize prize)
    {
        return grid.GetCardsInRow(row).Cast<TOT.Card>().First(c => c.CardPrize == prize);
    }

    static void Flip(TOT.Card card)
    {
        card.Cover.Button.Press();
        Engine.Run(3f);
    }

    [Fact]
    public void GoldCardAddsItsGoldAndSwineyEndsTheGameWithTheGoldSaved()
    {
        TOT.Grid grid = StartCardGame(out Board board);
        Assert.True(grid.isDoneDealing);
        Assert.Equal(1, grid.ActiveRow);

        TOT.Card gold = CardIn(grid, 0, TOT.CardPrize.GOLD);
        Flip(gold);
        Assert.Equal(gold.Gold, grid.EarnedGold);
        Assert.Equal(2, grid.ActiveRow);
        Assert.All(grid.GetCardsInRow(1).Cast<TOT.Card>(), c => Assert.True(c.Cover.Button.interactable));

        Flip(CardIn(grid, 1, TOT.CardPrize.SWINEY));
        Assert.True(grid.swineyCardOpened);
        Assert.Equal(gold.Gold, GameStateSaver.current.savedProperties.cloverGold);
        GameStateSaver.current = new GameStateSaver();
        SaveLoad.Load();
        Assert.Equal(gold.Gold, GameStateSaver.current.savedProperties.cloverGold);
        Engine.Run(3f);
        Assert.Null(Harness.Find("root"));
        Assert.Null(Harness.Find("TOTwindow(Clone)"));
        Assert.True(board.finishedTOT);
        Assert.False(board.failedOrPaused);
    }

    [Fact]
    public void EachRowHoldsOneTwitchyRowManySwineysAndGoldAndTwitchyAddsTheRowsGold()
    {
        TOT.Grid grid = StartCardGame(out Board board);
        for (int row = 0; row < grid.numberOfRows; row++)
        {
            TOT.Card[] cards = grid.GetCardsInRow(row).Cast<TOT.Card>().ToArray();
            Assert.Single(cards, c => c.CardPrize == TOT.CardPrize.TWITCHY);
            Assert.Equal(row, cards.Count(c => c.CardPrize == TOT.CardPrize.SWINEY));
            Assert.Equal(Enumerable.Range(1, grid.numberOfColumns - row - 1).Select(g => g * (row + 1)),
                cards.Where(c => c.CardPrize == TOT.CardPrize.GOLD).Select(c => c.Gold).OrderBy(g => g));
        }

        Flip(CardIn(grid, 0, TOT.CardPrize.TWITCHY));
        Assert.Equal(15, grid.EarnedGold);
        Assert.Equal(2, grid.ActiveRow);
    }

    [Fact]
    public void AGoldCardInEveryRowEndsTheGameAfterTheLastRow()
    {
        TOT.Grid grid = StartCardGame(out Board board);
        int sum = 0;
        for (int row = 0; row < grid.numberOfRows; row++)
        {
            TOT.Card gold = CardIn(grid, row, TOT.CardPrize.GOLD);
            sum += gold.Gold;
            Flip(gold);
        }
        Assert.Equal(sum, grid.EarnedGold);
        Assert.False(grid.swineyCardOpened);
        Assert.Equal(sum, GameStateSaver.current.savedProperties.cloverGold);
    }

    [Fact]
    public void EndingTheGameFromTheSettingsKeepsTheGoldEarnedSoFar()
    {
        TOT.Grid grid = StartCardGame(out Board board);
        TOT.Card gold = CardIn(grid, 0, TOT.CardPrize.GOLD);
        Flip(gold);
        Harness.Click("PauseButton");
        Assert.Equal(SettingsType.ActiveTOT, SettingsUI.GameIsActive);
        Harness.Click("EndGameButton");
        Engine.Run(3f);
        Assert.Equal(gold.Gold, GameStateSaver.current.savedProperties.cloverGold);
        Assert.Equal(SettingsType.InactiveGame, SettingsUI.GameIsActive);
        Assert.Null(Harness.Find("root"));
        Assert.True(board.finishedTOT);
    }

    // The scratch card kept over scenes, and a ScratchCardGift message row (as the messages window lists it) for a
    // request the server put into the player's requests.
    static void ScratchStage()
    {
        Prefabs.Localisation();
        GameObject cam = new GameObject("Main Camera") { tag = "MainCamera" };
        cam.AddComponent<Camera>();
        new GameObject("MainThreadQueue").AddComponent<DoOnMainThread>();
        Object.Instantiate(ScratchCardPrefab.Build()).name = "Scratch card";

        FacebookRequest request = new FacebookRequest(FacebookRequestType.ScratchCardGift, "friend1");
        GameStateSaver.current.savedProperties.localFacebookRequests.Add(request);
        GameObject row = new GameObject("Message");
        MessageUI message = row.AddComponent<MessageUI>();
        foreach (string name in new[] { "Title", "Description" })
        {
            GameObject text = new GameObject(name);
            text.AddComponent<UnityEngine.UI.Text>();
            text.transform.SetParent(row.transform, false);
        }
        GameObject image = new GameObject("Image");
        image.AddComponent<UnityEngine.UI.RawImage>();
        image.transform.SetParent(row.transform, false);
        GameObject button = new GameObject("ActionButton");
        button.AddComponent<UnityEngine.UI.RawImage>();
        button.AddComponent<UnityEngine.UI.Button>().onClick.AddListener(message.ButtonClicked);
        button.transform.SetParent(row.transform, false);
        message.actionButtonText = button.AddComponent<UnityEngine.UI.Text>();
        message.xButton = new GameObject("XButton");
        message.xButton.transform.SetParent(row.transform, false);
    }

    // The world point under the main camera that lies on the screen where the scratch card's camera shows this point.
    static Vector2 OnScreen(Vector3 cardPoint)
    {
        Camera cardCamera = GameObject.Find("CameraMasking").GetComponent<Camera>();
        return Camera.main.ScreenToWorldPoint(cardCamera.WorldToScreenPoint(cardPoint));
    }

    [Fact]
    public void AnAcceptedScratchCardIsScratchedOpenPartByPartAndEnds()
    {
        GameStateSaver.current = new GameStateSaver();
        Engine.RegisterScene(91, "ScratchStage", ScratchStage);
        Harness.Start(scene: "ScratchStage");
        Assert.Null(Harness.Find("Scratch card"));
        FacebookRequest request = GameStateSaver.current.savedProperties.localFacebookRequests[0];
        Object.FindObjectOfType<MessageUI>().Initialize(request.RequestID, request.FriendID, "Scratch card", "from a friend", request.RequestType, null, null, null, true);

        ScratchCardController.instance.rewardsData.ForEach(r => r.winChance = r.nameKey == ScratchCardKeys.ScratchCard_Gold ? 1f : 0f);
        int gold = GameStateSaver.current.savedProperties.cloverGold;
        Harness.Click("ActionButton");
        Assert.NotNull(Harness.Find("Scratch card"));
        Assert.Empty(GameStateSaver.current.savedProperties.localFacebookRequests);
        ScratchCardReward[] rewards = ScratchCardController.instance.GetComponentsInChildren<ScratchCardReward>();
        Transform[] parts = rewards.SelectMany(r => r.transform.Cast<Transform>()).ToArray();
        Harness.Drag(parts.Take(parts.Length - 1).Select(p => OnScreen(p.position)).ToArray());
        Engine.Run(0.5f);
        Assert.Equal(rewards.Length - 1, rewards.Count(r => r.isRewardVisible()));
        Assert.NotNull(Harness.Find("Scratch card"));

        Harness.Drag(OnScreen(parts.Last().position));
        Engine.Run(0.5f);
        Assert.All(rewards, r => Assert.True(r.isRewardVisible()));
        Engine.Run(2f);
        Assert.Null(Harness.Find("Scratch card"));
        GameStateSaver.current = null;
        SaveLoad.Load();
        Assert.Equal(gold + 25, GameStateSaver.current.savedProperties.cloverGold);
    }
}
