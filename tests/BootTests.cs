using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class BootTests
{
    [Fact]
    public void GameManagerBringsEveryManagerUpInDependencyOrder()
    {
        TestScene.Reset(TestScene.ExampleSeed);
        var game = BootScene.Build("ash", "pika");

        // Frame each manager came up in: a manager finishes only in a later frame than every dependency.
        var upAt = new Dictionary<ManagerBase, int>();
        Assert.True(EngineHost.StepUntil(() =>
        {
            foreach (var m in game.managers.Where(m => m.initialized && !upAt.ContainsKey(m))) upAt[m] = Time.frameCount;
            return game.finishedLoading || game.loadErrorCode != null;
        }, 20000, 0.1f));
        Assert.Null(game.loadErrorCode);
        Assert.True(game.finishedLoading);
        Assert.Equal(BootScene.Managers.Length, upAt.Count);
        foreach (var manager in game.managers)
            foreach (var dependency in manager.Dependencies)
                Assert.True(upAt[game.managers.Find(m => m.GetType() == dependency)] < upAt[manager], $"{dependency.Name} before {manager.GetType().Name}");
        Assert.Equal("Ash", LoginManager.instance.loginData.UserData.screen_name);
        Assert.Equal("Leaf Starter", LANNOLIX.Localization.LocalizationManager.Instance.GetString("starter_leaf"));
        // The deck named after its definition reaches the server under its localized name, in the one save at boot.
        Assert.Equal("Leaf Starter", RainierClientSDK.ServerState.Current.decks["deck-1"].deckName);
        Assert.Equal(1, RainierClientSDK.ServerState.Current.collectionSaves["decks"]);
        Debug.LogException(new System.Exception("after loading"));
        Assert.Null(game.loadErrorCode);

        // An exception while loading records the load error code, and loading never finishes.
        TestScene.Reset(TestScene.ExampleSeed);
        game = BootScene.Build("ash", "pika");
        EngineHost.Step();
        Debug.LogException(new System.Exception("while loading"));
        Assert.False(EngineHost.StepUntil(() => game.finishedLoading, 100, 0.1f));
        Assert.Equal("10099", game.loadErrorCode);
    }
}
