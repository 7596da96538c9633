using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Pools 10 clouds and lays them edge to edge from startPosition, one width apart.
/// </summary>
public class CloudManagement : MonoBehaviour
{

	public static CloudManagement _instance_CloudMangement;
	public GameObject cloudPrefab;

	public Transform startPosition;
	public float lastX_cloudPos;

	float cloud_width;

	public Queue<GameObject> cloudQueue = new Queue<GameObject>();
	public List<GameObject> cloudList = new List<GameObject>();

	void Awake ()
	{
		if ((_instance_CloudMangement != null) && (_instance_CloudMangement != this))
			{
				Destroy(this);

				// by trying to destroy ourselves, we won't break our singleton
				// pattern, but will still exit the game world.
				return;
			}
		_instance_CloudMangement = this;

		// The prefab's renderer width is the spacing between neighbours.
		cloud_width = cloudPrefab.renderer.bounds.size.x;
		for (int i =0;i<10;i++) {
			GameObject cloud_instance = Instantiate (cloudPrefab, cloudPrefab.transform.position, Quaternion.identity) as GameObject;
			cloudQueue.Enqueue (cloud_instance);
			cloudList.Add (cloud_instance);
			cloud_instance.SetActive (false);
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
		lastX_cloudPos = startPosition.position.x - cloud_width;
		for (int i=0; i< 10; i++) {
			Cloud_pooling ();
		}
	}

	public void Cloud_pooling ()
	{
		// Skipped on an empty queue, so one is placed only after one was pushed back.
		if (cloudQueue.Count > 0) {
			var cloudObj = cloudQueue.Dequeue ();
			cloudObj.SetActive (true);
			cloudObj.transform.position = new Vector3 (lastX_cloudPos + cloud_width, startPosition.position.y, startPosition.position.z);
			lastX_cloudPos = cloudObj.transform.position.x;
		}
	}

	public void PushCloud_Queue (GameObject g)
	{
		cloudQueue.Enqueue (g);
		g.SetActive (false);
	}

	public void Reset_AllCloudOnRetry ()
	{
		// Cleared before refilling from cloudList so none is queued twice.
		cloudQueue.Clear ();
		foreach (GameObject g in cloudList) {
			PushCloud_Queue (g);
		}

		Placement_FirstScreen ();
	}

}
