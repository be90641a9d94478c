/*
 * Drives a marker-triggered animal scene: when a tracked marker is found, the matching animal
 * model is activated, its narration clip is loaded and played, and its animator starts in the idle
 * state. While tracking is on, every frame reads the narration's playback time and shows or hides
 * that animal's props at fixed seconds. A tap on ground geometry pauses the narration and sends
 * the animal there on its NavMeshAgent; on arrival the narration and idle animation resume where
 * they stopped. When the narration ends, birds wander between random route points. Losing the
 * marker saves the animation position, pauses audio and hides the model and every prop.
 */
using HedgehogTeam.EasyTouch;
using System;
using System.Collections;
using System.Collections.Generic;
using Vuforia;
using UnityEngine;
using System.Linq;
using UnityEngine.SceneManagement;
using UnityEngine.AI;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Holds all per-animal state in one component: the current model, its Animator, NavMeshAgent and
/// narration AudioSource are swapped by TargetFound and read by Update, the coroutines and
/// TargetLost.
/// </summary>
public class Controller : MonoBehaviour
{
    public Animation animationRun;
    /// <summary>
    /// Candidate animal objects, matched against the marker name by GameObject name; each needs an
    /// Animator on child 0, a NavMeshAgent and a Zoom_rotate on the root.
    /// </summary>
    public List<GameObject> models = new List<GameObject>();
    /// <summary>
    /// Prefabs matched by name in TargetFound; each match is instantiated under the scene object
    /// named "Ground".
    /// </summary>
    public List<GameObject> world = new List<GameObject>();
    /// <summary>
    /// Destinations for bird roaming after the narration has ended; getRandomPoints needs at least
    /// one entry.
    /// </summary>
    public List<Transform> routePoints = new List<Transform>();

    public List<string> animClips = new List<string>();
    public List<AnimationClip> animClips2 = new List<AnimationClip>();

    public Animator animatorController;

    public GameObject audioSource;
    public GameObject lastModel;
    public GameObject player;

    /// <summary>
    /// Selects the bird behaviour: take-off and landing animations around moves, bird-only prop
    /// hiding, and roaming once the narration is over.
    /// </summary>
    public bool Bird;
    public bool isRun;

    private Vector3 destinationPosition;
    private Vector3 destinationPositionStart;
    private Particle_Manager particle_controller;

    public NavMeshAgent agent;
    /// <summary>
    /// Result of the last ground raycast made on a tap in Update.
    /// </summary>
    private RaycastHit hitdist;
    public bool isMovePlayer;
    public bool isAnimationChange;

    public GameObject target;
    private Vector3 targetPoint;
    private bool isclick;

    /// <summary>
    /// Reset to zero in Start.
    /// </summary>
    public int animationClipIndex;

    public GameObject weddingImage;
    public GameObject FoxE;
    public GameObject RabbitE;
    public GameObject SnakeE;
    public GameObject DoveGameObject;
    public GameObject PeaHen;
    public GameObject Banana;
    public GameObject Banana1;
    public GameObject Strawberry;
    public GameObject KiwiFruits;
    public GameObject Apple;
    public GameObject flower1;
    public GameObject flower2;
    public GameObject flower3;
    public GameObject Rat;
    public GameObject CheetahChlid;
    public GameObject DogOFFox;
    public GameObject HumanMale;
    public GameObject monkeybanana;
    public GameObject monkey1banana;
    public GameObject monkeybananachild;
    public GameObject grapes;
    public GameObject strawberryDove;
    public GameObject GroundPlatform;
    public GameObject Owl_Cat;
    public GameObject Owl_Rat;

    
    /// <summary>
    /// Static gate for all of Update: while false, no prop timing, arrival check or tap handling
    /// runs.
    /// </summary>
    public static bool isTrack;
    /// <summary>
    /// Sets the initial flags and looks up the UIHandler, whose namee value is the Resources folder
    /// for narration clips, and the Particle_Manager.
    /// </summary>
    private void Start()
    {
        SameMarker = true;
        clicknotallow = true;

        cubecontrol = true;
        animalCheck = false;
        poTempObj = null;
        poTempEventsystem = false;
        uihandler = FindObjectOfType<UIHandler>();
        destinationPosition = Vector3.zero;
        particle_controller = FindObjectOfType<Particle_Manager>();
        animationClipIndex = 0;
        timer = 0;

        audiostop = false;
    }

