/*
 * Each frame, casts a ray from TargetB toward TargetA, up to 1000 units on the Target layers, and
 * calls OnStartInvisible(0.3f) on a hit yObstacle.
 */
using UnityEngine;

public class yVisibleTest : MonoBehaviour {

    public Transform TargetA;
    public Transform TargetB;
    public LayerMask Target;
    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	    RaycastHit rayHit;
        if( Physics.Raycast( TargetB.position , TargetA.position - TargetB.position , out rayHit , 1000 , Target.value ) )
        {
            yObstacle yob = rayHit.collider.gameObject.GetComponent<yObstacle>();
            if ( yob != null )
            {
                yob.OnStartInvisible(0.3f);
            }
        }
	}
}
