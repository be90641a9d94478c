/*
 * Drives an animal model attached to a Vuforia image target, from its intro when the marker is
 * found to tap-to-move, wandering and a return-home animation. Start registers this component with
 * the parent's TrackableBehaviour, and the status callback routes to OnMarkerFound or
 * OnMarkerLost. Found starts a coroutine chain (sound and intro, then a message) that ends by
 * setting canMove and rotating. Update then steers the animal toward targetPoint, which comes from
 * a tap, a random route point or homePos, and picks the next step on arrival. OnMarkerLost clears
 * all of these flags and stops the coroutines, so the next found event restarts the sequence.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Vuforia;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Interaction : MonoBehaviour, ITrackableEventHandler
{

    public GameObject animalWorld;
    public GameObject animalObject;
    public GameObject quadRefernce;
    public GameObject message, Crocodilemsg, CrocodileDndMsg;
    Ray ray;
    RaycastHit hit;
    /// <summary>
    /// isMovingOnTape makes Update steer toward targetPoint every frame, and isMovingBack decides
    /// what happens after arrival: a homing turn and back animation instead of a new random route
    /// point.
    /// </summary>
    bool isMovingOnTape = false, isMovingBack = false;
    bool isTracked = false;
    bool canMove = false;
    /// <summary>
    /// Set only by OnMarkerLost and cleared by OnMarkerFound, so the intro runs only on a found
    /// event that follows a loss.
    /// </summary>
    bool animationplayed = false;
    /// <summary>
    /// Raised on arrival and at the end of InitailStart, and consumed by Update on a later frame.
    /// </summary>
    bool rotating = false;
    /// <summary>
    /// Kept so a new crocodile tap or OnHome can stop a pending PlayIdle before it changes the
    /// messages or animation.
    /// </summary>
    Coroutine idelCoroutine;


    public Transform homePos;
    /// <summary>
    /// World position taken in OnEnable and restored on each found event, so the animal restarts
    /// from where it was when enabled.
    /// </summary>
    Vector3 initialTransform;
    /// <summary>
    /// Direction vectors blended by rotTimer from 0 to 1 during the homing turn.
    /// </summary>
    Vector3 startRot, endRot;
    float rotTimer = 0;

    public List<Transform> routePoints = new List<Transform>();
    Vector3 targetPoint, _direction, endPos;
    Quaternion _lookRotation, invertedRot;
    /// <summary>
    /// rotateSpeed also scales rotTimer, so the homing turn takes 1/rotateSpeed seconds, for
    /// example 0.5 s when it is 2. minDistance is the arrival radius.
    /// </summary>
    public float moveSpeed, rotateSpeed, minDistance;
    string language, animalName;
    public AudioSource audioSource;
    public GameObject spwanObject;

    GameObject tempClickedParticle;
    /// <summary>
    /// Index of the last route point chosen. Resetting it to 0 on loss keeps index 0 from being the
    /// first pick after a new found event.
    /// </summary>
    int lastrandom = 0;
    /// <summary>
    /// Marks that the watergirl "openup" animation has already started on the current approach.
    /// </summary>
    bool animSwitch = false;

	void Start()
	{
        animationplayed = false;
        // Requires the parent object to carry a TrackableBehaviour, otherwise this throws and no
        // tracking events arrive.
        transform.parent.GetComponent<TrackableBehaviour>().RegisterTrackableEventHandler(this);
	}

    // DETECTED, TRACKED and EXTENDED_TRACKED count as found; every other status is lost.
    public void OnTrackableStateChanged(TrackableBehaviour.Status previousStatus, TrackableBehaviour.Status newStatus)
    {
        if (newStatus == TrackableBehaviour.Status.DETECTED ||
            newStatus == TrackableBehaviour.Status.TRACKED ||
            newStatus == TrackableBehaviour.Status.EXTENDED_TRACKED)
            OnMarkerFound();
        else
            OnMarkerLost();
    }

    private void OnEnable()
    {
        initialTransform = animalObject.transform.position;
    }


    public void OnMarkerFound()
    {
        Debug.Log("Found");
        if (animationplayed)
        {
            animationplayed = false;
            animalObject.transform.position = initialTransform;
            StartCoroutine(StartWorldParticle());
            quadRefernce.SetActive(true);
            animalObject.SetActive(true);
            isTracked = true;
            Debug.Log("name = " + transform.GetChild(0).name);
            if (transform.GetChild(0).name == "CrocoDileAnimal")
            {
                // The crocodile's Animator sits on the first grandchild, not on animalObject, and
                // ParticleRef is hidden only for this animal.
                transform.GetChild(0).GetChild(0).GetComponent<Animator>().Play("JumpinChair", 0, 0);
                ParticleRef.SetActive(false);
            }
            else if (transform.GetChild(0).name == "PirateDolphinAnimal")
            {
                PlayerPrefs.SetInt("FromStart", 1);
            }
        }

    }

    public void OnMarkerLost()
    {
        // Arms OnMarkerFound to replay the intro next time.
        animationplayed = true;
        isMovingOnTape = false;
        isMovingBack = false;
        animSwitch = false;
        if (message!=null)
        {
            message.SetActive(false);
        }
        if (Crocodilemsg != null)
        {
            Crocodilemsg.SetActive(false);
        }

        if (CrocodileDndMsg != null)
        {
            CrocodileDndMsg.SetActive(false);
        }

        if (tempClickedParticle)
            Destroy(tempClickedParticle);
        isTracked = false;
        canMove = false;
        animalWorld.SetActive(false);
        animalObject.SetActive(false);
        // Stops the intro chain and any PlayIdle, so no delayed SetActive or Play runs while the
        // marker is lost.
        StopAllCoroutines();
        rotating = false;
        quadRefernce.SetActive(false);
        lastrandom = 0;
        if (audioSource != null)
            audioSource.Stop();
        try
        {
            audioSource.Stop();
            message.SetActive(false);
        }
        catch { }
    }

    /// <summary>
    /// The parent's name serves as both the clip name and the animator state. For example, language
    /// "English" with parent "seahorse" loads "Sound/English/seahorse" and plays state "seahorse".
    /// After two 1.5 s waits (3 s in all), it hides the quad and hands over to InitailStart.
    /// </summary>
    IEnumerator StartWorldParticle()
    {
        string anim = transform.parent.name;

        language = PlayerPrefs.GetString("language", "English");
        audioSource.Stop();
        AudioClip clip = Resources.Load("Sound/"+language+"/"+anim) as AudioClip;
        Debug.Log(anim + " starting");
        audioSource.clip = clip;
        audioSource.Play();
        animalObject.GetComponent<Animator>().enabled = true;
        animalObject.GetComponent<Animator>().Play(anim, 0, 0);
        try
        {
            animalObject.GetComponent<Animator>().enabled = true;
            animalObject.GetComponent<Animator>().Play(anim, 0, 0);
        }
        catch
        {
            Debug.Log("Animator not found!");
        }
        animalWorld.SetActive(true);
        yield return new WaitForSeconds(1.5f);
        animalWorld.SetActive(true);
        quadRefernce.SetActive(false);
        yield return new WaitForSeconds(1.5f);
        quadRefernce.SetActive(false);
        StartCoroutine(InitailStart());
    }

    /// <summary>
    /// Shows the message for 1.7 s with the animator disabled, then enables taps. Because
    /// isMovingBack is false at this point, the rotating flag makes the next Update pick a random
    /// route point.
    /// </summary>
    public IEnumerator InitailStart()
    {
        message.SetActive(true);
        try
        {
            animalObject.GetComponent<Animator>().enabled = false;
        }
        catch
        {
            Debug.Log("Animator not found!");
        }
        yield return new WaitForSeconds(1.7f);
        message.SetActive(false);
        canMove = true;
        rotating = true;
        if (transform.parent.name.Contains("new_dolphin"))
        {
            animalObject.transform.GetChild(0).GetComponent<Animator>().Play("Take 001", 0, 0);
        }
        rotTimer = 0;
        startRot = animalObject.transform.forward;
        // Camera local position minus animal world position. This points at the camera only when
        // the camera's local and world positions match.
        endRot = Camera.main.transform.localPosition - animalObject.transform.position;
    }

    /// <summary>
    /// Turns off tap input and aims at homePos. The crocodile skips walking and plays "Return" in
    /// place. Other animals walk there with isMovingBack set, so arrival leads into the homing turn
    /// in Update.
    /// </summary>
    public void OnHome()
    {

        if(tempClickedParticle)
            Destroy(tempClickedParticle);
        canMove = false;
        targetPoint = homePos.position;
        if (animalObject.name == "CrocoDileAnimal")
        {
            if(idelCoroutine!=null)
            StopCoroutine(idelCoroutine);
            Crocodilemsg.SetActive(false);
            CrocodileDndMsg.SetActive(false);
            animalObject.transform.GetChild(0).GetComponent<Animator>().StopPlayback();
            animalObject.transform.GetChild(0).GetComponent<Animator>().Play("Return",0,0);
            Debug.Log("1");
        }
        else
        {
            isMovingOnTape = true;
            isMovingBack = true;
        }
    }

    /// <summary>
    /// After a crocodile tap, waits 2 s, swaps Crocodilemsg for CrocodileDndMsg for 2.08 s, and
    /// then returns the animation to "idle".
    /// </summary>
    IEnumerator PlayIdle()
    {
        yield return new WaitForSeconds(2);
        Crocodilemsg.SetActive(false);
        CrocodileDndMsg.SetActive(true);
        yield return new WaitForSeconds(2.08f);
        CrocodileDndMsg.SetActive(false);
        animalObject.transform.GetChild(0).GetComponent<Animator>().Play("idle", 0, 0);
    }

    // Update is called once per frame
    void Update()
    {
        // Acts on button release only, and only while tracked and after InitailStart has set
        // canMove.
        if (Input.GetMouseButtonUp(0) && isTracked && canMove)
        {
            // A crocodile tap plays "Ice-Cream" and restarts the idle timer instead of moving the
            // animal.
            if (animalObject.name == "CrocoDileAnimal")
            {
                animalObject.transform.GetChild(0).GetComponent<Animator>().Play("Ice-Cream", 0, 0);
                Crocodilemsg.SetActive(true);
                if (idelCoroutine != null)
                    StopCoroutine(idelCoroutine);
                idelCoroutine = StartCoroutine(PlayIdle());
                return;
            }


            PointerEventData pointer = new PointerEventData(EventSystem.current);
            pointer.position = Input.mousePosition;
            List<RaycastResult> raycastResults = new List<RaycastResult>();
            // Any UI element under the pointer consumes the tap, so buttons don't also send the
            // animal.
            EventSystem.current.RaycastAll(pointer, raycastResults);
            Debug.Log("got UI Objects  1");
            if (raycastResults.Count > 0)
            {
                Debug.Log("got UI Objects");
                return;
            }

            if (tempClickedParticle)
                Destroy(tempClickedParticle);
            Debug.Log("hitted");
            ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            if (Physics.Raycast(ray, out hit))
            {

                Debug.Log("hit on " + hit.transform.name + "FOund hahahahhahahahh");
                // Hits on objects whose name contains "icelandground" are ignored and leave the
                // current movement alone.
                if (hit.transform.name.Contains("icelandground"))
                    return;
                isMovingOnTape = false;
                // Without an assigned prefab, an empty GameObject is created once and reused as
                // the marker template.
                if (spwanObject == null)
                    spwanObject = new GameObject();
                // The marker is parented under this transform and moved to the exact hit point,
                // and that point becomes targetPoint.
                tempClickedParticle = Instantiate(spwanObject, hit.transform.position, Quaternion.identity);
                tempClickedParticle.transform.parent = transform;
                tempClickedParticle.transform.position = hit.point;
                tempClickedParticle.transform.localScale = Vector3.one;
                isMovingOnTape = true;
                targetPoint = tempClickedParticle.transform.position;
                tempClickedParticle.transform.position = new Vector3(targetPoint.x, targetPoint.y, targetPoint.z);
            }


        }
        if (isMovingOnTape == true)
        {
            // Rotation closes a deltaTime*rotateSpeed fraction of the gap each frame. MoveTowards
            // advances at most moveSpeed*deltaTime, so the animal never overshoots the target.
            _direction = (targetPoint - animalObject.transform.position).normalized;
            _lookRotation = Quaternion.LookRotation(_direction);
            animalObject.transform.rotation = Quaternion.Slerp(animalObject.transform.rotation, _lookRotation, Time.deltaTime * rotateSpeed);

            // Distance is measured before this frame's step, so arrival is detected one frame
            // after the animal gets within minDistance.
            float dis = Vector3.Distance(animalObject.transform.position, targetPoint);
            float step = moveSpeed * Time.deltaTime;
            animalObject.transform.position = Vector3.MoveTowards(animalObject.transform.position, targetPoint, step);

            // This starts the opening animation once the animal is within five times the arrival
            // distance. animSwitch keeps it from restarting every frame, and it is cleared on
            // arrival or when the marker is lost.
            if (transform.parent.name.Contains("watergirl") && dis < minDistance * 5 && !animSwitch)
            {
                Debug.Log("switching animation");
                animSwitch = true;
                animalObject.transform.GetChild(0).GetComponent<Animator>().Play("openup", 0, 0);
            }


            // On arrival, movement stops and the marker is destroyed. Setting rotating hands
            // control to the blocks below on this same frame.
            if (dis < minDistance)
            {
                isMovingOnTape = false;
                print("ggggg  " + dis);

                if (animSwitch && transform.parent.name.Contains("watergirl"))
                {
                    animalObject.transform.GetChild(0).GetComponent<Animator>().Play("swim", 0, 0);
                }
                animSwitch = false;
                {
                    try
                    {
                        rotating = true;
                        rotTimer = 0;
                        Destroy(tempClickedParticle);
                        startRot = animalObject.transform.forward;
                        endRot = Camera.main.transform.localPosition - animalObject.transform.position;
                        endPos = animalObject.transform.position;
                    }
                    catch
                    {
                        print("Trail not found!");
                    }
                   

                }

            }
        }

        // Outside homing, arrival immediately chooses another route point, so the animal keeps
        // wandering between routePoints.
        if (rotating && !isMovingBack)
        {
            Debug.Log("randomize");
            findrandomPoint();
            rotating = false;
        }
        if (rotating && isMovingBack)
        {
            // Once rotTimer passes 1, the turn is complete. The back animation name is the parent
            // name plus "Back", or plus "BackNew" for seahorse. The crocodile plays "Return" and
            // PirateDolphinAnimal plays nothing. The quad then reappears.
            rotTimer += Time.deltaTime * rotateSpeed;
            animalObject.transform.forward = Vector3.Lerp(startRot, endRot, rotTimer);
            if (rotTimer > 1)
            {
                Debug.Log(transform.parent.name + "Back Playing");
                animalObject.GetComponent<Animator>().enabled = true;
                if (transform.parent.name.Contains("seahorse"))
                {
                    animalObject.GetComponent<Animator>().Play(transform.parent.name + "BackNew", 0, 0);
                    animalWorld.SetActive(false);
                }
                else if(animalObject.name == "PirateDolphinAnimal")
                {

                }
                else if (animalObject.name == "CrocoDileAnimal")
                {
                    animalObject.transform.GetChild(0).GetComponent<Animator>().Play("Return", 0, 0);
                }
                else
                {
                    animalObject.GetComponent<Animator>().Play(transform.parent.name + "Back", 0, 0);
                    animalWorld.SetActive(false);
                }
                rotating = false;
                rotTimer = 0;
                Debug.Log("  Enavbleee " + animalObject.GetComponent<Animator>().enabled + " ");
                quadRefernce.SetActive(true);

            }
        }
    }

    /// <summary>
    /// Draws a uniform index and redraws by recursion whenever it repeats lastrandom. For example,
    /// with 3 points and last 0, only 1 or 2 can result. With fewer than two points it does
    /// nothing, so the animal stays where it arrived.
    /// </summary>
    void findrandomPoint()
    {
        if (routePoints.Count < 2)
            return;
        int ran = Random.Range(0, routePoints.Count);

        if (ran == lastrandom)
        {
            print("if same as last");
            findrandomPoint();
        }
        else
        {
            lastrandom = ran;
            targetPoint = routePoints[lastrandom].position;
            isMovingOnTape = true;

        }


    }

    /// <summary>
    /// Only logs this object's name. arg is not read.
    /// </summary>
    public void OnChange(string arg)
    {
        Debug.Log(transform.name);
    }

    /// <summary>
    /// Hidden when the crocodile's marker is found.
    /// </summary>
    public GameObject ParticleRef;
}
