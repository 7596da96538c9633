using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Pools 10 floor tiles and lays them edge to edge from startPosition, one width apart.
/// </summary>
public class Bg_platform_management : MonoBehaviour
{

	public static Bg_platform_management _instance_Bg_platform_management;
	public GameObject platformPrefab;

	public Transform startPosition;
	public float lastX_platformPos;

	float platform_width;

	public Queue<GameObject> platformQueue = new Queue<GameObject>();
	public List<GameObject> platformList = new List<GameObject>();

	void Awake ()
	{
		if ((_instance_Bg_platform_management != null) && (_instance_Bg_platform_management != this))
			{
				Destroy(this);

				// by trying to destroy ourselves, we won't break our singleton
				// pattern, but will still exit the game world.
				return;
			}
		_instance_Bg_platform_management = this;

		// The prefab's renderer width is the spacing between neighbours.
		platform_width = platformPrefab.renderer.bounds.size.x;
		for (int i =0;i<10;i++) {
			GameObject platform_instance = Instantiate (platformPrefab, platformPrefab.transform.position, Quaternion.identity) as GameObject;
			platformQueue.Enqueue (platform_instance);
			platformList.Add (platform_instance);
			platform_instance.SetActive (false);
		}
	}

	// Use this for initialization
	void Start ()
	{
		Placement_FirstScreen ();
	}

	void Placement_FirstScreen ()
	{
		// The first one sits at startPosition, so each of the 10 pops is a width after the last.
		lastX_platformPos = startPosition.position.x - platform_width;
		for (int i=0; i< 10; i++) {
			PlatformBase_pooling ();
		}
	}

	public void PlatformBase_pooling ()
	{
		// Skipped on an empty queue, so one is placed only after one was pushed back.
		if (platformQueue.Count > 0) {
			var platformObj = platformQueue.Dequeue ();
			platformObj.SetActive (true);
			platformObj.transform.position = new Vector3 (lastX_platformPos + platform_width, startPosition.position.y, startPosition.position.z);
			lastX_platformPos = platformObj.transform.position.x;
		}
	}

	public void PushPlatformBase_Queue (GameObject g)
	{
		platformQueue.Enqueue (g);
		g.SetActive (false);
	}

	public void Reset_AllPlatformOnRetry ()
	{
		// Cleared before refilling from platformList so none is queued twice.
		platformQueue.Clear ();
		foreach (GameObject g in platformList) {
			PushPlatformBase_Queue (g);
		}

		Placement_FirstScreen ();
	}

}
