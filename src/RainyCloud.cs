/*
 * Builds 10 rainy-cloud tiles under myparent_sky and lays them edge to edge along local x, each
 * one sprite width past the previous one. When the pooling trigger returns a tile, Sky_pooling
 * places the next queued tile after the last one. A retry pushes every tile back and rebuilds the
 * row from initialPos. The class works like Sky_mangement but keeps its own static instance.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class RainyCloud : MonoBehaviour
{

	public static RainyCloud _instance_rainyCloud_management;
	public GameObject skyPrefab;

	

	public Transform startPosition;
	public float lastX_skyPos;



	float sky_width;
	public Vector3 initialPos;
	public Transform  myparent_sky;
	
	public Queue<GameObject> skyQueue = new Queue<GameObject>();
	public List<GameObject> skyList = new List<GameObject>(); 

	void Awake ()
	{
		// Captured before the singleton check, so even a duplicate records its start point.
		initialPos = startPosition.position;
		if ((_instance_rainyCloud_management != null) && (_instance_rainyCloud_management != this))
			{
				Destroy(this);	
				
				// by trying to destroy ourselves, we won't break our singleton
				// pattern, but will still exit the game world.
				return;
			}
		_instance_rainyCloud_management= this;

		// The prefab's rendered width sets the spacing, so the tiles meet without gaps.
		sky_width = skyPrefab.renderer.bounds.size.x;
	    Instantiate_SkyQueue();
	}

	void Instantiate_SkyQueue ()
	{
		for (int i =0;i<10;i++) {
			GameObject sky_instance = Instantiate (skyPrefab, skyPrefab.transform.position, Quaternion.identity) as GameObject;
			sky_instance.transform.parent = myparent_sky.transform;

			skyQueue.Enqueue (sky_instance);
			skyList.Add (sky_instance);
			sky_instance.SetActive (false);
			
			
		}
	}
	// Use this for initialization
	void Start ()
	{
			Placement_FirstScreen ();
	}
	void Placement_FirstScreen ()
	{
		// initialPos is a world position, but only its x is used, and it is applied as a local x
		// under the parent.
		lastX_skyPos= initialPos.x;
		for (int i=0; i< 10; i++) {
			if (i==0) {
				var skyObj = PopSky_Queue ();
				skyObj.transform.localPosition = new Vector3 ( lastX_skyPos,skyPrefab.transform.localPosition.y,skyPrefab.transform.localPosition.z);
				lastX_skyPos = skyObj.transform.localPosition.x;
				
			} else {
				var skyObj = PopSky_Queue ();
				// With initialPos.x = 0 and a width of 20, the tiles sit at 0, 20, and so on up to
				// 180; the next pooled tile goes to 200.
				skyObj.transform.localPosition = new Vector3 (lastX_skyPos + sky_width,skyPrefab.transform.localPosition.y,skyPrefab.transform.localPosition.z);
				lastX_skyPos = skyObj.transform.localPosition.x;
			}
		}
	}


	public void Sky_pooling ()
	 {
	 	// A tile is placed only when one is queued, so a call with an empty queue does nothing.
	 	if (skyQueue.Count > 0) {
			var skyObj = PopSky_Queue ();
			skyObj.transform.localPosition = new Vector3 (lastX_skyPos + sky_width,skyPrefab.transform.localPosition.y,skyPrefab.transform.localPosition.z);	
			lastX_skyPos = skyObj.transform.localPosition.x;
			
		} 
	 }
	 GameObject PopSky_Queue ()
	{
		var dequeObj = skyQueue.Dequeue ();
		dequeObj.SetActive (true);
		
		return dequeObj;
		
	}
	
	public void PushSky_Queue (GameObject g)
	{
		skyQueue.Enqueue (g);
		g.SetActive (false);
		
	}
	
	public void Reset_AllSkyOnRetry ()
	{
		// Clearing first keeps tiles from being enqueued twice before every tile in skyList is
		// pushed back.
		skyQueue.Clear ();
		foreach (GameObject g in skyList) {
			PushSky_Queue (g);
			
		}
		
		Placement_FirstScreen ();
	}

}
