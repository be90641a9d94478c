/*
 * Starts the host in the Sea scene and checks each card through its Interaction component, using
 * only found, lost, tap, press and wait commands and single frames. Helpers find a card's
 * Interaction by the card name plus "Interaction", read an animator's state on layer 0, treat
 * anything within 0.11 as reached, and count the tap markers under a card, inactive ones included.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The Sea scene: Interaction's sea animals found and lost, wandering, tap to swim, home and the crocodile.
public class SeaTests : HostTest
{
    static Interaction Card(string card) => Obj(card + "Interaction").GetComponent<Interaction>();
    static Animator Animator(GameObject g) => g.GetComponent<Animator>();
    static bool Plays(GameObject g, string state) => Animator(g).GetCurrentAnimatorStateInfo(0).IsName(state);
    static bool Near(GameObject g, Vector3 at) => Vector3.Distance(g.transform.position, at) < 0.11f;
    /// <summary>
    /// A tap on water leaves one such marker under the card, and it is gone once the animal
    /// arrives.
    /// </summary>
    static int Markers(string card) => Card(card).GetComponentsInChildren<Transform>(true).Count(t => t.name == "New Game Object(Clone)");

    [Fact]
    public void FoundPlaysTheIntroThenTheMessageThenWanders()
    {
        Start("Sea");
        var seahorse = Card("seahorse");
        // Moved away first so the assertion shows that found itself puts the animal back at the
        // origin.
        seahorse.animalObject.transform.position = new Vector3(5, 0, 5);
        Run("found seahorse");
        Assert.True(Near(seahorse.animalObject, Vector3.zero));
        Assert.Same(Resources.Load("Sound/English/seahorse"), seahorse.audioSource.clip);
        Assert.True(seahorse.audioSource.isPlaying);
        Assert.True(Plays(seahorse.animalObject, "seahorse"));
        Assert.True(seahorse.animalWorld.activeSelf);
        // At 3.1 seconds the intro is over: the quad hides and the message shows while the animal
        // still waits at the origin. By 4.9 seconds the message is gone and wandering has begun.
        Run("wait 3.1");
        Assert.False(seahorse.quadRefernce.activeSelf);
        Assert.True(seahorse.message.activeSelf);
        Assert.True(Near(seahorse.animalObject, Vector3.zero));
        Run("wait 1.8");
        Assert.False(seahorse.message.activeSelf);
        Assert.False(Near(seahorse.animalObject, Vector3.zero));
    }

    [Fact]
    public void WanderNeverPicksTheSamePointTwiceInARow()
    {
        Start("Sea");
        Run("found new_dolphin", "wait 4.8");
        var points = Card("new_dolphin").routePoints.Select(p => p.position).ToList();
        var reached = new List<int>();
        int last = -1;
        // At 30 frames a second, 20 * 30 frames watch 20 seconds of wandering.
        for (int i = 0; i < 20 * 30; i++)
        {
            host.Frame();
            int near = points.FindIndex(p => Near(Card("new_dolphin").animalObject, p));
            // A point is recorded only on the frame the animal reaches it, so waiting there counts
            // once. A later visit after leaving counts again, and that is what the assertion below
            // rules out for consecutive visits.
            if (near >= 0 && near != last) reached.Add(near);
            last = near;
        }
        Assert.True(reached.Count >= 5);
        // Zip pairs each reached point with the one before it, so [2, 4, 1] gives (4, 2) and (1,
        // 4).
        Assert.All(reached.Skip(1).Zip(reached), pair => Assert.NotEqual(pair.First, pair.Second));
        Assert.True(Plays(Card("new_dolphin").animalObject.transform.GetChild(0).gameObject, "Take 001"));
    }

    [Fact]
    public void TapOnWaterSwimsThereThenWandersOn()
    {
        Start("Sea");
        // The tap at 200, -100 lands on water at (2, 0, -1), where the seahorse swims.
        Run("found seahorse", "wait 4.8", "tap 200 -100");
        Assert.Equal(1, Markers("seahorse"));
        Run("wait 0.5");
        Assert.Equal(1, Markers("seahorse"));
        while (Markers("seahorse") == 1) host.Frame();
        Assert.True(Near(Card("seahorse").animalObject, new Vector3(2, 0, -1)));
        Run("wait 0.5");
        // Half a second later wandering has taken the seahorse away again.
        Assert.False(Near(Card("seahorse").animalObject, new Vector3(2, 0, -1)));
    }

    [Fact]
    public void TapOnIcelandOrOverAButtonDoesNothing()
    {
        Start("Sea");
        // 600, 600 falls on Iceland and the press goes to a UI handler, so neither one leaves a
        // marker.
        Run("found seahorse", "wait 4.8", "tap 600 600", "press UIHandler OnChange text");
        Assert.Equal(0, Markers("seahorse"));
    }

    [Theory]
    [InlineData("seahorse", "seahorseBackNew", false)]
    [InlineData("watergirl", "watergirlBack", false)]
    [InlineData("pirate_dolphin", null, true)]
    public void HomeReturnsTurnsToTheCameraAndPlaysTheBackClip(string card, string back, bool worldStays)
    {
        Start("Sea");
        Run("found " + card, "wait 5", "press " + card + "Interaction OnHome", "wait 3");
        var animal = Card(card).animalObject;
        Assert.True(Near(animal, Card(card).homePos.position));
        // Facing the camera means a forward within 0.01 of (0, 10, 1) normalized: nearly straight
        // up, tilted slightly toward +z.
        Assert.True(Vector3.Distance(animal.transform.forward, new Vector3(0, 10, 1).normalized) < 0.01f);
        // With no back clip both sides are false; with one, both sides hold only if that state
        // plays.
        Assert.Equal(back != null, back != null && Plays(animal, back));
        Assert.Equal(worldStays, Card(card).animalWorld.activeSelf);
        Assert.True(Card(card).quadRefernce.activeSelf);
    }

    [Fact]
    public void HomeTurnTakesOneOverRotateSpeedSeconds()
    {
        Start("Sea");
        Run("found seahorse", "wait 5", "press seahorseInteraction OnHome");
        var animal = Card("seahorse").animalObject;
        while (Vector3.Distance(animal.transform.position, Card("seahorse").homePos.position) >= 0.1f) host.Frame();
        Run("wait 0.4");
        Assert.False(Plays(animal, "seahorseBackNew"));
        Run("wait 0.2");
        Assert.True(Plays(animal, "seahorseBackNew"));
    }

    [Fact]
    public void CrocodileJumpsEatsIceCreamShowsItsMessagesAndReturns()
    {
        Start("Sea");
        var croc = Card("crocodile");
        var body = croc.animalObject.transform.GetChild(0).gameObject;
        Run("found crocodile");
        Assert.True(Plays(body, "JumpinChair"));
        Assert.False(croc.ParticleRef.activeSelf);
        // After the jump, a tap makes the crocodile eat. Its first message lasts 2 seconds, the
        // second about 2 more, and then it idles until sent home.
        Run("wait 5", "tap 100 100");
        Assert.True(Plays(body, "Ice-Cream"));
        Assert.True(croc.Crocodilemsg.activeSelf);
        Run("wait 2");
        Assert.False(croc.Crocodilemsg.activeSelf);
        Assert.True(croc.CrocodileDndMsg.activeSelf);
        Run("wait 2.1");
        Assert.False(croc.CrocodileDndMsg.activeSelf);
        Assert.True(Plays(body, "idle"));
        Run("press crocodileInteraction OnHome");
        Assert.True(Plays(body, "Return"));
    }

    [Fact]
    public void WatergirlOpensUpNearItsTargetAndSwimsOnArrival()
    {
        Start("Sea");
        var body = Card("watergirl").animalObject.transform.GetChild(0).gameObject;
        Run("found watergirl", "wait 4.8", "tap 300 0");
        while (Markers("watergirl") == 1 && Vector3.Distance(Card("watergirl").animalObject.transform.position, new Vector3(3, 0, 0)) >= 0.5f) host.Frame();
        host.Frame();
        Assert.True(Plays(body, "openup"));
        Run("wait 0.5");
        Assert.True(Plays(body, "swim"));
    }

    [Fact]
    public void PirateDolphinFoundStoresFromStart()
    {
        Start("Sea");
        Run("found pirate_dolphin");
        Assert.Equal(1, PlayerPrefs.GetInt("FromStart"));
    }

    [Fact]
    public void LostStopsEverythingAndFoundAgainReplaysTheIntro()
    {
        Start("Sea");
        var seahorse = Card("seahorse");
        // Lost comes while the seahorse is swimming to a tap, so it must also remove the marker
        // and stop the clip.
        Run("found seahorse", "wait 4.8", "tap 200 -100", "lost seahorse");
        Assert.False(seahorse.animalObject.activeSelf || seahorse.animalWorld.activeSelf || seahorse.quadRefernce.activeSelf || seahorse.message.activeSelf);
        Assert.Equal(0, Markers("seahorse"));
        Assert.False(seahorse.audioSource.isPlaying);
        Run("wait 2");
        // After the loss, found starts over: the clip plays again, the animal is back at the
        // origin and the message returns 3.1 seconds later.
        Run("found seahorse");
        Assert.True(seahorse.audioSource.isPlaying);
        Assert.True(Near(seahorse.animalObject, Vector3.zero));
        Run("wait 3.1");
        Assert.True(seahorse.message.activeSelf);
    }

    [Fact]
    public void FoundWithoutALossDoesNotRestartTheIntro()
    {
        Start("Sea");
        Run("found seahorse", "wait 1", "found seahorse");
        // A second found after 1 second leaves the clip time between 1 and 1.2, so playback went
        // on and did not restart at 0.
        Assert.InRange(Card("seahorse").audioSource.time, 1, 1.2f);
    }

    [Fact]
    public void OnChangeLogsTheObjectsName()
    {
        Start("Sea");
        // Empties the log so only what the press prints is checked.
        Log();
        Run("press seahorseInteraction OnChange text");
        Assert.Contains("seahorseInteraction", Log());
    }
}
