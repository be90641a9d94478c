/*
 * Checks the menu scene through the host's commands: the company screen giving way to the menu,
 * the sound choice carrying into a category scene, category loading, an unknown category, and the
 * exit and link buttons. Each test starts a fresh host with no scene, which opens the menu.
 */
using UnityEngine;
using Xunit;

public class MenuTests : HostTest
{
    [Fact]
    public void FreshStartShowsTheCompanyScreenThenTheMenu()
    {
        Start();
        Run("wait 0.1");
        Assert.True(On("CompanyScreen"));
        Assert.False(On("MenuPanel"));
        // Within six more seconds the menu and its exit button are showing and the company screen
        // is gone.
        Run("wait 6");
        Assert.True(On("MenuPanel"));
        Assert.True(On("ExitButton"));
        Assert.False(On("CompanyScreen"));
    }

    [Fact]
    public void SoundChoiceIsStoredAndAppliedByTheNextScene()
    {
        Start();
        // volumeON mutes the music and stores 1 in checksound; the Wild scene then reads that
        // value and starts its narration muted.
        Run("press UIHandler volumeON");
        Assert.Equal(0f, Obj("Music").GetComponent<AudioSource>().volume);
        Assert.Equal(1, PlayerPrefs.GetInt("checksound"));
        Run("press UIHandler StartApp Wild");
        Assert.Equal(0f, Obj("Narration").GetComponent<AudioSource>().volume);
        Run("press UIHandler Home", "press UIHandler volumeOFF");
        Assert.Equal(1f, Obj("Music").GetComponent<AudioSource>().volume);
        Assert.Equal(0, PlayerPrefs.GetInt("checksound"));
    }

    [Theory]
    [InlineData("Wild", true)]
    [InlineData("Birds", true)]
    [InlineData("Sea", false)]
    public void CategoryLoadsItsScene(string category, bool loadingScreen)
    {
        Start();
        // Found before the press so its state can still be read after the category scene has
        // loaded.
        var screen = Obj("LoadingScreen");
        Run("press UIHandler StartApp " + category);
        Assert.Equal(loadingScreen, screen.activeSelf);
        Assert.Equal(category, PlayerPrefs.GetString("AnimaltypenName"));
        Assert.Equal(category, Application.loadedLevelName);
    }

    [Fact]
    public void UnknownCategoryIsLoggedAndTheMenuStays()
    {
        Start();
        Run("press UIHandler StartApp Jungle");
        // Log() returns everything printed since Start and empties the buffer.
        string log = Log();
        Assert.Contains("Invalid...", log);
        Assert.Contains("Scene 'Jungle' couldn't be loaded", log);
        Assert.Equal("Menu", Application.loadedLevelName);
    }

    [Fact]
    public void ExitEndsTheRunAndClickherePrintsTheAddress()
    {
        Start();
        Run("press UIHandler clickhere");
        Assert.Contains("http://www.arstudio.example/4d-app/", Log());
        Run("press UIHandler Exit");
        Assert.True(host.Quit);
    }
}
