// The scenes, built in code as their inspector would have set them: only the objects, names, tags and
// field values that the project's components look up or read.
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Vuforia;

public static class Scenes
{
    /// <summary>
    /// The parent is set before the local position, so at is relative to the parent, or the world
    /// position when there is none; activation comes last.
    /// </summary>
    static GameObject Obj(string name, Transform parent = null, bool active = true, string tag = "Untagged", Vector3 at = default)
    {
        var g = new GameObject(name) { tag = tag };
        g.transform.parent = parent;
        g.transform.localPosition = at;
        g.SetActive(active);
        return g;
    }

    /// <summary>
    /// Each (name, length) pair becomes one clip in the controller; Animator.Play accepts only
    /// these names as states, and a clip's length sets how fast normalizedTime grows in that state.
    /// </summary>
    static Animator Animator(GameObject g, params (string name, float length)[] clips)
    {
        var animator = g.AddComponent<Animator>();
        animator.runtimeAnimatorController.animationClips = clips.Select(c => new AnimationClip { name = c.name, length = c.length }).ToArray();
        return animator;
    }

    /// <summary>
    /// A box centred at at: Physics raycasts and CharacterController ground checks land on these.
    /// </summary>
    static GameObject Solid(string name, Vector3 at, Vector3 size, string tag = "Untagged")
    {
        var g = Obj(name, tag: tag, at: at);
        g.AddComponent<BoxCollider>().size = size;
        return g;
    }

    // The AR camera, which is the main camera: above the cards, looking down (screen y is the scene's z).
    static void ARCamera()
    {
        // At height 10 and turned 90 degrees about x, the camera looks straight down and its
        // screen y axis lies along the scene's z. With 100 pixels to a unit, a tap at (400, 400)
        // casts from (4, 10, 4) downward and meets the ground at (4, 0, 4).
        var cam = Obj("ARCamera", tag: "MainCamera", at: new Vector3(0, 10, 0));
        cam.transform.eulerAngles = new Vector3(90, 0, 0);
        cam.AddComponent<Camera>();
        cam.AddComponent<DigitalEyewearBehaviour>();
        cam.AddComponent<DeviceTrackerBehaviour>();
        Obj("BackgroundPlane", cam.transform).AddComponent<BackgroundPlaneBehaviour>();
        Obj("HideExcessArea", cam.transform).AddComponent<HideExcessAreaBehaviour>();
    }

    /// <summary>
    /// The object passed in becomes UIHandler's audio: Music in Menu and Sea, and in Wild and Birds
    /// the same Narration object the Controller plays.
    /// </summary>
    static UIHandler UI(GameObject audio)
    {
        var events = Obj("EventSystem");
        events.AddComponent<EventSystem>();
        events.AddComponent<EveryplayTest>();
        var ui = Obj("UIHandler").AddComponent<UIHandler>();
        ui.audio = audio;
        return ui;
    }

    static GameObject Music()
    {
        var music = Obj("Music");
        music.AddComponent<AudioSource>();
        return music;
    }

    public static void Menu()
    {
        // Menu sets only these four panels, all inactive at start; the marker, speaker and
        // recording fields that Animals fills stay null here.
        var ui = UI(Music());
        ui.companyscreen = Obj("CompanyScreen", active: false);
        ui.menu = Obj("MenuPanel", active: false);
        ui.exitButton = Obj("ExitButton", active: false);
        ui.wild_Animals_LoadingScreen = Obj("LoadingScreen", active: false);
    }

