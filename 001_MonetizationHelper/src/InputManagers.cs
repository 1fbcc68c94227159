/*
 * Turns a press and swipe into a basketball throw, using the mouse on the PC branch and a single
 * touch on the others. A press that raycasts onto a ball pulls the ball toward the camera and
 * freezes it. It also places a hidden plane between the ball and the hoop, so pointer positions
 * can be read in world space. While the pointer is held, small motions slide the ball sideways
 * within clamps, and larger vertical motions record the swipe's end on the plane. On release,
 * InitialVelocity gives launch speeds for points just before and beyond the hoop; these are
 * blended by swipe length, the swipe direction is bent toward the hoop side and lifted into an
 * arc, and an impulse is applied. EventManager drives enabling: Start disables the component until
 * OnGameStart, which also rebinds the plane and hoop, and pause/resume toggle it.
 */
using UnityEngine;

public class InputManagers : MonoBehaviour
{
	/// <summary>
	/// Only selects which input branch Update runs: PC uses the mouse code, the other three share
	/// the touch code.
	/// </summary>
	private enum Plateform
	{
		PC,
		IPHONE,
		ANDROID,
		WP8Player
	}
	
	/// <summary>
	/// Left unassigned when Start's switch matches nothing, so it keeps its default of PC (the
	/// first member) and the mouse branch runs on any unlisted platform.
	/// </summary>
	private Plateform plateform;
	public Transform baskethoop;
	public GameObject Storedball;
	public GameObject HiddenPlane;
	/// <summary>
	/// startPoint and endPoint are hits on the hidden plane; the two fields after them are points 2
	/// units along the camera ray, and the difference of their magnitudes decides between sliding
	/// and throwing.
	/// </summary>
	private Vector3 startPoint;
	private Vector3 endPoint;
	private Vector3 startPointScreen;
	private Vector3 endPointScreen;
	private bool activateControl;
	private Ray ray;
	/// <summary>
	/// Kept between throws: a swipe length of exactly 0.2 or 0.4 matches none of the speed tiers,
	/// so the previous throw's speed is reused.
	/// </summary>
	private float requiredSpeed;
	public LayerMask checkball;
	public LayerMask checkHiddenPlane;
	public float duration;
	/// <summary>
	/// Hold time that grows while the pointer is above its press point and moving; only the touch
	/// release reads it, to scale speed and arc.
	/// </summary>
	private float t;
	/// <summary>
	/// Half the gap between the two aim points, which lie this far before and beyond the hoop along
	/// the ball-to-hoop direction.
	/// </summary>
	private float rangevalue = 0.5f;
	private Vector3 tempballposition;
	private Vector3 cutOffScreen;
	/// <summary>
	/// Vertical slide limits, set when a ball is grabbed: from the ball's y at grab time up to 0.2
	/// above it.
	/// </summary>
	private float ballforwardDepthValue;
	private float ballbackwardDepthValue;
	public float ballMaxXValue;
	public float ballMinXValue;
	public Transform userCamera;
	
	MainGameManager maingamemanager;
	ScoreManager scoremanager;

	/// <summary>
	/// Multipliers for the short, medium and long swipe tiers in the release speed blend.
	/// </summary>
	public float NormalThrowSpeed1;
	public float NormalThrowSpeed2;
	public float NormalThrowSpeed3;
	
	/// <summary>
	/// Used only by the touch release, for flicks shorter than 0.08 s and for flicks between 0.08 s
	/// and 0.2 s.
	/// </summary>
	public float TimeThrowSpeed1;
	public float TimeThrowSpeed2;


	
	/// <summary>
	/// Start and game-over handlers are subscribed here, so they still arrive after Start disables
	/// the component; pause and resume are subscribed only in OnGameStart.
	/// </summary>
	void Awake ()
	{
		EventManager.OnGameStart += OnGameStart;
		EventManager.OnGameOver += OnGameOver;
		enabled = true;
	}
	
	/// <summary>
	/// Removing a handler that was never added is a no-op for a C# event, so pause and resume can
	/// be unsubscribed even if no game was started.
	/// </summary>
	void OnDestroy ()
	{
		EventManager.OnGameStart -= OnGameStart;
		EventManager.OnGameOver -= OnGameOver;
		EventManager.OnPause -= OnPause;
		EventManager.OnResume -= OnResume;
	}
	
