/*
 * Plays a two-part reward reveal. OnEnable lifts both labels TotalDistance above their layout
 * positions and hides them. Update then steps through a sequence: it waits, shows the type label
 * large, and drops it into place while it shrinks, with a sound on landing. It then waits again
 * and does the same for the reward label. At step 4 Update does nothing more.
 */
using UnityEngine;

public class TestReward : MonoBehaviour 
{
    public float TotalDistance = 15;
	public float MaxScale = 2;
	public float OrgSpeedAccel = 200;
	
	/// <summary>
	/// Working copies of the drop speed and acceleration, reset from OrgSpeed and OrgSpeedAccel at
	/// enable and at the start of each drop, so the second label starts as slowly as the first.
	/// </summary>
	private float SpeedAccel = 200;
	
	
	/// <summary>
	/// Sequence stage: 0 waits 2 s, 1 drops the type label, 2 waits 1 s, 3 drops the reward label,
	/// 4 is finished.
	/// </summary>
	private int MyStep;
	private float CurrentTime;
	
	Vector3[] TargetPosition = new Vector3[]
	{
		Vector3.zero,
		Vector3.zero,
	};
	
	
	private float MyDistance;
	public UILabel LabelRewardType;
	public UILabel LabelReward;
	
	private float Speed = 10;
	public float OrgSpeed = 10;
	

	public AudioClip DropText;

	// Use this for initialization
	void Start () 
	{

	
	}
	
	void OnEnable()
	{
		MyStep = 0;
		CurrentTime = 0;
		Speed = OrgSpeed;
		SpeedAccel = OrgSpeedAccel;
		
		// Targets keep the labels' current positions and starts are the same points raised on y,
		// e.g. a y of 0 becomes 15 with the default TotalDistance.
		Vector3[] StartPosition = new Vector3[2];
		
		StartPosition[0] = TargetPosition[0] = LabelRewardType.transform.localPosition;
		StartPosition[0].y = StartPosition[0].y + TotalDistance;
		
		
		StartPosition[1] = TargetPosition[1] = LabelReward.transform.localPosition;
		StartPosition[1].y = StartPosition[1].y + TotalDistance;
		
		
		
		
		LabelRewardType.transform.localPosition = StartPosition[0];
		LabelReward.transform.localPosition = StartPosition[1];
		
		
		LabelRewardType.gameObject.SetActive(false);
		LabelReward.gameObject.SetActive(false);
	}

	// A sequence cut short leaves the labels lifted: they go back to their layout positions, so
	// the next OnEnable captures those.
	void OnDisable()
	{
		LabelRewardType.transform.localPosition = TargetPosition[0];
		LabelReward.transform.localPosition = TargetPosition[1];
	}

	// Update is called once per frame
	void Update () 
	{
		if(MyStep == 0)
		{
			CurrentTime += Time.deltaTime;
			if(CurrentTime >= 2)
			{
				MyStep ++;
				CurrentTime = 0;
				Speed = OrgSpeed;
				SpeedAccel = OrgSpeedAccel;
				MyDistance = TotalDistance;
				
				Vector3 TempScale = LabelRewardType.transform.localScale ;
				LabelRewardType.gameObject.SetActive(true);
				TempScale.x = TempScale.y = TempScale.z =  MaxScale;
				LabelRewardType.transform.localScale = TempScale;
			}
		}
		else if(MyStep == 1)
		{
			float GapY ;
			Vector3 TempScale = LabelRewardType.transform.localScale ;
			if(MyDistance > 0)
			{
				// Scale falls linearly with the distance left, from MaxScale at the top to 1 at
				// rest: with TotalDistance 15 and MaxScale 2, 7.5 left gives 1 + 0.5 × 1 = 1.5. It
				// uses the distance before this frame's move, so the landing branch sets 1 itself.
				TempScale.z = GapY = 1 + (MyDistance / TotalDistance) * (MaxScale-1);
				TempScale.y = GapY;
				TempScale.x = GapY;
			}
			else
			{
				TempScale.z = GapY = 1;
				TempScale.y = GapY;
				TempScale.x = GapY;
			}
			
			Vector3 TempPos = LabelRewardType.transform.localPosition ;
			
			// The move uses the speed before this frame's acceleration: at 10 units/s and a 0.02 s
			// frame the label falls 0.2 and speed becomes 14.
			GapY = Time.deltaTime * Speed ;
			
			Speed += SpeedAccel * Time.deltaTime;
			
			
			if(MyDistance - GapY > 0)
			{
				TempPos.y -= GapY;
				MyDistance -= GapY;
				
				
			}
			else
			{
				// The last move is clamped to the remaining distance so the label lands exactly on
				// its target instead of passing it.
				TempPos.y -= MyDistance;
				MyDistance = 0;
				TempScale.x = TempScale.y = TempScale.z =  1;
				MyStep ++;
				
			
				SOUND.Instance.OneShotSound(DropText, 1.0f);
			}
			
			
			LabelRewardType.transform.localScale = TempScale;
			LabelRewardType.transform.localPosition = TempPos;
				
		}
		else if(MyStep == 2)
		{
			CurrentTime += Time.deltaTime;
			if(CurrentTime >= 1)
			{
				MyStep ++;
				CurrentTime = 0;
				Speed = OrgSpeed;
				SpeedAccel = OrgSpeedAccel;
				MyDistance = TotalDistance;
				
				Vector3 TempScale = LabelReward.transform.localScale ;
				LabelReward.gameObject.SetActive(true);
				TempScale.x = TempScale.y = TempScale.z =  MaxScale;
				LabelReward.transform.localScale = TempScale;
			}
		}
		else if(MyStep == 3)
		{
			float GapY ;
			Vector3 TempScale = LabelReward.transform.localScale ;
			if(MyDistance > 0)
			{
				TempScale.z = GapY = 1 + (MyDistance / TotalDistance) * (MaxScale-1);
				TempScale.y = GapY;
				TempScale.x = GapY;
			}
			else
			{
				TempScale.z = GapY = 1;
				TempScale.y = GapY;
				TempScale.x = GapY;
			}
				
			
			Vector3 TempPos = LabelReward.transform.localPosition ;
			
			GapY = Time.deltaTime * Speed ;
			
			
			Speed += SpeedAccel * Time.deltaTime;
				
			if(MyDistance - GapY > 0)
			{
				TempPos.y -= GapY;
				MyDistance -= GapY;
			}
			else
			{
				TempPos.y -= MyDistance;
				MyDistance = 0;
				TempScale.x = TempScale.y = TempScale.z = 1;
				MyStep = 4;
				SOUND.Instance.OneShotSound(DropText, 1.0f);
			}
			
			LabelReward.transform.localScale = TempScale;
			LabelReward.transform.localPosition = TempPos;
			
		}
	}
}