    // Wild and Birds: a card each, its model and world, and the Controller with every prop its narration shows.
    public static void Animals(string cardTag, params string[] cards)
    {
        ARCamera();
        var prefabs = Obj("Prefabs", active: false);
        var narration = Obj("Narration");
        narration.AddComponent<AudioSource>();
        var controller = Obj("Controller").AddComponent<Controller>();
        // The Controller is given the Narration object itself, not its AudioSource component.
        controller.audioSource = narration;
        // Centred 0.05 below zero and 0.1 thick, the ground's top is at y 0, where taps from the
        // camera land.
        controller.GroundPlatform = Solid("Ground", new Vector3(0, -0.05f, 0), new Vector3(20, 0.1f, 20), "Ground");
        // Each name must be a public field of Controller spelled exactly so: GetField gives null
        // for any other name and SetValue on it throws. Every prop starts inactive.
        foreach (string prop in "FoxE RabbitE SnakeE DoveGameObject PeaHen Banana Banana1 Strawberry KiwiFruits Apple flower1 flower2 flower3 Rat CheetahChlid DogOFFox HumanMale monkeybanana monkey1banana monkeybananachild grapes strawberryDove Owl_Cat Owl_Rat weddingImage".Split(' '))
        {
            var g = Obj(prop, active: false);
            // Only DoveGameObject and the flowers get an Animation, holding one clip named after
            // the object, so Play with no name plays that clip.
            if (prop == "DoveGameObject" || prop.StartsWith("flower")) g.AddComponent<Animation>().AddClip(new AnimationClip(), prop);
            typeof(Controller).GetField(prop).SetValue(controller, g);
        }
        // The corners of an 8 by 8 square around the cards at ground height, added in turn around
        // the square.
        foreach (var at in new[] { new Vector3(4, 0, 4), new Vector3(-4, 0, 4), new Vector3(-4, 0, -4), new Vector3(4, 0, -4) })
            controller.routePoints.Add(Obj("RoutePoint", at: at).transform);
        // A placeholder with a Body child and Zoom_rotate, the same shape as the card models made
        // below, fills lastModel at start.
        controller.lastModel = Obj("StartModel");
        Obj("Body", controller.lastModel.transform);
        controller.lastModel.AddComponent<Zoom_rotate>();

        foreach (string card in cards)
        {
            var target = Obj(card, tag: cardTag);
            // The TrackableName is what the host's found and lost commands match.
            target.AddComponent<ImageTargetBehaviour>().TrackableName = card;
            target.AddComponent<DefaultTrackableEventHandler>();

            // The idle animation acts out the narration, so it lasts as long as the card's clip.
            var narrationClip = (AudioClip)Resources.Load("Hebrew/" + card);
            var model = Obj(card, active: false, tag: "Player", at: new Vector3(0, 0, 0.1f));
            model.AddComponent<BoxCollider>();
            model.AddComponent<NavMeshAgent>();
            model.AddComponent<Zoom_rotate>();
            var body = Obj("Body", model.transform);
            // Birds get all four states; Wild animals take only the first two, Idel and Run. A
            // Parrot thus has Idel as long as its narration, Run 0.5 s, Pickup and Landing 1 s
            // each.
            var clips = new[] { ("Idel", narrationClip.length), ("Run", 0.5f), ("Pickup", 1f), ("Landing", 1f) };
            Animator(body, clips.Take(cardTag == "bird" ? 4 : 2).ToArray());
            // Raven and Kiwi also get a Mesh and an inactive prop object under Body.
            if (card == "Raven" || card == "Kiwi")
            {
                Obj("Mesh", body.transform);
                Obj(card + "Prop", body.transform, false);
            }
            Obj("Walking", model.transform, false);
            // Models and world copies are added in card order, so index i of both lists belongs to
            // the same card.
            controller.models.Add(model);
            controller.world.Add(Obj(card, prefabs.transform, tag: "world"));
        }

        var ui = UI(narration);
        ui.marker_IMG = Obj("MarkerHint");
        ui.speak_ON_BTN = Obj("SpeakOn", active: false);
        ui.speak_OFF_BTN = Obj("SpeakOff", active: false);
        ui.speak_ON_BTN.AddComponent<Image>().sprite = new Sprite { name = "speaker" };
        ui.speak_OFF_BTN.AddComponent<Image>().sprite = new Sprite { name = "speaker muted" };
        ui.videoRecordingStart = Obj("RecordStart", active: false);
        ui.videoRecordingStop = Obj("RecordStop", active: false);
        ui.videoRecordingIndicator = Obj("RecordIndicator", active: false);
        Obj("Hebrew");
        Obj("English");

        var particles = Obj("Particle").AddComponent<Particle_Manager>();
        // The swim marker sits under the inactive Prefabs object; its position object is at height
        // 0.5 and 0.1 along z.
        particles.particle_Swim = Obj("SwimMarker", prefabs.transform);
        particles.particle_Swim_Pos = Obj("SwimMarkerPos", at: new Vector3(0, 0.5f, 0.1f));
    }

