/*
 * Drives the car from on-screen touch controls. Each frame PedalControl turns touches into motor,
 * brake and the direction sign vState. Update then feeds those, plus an angle from
 * SteeringWheelControl, into the four wheel colliders, spins the wheel models, and sets the brake
 * lamps and engine pitch. OnGUI draws the controls in rectangles that Start computes. The
 * round-ending flag is shared static state in GameControl: this class reads it to hold the car
 * braked and sets it itself on a crash.
 */
using UnityEngine;


public class CarControl : MonoBehaviour {
    public Texture2D pGasTexture, pGasTextureO,pBrakeTexture,pBrakeTextureO,vDTexture,vRTexture;
	float motor;
    public float steer, brake,wheelXrotation,pGasWidth=70,pGasHeight=170,pBrakeWidth=105,
    pBrakeHeight=70,vDWidth=65,vDHeight=140,vRWidth=65,vRHeight=140;
    Rect pGasPosition,pBrakePosition,vDPosition,vRPosition;
	WheelCollider frontWheel1,frontWheel2,rearWheel1,rearWheel2;
	GameObject frontW1,frontW2,backW1,backW2;
    float vState = 1;
	
	// Use this for initialization
	void Start () {
	   frontWheel1 = GameObject.Find("WheelFL").GetComponent(typeof(WheelCollider))as WheelCollider;
	   frontWheel2 = GameObject.Find("WheelFR").GetComponent(typeof(WheelCollider))as WheelCollider;
	   rearWheel1 = GameObject.Find("WheelRL").GetComponent(typeof(WheelCollider))as WheelCollider;
	   rearWheel2 = GameObject.Find("WheelRR").GetComponent(typeof(WheelCollider))as WheelCollider;
	   
	   frontW1 =  GameObject.Find("lWheelFL");
	   frontW2 =  GameObject.Find("lWheelFR");
	   backW1 =  GameObject.Find("lWheelRL");
       backW2 =  GameObject.Find("lWheelRR");

       // Sizes are given for the reference screen Menu.scrWidth by Menu.scrHeight and are rescaled
       // in place once. For a reference width of 800 on a 1280 px wide screen, a gas width of 70
       // becomes 70 * 1280 / 800 = 112.
       pGasWidth = pGasWidth * Screen.width / Menu.scrWidth;
       pGasHeight = pGasHeight * Screen.height / Menu.scrHeight;
       pBrakeWidth = pBrakeWidth * Screen.width / Menu.scrWidth;
       pBrakeHeight = pBrakeHeight * Screen.height / Menu.scrHeight;
       vDWidth = vDWidth * Screen.width / Menu.scrWidth;
       vDHeight = vDHeight * Screen.height / Menu.scrHeight;
       vRWidth = vRWidth * Screen.width / Menu.scrWidth;
       vRHeight = vRHeight * Screen.height / Menu.scrHeight;

       // GUI rectangles are measured from the top-left, so this puts the gas pedal 10 px in from
       // the bottom-right corner. The brake sits 10 px to its left, and the direction buttons,
       // which share one spot, sit 20 px above it.
       pGasPosition = new Rect(Screen.width - pGasWidth - 10, Screen.height - pGasHeight - 10, pGasWidth, pGasHeight);
       pBrakePosition = new Rect(Screen.width - pGasWidth - 20 - pBrakeWidth, Screen.height - pBrakeHeight - 10, pBrakeWidth, pBrakeHeight);
       vDPosition = new Rect(Screen.width - vDWidth - 10, Screen.height - vDHeight- pGasHeight - 30, vDWidth, vDHeight);
       vRPosition = new Rect(Screen.width - vRWidth - 10, Screen.height - vRHeight - pGasHeight - 30, vRWidth, vRHeight);
	}
    