    /// <summary>
    /// Sends the agent back to the last tapped ground point, stored in destinationPosition, and
    /// resumes it; any exception, such as an agent that is missing or not on a NavMesh, is
    /// swallowed.
    /// </summary>
    public void IsTrackAfterCall()
    {
        try
        {

            agent.SetDestination(destinationPosition);
            agent.Resume();
        }
        catch
        {

        }
    }
    /// <summary>
    /// Saved position of the "Idel" state, in normalized time, so idle can resume at that point
    /// after a move or a lost marker; set to 1 by roaming and by narration end, 0 after a model
    /// switch.
    /// </summary>
    public float normalizedTimeIdelAnimator;
    private UIHandler uihandler;
    /// <summary>
    /// Counts seconds after a ground tap; while istimerstart is true Update skips the arrival
    /// check, and after 2 seconds the flag clears.
    /// </summary>
    public float timer;
    /// <summary>
    /// Two meanings: the narration time saved when a tap paused it, or the full clip length right
    /// after a model switch; a value above zero with stop_audio false makes audio play again.
    /// </summary>
    public float length_sound;
    public bool istimerstart = false;
    /// <summary>
    /// Index of the previous random route point, so getRandomPoints does not choose the same one
    /// twice in a row.
    /// </summary>
    int lastRandom;
    /// <summary>
    /// poTempObj holds the UI object that took the last tap; while it is set Update ignores further
    /// taps.
    /// </summary>
    public bool poTempEventsystem;
    public GameObject poTempObj;
    /// <summary>
    /// Runs 0.1 s after a tap landed on a selected UI object (scheduled by Invoke in Update),
    /// clearing poTempObj so later taps are handled again.
    /// </summary>
    private void WaitForEventSystem()
    {
        poTempObj = null;
        Debug.Log(poTempObj + " ....In Reeeeee..PoTemp.. ");
    }
    /// <summary>
    /// Picks a roaming destination for a bird whose narration is over and starts the run animation
    /// from its first frame.
    /// </summary>
    void getRandomPoints()
    {
        // Marks the narration as finished and puts the saved idle position at the end, so a later
        // resume does not replay part of it.
        normalizedTimeIdelAnimator = 1;
        stop_audio = true;
        int index = UnityEngine.Random.Range(0, routePoints.Count);
        // A repeat of the last index is drawn again by recursion. Example: 3 points, lastRandom 1,
        // draw 1 → draw again until 0 or 2. With a single point the Count > 1 test fails, so index
        // 0 is accepted.
        if (index == lastRandom && routePoints.Count > 1)
        {
            Debug.Log("if same as last");
            getRandomPoints();
            return;
        }
        else
        {
            lastRandom = index;
        }
        // The agent is enabled before SetDestination, since other paths may have left it disabled.
        agent.enabled = true;
        agent.SetDestination(routePoints[index].position);
        animatorController.Play("Run", 0, 0f);
    }
    /// <summary>
    /// Called by Update once the agent is within 0.8 units of a tapped point. A roaming bird just
    /// gets its next destination; otherwise the model's visual child is shown again, the move ends,
    /// birds land, other animals go back to idle at the saved position, and the narration resumes
    /// from the paused time.
    /// </summary>
    public void AnimalsReachedTargerPosition()
    {
        Debug.Log("<color=red> Stop  ...</color>");
        if (stop_audio && Bird)
        {
            Debug.Log("Raach Distenation");
            getRandomPoints();
            animatorController.Play("Run", 0, 0f);
        }
        else
        {
            lastModel.transform.GetChild(0).gameObject.SetActive(true);
            isMovePlayer = false;
            Debug.Log("vvv....." + length_sound);
            if (Bird)
            {
                Debug.Log("hiii");
                StartCoroutine(waitforland());
            }
            else
            {
                animatorController.Play("Idel", 0, normalizedTimeIdelAnimator);
                Debug.Log("normatlkiation call 4++++" + normalizedTimeIdelAnimator);
            }
            // length_sound holds the time stored by the tap handler, so the narration continues
            // from the second it was paused instead of restarting.
            if (length_sound > 0 && !stop_audio)
            {
                audioSource.GetComponent<AudioSource>().time = length_sound;
                audioSource.GetComponent<AudioSource>().Play();
                Debug.Log("1..........." + audioSource.GetComponent<AudioSource>().time);
            }

            // Removes any scene object named "move" once the animal has arrived.
            if (GameObject.Find("move") != null)
            {
                Destroy(GameObject.Find("move").gameObject);
            }
        }

    }
    /// <summary>
    /// True when the last TargetFound was for the model already current, false after a switch to
    /// another model; TargetLost reads it.
    /// </summary>
    public bool SameMarker;
    bool animalCheck;
    public string tempModelName;
    bool cubecontrol;

    bool audiostop;
    bool sound_finish;

