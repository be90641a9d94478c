/*
 * Runs the Wild, Birds and Menu scenes through the host's scripted steps: a card found or lost, a
 * wait, or a press that calls a named script method. After each step the tests check which models,
 * props and buttons are active, which narration clip plays and from what time, where models stand,
 * and which preferences are stored.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using Xunit;

// The Wild and Birds scenes: cards found and lost, narration, timed props and the scene's buttons.
public class AnimalSceneTests : HostTest
{
    [Fact]
    public void FoundShowsTheCardAndLostHidesIt()
    {
        Start("Wild");
        Run("found Monkey");
        Assert.True(Model("Monkey").activeSelf);
        // The spawned copy carries Instantiate's "(Clone)" suffix and is Ground's first child.
        Assert.Equal("Monkey(Clone)", Obj("Ground").transform.GetChild(0).name);
        // Assert.Same holds because Resources.Load caches each path and returns the same clip
        // object each time. No language was chosen, so Hebrew is expected.
        Assert.Same(Resources.Load("Hebrew/Monkey"), Narration.clip);
        Assert.True(Narration.isPlaying);
        Assert.False(On("MarkerHint"));
        Assert.True(On("SpeakOn") && On("RecordStart"));

        // After losing the card, the model, Ground and the prop are inactive and the spawned clone
        // no longer exists.
        Run("wait 2", "lost Monkey");
        Assert.False(Narration.isPlaying);
        Assert.False(Model("Monkey").activeSelf || On("Ground") || On("monkeybananachild"));
        Assert.Null(Obj("Monkey(Clone)"));
        Assert.True(On("MarkerHint"));

        // Finding the card again resumes the clip where it stopped instead of restarting it. The
        // 0.1 s margin allows three frames of 1/30 s.
        float paused = Narration.time;
        Run("found Monkey");
        Assert.True(Narration.isPlaying);
        Assert.InRange(Narration.time, paused, paused + 0.1f);

        // A second found card moves the controller's model, agent and animator to the fox, and the
        // fox's clip starts from zero.
        Run("found Fox");
        Assert.Same(Model("Fox"), Controller.lastModel);
        Assert.Same(Model("Fox").GetComponent<NavMeshAgent>(), Controller.agent);
        Assert.Same(Model("Fox").transform.GetChild(0).GetComponent<Animator>(), Controller.animatorController);
        Assert.Same(Resources.Load("Hebrew/Fox"), Narration.clip);
        Assert.InRange(Narration.time, 0, 0.1f);

        Run("press Controller CallExplicitlyLost");
        Assert.False(Model("Fox").activeSelf);
    }

    [Fact]
    public void PropsShowAndHideAtTheirSecondsWhileTheClipPlays()
    {
        Start("Wild");
        // At 2 s only the child banana shows. After 25.3 s more, at about 27.3 s, both banana
        // props show, while other cards' props stay off.
        Run("found Monkey", "wait 2");
        Assert.True(On("monkeybananachild"));
        Assert.False(On("monkeybanana"));
        Run("wait 25.3");
        Assert.True(On("monkeybanana") && On("monkey1banana"));
        Assert.False(On("CheetahChlid") || On("DogOFFox") || On("HumanMale"));
    }

    // Each prop's window, reached by seeking the narration: the second it shows and the second it hides.
    [Theory]
    [InlineData("Wild", "Cheetah", "CheetahChlid", 60.1f, 77.1f)]
    [InlineData("Wild", "Fox", "HumanMale", 17.1f, 30.1f)]
    [InlineData("Wild", "Fox", "DogOFFox", 21.1f, 30.1f)]
    [InlineData("Birds", "Eagle", "Rat", 16.05f, 21.1f)]
    [InlineData("Birds", "Eagle", "RabbitE", 16.65f, 21.1f)]
    [InlineData("Birds", "Eagle", "FoxE", 17.25f, 21.1f)]
    [InlineData("Birds", "Eagle", "SnakeE", 19.1f, 21.1f)]
    [InlineData("Birds", "Dove", "weddingImage", 2.1f, 4.1f)]
    [InlineData("Birds", "Dove", "DoveGameObject", 7.1f, 11.1f)]
    [InlineData("Birds", "Dove", "strawberryDove", 24.1f, 0.1f)]
    [InlineData("Birds", "Dove", "grapes", 25.1f, 0.1f)]
    [InlineData("Birds", "Raven", "RavenProp", 6.1f, 26.1f)]
    [InlineData("Birds", "Kiwi", "KiwiProp", 10.1f, 15.1f)]
    [InlineData("Birds", "Peacock", "PeaHen", 10.1f, 13.1f)]
    [InlineData("Birds", "Parrot", "Apple", 7.1f, 1.1f)]
    [InlineData("Birds", "Parrot", "Banana", 14.1f, 1.1f)]
    [InlineData("Birds", "Hummingbrid", "flower2", 16.1f, 1.1f)]
    [InlineData("Birds", "Owl", "Owl_Cat", 5.1f, 9.1f)]
    [InlineData("Birds", "Owl", "Owl_Rat", 7.1f, 9.1f)]
    public void PropWindow(string scene, string card, string prop, float shows, float hides)
    {
        // The clip is seeked directly, and a 0.05 s wait gives the scripts a frame or two to
        // react. A hide time below the show time, such as 0.1 for strawberryDove against 24.1,
        // checks that seeking back hides the prop again.
        Start(scene);
        Run("found " + card);
        Narration.time = shows;
        Run("wait 0.05");
        Assert.True(On(prop));
        Narration.time = hides;
        Run("wait 0.05");
        Assert.False(On(prop));
    }

    [Fact]
    public void PropsOfAnotherClipStayHidden()
    {
        Start("Birds");
        Run("found Eagle");
        // Rat is shown first, so the next check proves that switching cards hides the old clip's
        // props and shows no prop too early.
        Narration.time = 16.05f;
        Run("wait 0.05");
        Assert.True(On("Rat"));
        Run("lost Eagle", "found Parrot", "wait 0.1");
        Assert.False(On("Rat") || On("FoxE") || On("flower1") || On("DoveGameObject"));
    }

    [Fact]
    public void FlagLoadsTheOtherLanguageOrStopsWithSpeakOff()
    {
        Start("Wild");
        Run("found Monkey", "wait 1");
        // The model is moved so the language switch can be seen putting it back at (0, 0, 0.1).
        // Positions are compared as printed text at one decimal.
        Model("Monkey").transform.position = new Vector3(2, 0, 2);
        Run("press UIHandler Flag English");
        Assert.Same(Resources.Load("English/Monkey"), Narration.clip);
        Assert.True(Narration.isPlaying);
        Assert.Equal("(0.0, 0.0, 0.1)", Model("Monkey").transform.position.ToString());

        var on = Obj("SpeakOn").GetComponent<UnityEngine.UI.Image>().sprite;
        // Pressing Speak gives SpeakOff the sprite that SpeakOn had. With speech off, a language
        // switch loads the clip without playing it.
        Run("press UIHandler Speak");
        Assert.Same(on, Obj("SpeakOff").GetComponent<UnityEngine.UI.Image>().sprite);
        Run("press UIHandler Flag Hebrew");
        Assert.Same(Resources.Load("Hebrew/Monkey"), Narration.clip);
        Assert.False(Narration.isPlaying);
    }

    [Fact]
    public void RestartPutsTheModelBackAndReplaysNarration()
    {
        Start("Wild");
        Run("found Cheetah", "wait 3");
        Model("Cheetah").transform.position = new Vector3(2, 0, 2);
        Run("press UIHandler Restart");
        Assert.Equal("(0.0, 0.0, 0.1)", Model("Cheetah").transform.position.ToString());
        Assert.True(Narration.isPlaying);
        Assert.InRange(Narration.time, 0, 0.1f);
    }

    [Fact]
    public void HomeStopsRecordingAndShowsTheMenuAtOnce()
    {
        Start("Menu");
        Run("press UIHandler StartApp Wild");
        var recorder = Obj("EventSystem").GetComponent<EveryplayTest>();
        recorder.isVideoRecording = true;
        // The wait lets a frame end, because a requested scene load is applied at the end of
        // SceneManager.Frame.
        Run("press UIHandler Home", "wait 0.05");
        Assert.False(recorder.isVideoRecording);
        Assert.Equal("Yes", PlayerPrefs.GetString("Homeclick"));
        Assert.Equal("Menu", Application.loadedLevelName);
        Assert.True(On("MenuPanel") && On("ExitButton"));
    }

    [Fact]
    public void ButtonsFollowTrackingAndRecording()
    {
        Start("Wild");
        Run("press UIHandler Enable_Disable_Btn true");
        Assert.True(On("SpeakOn") && On("SpeakOff") && On("RecordStart"));
        Run("press UIHandler Enable_Disable_Btn false");
        Assert.False(On("SpeakOn") || On("SpeakOff") || On("RecordStart"));

        // While recording, a found card shows the stop button and the indicator in place of start,
        // and losing the card hides both.
        Obj("EventSystem").GetComponent<EveryplayTest>().isVideoRecording = true;
        Run("found Fox");
        Assert.True(On("RecordStop") && On("RecordIndicator"));
        Assert.False(On("RecordStart"));
        Run("lost Fox");
        Assert.False(On("RecordStop") || On("RecordIndicator"));
    }
}
