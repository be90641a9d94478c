/*
 * Runs the Components scene frame by frame with scripted taps and pinches. It checks a walker
 * following a waypoint path, a player walking to a tapped point, a spawned model sent to taps
 * along with its buttons, and pinch scaling kept between half and double.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using Xunit;

// The components that no named scene holds: WayPoints, Player, navmesh and 002_part's PinchZoom.
public class ComponentsTests : HostTest
{
    static Vector3 At(string name) => Obj(name).transform.position;

    [Fact]
    public void WalkerWalksThePathInOrderThenStopsAndTheOtherAnimalTurnsItsHead()
    {
        Start("Components");
        // Skip(1) drops the path object, because GetComponentsInChildren lists the starting object
        // before its children.
        var points = Obj("path").GetComponentsInChildren<Transform>().Skip(1).Select(t => t.position).ToList();
        var visited = new List<int>();
        // 300 frames make ten seconds at Time's fixed 1/30 s. Each waypoint is recorded the first
        // time the walker comes within 0.11 of it, so visited is the order of arrival.
        for (int i = 0; i < 10 * 30; i++)
        {
            host.Frame();
            int near = points.FindIndex(p => Vector3.Distance(p, At("Leopard")) < 0.11f);
            if (near >= 0 && !visited.Contains(near)) visited.Add(near);
        }
        Assert.True(Obj("Leopard").GetComponent<Animation>().IsPlaying("Walk Cycle"));
        Assert.Equal(new[] { 0, 1, 2, 3 }, visited);
        Assert.True(Obj("Small Leopard").GetComponent<Animation>().IsPlaying("Headmovementsmall"));
        var stopped = At("Leopard");
        Run("wait 1");
        Assert.Equal(stopped.ToString(), At("Leopard").ToString());
    }

    [Fact]
    public void WalkerStandsStillWhileHiddenAndWalksAgainWhenShown()
    {
        Start("Components");
        var renderer = Obj("Leopard").GetComponent<MeshRenderer>();
        // While its renderer is disabled, the walker holds its start point for a full second.
        renderer.enabled = false;
        Run("wait 1");
        Assert.Equal("(-3.0, 0.0, 17.0)", At("Leopard").ToString());
        renderer.enabled = true;
        Run("wait 8");
        Obj("Leopard").transform.position = new Vector3(3, 0, 23);
        renderer.enabled = false;
        Run("wait 0.1");
        renderer.enabled = true;
        Run("wait 1");
        Assert.NotEqual("(3.0, 0.0, 23.0)", At("Leopard").ToString());
    }

    [Fact]
    public void PlayerTurnsAndWalksToTheTappedPoint()
    {
        Start("Components");
        // A tap at screen point (1000, 0) sends the player near x = 10 at height 1, and the player
        // stays there afterwards.
        Run("tap 1000 0", "wait 1");
        Assert.InRange(At("Player").x, 7.5f, 12.5f);
        Assert.Equal(1f, At("Player").y, 2);
        var stopped = At("Player");
        Run("wait 1");
        Assert.Equal(stopped.ToString(), At("Player").ToString());
    }

    [Fact]
    public void NavmeshSendsTheFoundModelToTapsAndHandlesItsButtons()
    {
        Start("Components");
        Log();
        Run("tap 1500 500");
        Assert.DoesNotContain("Exception", Log());
        Run("press NavMesh TargetFound Tiger");
        Assert.Equal("Tiger(Clone)", Obj("Plane").transform.GetChild(0).name);
        // While the model walks, child 1 shows and child 0 hides. Once it reaches (20, 0, 5), they
        // swap back.
        Run("tap 2000 500", "wait 0.5");
        var tiger = Obj("NavMesh").GetComponent<navmesh>().lastModel;
        Assert.True(tiger.transform.GetChild(1).gameObject.activeSelf);
        Assert.False(tiger.transform.GetChild(0).gameObject.activeSelf);
        Run("wait 2");
        Assert.True(Vector3.Distance(tiger.transform.position, new Vector3(20, 0, 5)) < 0.01f);
        Assert.True(tiger.transform.GetChild(0).gameObject.activeSelf);
        Assert.False(tiger.transform.GetChild(1).gameObject.activeSelf);

        tiger.transform.position = new Vector3(20, 0, 0);
        // After being moved off its spot, the model returns to the last tapped target.
        Run("press NavMesh IsTrackAfterCall", "wait 2");
        Assert.True(Vector3.Distance(tiger.transform.position, new Vector3(20, 0, 5)) < 0.01f);

        Run("press NavMesh TargetLost Tiger");
        Assert.Equal(0, Obj("Plane").transform.childCount);
        Run("press NavMesh GameOver");
        Assert.False(Obj("NavMesh").GetComponent<Animation>().enabled);
        Run("press NavMesh Try_Again");
        Assert.Equal("Menu", Application.loadedLevelName);
    }

    [Fact]
    public void PinchZoomScalesByTheSpreadWithinHalfAndTwice()
    {
        Start("Components");
        // The expected scales match the ratio of the two numbers: 150/100 gives 1.5, 400/100 = 4
        // is clamped to 2, and 10/100 = 0.1 is clamped to 0.5.
        Run("pinch 100 150");
        Assert.Equal(1.5f, Obj("PinchZoom").transform.localScale.x, 3);
        Run("pinch 100 400");
        Assert.Equal("(2.0, 2.0, 2.0)", Obj("PinchZoom").transform.localScale.ToString());
        Run("pinch 100 10");
        Assert.Equal("(0.5, 0.5, 0.5)", Obj("PinchZoom").transform.localScale.ToString());
        Log();
        Run("wait 0.1");
        Assert.Contains("<color=green> lastModel.transform.scale   = </color> (0.5, 0.5, 0.5) ..GameObject Name = PinchZoom (UnityEngine.GameObject)", Log());
    }
}