    // Sea: each card's target holds the Interaction, whose child 0 is the animal.
    public static void Sea()
    {
        ARCamera();
        // Water's top is at y 0 like Ground's. The iceland box spans x and z from 5 to 7 and y
        // from -0.5 to 0.5, so a tap at (600, 600) hits its top at height 0.5 before the water.
        Solid("Water", new Vector3(0, -0.05f, 0), new Vector3(20, 0.1f, 20));
        Solid("icelandground", new Vector3(6, 0, 6), new Vector3(2, 1, 2));
        // Each card name is the TrackableName and the prefix of its child objects' names.
        foreach (var (card, animalName) in new[] { ("seahorse", "SeahorseAnimal"), ("watergirl", "WatergirlAnimal"), ("new_dolphin", "DolphinAnimal"), ("crocodile", "CrocoDileAnimal"), ("pirate_dolphin", "PirateDolphinAnimal") })
        {
            var target = Obj(card);
            target.AddComponent<ImageTargetBehaviour>().TrackableName = card;
            var holder = Obj(card + "Interaction", target.transform);
            var interaction = holder.AddComponent<Interaction>();
            // The animal is made before any other child of the holder, which keeps it at child 0
            // as the Interaction needs; everything else of the animal goes under it.
            var animal = interaction.animalObject = Obj(animalName, holder.transform);
            // The first state, named after the card, lasts 2 s; both Back states last 1 s.
            Animator(animal, (card, 2), (card + "Back", 1), (card + "BackNew", 1));
            var body = Obj("Body", animal.transform);
            if (card == "watergirl") Animator(body, ("openup", 1), ("swim", 1));
            if (card == "new_dolphin") Animator(body, ("Take 001", 1));
            if (card == "crocodile")
            {
                Animator(body, ("JumpinChair", 1), ("Ice-Cream", 1), ("Return", 1), ("idle", 1));
                interaction.Crocodilemsg = Obj("Crocodilemsg", holder.transform, false);
                interaction.CrocodileDndMsg = Obj("CrocodileDndMsg", holder.transform, false);
                interaction.ParticleRef = Obj("ParticleRef", holder.transform);
            }
            else
            {
                // Three route points in the holder's local space for every animal but the
                // crocodile, which gets message and particle objects instead.
                foreach (var at in new[] { new Vector3(3, 0, 3), new Vector3(-3, 0, 3), new Vector3(0, 0, -3) })
                    interaction.routePoints.Add(Obj("RoutePoint", holder.transform, at: at).transform);
            }
            // World and quad hang under the target rather than the holder, and start inactive.
            interaction.animalWorld = Obj(card + "World", target.transform, false);
            interaction.quadRefernce = Obj(card + "Quad", target.transform, false);
            interaction.message = Obj(card + "Message", holder.transform, false);
            // Home is one unit back along z from the holder.
            interaction.homePos = Obj("Home", holder.transform, at: new Vector3(0, 0, -1)).transform;
            interaction.audioSource = holder.AddComponent<AudioSource>();
            (interaction.moveSpeed, interaction.rotateSpeed, interaction.minDistance) = (2, 2, 0.1f);
        }
        UI(Music());
    }

    // The components that no named scene holds: WayPoints, Player, navmesh and 002_part's PinchZoom.
    public static void Components()
    {
        ARCamera();
        // Centred half a unit down and one unit thick, the floor's top is at y 0.
        Solid("Floor", new Vector3(0, -0.5f, 0), new Vector3(400, 1, 400));

        var path = Obj("path");
        // Four waypoints at the corners of a 4 by 4 square around (0, 0, 20); the Leopard starts
        // just outside it at (-3, 0, 17).
        foreach (var at in new[] { new Vector3(-2, 0, 18), new Vector3(2, 0, 18), new Vector3(2, 0, 22), new Vector3(-2, 0, 22) })
            Obj("WayPoint", path.transform, at: at);
        var walker = Obj("Leopard", at: new Vector3(-3, 0, 17));
        walker.AddComponent<MeshRenderer>();
        walker.AddComponent<Animation>().AddClip(new AnimationClip(), "Walk Cycle");
        // The list is sized to the path's child count, four, and every entry starts null.
        walker.AddComponent<WayPoints>().wayPointList = new Transform[path.transform.childCount];
        Obj("Small Leopard", at: new Vector3(0, 0, 25)).AddComponent<Animation>().AddClip(new AnimationClip(), "Headmovementsmall");

        // At height 1 with the default controller height of 2, the player's bottom is at y 0,
        // right on the floor's top.
        var player = Obj("Player", tag: "Player", at: new Vector3(-20, 1, 0));
        player.AddComponent<CharacterController>();
        player.AddComponent<Player>();

        var prefabs = Obj("Prefabs", active: false);
        var nav = Obj("NavMesh");
        nav.AddComponent<Animation>();
        var navmesh = nav.AddComponent<navmesh>();
        // The target is 5 units along z from the tiger, which starts with Resting active and
        // Moving inactive.
        navmesh.target = Obj("Target", at: new Vector3(20, 0, 5));
        var tiger = Obj("Tiger", at: new Vector3(20, 0, 0));
        tiger.AddComponent<NavMeshAgent>();
        Obj("Resting", tiger.transform);
        Obj("Moving", tiger.transform, false);
        navmesh.models.Add(tiger);
        navmesh.world.Add(Obj("Tiger", prefabs.transform, tag: "World"));
        Obj("Plane", at: new Vector3(20, 0, 0));

        Obj("PinchZoom", at: new Vector3(0, 0, -20)).AddComponent<PinchZoom>();
    }
}
