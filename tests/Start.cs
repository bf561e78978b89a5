/*
 * Boots the host on the splash scene and taps through it, then checks that the game scene has
 * replaced the splash and that its managers and the main tutorial are running. A module
 * initializer moves persisted data to a temporary folder before any test runs.
 */
using Play;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class Start
{
    [Fact]
    public void SplashHandsOverToTheGameSceneWithItsManagersStarted()
    {
        Host.Boot();
        Assert.Equal("Splash", SceneManager.GetActiveScene().name);
        Assert.Equal(0.8f, AudioListener.volume);
        Assert.True(Host.TapSplashAndWait());
        Assert.Equal((int)eSceneIndex.GAME, SceneManager.GetActiveScene().buildIndex);
        Assert.False(SceneManager.GetSceneByName("Splash").isLoaded);
        Assert.Null(GameObject.Find("ProgressBar"));
        Assert.NotNull(CanvasManager.instance);
        Assert.NotNull(AudioManager.instance);
        Assert.NotNull(ExperienceBehaviour.instance);
        Assert.NotNull(FirstTutorial.instance);
        Assert.True(TutorialManager.OnMainTutorial);
    }
}

static class TestSetup
{
    /// <summary>
    /// Runs when the test module loads, before any test, so saved data goes under the temp folder
    /// rather than the normal persistent path.
    /// </summary>
    [System.Runtime.CompilerServices.ModuleInitializer]
    internal static void UseOwnDataFolder()
    {
        Application.persistentDataPath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "axolotl-tests");
        UnityEngine.Debug.Quiet = true;
    }
}
