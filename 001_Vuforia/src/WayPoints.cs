/*
 * Walks this object along the children of the scene object named "path", starting from the nearest
 * one and looping back to it. OnEnable copies those children into wayPointList and picks a start
 * point. Update acts only while the MeshRenderer is enabled; otherwise it clears the state, so the
 * next time the renderer is shown the start point is chosen again. walk turns toward the current
 * target and steps to it, then advances the index.
 */
using UnityEngine;

public class WayPoints : MonoBehaviour {
    public Transform[] wayPointList;
    public int currentWayPoint = 0;
    private Transform targetWayPoint;
    public float speed = 2;
    float CloseObjDist = 5000;
    private GameObject NewCloseObj;

    private int wayPointCounter = 0;
    private int originPosIndex;
    bool isCheckforTurn = false;
    public bool isMove = true;

    bool isWaypointGot = false;

    void OnEnable()
    {
        // Precondition: wayPointList must already hold at least childCount slots, or the
        // assignment below throws.
        int j = GameObject.Find("path").transform.childCount;
        for (int i = 0; i < j; i++)
        {
            wayPointList[i] = GameObject.Find("path").transform.GetChild(i).transform;
        }

        isMove = false;
        isCheckforTurn = false;
        NewCloseObj = null;
        isWaypointGot = false;
        
        if (NewCloseObj == null)
        {
            for (int i = 0; i < wayPointList.Length; i++)
            {
                // The `<=` test lets a later point win a tie. Any point farther than CloseObjDist
                // is never chosen.
                if (Vector3.Distance(transform.position, wayPointList[i].transform.position) <= CloseObjDist)
                {
                    NewCloseObj = wayPointList[i].gameObject;
                    CloseObjDist = Vector3.Distance(transform.position, wayPointList[i].transform.position);
                    currentWayPoint = i;
                    originPosIndex = i;
                    targetWayPoint = null;

                  
                }
            }
        }

    }

    private Vector3 _direction;
    private Quaternion _lookRotation;

    // Update is called once per frame
    void Update()
    {
        if (GetComponent<MeshRenderer>().enabled)
        {
            isMove = true;
            // The limit is reset every visible frame, but the search below only runs after a reset
            // has cleared NewCloseObj.
            CloseObjDist = 5000;
            if (NewCloseObj == null)
            {
                for (int i = 0; i < wayPointList.Length; i++)
                {
                    if (Vector3.Distance(transform.position, wayPointList[i].transform.position) <= CloseObjDist)
                    {
                        NewCloseObj = wayPointList[i].gameObject;
                        CloseObjDist = Vector3.Distance(transform.position, wayPointList[i].transform.position);
                        currentWayPoint = i;
                        originPosIndex = i;


                    }
                }
            }

            // walk increments past the last index; for example, with 4 points the index reaches 4,
            // wraps to 0, and the lap is marked.
            if (wayPointList.Length == currentWayPoint)
            {
                currentWayPoint = 0;
                isCheckforTurn = true;
                isWaypointGot = false;
            }

            // After a lap, returning to the start index stops movement. The index no longer
            // advances, so the object stays stopped and the head animation is restarted every
            // frame until the renderer is hidden.
            if (originPosIndex == currentWayPoint && isCheckforTurn)
            {
                isMove = false;
                GameObject.Find("Small Leopard").transform.GetComponent<Animation>().Play("Headmovementsmall");
            }

            if (currentWayPoint < wayPointList.Length)
            {

                if (isMove)
                {
                    if (targetWayPoint == null)
                    {
                        targetWayPoint = wayPointList[currentWayPoint];
                    }

                    walk();
                }
            }
        }
        else
        {
            isMove = false;
            isCheckforTurn = false;
            NewCloseObj = null;
            isWaypointGot = false;
        }

    }

    void walk()
    {

        float dist = Vector3.Distance(transform.position, targetWayPoint.transform.position);

        transform.GetComponent<Animation>().Play("Walk Cycle");


        // Only the first call after a reset turns at half rate. For example, at 60 fps the factor
        // is about 0.008 instead of 0.017. Every later call takes the else branch.
        if (dist > 0.5 && !isWaypointGot)
        {
            isWaypointGot = true;
            _direction = (targetWayPoint.transform.position - this.transform.position).normalized;
            _lookRotation = Quaternion.LookRotation(_direction);
            transform.rotation = Quaternion.Slerp(transform.rotation, _lookRotation, Time.deltaTime * 0.5f);
        }
        else
        {
            isWaypointGot = true;
            _direction = (targetWayPoint.transform.position - this.transform.position).normalized;
            _lookRotation = Quaternion.LookRotation(_direction);
            transform.rotation = Quaternion.Slerp(transform.rotation, _lookRotation, Time.deltaTime);
        }


        // MoveTowards never overshoots, so speed caps travel at 2 units per second.
        transform.position = Vector3.MoveTowards(transform.position, targetWayPoint.position, speed * Time.deltaTime);

        // Reaching the target advances the index; Update then targets the next point after its
        // wrap check.
        if (dist <= 0.1f)
        {
            currentWayPoint++;
            targetWayPoint = null;
        }
    }

}
