/*
 * Walks the found model with a NavMeshAgent toward screen taps. TargetFound takes the model from
 * models whose name matches the target, along with its agent, and spawns the matching world prefab
 * under "Plane". TargetLost clears tracking and destroys a "World"-tagged object. While isTrack is
 * set, Update resumes the agent and, on arrival within 0.5 units, shows child 0 and hides child 1;
 * a tap does the reverse and sets a new destination. isTrack and destinationDistance are static
 * and shared by all instances.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

public class navmesh : MonoBehaviour
{
    RaycastHit hit;
    Ray ray;
    public GameObject player, lastModel;
    Vector3 destinationPosition;
    public static float destinationDistance;
    Vector3 movedir;
    public Vector3 lastpos, wordPos, lastforword, currentforword;
    RaycastHit hitdist;
    bool isMovePlayer;
    bool isclick = false;
    public static bool isTrack = false;
    Quaternion targetRotation;
    float minDist = 1.5f;
    public List<GameObject> models = new List<GameObject>();
    public List<GameObject> world = new List<GameObject>();

    public GameObject target;
    NavMeshAgent agent;

    void OnEnable()
    {
    }
    void Start()
    {
        // Until a tap sets one, the target object's position is the destination that
        // IsTrackAfterCall reapplies.
        destinationPosition = target.transform.position;
    }
    void Update()
    {
        if (isTrack == true)
        {
            TimeCalculate();
            agent.Resume();
            // A new Invoke is queued on every tracked frame, so destinationPosition keeps being
            // reapplied one second behind.
            Invoke("IsTrackAfterCall", 1.0f);
            float dist = agent.remainingDistance;
            Debug.Log("Distance Remaning....." + dist);
            // Arrival needs a complete path; for example, a remaining distance of 0.4 restores
            // child 0.
            if (agent.pathStatus == NavMeshPathStatus.PathComplete && agent.remainingDistance <= 0.5f)
            {
                Debug.Log("Stop");
                lastModel.transform.GetChild(1).gameObject.SetActive(false);
                lastModel.transform.GetChild(0).gameObject.SetActive(true);
                isclick = false;
            }
        }

        if (Input.GetMouseButtonDown(0))
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            // Taps before a model is found, and on "Player"-tagged colliders, are ignored. Ray range
            // is 150000 units.
            if (agent != null && Physics.Raycast(ray, out hitdist, 150000) && hitdist.collider.tag != "Player")
            {
                Debug.Log("Click..s");
                Vector3 targetPoint = Vector3.zero;
                targetPoint.x = hitdist.point.x;
                targetPoint.y = transform.position.y;
                targetPoint.z = hitdist.point.z;
                destinationPosition = hitdist.point;
                agent.SetDestination(hitdist.point);
                isclick = true;
                lastModel.transform.GetChild(1).gameObject.SetActive(true);
                lastModel.transform.GetChild(0).gameObject.SetActive(false);
            }
            // Measured from this object, not the model, on every click; after a miss,
            // destinationPosition keeps its previous value.
            destinationDistance = Vector3.Distance(transform.position, destinationPosition);
        }
        else
        {
        }
    }

    public void TargetFound(string modelname)
    {
        Debug.Log(modelname);
        isTrack = true;
        // If several models share the name, the last match supplies lastModel and the agent.
        foreach (GameObject g in models)
        {
            if (g.name.Equals(modelname))
            {
                lastModel = g.gameObject;
                player = g.gameObject;
                agent = player.GetComponent<NavMeshAgent>();
            }
        }
        foreach (GameObject gg in world)
        {
            if (gg.name.Equals(modelname))
            {
                // Setting the parent after instantiation keeps the world position, so the clone
                // stays at the origin under "Plane".
                GameObject temp = Instantiate(gg.gameObject, new Vector3(0, 0, 0), Quaternion.identity);
                temp.transform.parent = GameObject.Find("Plane").transform;
            }
        }
    }
    public void TargetLost(string modelname)
    {
        isTrack = false;
        // Only the first object found with the "World" tag is destroyed.
        if (GameObject.FindWithTag("World") != null)
        {
            Destroy(GameObject.FindWithTag("World").gameObject);
        }
        isclick = false;
    }
    public void Hint()
    {
        if (isTrack)
        {
        }
    }
    public void Try_Again()
    {
        Application.LoadLevel(0);
    }
    public void IsTrackAfterCall()
    {
        // Any exception from SetDestination, for example when agent is still unset, is swallowed.
        try
        {
            agent.SetDestination(destinationPosition);
        }
        catch { }
    }

    public void TimeCalculate()
    {
    }
    public void GameOver()
    {
        UI_ON_OFF();
        // Disables this object's Animation component; UI_ON_OFF does nothing.
        GetComponent<Animation>().enabled = false;
    }
    public void UI_ON_OFF()
    {
    }

}
