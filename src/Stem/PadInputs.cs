/*
 * Polls mouse and touch once per frame in a coroutine and turns them into OnInputDown, OnInputDrag
 * and OnInputUp calls for subclasses. It starts tracking only a pointer that RollOver finds on
 * this object's 2D collider, then follows that one mouse button or finger until it is released.
 * Touches take precedence over the mouse while any are present. InputPosition holds the tracked
 * position for the callbacks to read.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Stem
{
	public class PadInputs : MonoBehaviour
	{
		protected bool		InputEnabled = false;
		protected Vector3	InputPosition;
		Coroutine InputRoutine;

		//----------
		protected void InputLoopStart()
		{
			if (InputRoutine!=null) { return; }
			InputRoutine = StartCoroutine(InputLoop());
		}

		//----------
		protected void InputLoopClose()
		{
			if (InputRoutine==null) { return; }
			StopCoroutine(InputRoutine);
			InputRoutine = null;
		}

		//----------
		IEnumerator InputLoop()
		{
			// -2 means waiting, -1 means the mouse is held, and any other value is the tracked
			// fingerId.
			int InputID = -2;
			InputPosition = Input.mousePosition;
	while(true)
	{
		if (InputEnabled==true)
		{
			switch (InputID)
			{
				case -2:	//	待ち望む
					if (Input.touchCount > 0)
					{
						foreach (Touch e in Input.touches)
						{
							if (e.phase != TouchPhase.Ended && e.phase != TouchPhase.Canceled)
							{
								if (RollOver(e.position))
								{
									InputID = e.fingerId;
									InputPosition = e.position;
									break;
								}
							}
						}
					}
					else if (RollOver(Input.mousePosition))
					{
						if (Input.GetMouseButton(0)) {
							InputID = -1;
							InputPosition = Input.mousePosition;
						}
					}
					if (InputID != -2) { OnInputDown(); }
				break;
				case -1:	//	マウス押下中
					if (Input.GetMouseButton(0))
					{
						OnInputDrag();
					}
					else
					{
						InputID = -2;
						OnInputUp();
					}
					// Updated after the callback, so OnInputDrag and OnInputUp see the previous
					// frame's mouse position.
					InputPosition = Input.mousePosition;
				break;
				default:	//	タッチ押下中
					if (Input.touchCount > 0)
					{
						int pid = InputID;
						// Tracking is reset and restored only if the same finger is still down.
						InputID = -2;
						foreach (Touch e in Input.touches)
						{
							if (e.fingerId == pid)
							{
								if (e.phase == TouchPhase.Ended || e.phase == TouchPhase.Canceled) { break; }
								InputID = e.fingerId;
								InputPosition = e.position;
								break;
							}
						}
						if (InputID==pid)
						{
							OnInputDrag();
						}
						else
						{
							InputID = -2;
							OnInputUp();
						}
					}
					else
					{
						InputID = -2;
						OnInputUp();
					}
				break;
			}
		}
		else
		{
			// Disabling drops the tracked pointer without calling OnInputUp.
			InputID = -2;
		}

		yield return new WaitForEndOfFrame();
	}
  		}

		//----------
		bool RollOver(Vector3 cursor)
		{
			Vector3 p1 = Camera.main.ScreenToWorldPoint(cursor);
			Vector3 p2 = new Vector3(p1.x, p1.y, transform.position.z);
			// A line from the pointer's world point to the pad's depth must hit this object's own
			// collider.
			RaycastHit2D col = Physics2D.Linecast(p1, p2);
			return col && col.collider.gameObject == gameObject;
		}

		//----------
		protected virtual void OnInputDown() {}
		protected virtual void OnInputDrag() {}
		protected virtual void OnInputUp() {}

	}
}
