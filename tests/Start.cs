using System.Linq;
using Play;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityStandIn;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class Start
{
    [Fact]
    public void SplashHandsOverToTheGameScene()
    {
        Host.Boot();
        Assert.Equal("Splash", SceneManager.GetActiveScene().name);
        Assert.True(Host.TapSplashAndWait());
        Assert.Equal((int)eSceneIndex.GAME, SceneManager.GetActiveScene().buildIndex);
        Assert.False(SceneManager.GetSceneByName("Splash").isLoaded);
        Assert.Null(GameObject.Find("ProgressBar"));
    }
}

static class TestSetup
{
    [System.Runtime.CompilerServices.ModuleInitializer]
    internal static void UseOwnDataFolder()
    {
        Application.persistentDataPath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "axolotl-tests");
        UnityEngine.Debug.Quiet = true;
    }
}
