/*
 * Builds a level from one entry of the level string array. The entry for currentLevel, set by
 * GameControl.Awake, is split into sections whose x, z and yaw lists place copies of the barrier
 * prefab and the three item prefabs. The car and finish objects are then moved to their start and
 * goal poses. Copies of the barrier and the second item are renamed Barriar so that hitting them
 * ends the round in CarControl.
 */
using UnityEngine;

public class LevelControl : MonoBehaviour {

	public GameObject barriar,item1,item2,item3,finish,car;
	int finishX,finishY,finishRot;
	int startX,startY,startRot;
	public string[] level = new string[100];
	
	// Use this for initialization
	void Start () {
	    // Level 1 uses entry 0. Sections are separated by '-', so no value can carry a minus sign.
	    // The six sections are barriers, three item types, car start and finish, each written as x
	    // list:z list:yaw list; for example, "1,2:3,4:0,90" places two copies at (1,0,3) and
	    // (2,0,4).
	    string l = level[GameControl.currentLevel-1];
        string[] sections = l.Split('-');
	
	    string[] barriers = sections[0].Split(':');
	   
	    string[] barrierX = barriers[0].Split(',');
	    string[] barrierY = barriers[1].Split(',');
	    string[] barrierRot = barriers[2].Split(',');
	   
	   
	   // Barriers have no empty check, so section 0 needs at least one entry, because float.Parse
	   // throws on an empty value.
	   for(int i = 0; i<barrierX.Length; i++)
        {
		
        GameObject g = Instantiate(barriar,new Vector3(float.Parse(barrierX[i]),0,float.Parse(barrierY[i])),Quaternion.Euler(0,float.Parse(barrierRot[i]),0)) as GameObject;
        g.name = "Barriar";
        }
		
	   string[] items1 = sections[1].Split(':');
	    
	   string[] item1X = items1[0].Split(',');
	   string[] item1Y = items1[1].Split(',');
	   string[] item1Rot = items1[2].Split(',');
	   
	     
	   for(int i = 0; i < item1X.Length; i++)
        {
		  // An empty section "::" splits into a single empty x value, which is skipped, so an item
		  // type may have no copies.
		  if(!item1X[i].Equals (string.Empty))
          {
			 Instantiate(item1,new Vector3(float.Parse(item1X[i]),item1.transform.position.y,float.Parse(item1Y[i])),Quaternion.Euler(0,float.Parse(item1Rot[i]),0));
		  }
		}
	   	
	   	
	   string[] items2 = sections[2].Split(':');
	    
	   string[] item2X = items2[0].Split(',');
	   string[] item2Y = items2[1].Split(',');
	   string[] item2Rot = items2[2].Split(',');
	   
	     
	   for(int i = 0; i < item2X.Length; i++)
        {
		  if(!item2X[i].Equals (string.Empty))
          {
			 GameObject gs = Instantiate(item2,new Vector3(float.Parse(item2X[i]),item2.transform.position.y,float.Parse(item2Y[i])),Quaternion.Euler(0,float.Parse(item2Rot[i]),0)) as GameObject;
             gs.name = "Barriar";
		  }
		}
	   	
	   string[] items3 = sections[3].Split(':');
	    
	   string[] item3X = items3[0].Split(',');
	   string[] item3Y = items3[1].Split(',');
	   string[] item3Rot = items3[2].Split(',');
	   
	     
	   for(int i = 0; i < item3X.Length; i++)
        {
		  if(!item3X[i].Equals (string.Empty))
          {
			 Instantiate(item3,new Vector3(float.Parse(item3X[i]),0,float.Parse(item3Y[i])),Quaternion.Euler(0,float.Parse(item3Rot[i]),0));
		  }
		}
	   	
	   
	    string[] start = sections[4].Split(':');
	    // Only x, z and yaw are set, so the car keeps its height.
	    car.transform.position = new Vector3(float.Parse(start[0]),car.transform.position.y,float.Parse(start[1]));
	    car.transform.rotation = Quaternion.Euler(0,float.Parse(start[2]),0);
	   
	  
	    string[] spot = sections[5].Split(':');
	    finish.transform.position = new Vector3(float.Parse(spot[0]),finish.transform.position.y,float.Parse(spot[1]));
	    finish.transform.rotation = Quaternion.Euler(0,float.Parse(spot[2]),0);
	   
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
