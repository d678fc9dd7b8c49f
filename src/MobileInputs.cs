/*
 * Turns pinch gestures into zoom speed on the iso camera's CameraZoom, using the grid, IsoManager
 * and camera references cached from IsoManager.instance in Start.
 */
using UnityEngine;
using GridFramework.Grids;

public class MobileInputs : MonoBehaviour
{
	internal IsoManager isoManagerScript;
	private RectGrid grid;
	private GameObject ISOCamObject;
	private CameraZoom cameraZoomScript;
	private float dragFingerDistance;

	void Start()
	{
		grid = IsoManager.instance.grid;
		isoManagerScript = IsoManager.instance;
		ISOCamObject = IsoManager.instance.isoCamera.gameObject;
		cameraZoomScript = ISOCamObject.GetComponent<CameraZoom>();                         //Pegando script CameraZoom que está na isoCamera
	}

	void On_PinchIn(Gesture gesture){
		// Each pinch overwrites the speed rather than adding to it: pinch-in writes the delta as
		// is, and pinch-out writes it negated.
		cameraZoomScript.zoomSpeed = gesture.deltaPinch;                                    //Zoom in with pinch gesture
	}

	void On_PinchOut(Gesture gesture){
		cameraZoomScript.zoomSpeed = -gesture.deltaPinch;                                   //Zoom out with pinch gesture
	}
}
