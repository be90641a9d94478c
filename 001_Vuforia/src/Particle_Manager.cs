using UnityEngine;

public class Particle_Manager : MonoBehaviour
{
    private Controller controller;
    public GameObject particle_Swim;
    public GameObject particle_Swim_Pos;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void SwimParticle()
    {
        // The Controller is found on each call so the effect is parented to whichever model is
        // current at that moment.
        controller = FindObjectOfType<Controller>();
        GameObject particle = Instantiate(particle_Swim, particle_Swim_Pos.transform.position, Quaternion.identity);
        particle.transform.parent = controller.lastModel.transform;
        particle.transform.name = "move";
        Debug.Log("Down");
    }
}
