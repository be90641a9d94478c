/*
 * Checks the Controller shared by the Wild and Birds scenes as it moves each card's model. It
 * reads the animator on the model's first child, layer 0, for the clip playing and how far through
 * it the clip is.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;
using Xunit;

// Walking in the Wild and Birds scenes: tap to walk, birds' flight and roaming, pinch and the swim marker.
public class WalkingTests : HostTest
{
    static bool Plays(string card, string state) => Model(card).transform.GetChild(0).GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName(state);
    static float Progress(string card) => Model(card).transform.GetChild(0).GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).normalizedTime;

    [Fact]
    public void TapOnTheGroundWalksAndArrivalResumesNarration()
    {
        Start("Wild");
        // Pressing the swim particle spawns the "move" marker. The narration time and clip
        // progress saved here let the test check that both resume where they stopped.
        Run("found Monkey", "wait 1", "press Particle SwimParticle", "wait 0.2");
        float paused = Narration.time, progress = Progress("Monkey");
        Run("tap 300 0");
        Assert.False(Narration.isPlaying);
        Assert.True(Plays("Monkey", "Run"));
        Run("wait 1.5");
        // The tap at 300, 0 is the ground point (3, 0, 0). After 1.5 seconds the monkey is within
        // 0.1 of it, but the narration is still paused and the marker is still there.
        Assert.InRange(Vector3.Distance(Model("Monkey").transform.position, new Vector3(3, 0, 0)), 0, 0.1f);
        Assert.False(Narration.isPlaying);
        Assert.NotNull(GameObject.Find("move"));
        Run("wait 0.6");
        // By 0.6 seconds later the narration resumes within 0.2 seconds of where it paused, Idel
        // continues from its saved progress and the marker is removed.
        Assert.True(Narration.isPlaying);
        Assert.InRange(Narration.time, paused, paused + 0.2f);
        Assert.True(Plays("Monkey", "Idel"));
        Assert.InRange(Progress("Monkey"), progress, progress + 0.01f);
        Assert.Null(GameObject.Find("move"));
    }

    [Fact]
    public void BirdPicksUpBeforeRunningAndLandsOnArrival()
    {
        Start("Birds");
        Run("found Parrot", "wait 1", "tap 300 0");
        // A flying bird starts with Pickup, runs 1.1 seconds later, lands a second after that and
        // idles a second later.
        Assert.True(Plays("Parrot", "Pickup"));
        Run("wait 1.1");
        Assert.True(Plays("Parrot", "Run"));
        Run("wait 1");
        Assert.True(Plays("Parrot", "Landing"));
        Run("wait 1");
        Assert.True(Plays("Parrot", "Idel"));

        Run("lost Parrot", "found Kiwi", "tap 300 0");
        // Kiwi goes straight to Run with no Pickup.
        Assert.True(Plays("Kiwi", "Run"));
    }

    [Fact]
    public void TapReleasedOverAButtonIsHeldFromTheGroundFor100ms()
    {
        Start("Wild");
        Run("found Fox", "wait 0.5", "press UIHandler Enable_Disable_Btn true");
        Assert.False(Controller.isMovePlayer);
        // A single frame with the pointer set directly at 300, 0, acting as a release over the
        // button just shown, must not start a walk. After 0.1 seconds a tap at the same point
        // does.
        Input.Set(false, false, true, new Vector3(300, 0, 0));
        SceneManager.Frame();
        Assert.False(Controller.isMovePlayer);
        Run("wait 0.1", "tap 300 0");
        Assert.True(Controller.isMovePlayer);
    }

    [Fact]
    public void BirdRoamsBetweenRoutePointsOnceNarrationEnds()
    {
        Start("Birds");
        // 12.5 seconds lets the Owl's narration end so that roaming begins.
        Run("found Owl", "wait 12.5");
        var points = Controller.routePoints.Select(p => p.position).ToList();
        var watches = new List<List<int>>();
        void Watch(float seconds)
        {
            var reached = new List<int>();
            int last = -1;
            watches.Add(reached);
            for (int i = 0; i < seconds * 30; i++)
            {
                host.Frame();
                int near = points.FindIndex(p => Vector3.Distance(p, Model("Owl").transform.position) < 0.8f);
                if (near >= 0 && near != last) reached.Add(near);
                last = near;
            }
        }
        Watch(12);
        Assert.True(watches[0].Count >= 3);
        while (Model("Owl").GetComponent<NavMeshAgent>().remainingDistance is < 1 or > 5) host.Frame();
        Run("lost Owl", "wait 1", "found Owl");
        Watch(12);
        Assert.True(watches[1].Count >= 3);
        Assert.True(Plays("Owl", "Run"));
        // Only uninterrupted roaming avoids the point last reached: a found may fly back to it.
        Assert.All(watches, w => Assert.All(w.Skip(1).Zip(w), pair => Assert.NotEqual(pair.First, pair.Second)));
    }

    [Fact]
    public void PinchScalesTheModelNeverBelowHalfItsStart()
    {
        Start("Wild");
        Run("found Cheetah", "pinch 100 150");
        // Pinching from 100 to 150 scales by 150 / 100 to 1.5. Going from 100 to 20 would give
        // 0.2, so the scale holds at 0.5, checked to 3 decimals.
        Assert.Equal(1.5f, Model("Cheetah").transform.localScale.x, 3);
        Run("pinch 100 20");
        Assert.Equal(0.5f, Model("Cheetah").transform.localScale.x, 3);
    }

    [Fact]
    public void SwimMarkerSpawnsUnderTheModelAndGoesWithTheCard()
    {
        Start("Wild");
        Run("found Monkey", "press Particle SwimParticle");
        var marker = GameObject.Find("move");
        Assert.Same(Model("Monkey").transform, marker.transform.parent);
        // Positions are compared as strings, so they only need to match to the digits
        // Vector3.ToString prints.
        Assert.Equal(Obj("SwimMarkerPos").transform.position.ToString(), marker.transform.position.ToString());
        Run("lost Monkey");
        Assert.Null(Obj("move"));
    }

    [Fact]
    public void IsTrackAfterCallSendsTheAgentBackToTheLastTap()
    {
        Start("Wild");
        Run("found Fox", "tap 300 0", "wait 2.5");
        Model("Fox").transform.position = Vector3.zero;
        // The Fox is moved off the last tap point at (3, 0, 0) first, so reaching it again within
        // 1.5 seconds shows that IsTrackAfterCall sent it there.
        Run("press Controller IsTrackAfterCall", "wait 1.5");
        Assert.InRange(Vector3.Distance(Model("Fox").transform.position, new Vector3(3, 0, 0)), 0, 0.1f);
    }
}
