/*
 * Turns mouse drags on this object into impulse torque on the target's rigidbody. When target is
 * another object, this object is a slider: horizontal mouse motion moves it along one local axis
 * within sliderBoundaries, and ConvertRange maps its position into targetBoundaries. On release,
 * iTween eases the slider back to where the drag began. When target is this object, it is the
 * wheel itself, and the mouse motion, clamped to -1..1, is mapped into targetBoundaries directly.
 * The click frame only arms the drag; torque starts on the next frame and is added every frame
 * while the button is held.
 */
using UnityEngine;
using System.Collections;

public class grandeRoue_sliderEffect : MonoBehaviour {


    public enum axis_type {
        x,
        y,
        z
    }

    public GameObject target;
    public float targetSpeedRatio = 1;
    public axis_type targetRotationAxis = axis_type.y;
    public Vector2 targetBoundaries;
	public bool targetReverseAxis;
	
	public float sliderSpeedRatio = 1;
	public axis_type sliderTranslationAxis = axis_type.y;
	public Vector2 sliderBoundaries;
	public bool sliderReverseAxis;
	
	
	float deltatime;
	
	bool actionTriggered;
	bool actionHasJustBegun;
	Vector3 temp_vec;
	float impulseForce;
	
	float preventZeroDiv;
	Vector3 sliderPosition_origin;
	
	int negativeSens = 1;
	
	bool currentlyChecking;
	bool unhooked;

    GameObject gde_roue;

    int ok_;

	// Use this for initialization
	void Start () {



        gde_roue = this.gameObject;

	}
	