    bool clicknotallow;
    /// <summary>
    /// Each frame while isTrack is set: runs the prop timeline of the current narration clip, then
    /// checks arrival and narration end, then handles ground taps. All of it is inside a try with
    /// an empty catch, so an exception ends the frame silently and the steps after the failing one
    /// wait for the next frame.
    /// </summary>
    void Update()
    {
        try
        {
            if (isTrack)
            {
                // Name and whole-second length of the current clip; audiolength is truncated, e.g.
                // a 30.7 s clip gives 30.
                audioName = audioSource.transform.GetComponent<AudioSource>().clip.name;
                audiolength = (int)audioSource.transform.GetComponent<AudioSource>().clip.length;
                // Most timeline checks cast the playback time to int, so a test such as == 27 is
                // true for every frame between 27.0 and 27.99 s and sets the same state again on
                // each of them.
                if (audioSource.transform.GetComponent<AudioSource>().clip.name == "Monkey")
                {
                    if ((int)audioSource.transform.GetComponent<AudioSource>().time == 1)
                    {
                        monkeybanana.SetActive(false);
                        monkey1banana.SetActive(false);
                    }
                    if ((int)audioSource.transform.GetComponent<AudioSource>().time == 27)
                    {
                        monkeybanana.SetActive(true);
                        monkey1banana.SetActive(true);
                    }
                    if ((int)audioSource.transform.GetComponent<AudioSource>().time >= 1 && (int)audioSource.transform.GetComponent<AudioSource>().time <= 25)
                    {
                        monkeybananachild.SetActive(true);
                    }
                    if (isMovePlayer)
                    {
                        monkeybananachild.SetActive(false);
                    }
                }
                // Props of one animal are hidden when another clip is loaded. Ground-animal props
                // are only hidden when Bird is false and bird props only when Bird is true, so
                // which prop set gets reset depends on the mode.
                if (audioSource.transform.GetComponent<AudioSource>().clip.name != "Cheetah" && !Bird)
                {
                    CheetahChlid.SetActive(false);
                }
                if (audioSource.transform.GetComponent<AudioSource>().clip.name == "Cheetah")
                {
                    if ((int)audioSource.transform.GetComponent<AudioSource>().time == 1)
                    {
                        CheetahChlid.SetActive(false);
                    }
                    if ((int)audioSource.transform.GetComponent<AudioSource>().time == 60)
                    {
                        CheetahChlid.SetActive(true);

                    }
                    if ((int)audioSource.transform.GetComponent<AudioSource>().time == 77)
                    {
                        CheetahChlid.SetActive(false);

                    }
                }
                if (audioSource.transform.GetComponent<AudioSource>().clip.name != "Fox" && !Bird)
                {
                    DogOFFox.SetActive(false);
                    HumanMale.SetActive(false);
                }
                if (audioSource.transform.GetComponent<AudioSource>().clip.name == "Fox")
                {
                    if ((int)audioSource.transform.GetComponent<AudioSource>().time == 1)
                    {
                        DogOFFox.SetActive(false);
                        HumanMale.SetActive(false);
                    }
                    if ((int)audioSource.transform.GetComponent<AudioSource>().time == 17)
                    {
                        HumanMale.SetActive(true);
                    }
                    if ((int)audioSource.transform.GetComponent<AudioSource>().time == 21)
                    {
                        DogOFFox.SetActive(true);
                    }
                    if ((int)audioSource.transform.GetComponent<AudioSource>().time == 30)
                    {
                        DogOFFox.SetActive(false);
                        HumanMale.SetActive(false);
                    }
                }
                if (audioSource.transform.GetComponent<AudioSource>().clip.name != "Parrot" && Bird)
                {
                    Strawberry.SetActive(false);
                    Banana.SetActive(false);
                    Banana1.SetActive(false);
                    Apple.SetActive(false);
                }
                if (audioSource.transform.GetComponent<AudioSource>().clip.name != "Hummingbrid" && Bird)
                {
                    flower1.SetActive(false);
                    flower2.SetActive(false);
                    flower3.SetActive(false);
                }
                if (audioSource.transform.GetComponent<AudioSource>().clip.name != "Monkey" && !Bird)
                {
                    monkeybanana.SetActive(false);
                    monkey1banana.SetActive(false);
                }
                if (audioSource.transform.GetComponent<AudioSource>().clip.name != "Eagle" && Bird)
                {
                    SnakeE.SetActive(false);
                    FoxE.SetActive(false);
                    RabbitE.SetActive(false);
                    Rat.SetActive(false);
                }
                if (audioSource.transform.GetComponent<AudioSource>().clip.name == "Eagle")
                {
                    // The Eagle props use float windows of 0.2 to 0.3 s instead of whole seconds,
                    // so Rat, RabbitE and FoxE appear in turn a fraction of a second apart; at 21
                    // s or on a move all four are hidden again.
                    if (audioSource.transform.GetComponent<AudioSource>().time >= 16f && audioSource.transform.GetComponent<AudioSource>().time <= 16.3f)
                    {
                        Rat.SetActive(true);
                    }
                    if (audioSource.transform.GetComponent<AudioSource>().time >= 16.6f && audioSource.transform.GetComponent<AudioSource>().time <= 16.8f)
                    {
                        RabbitE.SetActive(true);
                    }
                    if (audioSource.transform.GetComponent<AudioSource>().time >= 17.2f && audioSource.transform.GetComponent<AudioSource>().time <= 17.5f)
                    {
                        FoxE.SetActive(true);
                    }
                    if ((int)audioSource.transform.GetComponent<AudioSource>().time == 19)
                    {
                        SnakeE.SetActive(true);
                    }
                    if ((int)audioSource.transform.GetComponent<AudioSource>().time == 21 || isMovePlayer)
                    {
                        SnakeE.SetActive(false);
                        FoxE.SetActive(false);
                        RabbitE.SetActive(false);
                        Rat.SetActive(false);
                    }
                }
                if (audioSource.transform.GetComponent<AudioSource>().clip.name != "Dove" && Bird)
                {
                    DoveGameObject.SetActive(false);
                    strawberryDove.SetActive(false);
                    grapes.SetActive(false);
                }
                if (audioSource.transform.GetComponent<AudioSource>().clip.name == "Dove")
                {
                    if ((int)audioSource.transform.GetComponent<AudioSource>().time == 0)
                    {
                        DoveGameObject.SetActive(false);
                        strawberryDove.SetActive(false);
                        grapes.SetActive(false);

                    }
                    if ((int)audioSource.transform.GetComponent<AudioSource>().time == 2)
                    {
                        weddingImage.SetActive(true);
                    }
                    // Props are also hidden while isMovePlayer is set, so a tap that moves the
                    // animal clears them even in the middle of their time window.
                    if ((int)audioSource.transform.GetComponent<AudioSource>().time == 4 || isMovePlayer)
                    {
                        weddingImage.SetActive(false);
                    }
                    if ((int)audioSource.transform.GetComponent<AudioSource>().time == 7)
                    {
                        DoveGameObject.SetActive(true);
                        DoveGameObject.GetComponent<Animation>().Play();

                    }
                    if ((int)audioSource.transform.GetComponent<AudioSource>().time == 11 || isMovePlayer)
                    {

                        DoveGameObject.SetActive(false);

                    }
                    if ((int)audioSource.transform.GetComponent<AudioSource>().time == 24)
                    {
                        strawberryDove.SetActive(true);
                        // Props are placed at fixed local positions each time they are shown,
                        // relative to their parents.
                        strawberryDove.transform.localPosition = new Vector3(-0.3f, 0.936f, -0.704f);

                    }
                    if ((int)audioSource.transform.GetComponent<AudioSource>().time == 25)
                    {
                        grapes.SetActive(true);
                        grapes.transform.localPosition = new Vector3(0.2f, 1f, -0.9f);

                    }
                }
                if (audioSource.transform.GetComponent<AudioSource>().clip.name == "Raven")
                {
                    Debug.Log("reven");
                    if ((int)audioSource.transform.GetComponent<AudioSource>().time == 0)
                    {
                        // The Raven and Kiwi props are not fields: for the model with that name,
                        // child 1 of its child 0 is toggled.
                        foreach (var obj in models)
                        {
                            if (obj.name.Equals("Raven"))
                            {
                                obj.transform.GetChild(0).transform.GetChild(1).transform.gameObject.SetActive(false);
                            }

                        }
                    }

                    if ((int)audioSource.transform.GetComponent<AudioSource>().time >= 6 && (int)audioSource.transform.GetComponent<AudioSource>().time <= 25)
                    {
                        foreach (var obj in models)
                        {
                            if (obj.name.Equals("Raven"))
                            {
                                obj.transform.GetChild(0).transform.GetChild(1).transform.gameObject.SetActive(true);
                            }

                        }
                    }
                    if ((int)audioSource.transform.GetComponent<AudioSource>().time == 26)
                    {
                        foreach (var obj in models)
                        {
                            if (obj.name.Equals("Raven"))
                            {
                                obj.transform.GetChild(0).transform.GetChild(1).transform.gameObject.SetActive(false);
                            }

                        }
                    }
                    if (isMovePlayer)
                    {
                        foreach (var obj in models)
                        {
                            if (obj.name.Equals("Raven"))
                            {
                                obj.transform.GetChild(0).transform.GetChild(1).transform.gameObject.SetActive(false);
                            }

                        }
                    }

                }
                if (audioSource.transform.GetComponent<AudioSource>().clip.name == "Kiwi")
                {
                    Debug.LogError("kiwi ------");
                    if ((int)audioSource.transform.GetComponent<AudioSource>().time == 0)
                    {
                        foreach (var obj in models)
                        {
                            if (obj.name.Equals("Kiwi"))
                            {
                                obj.transform.GetChild(0).transform.GetChild(1).transform.gameObject.SetActive(false);
                            }

                        }
                    }

                    if ((int)audioSource.transform.GetComponent<AudioSource>().time >= 10 && (int)audioSource.transform.GetComponent<AudioSource>().time <= 15)
                    {
                        foreach (var obj in models)
                        {
                            if (obj.name.Equals("Kiwi"))
                            {
                                obj.transform.GetChild(0).transform.GetChild(1).transform.gameObject.SetActive(true);
                            }

                        }
                    }
                    // At 15 s both the >= 10 && <= 15 test above and this one hold, so the Kiwi
                    // prop is switched on and then off in the same frame; the later check wins.
                    if ((int)audioSource.transform.GetComponent<AudioSource>().time == 15 || isMovePlayer)
                    {
                        foreach (var obj in models)
                        {
                            if (obj.name.Equals("Kiwi"))
                            {
                                obj.transform.GetChild(0).transform.GetChild(1).transform.gameObject.SetActive(false);
                            }

                        }
                    }

                }

                if (audioSource.transform.GetComponent<AudioSource>().clip.name == "Peacock")
                {
                    if ((int)audioSource.transform.GetComponent<AudioSource>().time == 10)
                    {
                        PeaHen.SetActive(true);
                    }
                    if ((int)audioSource.transform.GetComponent<AudioSource>().time == 13 || isMovePlayer)
                    {
                        PeaHen.SetActive(false);
                    }
                }

                if (audioSource.transform.GetComponent<AudioSource>().clip.name == "Parrot")
                {
                    if ((int)audioSource.transform.GetComponent<AudioSource>().time == 1)
                    {
                        Apple.SetActive(false);
                        Strawberry.SetActive(false);
                        Banana.SetActive(false);
                        Banana1.SetActive(false);
                    }
                    if ((int)audioSource.transform.GetComponent<AudioSource>().time == 7)
                    {
                        Apple.SetActive(true);
                        Apple.transform.localPosition = new Vector3(0.29f, 1F, -0.737f);

                    }
                    if ((int)audioSource.transform.GetComponent<AudioSource>().time == 14)
                    {
                        Strawberry.SetActive(true);
                        Banana.SetActive(true);
                        Banana1.SetActive(true);
                        Banana.transform.localPosition = new Vector3(-0.5f, 1f, -0.09f);
                        Banana1.transform.localPosition = new Vector3(-0.1f, 1, -0.6f);
                        Strawberry.transform.localPosition = new Vector3(0.25f, 1, -0.704f);
                    }
                }
                if (audioSource.transform.GetComponent<AudioSource>().clip.name == "Hummingbrid")
                {
                    if ((int)audioSource.transform.GetComponent<AudioSource>().time == 1)
                    {
                        flower1.SetActive(false);
                        flower2.SetActive(false);
                        flower3.SetActive(false);
                    }
                    if ((int)audioSource.transform.GetComponent<AudioSource>().time == 16)
                    {
                        flower1.SetActive(true);
                        flower2.SetActive(true);
                        flower3.SetActive(true);
                        flower1.GetComponent<Animation>().Play();
                        flower2.GetComponent<Animation>().Play();
                        flower3.GetComponent<Animation>().Play();
                    }



                }
                if (audioSource.transform.GetComponent<AudioSource>().clip.name == "Owl")
                {
                    // Because of the int cast, the Owl windows 5–6 and 7–8 each last two whole
                    // seconds, from 5.0 to 6.99 s and from 7.0 to 8.99 s.
                    if ((int)audioSource.transform.GetComponent<AudioSource>().time >= 5 && (int)audioSource.transform.GetComponent<AudioSource>().time <= 6)
                    {
                        Owl_Cat.SetActive(true);
                    }
                    if ((int)audioSource.transform.GetComponent<AudioSource>().time >= 7 && (int)audioSource.transform.GetComponent<AudioSource>().time <= 8)
                    {
                        Owl_Rat.SetActive(true);
                    }
                    if ((int)audioSource.transform.GetComponent<AudioSource>().time == 9 || isMovePlayer)
                    {
                        Owl_Cat.SetActive(false);
                        Owl_Rat.SetActive(false);
                    }
                }
                // After a model switch length_sound is the positive clip length, so this only
                // fires while it is zero or less.
                if (length_sound <= 0)
                {
                    isAnimationChange = true;
                }
                // Arrival for a tapped move: a complete path, no more than 0.8 units left, a tap
                // pending (isclick) and the 2 s guard over. isclick is cleared so arrival is
                // handled once per tap.
                if (agent.pathStatus == NavMeshPathStatus.PathComplete && agent.remainingDistance <= 0.8f && isclick && !istimerstart)
                {
                    Debug.Log($"animal reached function ");
                    AnimalsReachedTargerPosition();
                    isclick = false;
                    Debug.Log("1 call 1++++" + normalizedTimeIdelAnimator);
                }
                // Roaming birds get a new point every time they come within 0.8 units, with no tap
                // needed.
                if (agent.pathStatus == NavMeshPathStatus.PathComplete
                        && agent.remainingDistance <= 0.8f && stop_audio && Bird)
                {
                    getRandomPoints();

                    animatorController.Play("Run", 0, 0f);
                }

                // The guard timer starts at a ground tap and releases the arrival check after just
                // over 2 s; the timer goes back to 0 for the next tap.
                if (istimerstart == true)
                {
                    timer = timer + Time.deltaTime;
                    if (timer > 2f)
                    {
                        timer = 0f;
                        istimerstart = false;

                    }
                }

                // The narration counts as over while the whole-second time equals the truncated
                // length, e.g. from 30.0 to 30.99 s of a 30.7 s clip; a bird starts roaming the
                // first time, as stop_audio then blocks this branch.
                if ((int)audioSource.transform.GetComponent<AudioSource>().time == audiolength && Bird && !stop_audio)
                {
                    stop_audio = true;
                    getRandomPoints();

                    animatorController.Play("Run", 0, 0f);
                }
                // Any animal marks its narration as over and puts the saved idle position at its
                // end.
                if ((int)audioSource.transform.GetComponent<AudioSource>().time == audiolength)
                {
                    stop_audio = true;
                    normalizedTimeIdelAnimator = 1;
                }

                // Tap handling runs on mouse-button release, and only while no UI tap is pending.
                if (Input.GetMouseButtonUp(0) && poTempObj == null && clicknotallow)
                {
                    // A tap that selected a UI element is not treated as a ground tap; poTempObj
                    // blocks taps until WaitForEventSystem clears it 0.1 s later.
                    poTempObj = EventSystem.current.currentSelectedGameObject;
                    if (poTempObj != null)
                    {
                        Invoke("WaitForEventSystem", 0.1f);
                    }
                    else
                    {
                        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                        Debug.Log("Click,,,,,,,,,,");
                        if (Physics.Raycast(ray, out hitdist))
                        {
                            // Only colliders tagged "Ground" start a move; any other hit does
                            // nothing.
                            if (hitdist.collider.tag.Equals("Ground"))
                            {
                                Debug.Log("Ground  Click,,,,,,,,,,");
                                istimerstart = true;
                                isclick = true;
                                isMovePlayer = true;
                                targetPoint = hitdist.point;
                                targetPoint.x = hitdist.point.x;
                                // targetPoint keeps the tapped x and z but the y of this
                                // controller, putting it at the controller's height.
                                targetPoint.y = transform.position.y;
                                targetPoint.z = hitdist.point.z;
                                // Kept for IsTrackAfterCall, which restarts the move toward this
                                // point.
                                destinationPosition = hitdist.point;
                                agent.enabled = true;

                                agent.SetDestination(hitdist.point);
                                // Only an idle state records its position; if the model is already
                                // running, the earlier saved value stays.
                                if (animatorController.GetCurrentAnimatorStateInfo(0).IsName("Idel"))
                                {
                                    normalizedTimeIdelAnimator = animatorController.GetCurrentAnimatorStateInfo(0).normalizedTime;
                                    Debug.Log("anim time ---   " + normalizedTimeIdelAnimator);
                                }

                                // The narration is paused at its current time and that time is
                                // saved so arrival can resume from it.
                                length_sound = audioSource.GetComponent<AudioSource>().time;
                                Debug.Log("3..........." + audioSource.GetComponent<AudioSource>().time);
                                audioSource.GetComponent<AudioSource>().Pause();
                                // Birds other than Kiwi take off through waitforfly first; Kiwi
                                // and every ground animal go straight into the Run state.
                                if (Bird)
                                {
                                    if (audioSource.transform.GetComponent<AudioSource>().clip.name == "Kiwi")
                                    {
                                        animatorController.Play("Run", 0, 0f);
                                    }
                                    else
                                    {
                                        StartCoroutine(waitforfly());
                                    }
                                }
                                else
                                {
                                    animatorController.Play("Run", 0, 0f);
                                }

                                Debug.Log("<color=green> Run....</color> ");

                            }
                        }
                    }
                }

            }
        }
        catch
        {

        }
    }
    float timest;
    /// <summary>
    /// Take-off for a bird move: while the narration is still running, plays "Pickup" and waits for
    /// the length of the animator clip with that exact name (0 if there is none) before switching
    /// to "Run". When stop_audio is set it waits zero seconds and goes straight to "Run".
    /// </summary>
    IEnumerator waitforfly()
    {
        timest = 0;
        if (!stop_audio)
        {
            animatorController.Play("Pickup", 0, 0f);
            AnimationClip[] clips = animatorController.runtimeAnimatorController.animationClips;
            foreach (AnimationClip c in clips)
            {
                if (c.name == "Pickup")
                {
                    timest = c.length;
                }
            }
        }
        yield return new WaitForSeconds(timest);
        animatorController.Play("Run", 0, 0f);
    }
    /// <summary>
    /// Landing at the end of a bird move: while the narration is still running, plays "Landing",
    /// waits that clip's length, then returns to "Idel" at the saved position; with the narration
    /// over it plays "Run" at once.
    /// </summary>
    IEnumerator waitforland()
    {
        if (!stop_audio)
        {
            Debug.Log($"ama na avu joea");
            animatorController.Play("Landing", 0, 0f);
            timest = 0;
            AnimationClip[] clips = animatorController.runtimeAnimatorController.animationClips;
            foreach (AnimationClip c in clips)
            {
                if (c.name == "Landing")
                {
                    timest = c.length;
                }
            }
            yield return new WaitForSeconds(timest);
            Debug.Log("2-- 1++++" + normalizedTimeIdelAnimator);
            animatorController.Play("Idel", 0, normalizedTimeIdelAnimator);
        }
        else
        {
            animatorController.Play("Run", 0, 0f);
        }
    }

