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

        Assert.True(EngineHost.StepUntil(() => game.finishedLoading || game.loadErrorCode != null, 20000, 0.1f));
        Assert.Null(game.loadErrorCode);
        Assert.True(game.finishedLoading);
        Assert.Equal(BootScene.Managers.Length, game.managers.Count);
        Assert.All(game.managers, m => Assert.True(m.initialized));
        foreach (var manager in game.managers)
        {
            int index = game.managers.IndexOf(manager);
            foreach (var dependency in manager.Dependencies)
                Assert.True(game.managers.FindIndex(m => m.GetType() == dependency) < index, $"{dependency.Name} before {manager.GetType().Name}");
        }
        Assert.NotNull(LoginManager.instance.loginData);
    }
}