	// Update is called once per frame
	void Update () {




		
		// A click starts a drag only when the ray hits this exact object; the ray length is twice
		// the camera's distance from the world origin.
		if(Input.GetMouseButtonDown(0) && target != null && !actionHasJustBegun)
		{
             Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;
            if (Physics.Raycast(ray, out hit, Camera.main.transform.position.magnitude*2f))
            {
                if (hit.collider.gameObject.GetInstanceID() == this.gameObject.GetInstanceID())
                {

                    actionTriggered = true;
                    actionHasJustBegun = true;

                    // Start position kept so the slider can ease back to it on release; the
                    // tween below takes it as a local position.
                    sliderPosition_origin = this.transform.localPosition;

                }
            }
		}
		else { if(target == null) { actionTriggered = false; }
		
		         else {
				
           			// With a non-null target, releasing the button ends the drag and a slider
           			// starts easing back; the wheel keeps its spin.
           			if (Input.GetMouseButtonUp(0))
            		{
              
                		actionTriggered = false;

						
                		// go back stuffs

                		if(target != this.gameObject)
                		{
							iTween.MoveTo(this.gameObject, iTween.Hash("position", sliderPosition_origin, "islocal", true, "delay", 0.1f, "time", 2.5f, "easetype", iTween.EaseType.easeOutExpo));
						}

            		}
		       }
		}


		
		if(actionTriggered)
		{
			
				if(actionHasJustBegun) actionHasJustBegun = false;
			
				else {
					// translate engine
			
							if(target != this.gameObject)
							{	
								//	SLIDER => CALCULATE PUSH/PULL FORCE/VELOCITY
						
		                   			temp_vec = this.transform.localPosition;
							
									// Mouse X is the horizontal mouse movement this frame, so with
									// a positive ratio, moving left pushes the slider toward
									// sliderBoundaries.x, whichever axis is chosen.
									float intermediate =  Input.GetAxis("Mouse X") * sliderSpeedRatio;
				
		                    		switch (sliderTranslationAxis)
		                    		{
		                        		case axis_type.x:
		                           		 	{ 
													temp_vec.x += intermediate;
												
													if(temp_vec.x < sliderBoundaries.x)
													{
														temp_vec.x = sliderBoundaries.x;
													}
						
													if(temp_vec.x > sliderBoundaries.y)
													{
														temp_vec.x = sliderBoundaries.y;
													}
												
												} break;
							
		                       			case axis_type.y:
		                           			{
													temp_vec.y += intermediate;
													
													if(temp_vec.y < sliderBoundaries.x)
													{
														temp_vec.y = sliderBoundaries.x;
													}
						
													if(temp_vec.y > sliderBoundaries.y)
													{
														temp_vec.y = sliderBoundaries.y;
													}
												} break;
							
		                        		case axis_type.z:
		                            		{ 
													
													temp_vec.z += intermediate;
													
													if(temp_vec.z < sliderBoundaries.x)
													{
														temp_vec.z = sliderBoundaries.x;
													}
						
													if(temp_vec.z > sliderBoundaries.y)
													{
														temp_vec.z = sliderBoundaries.y;
													}
													
												} break;
		                   		}
                    				// for the impulse calculation we need invertsed stuffs (intentionally poorly written for readability and understansding)
							
									if (sliderSpeedRatio == 0) { preventZeroDiv = sliderSpeedRatio; sliderSpeedRatio = 1.9283765e+08f; }
							
								
									// The axis enum x, y, z casts to 0, 1, 2, matching the Vector3
									// indexer. Example with sliderBoundaries 0..2,
									// targetBoundaries 0..10 and both ratios 1: a slider at 1.5
									// gives 1.5 * 10/2 = 7.5, added again every frame while held,
									// since it depends on position, not motion. If the scaled
									// position falls outside sliderBoundaries, ConvertRange hands
									// it back unmapped.
									impulseForce = ConvertRange( temp_vec[(int)sliderTranslationAxis]/sliderSpeedRatio     *targetSpeedRatio, sliderBoundaries.x, sliderBoundaries.y, targetBoundaries.x, targetBoundaries.y);

									// While sliderSpeedRatio is 0, it is swapped for
									// 1.9283765e+08f during the division and set back to 0 here,
									// so the quotient is close to 0 instead of infinite.
									if(sliderSpeedRatio == 1.9283765e+08f) sliderSpeedRatio = preventZeroDiv;
							
                		
						
			
                			this.transform.localPosition = temp_vec;

							}

							else  { 
										//	WHEEL => CALCULATE PUSH/PULL FORCE/VELOCITY
					
										// A faster movement is clamped into the input range: the full torque.
										impulseForce = ConvertRange(Mathf.Clamp(Input.GetAxis("Mouse X") * targetSpeedRatio, -1, 1), -1, 1, targetBoundaries.x, targetBoundaries.y ); 
						 		  }
			
		                	// targetReverseAxis true keeps the impulse sign and false negates it,
		                	// so with the default false, a positive impulse turns the target the
		                	// negative way.
		                	negativeSens = targetReverseAxis == true ? 1 : -1; // added negative
		                	// Wheel example: Mouse X 0.3 with targetSpeedRatio 2 gives 0.6, which
		                	// ConvertRange maps from -1..1 into -5..5 as 3; with targetReverseAxis
		                	// false, the torque applied is -3.
		                	switch (targetRotationAxis)
		               		{
		                   		case axis_type.x:
		                        	{ target.rigidbody.AddRelativeTorque( negativeSens * impulseForce , 0f, 0f, ForceMode.Impulse); } break;
		               
		                		case axis_type.y:
		                     		{ target.rigidbody.AddRelativeTorque(0f ,  negativeSens * impulseForce,  0f, ForceMode.Impulse); } break;
		                		
		                		case axis_type.z:
		                    		{ target.rigidbody.AddRelativeTorque(0f, 0f,  negativeSens * impulseForce, ForceMode.Impulse); } break;
		            		}
		
				
					}
		}

        // When this is the wheel, it is forced back every frame so physics cannot move it off its
        // mount; a slider stays free to move.
        if (target == gde_roue)
            gde_roue.transform.localPosition = new Vector3(0, 8, 0);
    }
	
