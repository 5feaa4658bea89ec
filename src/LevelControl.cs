using UnityEngine;

/// <summary>
/// Builds the level from level[currentLevel - 1], so level 1 reads entry 0.
/// </summary>
public class LevelControl : MonoBehaviour {

	public GameObject barriar,item1,item2,item3,finish,car;
	int finishX,finishY,finishRot;
	int startX,startY,startRot;
	public string[] level = new string[100];
	
	// Use this for initialization
	void Start () {
	    string l = level[GameControl.currentLevel-1];
        // There are six sections split on '-': barriers, item1, item2, item3, car start and
        // parking spot. A minus sign inside a number would split a section, so coordinates cannot
        // be negative.
        string[] ss = l.Split('-');
	
	    // Each object section is "xs:zs:rotations", with parallel comma lists. "1,4:2,6:0,90"
	    // places objects at x 1, z 2 turned 0 degrees and at x 4, z 6 turned 90 degrees.
	    string[] sbx = ss[0].Split(':');
	   
	    string[] sbxX = sbx[0].Split(',');
	    string[] sbxY = sbx[1].Split(',');
	    string[] sbxRot = sbx[2].Split(',');
	   
	   
	   // Empty entries are not skipped here, so the barrier section needs at least one object.
	   for(int i = 0; i<sbxX.Length; i++)
        {
		
        GameObject g = Instantiate(barriar,new Vector3(float.Parse(sbxX[i]),0,float.Parse(sbxY[i])),Quaternion.Euler(0,float.Parse(sbxRot[i]),0)) as GameObject;
        g.name = "Barriar";
        }
		
	   string[] psb = ss[1].Split(':');
	    
	   string[] psbX = psb[0].Split(',');
	   string[] psbY = psb[1].Split(',');
	   string[] psbRot = psb[2].Split(',');
	   
	     
	   for(int i = 0; i < psbX.Length; i++)
        {
		  if(!psbX[i].Equals (string.Empty))
          {
			 // item1 and item3 keep their prefab names, so hitting them does not end the round.
			 GameObject go = Instantiate(item1,new Vector3(float.Parse(psbX[i]),item1.transform.position.y,float.Parse(psbY[i])),Quaternion.Euler(0,float.Parse(psbRot[i]),0)) as GameObject;
		  }
		}
	   	
	   	
	   string[] ysb = ss[2].Split(':');
	    
	   string[] ysbX = ysb[0].Split(',');
	   string[] ysbY = ysb[1].Split(',');
	   string[] ysbRot = ysb[2].Split(',');
	   
	     
	   for(int i = 0; i < ysbX.Length; i++)
        {
		  if(!ysbX[i].Equals (string.Empty))
          {
			 GameObject gs = Instantiate(item2,new Vector3(float.Parse(ysbX[i]),item2.transform.position.y,float.Parse(ysbY[i])),Quaternion.Euler(0,float.Parse(ysbRot[i]),0)) as GameObject;
             gs.name = "Barriar";
		  }
		}
	   	
	   string[] s = ss[3].Split(':');
	    
	   string[] xX = s[0].Split(',');
	   string[] xY = s[1].Split(',');
	   string[] xRot = s[2].Split(',');
	   
	     
	   for(int i = 0; i < xX.Length; i++)
        {
		  if(!xX[i].Equals (string.Empty))
          {
			 GameObject c = Instantiate(item3,new Vector3(float.Parse(xX[i]),0,float.Parse(xY[i])),Quaternion.Euler(0,float.Parse(xRot[i]),0)) as GameObject;
		  }
		}
	   	
	   
	    // The start and parking sections each hold single values as "x:z:rotation". The scene's y
	    // is kept.
	    string[] st = ss[4].Split(':');
	    car.transform.position = new Vector3(float.Parse(st[0]),car.transform.position.y,float.Parse(st[1]));
	    car.transform.rotation = Quaternion.Euler(0,float.Parse(st[2]),0);
	   
	  
	    string[] pm = ss[5].Split(':');
	    finish.transform.position = new Vector3(float.Parse(pm[0]),finish.transform.position.y,float.Parse(pm[1]));
	    finish.transform.rotation = Quaternion.Euler(0,float.Parse(pm[2]),0);
	   
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
