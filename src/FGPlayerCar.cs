/*
 * Gives the player car its in-game feedback: brake lights follow the controller's brake input, a
 * collision freezes the car, flashes the object hit and sets StaticVariables.crashed, and the
 * finish trigger sets StaticVariables.parked. Two endless coroutines started in Start do the
 * polling: one updates the brake lights every 0.1 s, and the other re-arms controlState every 0.25
 * s. OnTriggerStay consumes that flag, so the parking check runs at most once per interval.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FGPlayerCar : MonoBehaviour
{
	RCC_CarControllerV3 carController;
	public GameObject brakeLights;
	public Material crashedObjectMaterial;
	public GameObject[] areaFinishBorders = new GameObject[4];
	private GameObject finish_area;
	private bool controlState;
	public Color colorGreen;
	public bool driftMode;

	void Start()
	{
		carController = GetComponent<RCC_CarControllerV3>();
		finish_area = GameObject.Find("Area_Finish");
		for(int i=0; i<4; i++){
			// Borders are found by name, Area_Finish_Model_1 to _4, replacing whatever the
			// inspector assigned.
			areaFinishBorders[i] = GameObject.Find("Area_Finish_Model_"+(i+1));
		}
		StartCoroutine(DelayedUpdate(0.1f));
		StartCoroutine(DelayedControl(0.25f));
	}

	void Update()
	{
        
	}

	IEnumerator DelayedUpdate(float delay)
	{
		while (true)
		{
			yield return new WaitForSeconds(delay);

			// Brake input at or below 0.1 leaves the lights off.
			if (carController.brakeInput > .1f)
			{
				brakeLights.SetActive(true);
			}
			else
			{
				brakeLights.SetActive(false);
			}
		}
	}

	IEnumerator DelayedControl(float delay)
	{
		while(true){
			yield return new WaitForSeconds(delay);
			controlState = true;
		}
	}

	IEnumerator CrashedObjectAnimation(GameObject crashedObject)
	{
		// Each hit caches its own object's materials, so each flash restores that object's.
		Material[] originalMaterials = new Material[crashedObject.GetComponent<Renderer>().materials.Length];
		for (int k = 0; k < crashedObject.GetComponent<Renderer>().materials.Length; k++) {
			originalMaterials[k] = crashedObject.GetComponent<Renderer>().materials[k];
		}

		while (true)
		{
			// Flashes in 0.6-second cycles: after a 0.3 s wait, every slot is swapped to the crash
			// material for 0.3 s and then restored.
			yield return new WaitForSeconds(0.3f);
			if(crashedObject != null){
				Material[] allMaterials = new Material[crashedObject.GetComponent<Renderer>().materials.Length];
			    for (int k = 0; k < crashedObject.GetComponent<Renderer>().materials.Length; k++) {
		            allMaterials[k] = crashedObjectMaterial;
		        }
		        crashedObject.GetComponent<Renderer>().materials = allMaterials;

				yield return new WaitForSeconds(0.3f);
				crashedObject.GetComponent<Renderer>().materials = originalMaterials;
			}
		}
	}
	void OnCollisionEnter(Collision col)
	{
        // Contactless collisions and drift mode are ignored; otherwise each collision starts its
        // own flash coroutine.
        if (col.contacts.Length < 1 || driftMode)
            return;
		StartCoroutine (CrashedObjectAnimation(col.gameObject));
		// Making the body kinematic stops physics from moving the car any further.
		GetComponent<Rigidbody>().isKinematic = true;
		StaticVariables.crashed = true;
	}

	void OnTriggerStay(Collider collider)
	{
		if(collider.gameObject.name == "Area_Finish" && controlState){
			// Yaws are folded into 0–180 and their difference into 0–90, so either heading along
			// the bay counts. A car at 350 against a bay at 0 is 170 off, and so 10.
			float currentAngle = Mathf.Abs(transform.rotation.eulerAngles.y) % 180;
			float destAngle = Mathf.Abs(finish_area.transform.rotation.eulerAngles.y) % 180;

			float angleDif = Mathf.Abs(currentAngle - destAngle);
			if(angleDif>90f)
				angleDif = 180f - angleDif;
			float posXDif = Mathf.Abs(transform.position.x - finish_area.transform.position.x);
			float posZDif = Mathf.Abs(transform.position.z - finish_area.transform.position.z);
			// Parking needs a heading within 15 degrees, X and Z each within 1 unit of the bay
			// centre, and speed under 1; a car 0.5 units off on X at speed 0.3 passes.
			if(angleDif < 15f && posXDif < 1f && posZDif < 1f && carController.speed < 1f){
				for(int i=0; i<4; i++){
					areaFinishBorders[i].GetComponent<MeshRenderer>().materials[0].color = colorGreen;
				}
				StaticVariables.parked = true;
			}else{
				for(int i=0; i<4; i++){
					areaFinishBorders[i].GetComponent<MeshRenderer>().materials[0].color = Color.red;
				}
				StaticVariables.parked = false;
			}
			// The check stays off until DelayedControl sets the flag again, which takes up to 0.25
			// s.
			controlState = false;
		}
	}
	void OnTriggerExit(Collider collider)
	{
		if(collider.gameObject.name == "Area_Finish"){
			for(int i=0; i<4; i++){
				// Yellow marks the bay as empty again, apart from red, which means inside but
				// misplaced.
				areaFinishBorders[i].GetComponent<MeshRenderer>().materials[0].color = Color.yellow;
			}
			StaticVariables.parked = false;
		}
	}
}
