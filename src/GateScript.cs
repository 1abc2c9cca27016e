using UnityEngine;

/// <summary>
/// Swings the gate to the given yaw while the car is within GateDistance, and back to its start
/// rotation otherwise.
/// </summary>
public class GateScript : MonoBehaviour
{

    Vector3 to;
    Vector3 initial_angle;

    public int angle;

    GameObject Player;

    public int GateDistance = 15;


    // Use this for initialization
    void Start()
    {

        initial_angle = transform.rotation.eulerAngles;
    }

    // Update is called once per frame
    void Update()
    {

        if (Player == null)
        {
            Player = GameObject.FindGameObjectWithTag(AppManager.getCarTag());
        }

        if (Vector3.Distance(Player.transform.position, transform.position) < GateDistance)
        {
            to = new Vector3(transform.rotation.eulerAngles.x, angle, transform.rotation.eulerAngles.z);
        }
        else
        {
            to = initial_angle;
        }

        // Lerping the rotation with t = deltaTime eases toward the target the short way round.
        transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.Euler(to), Time.deltaTime);

    }

}
