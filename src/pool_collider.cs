/*
 * Recycles scenery when it enters one of two trigger objects, choosing the branch by this object's
 * own name. The Cube_collider_pooling object returns pillars, base platforms, sky tiles, clouds
 * and rainy clouds to their pools and places a replacement. The Cube_building_pooling object does
 * the same for buildings.
 */
using UnityEngine;
using System.Collections;

public class Pool_Collider : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}

    void OnTriggerEnter2D(Collider2D col)
    {
         if (gameObject.name == "Cube_collider_pooling")
        {
                	// A pillar that is pushed back is replaced only after a delay; Pillar_pooling
                	// then places one pillar if the queue is not empty.
                	if (col.gameObject.name.Contains ("Cube_pillar_new")) {

				Pillar_mangement._instance_PillarMangement.PushPillar_Queue (col.gameObject);
				StartCoroutine (AfterSomeTimePoolPillar ());

			}


			if (col.gameObject.tag == "basePlatform") {
				Bg_platform_management._instance_Bg_platform_management.PushPlatformBase_Queue (col.gameObject);
				Bg_platform_management._instance_Bg_platform_management.PlatformBase_pooling ();
				
			}
			// These checks are separate ifs, not else-ifs, so one object can match more than one
			// pool.
			if (col.gameObject.tag == "bg_sky") {
				Sky_mangement._instance_sky_management.PushSky_Queue (col.gameObject);
				Sky_mangement._instance_sky_management.Sky_pooling ();
			}
			// The name test is a substring match.
			if (col.gameObject.name.Contains ("Cloud")) {

				CloudManagement._instance_CloudMangement.PushCloud_Queue (col.gameObject);
				CloudManagement._instance_CloudMangement.Cloud_pooling ();
			}
			if (col.gameObject.name.Contains ("rainy_cloud")) {
				RainyCloud._instance_rainyCloud_management.PushSky_Queue (col.gameObject);
				RainyCloud._instance_rainyCloud_management.Sky_pooling ();
			}
			
        


        }
        if (gameObject.name == "Cube_building_pooling")
        {
            if (col.gameObject.tag=="building")
            {
				Building_Management._instance_building_management.PushBuilding_Queue (col.gameObject);
				Building_Management._instance_building_management.Build_pooling (); 
            }
        
        }


        
    }
	
	IEnumerator AfterSomeTimePoolPillar ()
	{
		// The pushed pillar has been deactivated and queued by this point, so the queue holds at
		// least that pillar unless something else has taken it in the meantime.
		yield return new WaitForSeconds (0.25f);
		Pillar_mangement._instance_PillarMangement.Pillar_pooling ();
	}
    
}
