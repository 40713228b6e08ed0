/*
 * Trigger volume that advances the level when the tagged object enters it, or, for parking
 * waypoints, after it stays inside for TimeToTrigger milliseconds. Events are ignored unless this
 * is the level's current waypoint.
 */
using UnityEngine;
using System.Diagnostics;

public class Waypoint : MonoBehaviour {
	public string TriggerTag = "Player";

	/// <summary>
	/// Milliseconds, compared with the stopwatch; Start zeroes it for non-parking waypoints.
	/// </summary>
	public float TimeToTrigger = 2500f;

	public bool ParkingWaypoint;

	public bool FlightWaypoint;

	public GameObject[] ActivateObjects;

    public bool DeactivateMap;

	private Stopwatch timer;

	/// <summary>
	/// Keeps repeated trigger events from advancing the level twice.
	/// </summary>
	private bool CompleteFired;

	void Start()
	{
	    if (!ParkingWaypoint)
	    {
	    	TimeToTrigger = 0f;
	    }
	    
		timer = new Stopwatch();
	}

	public void Init()
	{
		if (ActivateObjects != null)
		{
			foreach (var obj in ActivateObjects)
			{
				obj.SetActive(true);
			}
		}

        if (DeactivateMap)
        {
            // Needs an active object named DeactivateMap in the scene, since GameObject.Find
            // returns null otherwise.
            GameObject.Find("DeactivateMap").SetActive(false);
        }
	}

	void OnTriggerEnter(Collider other)
	{
		UnityEngine.Debug.Log("Waypoint OnTriggerEnter " + other.tag);

		if (this != Game.Instance.CurrentLevel.CurrentWaypoint || other.tag != TriggerTag)
		{
			return;
		}

		if (ParkingWaypoint)
		{
			// timer
            Game.Instance.ParkingCompleteAlphaImage.gameObject.SetActive(true);

			if ( other.tag == TriggerTag )
			{
				timer.Start();	
			}
		}
		else if(!CompleteFired)
		{
			Game.Instance.CurrentLevel.NextWaypoint();
			CompleteFired = true;
		}
	}

	void OnTriggerStay(Collider other)
	{
		if (this != Game.Instance.CurrentLevel.CurrentWaypoint || other.tag != TriggerTag)
		{
			return;
		}
	
		if (ParkingWaypoint)
		{
			// Fill shows parking progress, e.g. 1250 ms of the default 2500 gives half fill.
			Game.Instance.ParkingCompleteImage.fillAmount = timer.ElapsedMilliseconds / TimeToTrigger;
			
			if (timer.ElapsedMilliseconds > TimeToTrigger && !CompleteFired)
			{
				Game.Instance.CurrentLevel.NextWaypoint();
				CompleteFired = true;
			}
		}
	}

	void OnTriggerExit(Collider other)
	{
		if (this != Game.Instance.CurrentLevel.CurrentWaypoint || other.tag != TriggerTag)
		{
			return;
		}
		
		if (ParkingWaypoint)
		{
			// timer
            Game.Instance.ParkingCompleteAlphaImage.gameObject.SetActive(false);
            Game.Instance.ParkingCompleteImage.fillAmount = 0f;
			
			if (other.tag == TriggerTag )
			{
				// A fresh stopwatch means leaving the volume restarts the parking countdown from
				// zero.
				timer = new Stopwatch();
			}
		}
	}
}
