/*
 * Moves the object toward where the mouse points. While the left button is held, a raycast against
 * any collider not tagged "Player" records the hit point and sets a level heading toward it.
 * Update then drives the CharacterController forward until the object is within 2.5 units on x of
 * that point.
 */
using UnityEngine;

public class Player : MonoBehaviour
{
    private Vector3 destinationPosition;
    public static float destinationDistance;
    private Vector3 movedir;
    private CharacterController controller;
    private Quaternion targetRotation;
    private float angle;
    private RaycastHit hitdist;
    private float minDist = 1.5f;
    private bool isMovePlayer;
    private bool isclick;
 
    void Start()
    {
        controller = GetComponent<CharacterController>();
    
    }
    void Update() {
        if (isMovePlayer) 
        {
            ClickToMove();
            
        }
        // Only x is compared, so a target along z counts as reached. isclick keeps this from
        // firing before any hit exists, since hitdist starts at the origin.
        float offsetX = (hitdist.point.x - transform.position.x);
        if ((offsetX < 2.5f && offsetX> -2.5f)&&isclick)
        {
            isMovePlayer = false;
            isclick = false;
            Debug.Log("Stop");
        }
        if (Input.GetMouseButtonDown(0))
        {
            isMovePlayer = true;
        }
    }

     void ClickToMove()
    {

        if (Input.GetMouseButton(0))
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            
                if (Physics.Raycast(ray, out hitdist) && hitdist.collider.tag != "Player")
                {
                Vector3 targetPoint = Vector3.zero;
                    targetPoint.x = hitdist.point.x;
                    // Using the object's own height keeps the rotation level, with no pitch.
                    targetPoint.y = transform.position.y;
                    targetPoint.z = hitdist.point.z;
                    destinationPosition = hitdist.point;
                    isclick = true;
                    Debug.Log(hitdist.point);
                    targetRotation = Quaternion.LookRotation(targetPoint - transform.position);
                

            }
            else
            {
              
            }
        }
        if (isMovePlayer)
        {
            transform.rotation = Quaternion.Lerp(transform.rotation, targetRotation, Time.deltaTime * 25);

            if (controller.isGrounded)
            {

                movedir = Vector3.zero;
                // Speed is set only when grounded, so in the air the last movedir carries over.
                movedir = transform.TransformDirection(Vector3.forward * 120);

            }
        }
        else
        {
            // At 60 fps the factor is 60 × 1/60 = 1, so the velocity drops to zero in one frame.
            movedir = Vector3.Lerp(movedir, Vector3.zero, Time.deltaTime * 60);
        }

        // Gravity of 120 per second squared builds up each frame.
        movedir.y -= 120 * Time.deltaTime;
        controller.Move(movedir * Time.deltaTime);

        
    }
}
