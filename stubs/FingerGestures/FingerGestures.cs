// Stand-in for the FingerGestures package (not its code), written from its one caller: a
// DragRecognizer on an object watches the first touch and raises OnGesture as a drag starts,
// moves and ends, with the move of each step in pixels and what the touch first pointed at.
using UnityEngine;

public enum ContinuousGesturePhase { None, Started, Updated, Ended }

public struct ScreenRaycastData
{
	public RaycastHit Hit3D;
}

public class DragGesture
{
	public ContinuousGesturePhase Phase;
	public Vector2 DeltaMove;
	public ScreenRaycastData Raycast;
}

public class DragRecognizer : MonoBehaviour
{
	public delegate void GestureEventHandler(DragGesture gesture);
	public event GestureEventHandler OnGesture;

	DragGesture drag;
	Vector2 last;

	void Update()
	{
		if (Input.touchCount == 0) { drag = null; return; }
		Touch t = Input.GetTouch(0);
		if (t.phase == TouchPhase.Began)
		{
			drag = new DragGesture();
			last = t.position;
			Physics.Raycast(Camera.main.ScreenPointToRay(t.position), out drag.Raycast.Hit3D);
			return;
		}
		if (drag == null) return;
		drag.DeltaMove = t.position - last;
		last = t.position;
		if (t.phase == TouchPhase.Ended)
		{
			if (drag.Phase != ContinuousGesturePhase.None) Raise(ContinuousGesturePhase.Ended);
			drag = null;
		}
		else if (t.phase == TouchPhase.Moved)
			Raise(drag.Phase == ContinuousGesturePhase.None ? ContinuousGesturePhase.Started : ContinuousGesturePhase.Updated);
	}

	void Raise(ContinuousGesturePhase phase)
	{
		drag.Phase = phase;
		if (OnGesture != null) OnGesture(drag);
	}
}