	/// <summary>
	/// Ends by disabling the component, so Update does not run before OnGameStart has found the
	/// plane and hoop.
	/// </summary>
	void Start ()
	{
		switch (Application.platform) {
		case RuntimePlatform.WindowsPlayer:
			plateform = Plateform.PC;
			break;
		case RuntimePlatform.IPhonePlayer:
			plateform = Plateform.IPHONE;
			break;
		case RuntimePlatform.Android:
			plateform = Plateform.ANDROID;
			break;

		case RuntimePlatform.WP8Player:
			plateform = Plateform.WP8Player;
			break;
			
		}
		// With multi-touch off, only one touch is reported, which matches the touch branch's
		// touchCount == 1 guard.
		Input.multiTouchEnabled = false;
		
		maingamemanager = MainGameManager.instance;
		scoremanager = ScoreManager.instance;

		enabled = false;
		
		
	}

	/// <summary>
	/// Looks up objects by name; if no "Target" exists, reading .transform throws a
	/// NullReferenceException.
	/// </summary>
	private void FindObject ()
	{
		HiddenPlane = GameObject.Find ("ArcadeHiddenPlane");
		baskethoop = GameObject.Find ("Target").transform;
	}
	
	void Update ()
	{
		if (plateform == Plateform.PC) {
			// The ray is rebuilt from the mouse every frame, and every raycast and screen point
			// below uses it.
			ray = userCamera.GetComponent<Camera> ().ScreenPointToRay (Input.mousePosition);
			RaycastHit hit;
			if (Input.GetMouseButtonDown (0)) {
				// Both points start equal, so the magnitude difference used for the slide and
				// throw tests begins at zero.
				startPointScreen = ray.GetPoint (2f);
				endPointScreen = ray.GetPoint (2f);
				SecondSoundManager.instance.counter = 0;
				if (Physics.Raycast (ray, out hit, Mathf.Infinity, checkball)) {
					// Only objects tagged Ball with z below 3 can be grabbed.
					if (hit.collider.transform.position.z < 3f && hit.collider.tag == "Ball") {
						Storedball = hit.collider.gameObject;
						
						Vector3 tempTransform = Storedball.transform.position - userCamera.position;                     
						
						// Moves the ball 20% of the way toward the camera; a ball 5 units away
						// ends up 4 units away.
						Storedball.transform.position -= tempTransform * 0.2f;               
						ballforwardDepthValue = Storedball.transform.position.y + 0.2f;
						ballbackwardDepthValue = Storedball.transform.position.y;

						HiddenPlane.GetComponent<Collider>().enabled = true;
                       
						// The plane faces the hoop from the ball and sits midway between them, so
						// the next raycast turns the pointer into a world point on it.
						HiddenPlane.transform.forward = (baskethoop.position - Storedball.transform.position).normalized;
						HiddenPlane.transform.position = (baskethoop.position + Storedball.transform.position) / 2;
						
						// If this second raycast misses, the ball stays stored and moved, but
						// control is not activated and the ball is not frozen.
						if (Physics.Raycast (ray, out hit, Mathf.Infinity, checkHiddenPlane) && hit.collider.tag == "HiddenPlane") { 
							startPoint = hit.point;
							activateControl = true;
							Storedball.layer = LayerMask.NameToLayer ("SelectedBall");
							// A kinematic body with gravity off stays where the slide code places
							// it until release.
							Storedball.GetComponent<Rigidbody>().isKinematic = true;
							Storedball.GetComponent<Rigidbody>().useGravity = false;
							
						}
					}
				}
			}
			
			if (activateControl) {
				
				if (Input.GetMouseButton (0)) {
					
					// This local is used only for the hold-time test; the field of the same name
					// keeps its value.
					Vector3 endPointScreen = ray.GetPoint (2f);
					if (Input.mousePosition.y > (Camera.main.WorldToScreenPoint (startPointScreen)).y
					    && (endPointScreen - startPointScreen).magnitude > 0.02f && Storedball != null) {
						t += Time.deltaTime;
					} else {
						t = 0f;
					}
				}
				
				// Slide mode: the swipe has not yet grown past 0.05 and the mouse moved
				// horizontally, so the ball follows the plane hit, clamped in x and y, with z
				// kept.
				if (Input.GetMouseButton (0) && endPointScreen.magnitude - startPointScreen.magnitude < 0.05f 
					    && Input.GetAxis ("Mouse X") != 0 && Storedball != null) {
					if (Physics.Raycast (ray, out hit, Mathf.Infinity, checkHiddenPlane)) {
						
						tempballposition.x = Mathf.Clamp (hit.point.x - cutOffScreen.x, ballMinXValue, ballMaxXValue);
						tempballposition.y = Mathf.Clamp (hit.point.y - cutOffScreen.y, ballbackwardDepthValue, ballforwardDepthValue); 
						tempballposition.z = Storedball.transform.position.z;
						Storedball.transform.position = tempballposition;
						
                        
						// Resetting the start points while sliding means a later swipe is measured
						// from where sliding stopped.
						if (hit.collider.tag == "HiddenPlane") {
							startPoint = hit.point;
							endPointScreen = ray.GetPoint (2f);
						}  
					}
				} else if (Input.GetMouseButton (0) 
					           && endPointScreen.magnitude - startPointScreen.magnitude > 0.05f 
					           && Input.GetAxis ("Mouse Y") != 0 && Storedball != null) {
					// Throw mode: once the difference passes 0.05 and the mouse moves vertically,
					// endPoint tracks the plane hit and becomes the swipe's end.
					endPointScreen = ray.GetPoint (2f);
					if (Physics.Raycast (ray, out hit, Mathf.Infinity, checkHiddenPlane) && hit.collider.tag == "HiddenPlane") {
						endPoint = hit.point;
						endPointScreen = ray.GetPoint (2f);
					} 
				}
				
				// A release before the swipe passes 0.05 hands the ball back to physics without a
				// throw and ends this frame's work.
				if (Input.GetMouseButtonUp (0) && Storedball != null && endPointScreen.magnitude - startPointScreen.magnitude < 0.05f) {
					Storedball.GetComponent<Rigidbody>().isKinematic = false;
					Storedball.GetComponent<Rigidbody>().useGravity = true;
					Storedball = null;
					return;
				}
				
                
				if (Input.GetMouseButtonUp (0)) {
					if (endPointScreen.magnitude - startPointScreen.magnitude > 0.05f 
						    || endPointScreen.magnitude - startPointScreen.magnitude > 0.41f) {               
						if (Storedball == null) {
							return;                       
						}
						Storedball.GetComponent<Rigidbody>().isKinematic = false;
						Storedball.GetComponent<Rigidbody>().useGravity = true;
						endPointScreen = ray.GetPoint (2f);
						// calculate the centre goal point
						Vector3 distanceball = baskethoop.position - Storedball.transform.position;
						float mag = distanceball.magnitude;
						Vector3 normalized = distanceball.normalized;
						Vector3 pointleftCenter = baskethoop.position - rangevalue * normalized;
						Vector3 pointrightCenter = baskethoop.position + rangevalue * normalized;
						// calculate the rigidbody initialVelocity to move the ball to assigned points
						float valueDistance = InitialVelocity (pointleftCenter, Storedball.transform, 73);
						float valueDistance1 = InitialVelocity (pointrightCenter, Storedball.transform, 73);
						float throwDirectionlength = endPointScreen.magnitude - startPointScreen.magnitude;
						// Speed = near + (far − near) / 0.3 × multiplier; for example, near 6, far
						// 6.6 and NormalThrowSpeed1 0.15 give 6 + 2 × 0.15 = 6.3.
						if (throwDirectionlength > 0.05f && throwDirectionlength < 0.2f) {
							requiredSpeed = ((valueDistance1 - valueDistance) / 0.3f)*NormalThrowSpeed1 + valueDistance;
						} else if (throwDirectionlength > 0.2f && throwDirectionlength < 0.40f) {
							requiredSpeed = ((valueDistance1 - valueDistance) / 0.3f) * NormalThrowSpeed2 + valueDistance;
						} else if (throwDirectionlength > 0.40) {
							requiredSpeed = ((valueDistance1 - valueDistance) / 0.3f) * NormalThrowSpeed3 + valueDistance;
						}
						
                        
						Vector3 trajectory = (endPoint - startPoint).normalized;
						Vector3 basketPoint = (baskethoop.position - startPoint).normalized;
                       
						Vector3 trajectoryXZ = new Vector3 (trajectory.x, 0, trajectory.z).normalized;
						Vector3 basketPointXZ = new Vector3 (basketPoint.x, 0, basketPoint.z).normalized;
						float valueDeflection = 50;
						float angle1;
						Quaternion rotationangle;
						// The sign of the cross product's y tells which side of the hoop direction
						// the swipe lies on, and that sets the rotation's sign; either way, the
						// swipe turns by valueDeflection / 100 (half) of its angle to the hoop
						// direction.
						if (Vector3.Cross (basketPointXZ, trajectoryXZ).y > 0) {
							angle1 = (Vector3.Angle (basketPoint, trajectory)) *valueDeflection / 100;                            
							rotationangle = Quaternion.AngleAxis (-angle1, HiddenPlane.transform.up);
							trajectory = rotationangle * trajectory;
						} else {
							angle1 = (Vector3.Angle (basketPoint, trajectory)) * valueDeflection / 100;                            
							rotationangle = Quaternion.AngleAxis (angle1, HiddenPlane.transform.up);
							trajectory = rotationangle * trajectory;
						}
						
						// generate arc motion for the ball
						Vector3 normalTrajectory = Vector3.Cross (trajectory, HiddenPlane.transform.up);
                        
						float valueArc = 30;
                        
						rotationangle = Quaternion.AngleAxis (valueArc, normalTrajectory);
						trajectory = rotationangle * trajectory;
						t = 0f;
						// A direction with a small forward z is replaced by a fixed one; this
						// vector is not normalized, so its length also scales the impulse.
						if (trajectory.z < 0.4f) {
							trajectory = new Vector3 (trajectory.x, 0.7f, 0.4f);
						}                       
						// Turning the plane's collider off keeps later raycasts from hitting it
						// until the next grab.
						HiddenPlane.GetComponent<Collider>().enabled = false;
						
						Storedball.GetComponent<FlickItemHandler>().checklife = true;
						// Impulse = speed × mass × direction, so for a unit direction the ball's
						// velocity changes by exactly requiredSpeed.
						Storedball.GetComponent<Rigidbody>().AddForce (requiredSpeed * Storedball.GetComponent<Rigidbody>().mass * trajectory, ForceMode.Impulse);
						Storedball.GetComponent<Rigidbody>().AddTorque (50*Vector3.right);
						scoremanager.scoreMode = ScoreMode.Direct;
						Storedball.GetComponent<FlickItemHandler>().wallside = true;
						Storedball.GetComponent<FlickItemHandler>().backboard = true;
						Storedball.layer = LayerMask.NameToLayer ("SelectedBall");
						
						activateControl = false;
						Storedball.GetComponent<FlickItemHandler>().checkhittimes = true;
						// The thrown ball leaves the manager's list of balls in play, and clearing
						// Storedball ends this throw.
						maingamemanager.CurrentBallsInGamePlay.Remove(Storedball);
						Storedball = null;
                       
					}
				}
				
				
				
				
			}
			
			
			
		} else if (plateform == Plateform.IPHONE || plateform == Plateform.ANDROID || plateform == Plateform.WP8Player) {
			foreach (Touch touch in Input.touches) {
				ray = userCamera.GetComponent<Camera> ().ScreenPointToRay (touch.position);
				// Touches are handled only when exactly one is down; any other count skips all
				// grab, slide and throw logic.
				if (Input.touchCount == 1) {
					RaycastHit hit;
					if (touch.phase == TouchPhase.Began) {
						startPointScreen = ray.GetPoint (2f);
						endPointScreen = ray.GetPoint (2f);
						SecondSoundManager.instance.counter = 0;
						if (Physics.Raycast (ray, out hit, Mathf.Infinity, checkball)) {
							if (hit.collider.transform.position.z < 3f && hit.collider.tag == "Ball") {
								Storedball = hit.collider.gameObject;
								
								Vector3 tempTransform = Storedball.transform.position - userCamera.position;                     
								
								Storedball.transform.position -= tempTransform * 0.2f;               
								ballforwardDepthValue = Storedball.transform.position.y + 0.2f;
								ballbackwardDepthValue = Storedball.transform.position.y;
								
								HiddenPlane.GetComponent<Collider>().enabled = true;
								
								HiddenPlane.transform.forward = (baskethoop.position - Storedball.transform.position).normalized;
								HiddenPlane.transform.position = (baskethoop.position + Storedball.transform.position) / 2;
								
								
								if (Physics.Raycast (ray, out hit, Mathf.Infinity, checkHiddenPlane) && hit.collider.tag == "HiddenPlane") { 
									startPoint = hit.point;
									activateControl = true;
									Storedball.GetComponent<Rigidbody>().isKinematic = true;
									Storedball.GetComponent<Rigidbody>().useGravity = false;
									Storedball.layer = LayerMask.NameToLayer ("SelectedBall");
								}
							}
						}
					}
					
					
					
					if (activateControl) {
						// On touch, slide and throw are classified only in the Moved phase, and
						// hold time is updated there too.
						if (touch.phase == TouchPhase.Moved) {
                            
							if (endPointScreen.magnitude - startPointScreen.magnitude < 0.05f 
								    && Input.GetAxis ("Mouse X") != 0 && Storedball != null) {
								if (Physics.Raycast (ray, out hit, Mathf.Infinity, checkHiddenPlane)) {
									
									tempballposition.x = Mathf.Clamp (hit.point.x - cutOffScreen.x, ballMinXValue, ballMaxXValue);
									tempballposition.y = Mathf.Clamp (hit.point.y - cutOffScreen.y, ballbackwardDepthValue, ballforwardDepthValue);
									tempballposition.z = Storedball.transform.position.z;
									Storedball.transform.position = tempballposition;
                                
                                    
									if (hit.collider.tag == "HiddenPlane") {
										startPoint = hit.point;
										endPointScreen = ray.GetPoint (2f);
									}                                
								}
							} else if (endPointScreen.magnitude - startPointScreen.magnitude > 0.05f 
								           && Input.GetAxis ("Mouse Y") != 0 && Storedball != null) {
								endPointScreen = ray.GetPoint (2f);
								if (Physics.Raycast (ray, out hit, Mathf.Infinity, checkHiddenPlane) && hit.collider.tag == "HiddenPlane") {
									endPoint = hit.point;
									endPointScreen = ray.GetPoint (2f);
								}
							}
							
							
							
							Vector3 movedPointScreen = ray.GetPoint (2f);
							if (Input.mousePosition.y > (Camera.main.WorldToScreenPoint (startPointScreen)).y
							    && (movedPointScreen - startPointScreen).magnitude > 0.02f && Storedball != null) {
								t += Time.deltaTime;
							} else {
								t = 0f;
							}
							
							
						}
						// A touch that ends before the swipe passes 0.05 drops the ball back to
						// physics with no throw.
						if (touch.phase == TouchPhase.Ended && Storedball != null && endPointScreen.magnitude - startPointScreen.magnitude < 0.05f) {
							Storedball.GetComponent<Rigidbody>().isKinematic = false;
							Storedball.GetComponent<Rigidbody>().useGravity = true;
							Storedball = null;
						}
						if (touch.phase == TouchPhase.Ended) {
							if (endPointScreen.magnitude - startPointScreen.magnitude > 0.05f 
								    || endPointScreen.magnitude - startPointScreen.magnitude > 0.5f) {
								
								if (Storedball == null) {
									return;                       
								}
								Storedball.GetComponent<Rigidbody>().isKinematic = false;
								Storedball.GetComponent<Rigidbody>().useGravity = true;
								endPointScreen = ray.GetPoint (2f);
								// calculate the centre goal point
								Vector3 distanceball = baskethoop.position - Storedball.transform.position;
								float mag = distanceball.magnitude;
								Vector3 normalized = distanceball.normalized;
								Vector3 pointleftCenter = baskethoop.position - rangevalue * normalized;
								Vector3 pointrightCenter = baskethoop.position + rangevalue * normalized;
								// calculate the rigidbody initialVelocity to move the ball to assigned points
								float valueDistance = InitialVelocity (pointleftCenter, Storedball.transform, 73);
								float valueDistance1 = InitialVelocity (pointrightCenter, Storedball.transform, 73);
								float throwDirectionlength = endPointScreen.magnitude - startPointScreen.magnitude;
								if (throwDirectionlength > 0.05f && throwDirectionlength < 0.2f) {
									requiredSpeed = ((valueDistance1 - valueDistance) / 0.3f)*NormalThrowSpeed1 + valueDistance;
								} else if (throwDirectionlength > 0.2f && throwDirectionlength < 0.40f) {
									requiredSpeed = ((valueDistance1 - valueDistance) / 0.3f) * NormalThrowSpeed2 + valueDistance;
								} else if (throwDirectionlength > 0.40) {
									requiredSpeed = ((valueDistance1 - valueDistance) / 0.3f) * NormalThrowSpeed3 + valueDistance;
								}
								
								
								// this is check whether the swipe has deflection
								Vector3 trajectory = (endPoint - startPoint).normalized;
								Vector3 basketPoint = (baskethoop.position - startPoint).normalized;
								Vector3 trajectoryXZ = new Vector3 (trajectory.x, 0, trajectory.z).normalized;
								Vector3 basketPointXZ = new Vector3 (basketPoint.x, 0, basketPoint.z).normalized;
								float valueDeflection = 50;
								float angle1;
								Quaternion rotationangle;
								
								if (Vector3.Cross (basketPointXZ, trajectoryXZ).y > 0) {
									angle1 = (Vector3.Angle (basketPoint, trajectory)) *valueDeflection / 100;                            
									rotationangle = Quaternion.AngleAxis (-angle1, HiddenPlane.transform.up);
									trajectory = rotationangle * trajectory;
								} else {
									angle1 = (Vector3.Angle (basketPoint, trajectory)) * valueDeflection / 100;                            
									rotationangle = Quaternion.AngleAxis (angle1, HiddenPlane.transform.up);
									trajectory = rotationangle * trajectory;
								}
								
								// generate arc motion
								Vector3 normalTrajectory = Vector3.Cross (trajectory, HiddenPlane.transform.up);
								
								float valueArc = 30;
								
								// Hold-time tiers: under 0.08 s scales speed by TimeThrowSpeed1
								// with a 27-degree arc; between 0.08 s and 0.2 s uses
								// TimeThrowSpeed2 and 29 degrees; above 0.2 s keeps the speed and
								// 30 degrees; exactly 0.08 or 0.2 also keeps 30 degrees.
								if(t<0.08f){requiredSpeed=this.TimeThrowSpeed1*requiredSpeed;valueArc=27;}
								else if(t>0.08 && t<0.2){requiredSpeed=this.TimeThrowSpeed2*requiredSpeed;valueArc=29;}
								else if(t>0.2){requiredSpeed=requiredSpeed;valueArc=30;}
                                
								rotationangle=Quaternion.AngleAxis(valueArc,normalTrajectory);
								trajectory=rotationangle*trajectory;
								t = 0f;
								if (trajectory.z < 0.4f) {
									trajectory = new Vector3 (trajectory.x, 0.7f, 0.4f);
								}
								
                                
								HiddenPlane.GetComponent<Collider>().enabled = false;
								
								Storedball.GetComponent<FlickItemHandler>().checklife = true;
								Storedball.GetComponent<Rigidbody>().AddForce (requiredSpeed * Storedball.GetComponent<Rigidbody>().mass * trajectory, ForceMode.Impulse);
								// The touch throw spins on all three axes, while the PC throw
								// spins only about x.
								Storedball.GetComponent<Rigidbody>().AddTorque (50f, 50f, 50f);
								scoremanager.scoreMode = ScoreMode.Direct;
								Storedball.GetComponent<FlickItemHandler>().wallside = true;
								Storedball.GetComponent<FlickItemHandler>().backboard = true;
								Storedball.layer = LayerMask.NameToLayer ("SelectedBall");
								
								activateControl = false;
								Storedball.GetComponent<FlickItemHandler>().checkhittimes = true;
								maingamemanager.CurrentBallsInGamePlay.Remove(Storedball);
								Storedball = null;
								
							}
						}
                        
                        
						
						
						
					}
					
					
				}
			}
			
            
		}
		

	}
    
    
    
	
	/// <summary>
	/// Subscribes pause and resume, rebinds the plane and hoop by name, then enables input.
	/// </summary>
	void OnGameStart ()
	{
		EventManager.OnPause += OnPause;
		EventManager.OnResume += OnResume;
		
		FindObject ();
		enabled = true;
	}
	
