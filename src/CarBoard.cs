using UnityEngine;

public class CarBoard : MonoBehaviour {
	
	
	public Texture2D[] Cars;
	
	private float timer;
	
	// Use this for initialization
	void Start () {
	
		// Random.Range with ints excludes the upper bound, so only Cars[0]..Cars[3] are ever shown
		// and the array needs at least 4 entries.
		GetComponent<Renderer>().material.mainTexture = Cars[Random.Range(0,4)];
	
		timer = Time.time + Random.Range(4,10);
	}
	
	// Update is called once per frame
	void Update () {
		
		if(Time.time > timer)
		{
			
		    GetComponent<Renderer>().material.mainTexture = Cars[Random.Range(0,4)];
			timer = Time.time + Random.Range(2,7);
			
		}
		
	}
}