	// Update is called once per frame
	void Update () {
        PedalControl();
	    // A wheel angle of 120 gives a steer of -10 degrees.
	    steer = -(SteeringWheelControl.wheelAngle/12);
	    wheelXrotation +=  (rearWheel1.rpm*0.14f);
	    
	   // With the gas held, torque is 30, or -30 when vState is -1; with the gas released it is 0.
	   rearWheel1.motorTorque = 30f * vState * motor;
	   rearWheel2.motorTorque = 30f * vState * motor;
	   frontWheel1.motorTorque = 30f * vState * motor;
	   frontWheel2.motorTorque = 30f * vState * motor;
       
	   frontWheel1.steerAngle = steer;
	   frontWheel2.steerAngle = steer;
	   rearWheel1.brakeTorque = 100f * brake;
	   rearWheel2.brakeTorque = 100f * brake;
       
       // These overrides come after the pedal brake so they replace it: 60 once the round has
       // ended, and 35 when neither pedal is active during play.
       if (GameControl.EndGameState)
       {
           rearWheel1.brakeTorque = 60;
	       rearWheel2.brakeTorque = 60;  
       }
        
       if ((motor == 0) && (brake == 0) && (!GameControl.EndGameState))
       {
           rearWheel1.brakeTorque = 35;
           rearWheel2.brakeTorque = 35;
       }

       frontW1.transform.localRotation = Quaternion.Euler(wheelXrotation,steer,0);
       frontW2.transform.localRotation = Quaternion.Euler(wheelXrotation,steer,0);
       backW1.transform.localRotation = Quaternion.Euler(wheelXrotation,0,0);
       backW2.transform.localRotation = Quaternion.Euler(wheelXrotation,0,0); 
        
       // PedalControl sets brake only to 0 or 1, so the lamps go to 0 when it is released and to 8
       // when it is pressed.
       if ((brake <= 0.1f) && (brake >= -0.1f))
       {
          GameObject.Find("Lamb1").transform.light.intensity = 0;
          GameObject.Find("Lamb2").transform.light.intensity = 0;
       }
       else
       {
          GameObject.Find("Lamb1").transform.light.intensity = 8;
          GameObject.Find("Lamb2").transform.light.intensity = 8;
       }
       // Pitch is (0 * 0.28 + 3) * 0.15 = 0.45 at rest and (10 * 0.28 + 3) * 0.15 = 0.87 at speed
       // 10.
       transform.audio.pitch = (rigidbody.velocity.magnitude * 0.28f + 3) * 0.15f;
	
	}
    /// <summary>
    /// Touch positions have a bottom-left origin, so the y tests count up from 10 while the drawn
    /// rectangles count down from the top. With no touches, motor and brake keep their last values.
    /// </summary>
    void PedalControl()
    {
       foreach (Touch t in Input.touches)
        {
          if (!GameControl.EndGameState)
          {
              // A held touch on the steering area leaves the pedals alone. Any other touch first
              // clears both, and the checks below set them again if it lies on a pedal, so with
              // several touches their order decides the result.
              if ((t.position.x > 10) && (t.position.x < SteeringWheelControl.wheelSizeCon + 10) &&
               (t.phase == TouchPhase.Began || t.phase == TouchPhase.Stationary || t.phase == TouchPhase.Moved))
              {

                  
              }
              else
              {
                  motor = 0;
                  brake = 0;
              }
              if (t.phase == TouchPhase.Began || t.phase == TouchPhase.Stationary || t.phase == TouchPhase.Moved)
              {
                  if ((t.position.x > Screen.width - 10 - pGasWidth) && (t.position.x < Screen.width - 10))
                  {
                      if ((t.position.y > 10) && (t.position.y < 10 + pGasHeight))
                      {
                          motor = 1;
                      }
                  }
              }
              if (t.phase == TouchPhase.Ended)
              {
                  if ((t.position.x > Screen.width - pGasWidth) && (t.position.x < Screen.width - 10))
                  {
                      if ((t.position.y > 10) && (t.position.y < 10 + pGasHeight))
                      {
                          motor = 0;
                      }
                  }
              }


              if (t.phase == TouchPhase.Began || t.phase == TouchPhase.Stationary || t.phase == TouchPhase.Moved)
              {
                  if ((t.position.x > Screen.width - 20 - pGasWidth - pBrakeWidth) && (t.position.x < Screen.width - 10 - pGasWidth))
                  {
                      if ((t.position.y > 10) && (t.position.y < 10 + pBrakeHeight))
                      {
                          brake = 1;
                      }
                  }
              }
              // Brake release tests only the x band, so a lift anywhere in that column clears it.
              if (t.phase == TouchPhase.Ended)
              {
                  if ((t.position.x > Screen.width - 20 - pGasWidth - pBrakeWidth) && (t.position.x < Screen.width - 10 - pGasWidth))
                  {
                      brake = 0;
                  }
              }

              // Only Began toggles, so a held finger flips direction once rather than every frame.
              if (t.phase == TouchPhase.Began)
              {
                  if ((t.position.x > Screen.width - 10 - vDWidth) && (t.position.x < Screen.width - 10))
                  {
                      if ((t.position.y > pGasHeight + 30) && (t.position.y < pGasHeight + vDHeight + 30))
                      {
                          if (vState == -1)
                          {
                              vState = 1;
                          }
                          else
                          {
                              vState = -1;
                          }
                      }
                  }
              }
          }
        }
    }
	/// <summary>
	/// Objects named Barriar, the name LevelControl gives to spawned barriers and second-type
	/// items, or named E end the round as a failure. The crash sound starts only if it is not
	/// already playing, so repeated contacts do not restart it.
	/// </summary>
	void OnCollisionEnter(Collision col)
    {
        if ((col.gameObject.name == "Barriar") || (col.gameObject.name == "E"))
        {
            motor = 0;
            GameControl.EndGameState = true;
            GameControl.IsComplete = false;
            if (!GameObject.Find("CrashSound").transform.audio.isPlaying)
            {
                 GameObject.Find("CrashSound").transform.audio.Play();
            }
             
        }
    }
    void OnGUI()
    {  
        // Draw Acclerator Pedal
        if(motor == 1)
        {
            GUI.DrawTexture(pGasPosition, pGasTexture);
        }
        if(motor == 0)
        {
           GUI.DrawTexture(pGasPosition, pGasTextureO);
        }
        
        // Draw Brake Pedal            
        if(brake == 1)
        {
            GUI.DrawTexture(pBrakePosition, pBrakeTexture);
        }
        if(brake == 0)
        {
           GUI.DrawTexture(pBrakePosition, pBrakeTextureO);
        }
        
        // Drive control Button
        if(vState == 1)
        {
           GUI.DrawTexture(vDPosition, vDTexture);         
        }
        else
        {
           GUI.DrawTexture(vRPosition, vRTexture);
        }  
    }
}
