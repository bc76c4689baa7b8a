/*
 * Destroys its own GameObject once timeout, counted down in scaled seconds, runs out; setting the
 * static stop_spinwheel zeroes timeout, so destruction follows on the next frame.
 */
using UnityEngine;

public class SpinWheel : MonoBehaviour 
{
    public float last_time;
    public float timeout = 300;

    public static bool stop_spinwheel = false;

	// Use this for initialization
	void Start () 
    {
        stop_spinwheel = false;
	}
	
	// Update is called once per frame
	void Update () 
    {
        if (timeout > 0)
        {
            timeout -= Time.deltaTime;
        }
        else
        {
            NGUITools.Destroy(gameObject);
        }

        if(stop_spinwheel)
        {
            timeout = 0;
        }
	}
}
