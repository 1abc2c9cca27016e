/*
 * Cycles the object's material colour by counting Update calls in i, so the blink speed follows
 * the frame rate rather than time.
 */
using UnityEngine;

public class BlinkScript : MonoBehaviour {
	
    int rand;
	
	
	// Use this for initialization
	void Start () {
		
		wait_timer = Time.time + 1;
	
	}
	int i;
	
	float wait_timer;
	
	
	// Update is called once per frame
	void Update () {
	
        if (i < 50)
        {
            GetComponent<Renderer>().material.color = Color.white;
            i++;
        }
        else if (i >= 50 && i < 100)
        {
            GetComponent<Renderer>().material.color = Color.yellow;
            i++;
        }
        else if (i >= 100 && i < 200)
        {
            GetComponent<Renderer>().material.color = Color.green;
            i++;
        }
        else if (i >= 200 && i < 250)
        {
            GetComponent<Renderer>().material.color = Color.red;
            i++;
        }
        else
        {
            // At 250 this frame only resets the counter and leaves red showing, so one cycle is
            // 251 frames: 50 white, 50 yellow, 100 green, 50 red, then this frame.
            i = 0;
        }
		
		
		
		
	}
}
