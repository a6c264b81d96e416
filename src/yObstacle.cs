/*
 * Hides its renderer for a given time, then shows it again.
 */
using UnityEngine;

public class yObstacle : MonoBehaviour
{
	float InvisibleTime = 0;

	void Update()
	{
		if (InvisibleTime > 0)
		{
			InvisibleTime -= yGametime.Instance.GameTimeDelta;
			// Shows the renderer again once the timer reaches zero or less; until a new start, the
			// timer stays below zero and is not checked again.
			if (InvisibleTime <= 0)
			{
				GetComponent<Renderer>().enabled = true;
			}
		}
	}

	public void OnStartInvisible(float seconds)
	{
		// A new call restarts the timer and does not add to it.
		InvisibleTime = seconds;
		GetComponent<Renderer>().enabled = false;
	}
}
