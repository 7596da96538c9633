/*
 * Keeps a fixed pool of 15 pillar objects and lays them out one after another along x, each a
 * random gap past the previous one at a random height. Awake builds the pool and Start places all
 * 15; after that, a pillar that reaches the pooling trigger is pushed back and one pillar is
 * placed ahead of the last. Reset_AllPillarOnRetry refills the queue from the full list and lays
 * out the first screen again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Pillar_mangement : MonoBehaviour
{

	public static Pillar_mangement _instance_PillarMangement;
	public GameObject pillarPrefab;


	
	public Transform startPosition;

	
	/*everything above this */
	/* left right area*/
	
	public float minX;
	public float maxX;

	/* up down area*/
	public float minY;
	public float maxY;

	/// <summary>
	/// X of the most recently placed pillar; every placement adds a random gap to it, so the chain
	/// only moves right.
	/// </summary>
	float lastX_Pillarpos;
	public Queue<GameObject> pillarQueue = new Queue<GameObject> ();
	/// <summary>
	/// Holds every pooled pillar, whether active or queued, so a reset can reach the ones still out
	/// in the scene.
	/// </summary>
	public List<GameObject> pillarList = new List<GameObject> ();

	void Awake ()
	{	
		if ((_instance_PillarMangement != null) && (_instance_PillarMangement != this))
			{
				Destroy(this);	
				
				// by trying to destroy ourselves, we won't break our singleton
				// pattern, but will still exit the game world.
				return;
			}
		_instance_PillarMangement = this;
		Instantiate_PillarQueue ();
	}

	void Start ()
	{
		Placement_FirstScreen ();
	}

	void Instantiate_PillarQueue ()
	{
		// This count must match the 15 dequeued in Placement_FirstScreen, which does not check the
		// queue size.
		for (int i =0;i<15;i++) {
			GameObject obstacles_instance = Instantiate (pillarPrefab, pillarPrefab.transform.position, Quaternion.identity) as GameObject;
			pillarQueue.Enqueue (obstacles_instance);
			pillarList.Add (obstacles_instance);
			
			obstacles_instance.SetActive (false);

		
		}
	}

	public void Placement_FirstScreen ()
	{
		lastX_Pillarpos = startPosition.position.x;
		// Needs a full queue, as after Awake or a reset, because Dequeue throws on an empty queue.
		for (int i=0; i< 15; i++) {
			var pillarObj = PopPillar_Queue ();
			// With startPosition.x = 0, minX = 3 and maxX = 5, the first pillar lands at some x in
			// [3, 5], say 4, and the next one in [7, 9].
			pillarObj.transform.position = new Vector3 (lastX_Pillarpos + Random.Range (minX, maxX), Random.Range (minY, maxY), startPosition.position.z);
			lastX_Pillarpos= pillarObj.transform.position.x;
		}
	}
	public void Pillar_pooling ()
	{
		if (pillarQueue.Count > 0) {
			var pillarObj= PopPillar_Queue ();
			pillarObj.transform.position = new Vector3 (lastX_Pillarpos + Random.Range (minX, maxX), Random.Range (minY, maxY), startPosition.position.z);
			lastX_Pillarpos= pillarObj.transform.position.x;
			
		} 

	}
	GameObject PopPillar_Queue ()
	{
		var dequeObj = pillarQueue.Dequeue ();
		dequeObj.SetActive (true);
		return dequeObj;
		
	}
	public void PushPillar_Queue (GameObject g)
	{
		/* basically set the coin_Boxcollider ennable and layer mask(player) box collider to active */
		var coin_obj = g.transform.FindChild ("Cube_score").gameObject;
		coin_obj.GetComponent<BoxCollider2D> ().enabled = true;
		var pillar_obj = g.transform.FindChild ("Cube_playstanding").gameObject;
		pillar_obj.GetComponent<PolygonCollider2D> ().enabled = true;
		pillarQueue.Enqueue (g);
		g.SetActive (false);


	}
	public void Reset_AllPillarOnRetry ()
	{
		// Clearing first stops pillars that are already queued from being enqueued a second time.
		pillarQueue.Clear ();
		foreach (GameObject g in pillarList) {
			PushPillar_Queue (g);
			
		}
		
		Placement_FirstScreen ();
	}
	
		

}
