/*
 * Plain data pairing a GameObject with a float Movedist, with no behavior.
 */
using UnityEngine;


public class BattleIcon{
	public GameObject obj;
	public float Movedist;
}
