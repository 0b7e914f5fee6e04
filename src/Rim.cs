/*
 * Drives a basket rim's collider offset and tk2d sprite clips in response to wide/normal messages,
 * ball bumps and goal triggers. A bump plays a sound and a "NoGoal" clip, then waitforsec_ram
 * restores the idle clip after half a second. A trigger entry scores a goal, notifies the Board
 * and the ball, starts the goal clip after 0.2 s, and AnimDone_Goalin returns to idle when it
 * completes. Idle, bump and goal clips follow Global_FT.bWideState.
 */
using UnityEngine;
using System.Collections;

public class Rim : MonoBehaviour {
	
	public GameObject objBoard;

	public tk2dSpriteAnimator board_tk2dSprite;
	public tk2dSpriteAnimator rim_tk2dSprite;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

	/// <summary>
	/// Objects named RingLeft or RingRight only shift their BoxCollider center 8 units outward (-8
	/// for left, +8 for right); any other object plays the wide idle clip after clearing callbacks,
	/// so a pending AnimDone_Goalin will not fire.
	/// </summary>
	void OnBecomeWide()
	{
		if(this.gameObject.name == "RingLeft")
		{
			this.gameObject.GetComponent<BoxCollider>().center = new Vector3(-8, 0, 0);
		}
		else if(this.gameObject.name == "RingRight")
		{
			this.gameObject.GetComponent<BoxCollider>().center = new Vector3(8, 0, 0);
		}
		else
		{
			rim_tk2dSprite.AnimationCompleted = null;
			rim_tk2dSprite.AnimationEventTriggered = null;
			rim_tk2dSprite.Play("Wide_Rim");
		}
	}
	/// <summary>
	/// Side rings recenter their collider at the origin; other objects play the normal idle clip.
	/// </summary>
	void OnBecomeNormal()
	{
		if(this.gameObject.name == "RingLeft")
		{
			this.gameObject.GetComponent<BoxCollider>().center = new Vector3(0, 0, 0);
		}
		else if(this.gameObject.name == "RingRight")
		{
			this.gameObject.GetComponent<BoxCollider>().center = new Vector3(0, 0, 0);
		}
		else
		{
			rim_tk2dSprite.AnimationCompleted = null;
			rim_tk2dSprite.AnimationEventTriggered = null;
			rim_tk2dSprite.Play("Normal_Rim");
		}
	}

	/// <summary>
	/// Set on a goal and cleared 1 s later by waitforsec_goalin; while set, both bumps and triggers
	/// are ignored.
	/// </summary>
	private bool bGoaled = false;

	/// <summary>
	/// Cleared by waitforsec_ram, so a new bump sequence can start at most once every 0.5 s.
	/// </summary>
	bool bRamed = false;

	void OnCollisionEnter(Collision collision)
	{
		if(bGoaled)
		{
			return;
		}
		if(bRamed)
		{
			return;
		}
		bRamed = true;

		if(objBoard.GetComponent<Board>().boardType != Board.BoardType.Normal)
		{
			Global_FT.PlayClip("specialringsound", -1);
		}
		else
		{
			Global_FT.PlayClip("ballbounce", -1);
		}

		rim_tk2dSprite.Stop();
		rim_tk2dSprite.AnimationCompleted = null;
		rim_tk2dSprite.AnimationEventTriggered = null;
		if(Global_FT.bWideState)
		{
			rim_tk2dSprite.Play("Wide_Rim_NoGoal");
		}
		else
		{
			rim_tk2dSprite.Play("Normal_Rim_NoGoal");
		}

		StartCoroutine(waitforsec_ram(0.5f));
	}
	public IEnumerator waitforsec_ram( float delay )
	{
		yield return new WaitForSeconds( delay );

		rim_tk2dSprite.Stop();
		rim_tk2dSprite.AnimationCompleted = null;
		rim_tk2dSprite.AnimationEventTriggered = null;
		if(Global_FT.bWideState)
		{
			rim_tk2dSprite.Play("Wide_Rim");
		}
		else
		{
			rim_tk2dSprite.Play("Normal_Rim");
		}

		bRamed = false;
	}

	void OnTriggerEnter(Collider other)
	{
		if(bGoaled)
		{
			return;
		}

		bGoaled = true;

		Global_FT.PlayClip("goalin", -1);

		// Both coroutines start together: the goal clip begins at 0.2 s and the goal lock releases
		// at 1 s.
		StartCoroutine(waitforsec_goalin_ani( 0.2f ));
		
		StartCoroutine(waitforsec_goalin( 1 ));

		objBoard.GetComponent<Board>().GoalIn();

		// DontRequireReceiver lets any collider without a BallGoalIn handler pass without error.
		other.transform.SendMessage( "BallGoalIn", SendMessageOptions.DontRequireReceiver );
	}
	public IEnumerator waitforsec_goalin_ani( float delay )
	{
		yield return new WaitForSeconds( delay );

		rim_tk2dSprite.AnimationCompleted = null;
		rim_tk2dSprite.AnimationEventTriggered = null;
		if( rim_tk2dSprite.Playing )
		{
			rim_tk2dSprite.Stop();
		}
		// The completion callback is installed only after the clip is stopped, so it is bound to
		// the goal clip that follows.
		rim_tk2dSprite.AnimationCompleted = AnimDone_Goalin;
		rim_tk2dSprite.AnimationEventTriggered = null;

		if( Global_FT.bWideState )
		{
			rim_tk2dSprite.Play("Wide_Rim_Goal");
		}
		else
		{
			rim_tk2dSprite.Play("Normal_Rim_Goal");
		}
	}
	private void AnimDone_Goalin (tk2dSpriteAnimator sprite, tk2dSpriteAnimationClip clip)
	{
		rim_tk2dSprite.AnimationCompleted = null;
		rim_tk2dSprite.AnimationEventTriggered = null;
		if( rim_tk2dSprite.Playing )
		{
			rim_tk2dSprite.Stop();
		}

		if( Global_FT.bWideState )
		{
			rim_tk2dSprite.Play("Wide_Rim");
		}
		else
		{
			rim_tk2dSprite.Play("Normal_Rim");
		}
	}
	public IEnumerator waitforsec_goalin( float delay )
	{
		yield return new WaitForSeconds( delay );
		
		bGoaled = false;
	}
}