    string audioName;
    int audiolength;
    /// <summary>
    /// True once the current narration has reached its end; TargetLost sets it back to false, and
    /// TargetFound sets it again when the audio is not playing and the saved idle position is at
    /// 0.98 or more.
    /// </summary>
    bool stop_audio;
    /// <summary>
    /// Called with the name of the marker that was found. It shows the platform, instantiates
    /// matching world prefabs, then either switches to a new model or resumes the current one, and
    /// finally restarts the narration if there is any left to play. lastModel must already refer to
    /// an object, as its name is read before any switch.
    /// </summary>
    public void TargetFound(string modelname)
    {

        if (GroundPlatform.gameObject != null)
        {
            GroundPlatform.SetActive(true);
        }
        Debug.Log($"Model name {modelname}");
        Debug.Log(modelname + "Last Model .." + lastModel);

        // Every world entry with a matching name gets a new instance at scale 0.8 under "Ground".
        foreach (var obj in world)
        {
            if (obj.name.Equals(modelname))
            {
                GameObject instance = Instantiate(obj.gameObject, new Vector3(0, 0, 0), Quaternion.identity);
                instance.transform.parent = GameObject.Find("Ground").transform;
                instance.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
            }
        }

        // A different marker: the old model has its visual child re-enabled and its local position
        // and rotation reset before the new one is picked up.
        if (lastModel.name != modelname)
        {
            SameMarker = false;
            Debug.Log("-----------------Other---------------------------------------");
            isMovePlayer = false;
            isAnimationChange = false;
            lastModel.transform.GetChild(0).gameObject.SetActive(true);
            lastModel.transform.localPosition = new Vector3(0f, 0f, 0.1f);
            lastModel.transform.eulerAngles = new Vector3(0f, 180f, 0f);
            length_sound = 0;
            isRun = false;
            animClips.Clear();

            // For the model whose name matches: its Animator, clips, narration clip, NavMeshAgent
            // and the lastModel and player references all switch to it.
            foreach (var obj in models)
            {
                if (obj.name.Equals(modelname))
                {
                    animatorController = obj.transform.GetChild(0).GetComponent<Animator>();
                    foreach (var item in animatorController.runtimeAnimatorController.animationClips)
                    {
                        animClips2.Add(item);
                    }
                    lastModel = obj.gameObject;
                    // The narration is loaded from Resources at "{uihandler.namee}/{model name}"
                    // and set to start at 0, since length_sound was just reset.
                    AudioClip audioClip = Resources.Load($"{uihandler.namee}/{lastModel.name}") as AudioClip;
                    audioSource.GetComponent<AudioSource>().clip = audioClip;
                    audioSource.GetComponent<AudioSource>().time = length_sound;

                    // length_sound then becomes the clip length, which is above zero, so the block
                    // at the end of the method starts the narration from time 0.
                    length_sound = audioSource.GetComponent<AudioSource>().clip.length;
                    lastModel.SetActive(true);
                    player = obj.gameObject;
                    agent = player.GetComponent<NavMeshAgent>();

                    agent.SetDestination(Vector3.zero);
                }
            }



            // After this loop isRun is true only if the animator has a clip named "Run", since
            // isRun was reset to false above.
            foreach (var item in animatorController.runtimeAnimatorController.animationClips)
            {
                if (item.name.Equals("Run"))
                {
                    isRun = true;
                }
                else if (!isRun)
                {
                    isRun = false;
                }
            }
            // A new model starts idle from the beginning and drops any pending arrival and path.
            normalizedTimeIdelAnimator = 0;
            isclick = false;
            Debug.Log("5..........." + audioSource.GetComponent<AudioSource>().time);
            agent.ResetPath();

            lastModel.transform.localScale = new Vector3(1, 1, 1);
            animatorController.Play("Idel", 0, 0f);
            Debug.Log("3---- call 1++++" + normalizedTimeIdelAnimator);

        }
        else
        {
            // The same marker again: the model is restored, continuing its run if a move was under
            // way, or idling from the position saved by TargetLost.
            Debug.Log("---------same----------");
            SameMarker = true;
            lastModel.SetActive(true);
            lastModel.transform.GetChild(0).gameObject.SetActive(true);
            if (isMovePlayer)
            {
                agent.Resume();
                animatorController.Play("Run", 0, 0);
                Debug.Log("Resume.....");

            }
            else
            {
                animatorController.Play("Idel", 0, normalizedTimeIdelAnimator);
                Debug.Log("normatlkiation call 1++++" + normalizedTimeIdelAnimator);
            }

            // A normalized time of 0.98 or more with no audio playing counts as a finished
            // narration, so a bird starts roaming at once.
            if (!audioSource.GetComponent<AudioSource>().isPlaying
                    && normalizedTimeIdelAnimator >= 0.98f
                    && Bird)
            {
                Debug.Log($"audio finish");
                stop_audio = true;

                getRandomPoints();
            }
            if (!audioSource.GetComponent<AudioSource>().isPlaying && normalizedTimeIdelAnimator >= 0.98f)
            {
                stop_audio = true;
            }
        }

        // Zoom_rotate is on only while the marker is tracked; TargetLost turns it off.
        lastModel.GetComponent<Zoom_rotate>().enabled = true;
        // Resumes the narration from its stored time and restarts idle at the saved position,
        // unless nothing is left to play or the narration was already over.
        if (length_sound > 0 && !stop_audio)
        {
            audioSource.GetComponent<AudioSource>().Play();
            animatorController.Play("Idel", 0, normalizedTimeIdelAnimator);
            Debug.Log("2..........." + audioSource.GetComponent<AudioSource>().time + "....." + normalizedTimeIdelAnimator);
        }
    }
    public bool isZoomTrue;
    /// <summary>
    /// Runs TargetLost for tempModelName, the same as a real tracking loss for that name.
    /// </summary>
    public void CallExplicitlyLost()
    {
        TargetLost(tempModelName);
    }
    /// <summary>
    /// Called with the name of the marker that was lost. It saves the idle position if the animal
    /// is not moving, clears stop_audio so TargetFound can judge it again, stops the agent, pauses
    /// the narration and hides the model, platform and every prop.
    /// </summary>
    public void TargetLost(string modelname)
    {
        if (modelname == "Dove")
        {
            weddingImage.SetActive(false);
        }
        // Both branches do the same thing: the position is saved only when the animal is not
        // moving, so a move in progress keeps the value saved when the tap happened.
        if (SameMarker && animatorController != null && !isMovePlayer)
        {

            normalizedTimeIdelAnimator = animatorController.GetCurrentAnimatorStateInfo(0).normalizedTime;
        }
        else if (!isMovePlayer && animatorController != null)
        {
            normalizedTimeIdelAnimator = animatorController.GetCurrentAnimatorStateInfo(0).normalizedTime;
        }
        stop_audio = false;
        try
        {
            // Removes one object tagged "world" and one named "move"; exceptions from this are
            // swallowed.
            if (GameObject.FindWithTag("world") != null)
            {
                Destroy(GameObject.FindWithTag("world").gameObject);

            }
            if (GameObject.Find("move"))
            {
                Destroy(GameObject.Find("move").gameObject);
            }
        }
        catch
        { }

        if (agent != null && agent.isActiveAndEnabled)
        {
            agent.Stop();
        }

        if (audioSource.gameObject != null)
        {
            audioSource.GetComponent<AudioSource>().Pause();
        }
        if (animatorController != null)
        {
            lastModel.transform.GetChild(0).gameObject.SetActive(false);
        }

        if (lastModel.gameObject != null)
        {
            lastModel.GetComponent<Zoom_rotate>().enabled = false;
        }
        if (lastModel.gameObject != null)
        {
            lastModel.SetActive(false);
        }
        if (GroundPlatform.gameObject!=null)
        {
            GroundPlatform.SetActive(false);
        }
      
        All_object_false();
    }

