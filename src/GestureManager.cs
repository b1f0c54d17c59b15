/*
 * Turns mouse and touch input into button presses and swipe events. Each frame the touch handlers
 * run, and when the mouse is enabled the click handler runs too; mouse swipes run only in the
 * Windows or macOS editor. A press records the "Button"-tagged collider under the pointer, and
 * "Press" is sent only if the release lands on that same object. The swipe handlers share fp, lp
 * and swipeflag: a new press stores the start point and clears the flag, and SwipeCalc sets it
 * again once a swipe fires, so one drag gives one event. Vertical swipes go to
 * GameManager.platformManager and horizontal ones to GameManager.mainMenu.
 */
using UnityEngine;

public class GestureManager : MonoBehaviour {

	/// <summary>
	/// Never assigned, so it stays 0 and any nonzero vertical movement passes the distance tests in
	/// SwipeCalc.
	/// </summary>
	private float minDistance;
	/// <summary>
	/// Degrees from horizontal; a drag steeper than this either way counts as vertical.
	/// </summary>
	private float maxDeviation = 45.0f;

	private Vector2 fp;   //first finger position
	private Vector2 lp;   //last finger position

	/// <summary>
	/// True when no swipe is pending or the current one has already fired; a new press clears it.
	/// </summary>
	private bool swipeflag = true;
	private bool enabletouch = true;
	private bool enablemouse = true;

	/// <summary>
	/// Button collider hit at press time, or null; compared with the hit at release.
	/// </summary>
	private GameObject clickedobject;

	void Awake()
	{
		EnableMouse ();
		EnableTouch ();
	}

	// Update is called once per frame
	void Update () {
	
		//SWIPE
		if(enabletouch)
		{
			TouchSwipe ();
			TouchPress ();
		}

		if(enablemouse)
		{
		// Only mouse swiping is limited to the editor; MouseClick runs on every platform while
		// enablemouse is set.
		if(Application.platform == RuntimePlatform.OSXEditor ||  Application.platform == RuntimePlatform.WindowsEditor)
				MouseSwipe ();
		MouseClick ();}
	
	}

	void EnableTouch()
	{
		enabletouch = true;
	}

	void EnableMouse()
	{
		enablemouse = true;
	}

	//PRESS
	void MouseClick()
	{

		if (Input.GetMouseButtonDown(0))
		{
			Ray ray = GameManager._this.maincamera.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;

			if  (Physics.Raycast(ray, out hit))
			{
				if(hit.collider.tag == "Button")
				{
					clickedobject = hit.collider.gameObject;
				}
				else
				{
					clickedobject = null;
				}
			}
			else
			{
				clickedobject = null;
			}
		}
		
		if(Input.GetMouseButtonUp(0))
		{
			Ray ray = GameManager._this.maincamera.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;

			if  (Physics.Raycast(ray, out hit))
			{
				// Press and release must hit the same Button, so dragging off it cancels the
				// press; DontRequireReceiver avoids an error when no Press method exists.
				if(clickedobject != null && hit.collider.gameObject == clickedobject )
					{
						hit.collider.SendMessage("Press", SendMessageOptions.DontRequireReceiver);
					}
			}
		}
	}

	void MouseSwipe()
	{
		if(Input.GetMouseButtonDown(0))
		{
			swipeflag = false;
			fp=Input.mousePosition;
			lp=Input.mousePosition;
		}
		
		// While held and not yet fired, lp tracks the cursor each frame; once SwipeCalc sets
		// swipeflag, nothing fires until the next press.
		if(Input.GetMouseButton(0) && !swipeflag)
		{
			lp = Input.mousePosition;
			SwipeCalc();
		}
	}

	void TouchPress()
	{
		//*****PRESS******
		if(Input.touchCount == 1)
		{
			// Only a single-finger touch counts as a tap.
			if(Input.GetTouch(0).phase == TouchPhase.Began)
			{
				Ray ray = GameManager._this.maincamera.ScreenPointToRay(Input.GetTouch(0).position);
				RaycastHit hit;
			
				if  (Physics.Raycast(ray, out hit))
				{
					if(hit.collider.tag == "Button")
					{
						clickedobject = hit.collider.gameObject;
					}
					else
					{
						clickedobject = null;
					}
				}
				else
				{
					clickedobject = null;
				}
			}
			
			if(Input.GetTouch(0).phase == TouchPhase.Ended)
			{
				Ray ray = GameManager._this.maincamera.ScreenPointToRay(Input.GetTouch(0).position);
				RaycastHit hit;
				
				if  (Physics.Raycast(ray, out hit))
				{
					if(clickedobject != null && hit.collider.gameObject == clickedobject )
					{
						hit.collider.SendMessage("Press", SendMessageOptions.DontRequireReceiver);
					}
				}
			}
		}
	}


	void TouchSwipe()
	{
		// All touches write the same fp and lp, so with several fingers the points come from
		// whichever touch was handled last.
		foreach (Touch touch in Input.touches) 
		{
			if (touch.phase == TouchPhase.Began) {
				swipeflag = false;
				fp=touch.position;
				lp=touch.position;
			}
			
			if(!swipeflag)
			{
				lp = touch.position;
				SwipeCalc();
			}
		}
	}
	
	
	
	void SwipeCalc()
	{
		Vector2 dir=lp-fp;
		// Angle from horizontal, between -90 and 90. For dir (10, 30), Atan(3) is about 71.6°,
		// beyond 45, so vertical; with dx 0 the ratio is infinite and Atan gives ±90.
		float devaitionangle = Mathf.Atan(dir.y/dir.x)*Mathf.Rad2Deg;
		
		// Up wins and returns before the horizontal test, so a steep drag never also sends Left or
		// Right.
		if (lp.y-fp.y > minDistance) 
		{
			if (devaitionangle > maxDeviation || devaitionangle < -maxDeviation ) 
			{
				swipeflag = true;
				if(GameManager.platformManager)
					GameManager.platformManager.SendMessage("OnSwipe",SwipeDirection.Up, SendMessageOptions.DontRequireReceiver);
				return;
			}
		}
		else if (lp.y-fp.y < -minDistance) 
		{
			if (devaitionangle > maxDeviation || devaitionangle < -maxDeviation ) 
			{
				swipeflag = true;
				if(GameManager.platformManager)
					GameManager.platformManager.SendMessage("OnSwipe",SwipeDirection.Down, SendMessageOptions.DontRequireReceiver);
				return;
			}
		}
		
		// Reached when no vertical swipe fired; no angle check, so dir (30, 5), at about 9.5°,
		// gives Right once it exceeds 0.2 pixels.
		if(lp.x-fp.x >0.2f)
		{
			swipeflag = true;
			if(GameManager.mainMenu)
				GameManager.mainMenu.SendMessage("OnSwipe",SwipeDirection.Right, SendMessageOptions.DontRequireReceiver);
		}
		else if(lp.x-fp.x <-0.2f)
		{
			swipeflag = true;
			if(GameManager.mainMenu)
				GameManager.mainMenu.SendMessage("OnSwipe",SwipeDirection.Left, SendMessageOptions.DontRequireReceiver);
		}
	}
}
