using UnityEngine;

/// <summary>
/// Tips the pole to 90 degrees on x while the car is within 10 units, and back to its start
/// rotation otherwise.
/// </summary>
public class PoleScript : MonoBehaviour {
	
	
	Vector3 to;
	Vector3 initial_angle;
	
	public GameObject Player;

	
	// Use this for initialization
	void Start () {
		
		initial_angle = transform.rotation.eulerAngles;
		
	}
	
	// Update is called once per frame
	void Update () {
		
		// In ParkingMode the car comes from the Player field; other scenes look it up by tag every
		// frame.
		if(Application.loadedLevelName == "ParkingMode")
		{
			if(Vector3.Distance(Player.transform.position,transform.position) < 10)
			{
			
			      to = new Vector3(90, transform.rotation.eulerAngles.y, transform.rotation.eulerAngles.z);
   	
			}
			else
			{
			   	to = initial_angle;
		   	}
   	
			// Rotation lerp with t = deltaTime eases toward the target the short way round.
			transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.Euler(to), Time.deltaTime);
		}
		else
		if(Application.loadedLevelName != "ParkingMode")
		{
			if(Vector3.Distance(GameObject.FindGameObjectWithTag(AppManager.getCarTag()).transform.position,transform.position) < 10)
			{
			
			      to = new Vector3(90, transform.rotation.eulerAngles.y, transform.rotation.eulerAngles.z);
   	
			}
			else
			{
			   	to = initial_angle;
		   	}
   	
			transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.Euler(to), Time.deltaTime);
		}
	}
}
