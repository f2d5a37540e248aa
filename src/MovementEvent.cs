/*
 * Turns pointer drags, or device tilt in tilt mode, into horizontal input on FPSExtender's
 * controller, and rolls the camera a few degrees to match. The drag handlers only act when
 * StaticClass.shootMode is not "Tilt". Update reads the accelerometer in tilt mode and applies the
 * camera roll in every mode.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class MovementEvent : MonoBehaviour, IPointerDownHandler ,IPointerUpHandler, IDragHandler
{
	private Vector2 fingerPrevPos;
    private Vector2 direction;
    private Vector2 prevDirection = Vector2.zero;

	private float minSwipeDist = 10f;
	private float maxSwipeTime = 10f;	
	private float maxSwipeDist = 50f;	
	private float smooth = 10f;

	private float tiltAngle = 5.0f;
	private float tiltAroundZ;
	private Quaternion target;


	private void Start()
	{
		
	}

	private void Update()
	{

		if(StaticClass.shootMode.Equals("Tilt")){
			FPSExtender.Instance.fpc.Horizontal = Input.acceleration.x;
		}

		tiltAroundZ = FPSExtender.Instance.fpc.Horizontal * tiltAngle;
		// A Horizontal value of 1 gives a target roll of -5 degrees; Slerp at 10 per second eases
		// the camera toward it each frame.
		target = Quaternion.Euler(0,0,-tiltAroundZ);
		FPSExtender.Instance.playerCamera.transform.rotation = Quaternion.Slerp(FPSExtender.Instance.playerCamera.transform.rotation, target, Time.deltaTime * smooth);
		

	}

	public void OnPointerDown(PointerEventData eventdata){

		if(StaticClass.shootMode.Equals("Tilt")){
			return;
		}

		StaticClass.isTouching = true;


		fingerPrevPos = eventdata.pressPosition;

	}

	public void OnPointerUp(PointerEventData eventData){

		if(StaticClass.shootMode.Equals("Tilt")){
			return;
		}

		// Releasing the pointer zeroes the input so steering stops, and it clears prevDirection so
		// the next drag starts fresh.
		FPSExtender.Instance.fpc.Horizontal = 0;

		StaticClass.isTouching = false;

		prevDirection = Vector2.zero;
	}

	public void OnDrag(PointerEventData eventData){

		if(StaticClass.shootMode.Equals("Tilt") || FPSExtender.Instance.isPlayerDead){
			return;
		}


		float swipeMagnitude = (eventData.position - fingerPrevPos).magnitude;

		// Drags within 10 pixels of the anchor point are ignored.
		if (swipeMagnitude > minSwipeDist){

			direction = (eventData.position - fingerPrevPos);
			if (Mathf.Sign(direction.x) > 0) {
				FPSExtender.Instance.fpc.Horizontal = Mathf.Lerp(FPSExtender.Instance.fpc.Horizontal, 1, Time.deltaTime * smooth);

				// If the drag has moved back toward the anchor, the anchor jumps to the current
				// point, so reversing direction takes effect after only a short move.
				if(direction.x < prevDirection.x){
					fingerPrevPos = eventData.position;
				}
			} else if (Mathf.Sign(direction.x) < 0) {
				FPSExtender.Instance.fpc.Horizontal = Mathf.Lerp(FPSExtender.Instance.fpc.Horizontal, -1, Time.deltaTime * smooth);
				if(direction.x > prevDirection.x){
					fingerPrevPos = eventData.position;
				}
			} else if (Mathf.Sign(direction.x) == 0) {
				FPSExtender.Instance.fpc.Horizontal = 0;
			}	
			prevDirection = direction;
		}

	}
}