	void OnPause ()
	{
		enabled = false;
	}
	
	void OnResume ()
	{
		enabled = true;
	}
	
	/// <summary>
	/// Clears the references; the next OnGameStart restores the plane and hoop through FindObject.
	/// </summary>
	void OnGameOver ()
	{
		HiddenPlane = null;
		baskethoop = null;
		Storedball = null;
	}
	
	/// <summary>
	/// Unity calls this while the mouse drags on this object's collider; Storedball must be set,
	/// and only its x follows the mouse, clamped to ±0.55 (a mouse x mapping to 0.8 becomes 0.55).
	/// </summary>
	void OnMouseDrag ()
	{
		Vector3 newPosition = Camera.main.ScreenToWorldPoint (new Vector3 (Input.mousePosition.x, Input.mousePosition.y, Storedball.transform.position.z - Camera.main.transform.position.z));
		print (newPosition);
		newPosition.y = Storedball.transform.position.y;
		newPosition.z = Storedball.transform.position.z;
		Storedball.transform.position = newPosition;
		if (Storedball.transform.position.x < -0.55f) {
			Vector3 tempPosition = Storedball.transform.position;
			tempPosition.x = -0.55f;
			Storedball.transform.position = tempPosition;
		} 
		if (Storedball.transform.position.x > 0.55f) {
			Vector3 tempPosition = Storedball.transform.position;
			tempPosition.x = 0.55f;
			Storedball.transform.position = tempPosition;
		}
	}
	
