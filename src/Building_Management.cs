using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Pools 10 buildings and lays them edge to edge from startPosition, one width apart.
/// </summary>
public class Building_Management : MonoBehaviour
{

	public static Building_Management _instance_building_management;
	public GameObject buildingPrefab;

	public Transform startPosition;
	public float lastX_buildingPos;

	float building_width;

	public Queue<GameObject> buildingQueue = new Queue<GameObject>();
	public List<GameObject> buildingList = new List<GameObject>();

	void Awake ()
	{
		if ((_instance_building_management != null) && (_instance_building_management != this))
			{
				Destroy(this);

				// by trying to destroy ourselves, we won't break our singleton
				// pattern, but will still exit the game world.
				return;
			}
		_instance_building_management = this;

		// The prefab's renderer width is the spacing between neighbours.
		building_width = buildingPrefab.renderer.bounds.size.x;
		for (int i =0;i<10;i++) {
			GameObject building_instance = Instantiate (buildingPrefab, buildingPrefab.transform.position, Quaternion.identity) as GameObject;
			buildingQueue.Enqueue (building_instance);
			buildingList.Add (building_instance);
			building_instance.SetActive (false);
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
		lastX_buildingPos = startPosition.position.x - building_width;
		for (int i=0; i< 10; i++) {
			Build_pooling ();
		}
	}

	public void Build_pooling ()
	{
		// Skipped on an empty queue, so one is placed only after one was pushed back.
		if (buildingQueue.Count > 0) {
			var buildingObj = buildingQueue.Dequeue ();
			buildingObj.SetActive (true);
			buildingObj.transform.position = new Vector3 (lastX_buildingPos + building_width, startPosition.position.y, startPosition.position.z);
			lastX_buildingPos = buildingObj.transform.position.x;
		}
	}

	public void PushBuilding_Queue (GameObject g)
	{
		buildingQueue.Enqueue (g);
		g.SetActive (false);
	}

	public void Reset_AllBuildingOnRetry ()
	{
		// Cleared before refilling from buildingList so none is queued twice.
		buildingQueue.Clear ();
		foreach (GameObject g in buildingList) {
			PushBuilding_Queue (g);
		}

		Placement_FirstScreen ();
	}

}