    /// <summary>
    /// Deactivates every prop field that is currently active, plus the ground platform;
    /// weddingImage is not in this list, and TargetLost hides it itself for the Dove marker.
    /// </summary>
    private void All_object_false()
    {
        if (FoxE.gameObject != null)
        {
            if (FoxE.activeSelf)
            {
                FoxE.SetActive(false);
            }
        }
        if (RabbitE.gameObject != null)
        {
            if (RabbitE.activeSelf)
            {
                RabbitE.SetActive(false);
            }
        }
        if (SnakeE.gameObject != null)
        {
            if (SnakeE.activeSelf)
            {
                SnakeE.SetActive(false);
            }
        }
        if (DoveGameObject.gameObject != null)
        {
            if (DoveGameObject.activeSelf)
            {
                DoveGameObject.SetActive(false);
            }
        }

        if (PeaHen.gameObject != null)
        {
            if (PeaHen.activeSelf)
            {
                PeaHen.SetActive(false);
            }
        }
        if (Banana.gameObject != null)
        {
            if (Banana.activeSelf)
            {
                Banana.SetActive(false);
            }
        }
        if (Banana1.gameObject != null)
        {
            if (Banana1.activeSelf)
            {
                Banana1.SetActive(false);
            }
        }
        if (Strawberry.gameObject != null)
        {
            if (Strawberry.activeSelf)
            {
                Strawberry.SetActive(false);
            }
        }
        // KiwiFruits is only ever turned off, here.
        if (KiwiFruits.gameObject != null)
        {
            if (KiwiFruits.activeSelf)
            {
                KiwiFruits.SetActive(false);
            }
        }
        if (Apple.gameObject != null)
        {
            if (Apple.activeSelf)
            {
                Apple.SetActive(false);
            }
        }
        if (flower1.gameObject != null)
        {
            if (flower1.activeSelf)
            {
                flower1.SetActive(false);
            }
        }
        if (flower2.gameObject != null)
        {
            if (flower2.activeSelf)
            {
                flower2.SetActive(false);
            }
        }
        if (flower3.gameObject != null)
        {
            if (flower3.activeSelf)
            {
                flower3.SetActive(false);
            }
        }
        if (Rat.gameObject != null)
        {
            if (Rat.activeSelf)
            {
                Rat.SetActive(false);
            }
        }
        if (CheetahChlid.gameObject != null)
        {
            if (CheetahChlid.activeSelf)
            {
                CheetahChlid.SetActive(false);
            }
        }
        if (DogOFFox.gameObject != null)
        {
            if (DogOFFox.activeSelf)
            {
                DogOFFox.SetActive(false);
            }
        }
        if (HumanMale.gameObject != null)
        {
            if (HumanMale.activeSelf)
            {
                HumanMale.SetActive(false);
            }
        }
        if (monkeybanana.gameObject != null)
        {
            if (monkeybanana.activeSelf)
            {
                monkeybanana.SetActive(false);
            }
        }

        if (monkey1banana.gameObject != null)
        {
            if (monkey1banana.activeSelf)
            {
                monkey1banana.SetActive(false);
            }
        }
        if (monkeybananachild.gameObject != null)
        {
            if (monkeybananachild.activeSelf)
            {
                monkeybananachild.SetActive(false);
            }
        }
        if (grapes.gameObject != null)
        {
            if (grapes.activeSelf)
            {
                grapes.SetActive(false);
            }
        }
        if (strawberryDove.gameObject != null)
        {
            if (strawberryDove.activeSelf)
            {
                strawberryDove.SetActive(false);
            }
        }
        
        if (GroundPlatform.gameObject != null)
        {
            if (GroundPlatform.activeSelf)
            {
                GroundPlatform.SetActive(false);
            }
        }

        if (Owl_Cat.gameObject != null)
        {
            if (Owl_Cat.activeSelf)
            {
                Owl_Cat.SetActive(false);
            }
        }

        if (Owl_Rat.gameObject != null)
        {
            if (Owl_Rat.activeSelf)
            {
                Owl_Rat.SetActive(false);
            }
        }
    }
}