	 /// <summary>
	 /// Maps number linearly from the old range to the new one. Each range is shifted to start at
	 /// 0, number is scaled by the ratio of the widths, and the new range's original minimum is
	 /// added back. It returns number unchanged when number lies outside the old range, when either
	 /// range is reversed, or when either maximum is exactly 0, so a range such as -2..0 gives no
	 /// mapping.
	 /// </summary>
	 public float ConvertRange(float number, float oldRangeMin, float oldRangeMax, float newRangeMin, float newRangeMax)
    {
        float initialNewRangeMin = newRangeMin;

        float offsetOldRange = 0f;
        float offsetNewRange = 0f;

        float offsetNumber = 0f;

        if (number < oldRangeMin || number > oldRangeMax) { return number; }

        if ( oldRangeMax < oldRangeMin || newRangeMax < newRangeMin) return number;

        if (oldRangeMax == 0 || newRangeMax == 0) return number;  // division by zero

        // case first range

        if (oldRangeMax <= 0)
        {
            // Wholly negative old range, e.g. -3..-1 with number -2: the offset 1 is kept, the
            // width becomes -2, the minimum 3 and the maximum 1. The block for oldRangeMin > 0
            // then turns number back into 1 and the width into 2.
            offsetNumber = number - oldRangeMin;

            offsetOldRange = oldRangeMin - oldRangeMax;
            oldRangeMin = Mathf.Abs(oldRangeMin);
            oldRangeMax = oldRangeMin + offsetOldRange;
            number = oldRangeMin + offsetNumber;
        }

        // A range spanning 0, e.g. -1..1 with number 0.6, becomes 0..2 with number 1.6.
        if (oldRangeMin <= 0 && oldRangeMax > 0)
        {
            number = number - oldRangeMin;
            oldRangeMax = oldRangeMax + Mathf.Abs(oldRangeMin);
            oldRangeMin = 0;
            offsetOldRange = oldRangeMax - oldRangeMin;
            number = oldRangeMin + number;

        }

        // a range above zero, or one below it turned positive above, starts at 0 too
        if (oldRangeMin > 0)
        {
            number = number - oldRangeMin;
            offsetOldRange = Mathf.Abs(oldRangeMin - oldRangeMax);
        }

        // case second range

        if (newRangeMax <= 0 )
        {
            offsetNewRange = newRangeMin - newRangeMax;
            newRangeMin = Mathf.Abs(newRangeMin);
            newRangeMax = newRangeMin + offsetNewRange;


        }

        if (newRangeMin <= 0 && newRangeMax > 0)
        {
            newRangeMax = newRangeMax + Mathf.Abs(newRangeMin);
            newRangeMin = 0;
            offsetNewRange = newRangeMax - newRangeMin;

        }

        if (newRangeMin > 0)
        {
            offsetNewRange = Mathf.Abs(newRangeMin - newRangeMax);
        }

        // conversion

        var ratio = offsetNewRange / offsetOldRange;

        var result = number * ratio;

        // relace to initial point
        var result2 = result + initialNewRangeMin;

        return result2;


    }

    /// <summary>
    /// Samples the wheel's angular speed around x once a second, up to three times, and a slower
    /// reading ends the check at once. Only if all three readings exceed 5 radians per second does
    /// it turn on gravity and set unhooked, after which any later run does nothing. ok_ reaches 3
    /// only when the loop finishes without a break.
    /// </summary>
    private IEnumerator unhookOrNot()
	{

        int ok_;

		if(!unhooked)
		{


		for(ok_ = 0; ok_<3; ok_++)
		{
		
			yield return new WaitForSeconds(1);
			
			
			if(Mathf.Abs(gde_roue.rigidbody.angularVelocity.x) > 5) 
																{ currentlyChecking = true; 																} 
			else 												{ currentlyChecking = false;   	break;     		 }
		}

		if(ok_ >= 3) 											{ gde_roue.rigidbody.useGravity = true; unhooked = true;  }
		
		}
	}
    
}
