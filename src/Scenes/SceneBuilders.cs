using System;
using UnityEngine;

// The game's scenes as Unity's build settings list them: index, name and the builder that lays out what the
// scene file would hold (only the objects the code looks up, finds or is handed).
public static class SceneBuilders
{
    public const string FirstScene = "MainMenu";

    public static void RegisterAll()
    {
        Engine.RegisterScene(GlobalVar.MAIN_MENU_LEVEL_INDEX, FirstScene, MainMenuScene.Build);
        Engine.RegisterScene(2, "TransferToMap", () => TransferScene.Build("Map"));
        Engine.RegisterScene(3, "Map", MapScene.Build);
        Engine.RegisterScene(4, "TransferToGame", () => TransferScene.Build("Game"));
        Engine.RegisterScene(5, "Game", GameScene.Build);
        Engine.RegisterScene(6, "TransferToMainMenu", () => TransferScene.Build(FirstScene));
        Engine.RegisterScene(7, "SpinTheWheelScene", SpinTheWheelScene.Build);
    }
}