	/// <summary>
	/// Turns objectToMove to face the target horizontally and measures the target's elevation
	/// angle1, then pitches the object up by angle. It returns the launch speed for that angle
	/// using v² = g·d·cos²(angle1) / (sin(2·angle − angle1) − sin(angle1)) for an uphill target, or
	/// sin(2·angle + angle1) + sin(angle1) as the denominator for a downhill one. For a level
	/// target 5 away at 73 degrees, v² = 9.81 × 5 / sin 146° ≈ 87.7, so v ≈ 9.37. Abs keeps the
	/// root real.
	/// </summary>
	float InitialVelocity (Vector3 targetPoint, Transform objectToMove, float angle)
	{
		Vector3 tmppoint = new Vector3 (targetPoint.x, objectToMove.position.y, targetPoint.z);
		
		objectToMove.LookAt (tmppoint);
        
		Vector3 trajectory = (targetPoint - objectToMove.position).normalized;
		
		float angle1 = Vector3.Angle (trajectory, objectToMove.forward);
		objectToMove.Rotate (-angle, 0f, 0f);
		
		float angle2 = 2 * angle;
		float distance = Vector3.Distance (targetPoint, objectToMove.position); // d = vTx * t
		float cos11 = Mathf.Cos (angle1 * Mathf.Deg2Rad);
		float cos1 = cos11 * cos11;
        
		if (targetPoint.y > objectToMove.position.y) {
			float angle21 = angle2 - angle1;
			float sin1 = Mathf.Sin (angle21 * Mathf.Deg2Rad);
			float sin2 = Mathf.Sin (angle1 * Mathf.Deg2Rad);
			float initialVelocity = Mathf.Sqrt (Mathf.Abs ((distance * Mathf.Abs (Physics.gravity.y) * cos1) / (sin1 - sin2)));
			return initialVelocity;
		}
		float angle22 = angle2 + angle1;
		float sin11 = Mathf.Sin (angle22 * Mathf.Deg2Rad);
		float sin21 = Mathf.Sin (angle1 * Mathf.Deg2Rad);
		float initialVelocity1 = Mathf.Sqrt (Mathf.Abs (distance * Physics.gravity.y * cos1 / (sin11 + sin21)));
		return initialVelocity1;
		
	}
}
