/*
 * Drives a wandering character's Animator from random rolls and collisions. Public bool flags
 * request either one-shot motions (jump, dive, spray, break dance, climb jump) or held poses
 * (climb, sit, prone, sleep), and Update turns them into Animator parameters each frame. Update
 * also picks new speed, heading and flags, gated by the player level that Start reads from
 * DataManager on the "Common" object. OnControllerColliderHit raises flags on wall, obstacle and
 * reset-area contacts. Each one-shot helper compares against the state cached at the end of the
 * previous Update, so a flag stays raised until its state is entered and is then cleared.
 */
using UnityEngine;

[RequireComponent(typeof(Animator))]
public class CharacterMotion : MonoBehaviour {
	protected Animator animator;

	//単発モーション
	public bool Single_Jump;
	public bool Single_Dive;
	public bool Single_Spray;
	public bool Single_ClimbJump;

	//継続モーション
	public bool Climb;
	public bool Prone;
	public bool Sit;
	public bool Sleep;
	public bool BreakDance;

	//Collider
	public bool MatchTarget;

	//移動
	public float direction;

	//選択されていない方向に落ち着く速度
	
	public float speed = 3.0f;
	
	public Locomotion locomotion;
	public int touchCount;
	
	/// <summary>
	/// Whole seconds since startup, sampled every 60th frame and used only to test for a multiple
	/// of ten.
	/// </summary>
	public int totalTime;
	
	public bool isTouching;

	public bool isSweat;						//汗マーク判定

	public int level;

	public int myPockleNo;
	
	public int myPockleHeart;
	
	public GameObject COMMON;

	public GameObject balloon;					//吹き出し

	public GameObject balloonModel;				//吹き出しモデル

	private AnimatorStateInfo state;

	/// <summary>
	/// Set once the character settles into a held action or rolls the low band on a wall hit; while
	/// it is true, wall hits pick no new reaction.
	/// </summary>
	public bool isEternalAction;				//永続判定
	
	private void Start()
	{
		animator = GetComponent<Animator>(); 
		locomotion = new Locomotion(animator);
		
		// The integer overload of Random.Range excludes the upper bound, so the starting heading
		// is -180..179.
		direction = Random.Range(-180,180);
		
		COMMON = GameObject.Find ("Common");
		
		level = COMMON.GetComponent<DataManager>().level;
	}

	//行動リセット
	private void ResetAction()
	{
		Single_Jump = false;
		Single_Dive = false;
		Single_Spray = false;
		Single_ClimbJump = false;
		Climb = false;
		Prone = false;
		Sit = false;
		Sleep = false;
		BreakDance = false;
	}
	
	
	/// <summary>
	/// Ledge point for MatchTarget, set by _ClimbJump from an obstacle hit; it stays zero until
	/// then.
	/// </summary>
	private Vector3 m_Target = new Vector3();
	


	
	private void Update () 
	{
		//移動
		if(Time.frameCount %60 ==0)
		{
			// A roll happens only on a 60th frame whose whole-second count is a multiple of ten.
			// On the other 60th frames direction is zeroed while speed keeps its last value.
			totalTime = (int)Time.time;
			if(totalTime % 10 == 0)
			{
				// 0..49 are possible. 0 and 15..49 (36 of 50) re-roll speed 0..6 and heading, 1..6
				// start a jump or a dive, and 7..14 set a held action only if the level gate
				// passes, e.g. a 7 below level 14 does nothing.
				switch(Random.Range(0,50))
				{
				case 0:
				default:
					speed = Random.Range(0,7);
					direction = Random.Range(-180,180);
					break;
				case 1:
				case 2:
				case 3:
					Single_Jump = true;
					break;
				case 4:
				case 5:
				case 6:
					Single_Dive = true;
					break;
				case 7:
					if(level >= 14)
					{
						Prone = true;
					}
					break;
				case 8:
					if(level >= 6)
					{
						Sit = true;
					}
					break;
				case 9:
				case 10:
					if(level >= 9)
					{
						Sleep = true;
					}
					break;
				case 11:
				case 12:
					if(level >= 20)
					{
						BreakDance = true;
					}
					break;
				case 13:
				case 14:
					if(level >= 24)
					{
						Climb = true;
					}
					break;
				}
			}
			else
			{
				direction = 0.0f;
			}
		}
		if (locomotion != null)
		{
			locomotion.Do(speed, direction);
		}
	
		// One-shot requests are exclusive in this order: jump, dive, spray, break dance. A lower
		// one waits until the higher flag clears, while ClimbJump runs alongside them.
		if(animator)
		{
			//単発
			if(Single_Jump)
			{
				_Jump();
			}
			else if(Single_Dive)
			{
				_Dive();
			}
			else if(Single_Spray)
			{
				_Spray();
			}
			else if(BreakDance)
			{
				_BreakDance();
			}
			
			if(Single_ClimbJump)
			{
				ProcessMatchTarget();
				_ClimbJump();
			}
			
			
			//継続
			
			if(Climb)
			{
				// Reaching local height 5 ends climbing. The Climb bool is dropped and the height
				// is pinned at 5.1 so this branch keeps being taken. The sweat particle is spawned
				// on the character, guarded by isSweat.
				if(transform.localPosition.y >= 5.0f)
				{
					animator.SetBool("Climb", false);
					transform.localPosition = new Vector3(transform.localPosition.x,5.1f,transform.localPosition.z);
					if(!isSweat)
					{
						isSweat = true;
						GameObject sweat = Instantiate (COMMON.GetComponent<TouchObj>().Particle_sweat) as GameObject;
						sweat.transform.position = transform.position + Vector3.up * 0.1f;
						sweat.transform.parent = transform;
						sweat.particleSystem.Play();
					}
				}
				else
				{
					_Climb();
				}
				isEternalAction = true;
			}
			else if(Sit)
			{
				animator.SetBool("Sit",true);
				isEternalAction = true;
			}
			else if(Prone)
			{
				_Prone();
			}
			else
			{
				// With no held pose requested, every held-pose bool is cleared so the Animator can
				// leave those poses.
				animator.SetBool("Climb", false);
				animator.SetBool("ClimbIdle", false);
				animator.SetBool("Sit",false);
				animator.SetBool("Prone", false);
				animator.SetBool("ProneIdle", false);
			}
			
			if(Sleep)
			{
				animator.SetBool("Sleep",true);
				
				// The balloon is created lazily and parented to the nose bone so it follows the
				// head; leaving Sleep destroys it.
				if(balloon == null)
				{
					balloon = Instantiate (balloonModel) as GameObject;
					balloon.transform.parent = transform.Find ("metarig/hips/spine/neck/head/nose").gameObject.transform;
					balloon.transform.position = transform.Find ("metarig/hips/spine/neck/head/nose").gameObject.transform.position;
					balloon.transform.eulerAngles = transform.eulerAngles;
					balloon.transform.localScale = new Vector3(1f, 1f, 1f);
				}
			}
			else
			{
				animator.SetBool("Sleep",false);
				Destroy(balloon);
			}
		}
		
		// The state is cached after the helpers have run, so _Jump, _Dive, _Spray and _BreakDance
		// compare against the previous frame's state.
		state = animator.GetCurrentAnimatorStateInfo(0);
		
		//進化ポケは深い地底に落っこちても出てくる
		if(state.IsName("Locomotion.Dying"))
		{
			animator.SetBool("Die",false);
		}
	}

	
	/// <summary>
	/// Holds the Jump bool true until the cached state is Locomotion.Jump, then drops both the bool
	/// and the request so the jump plays once.
	/// </summary>
	private void _Jump()
	{
		if( state.IsName( "Locomotion.Jump" ) )
		{
			animator.SetBool( "Jump", false );
			Single_Jump = false;
		}
		else
		{
			animator.SetBool( "Jump", true );
		}	
	}
	
	/// <summary>
	/// Same pattern as _Jump, using Dive.
	/// </summary>
	private void _Dive()
	{
		if( state.IsName( "Locomotion.Dive" ) )
		{
			animator.SetBool( "Dive", false );
			Single_Dive = false;
		}
		else
		{
			animator.SetBool( "Dive", true );
		}
	}
	
	/// <summary>
	/// Sets a random Spray value 1..4 each frame until a state tagged spray is entered, then sets
	/// it to 0 and clears the request.
	/// </summary>
	private void _Spray()
	{
		if( state.IsTag ( "spray" ) )
		{
			animator.SetInteger( "Spray", 0 );
			Single_Spray = false;
		}
		else
		{
			int action = Random.Range(1,5);
			animator.SetInteger( "Spray", action );
		}
	}

	private void _BreakDance()
	{
		if( state.IsName( "Locomotion.BreakDance" ) )
			{
				animator.SetBool( "BreakDance", false );
				BreakDance = false;
			}
			else
			{
				animator.SetBool( "BreakDance", true );
			}
	}

		/// <summary>
		/// Outside transitions and only in the ClimbJump state, moves the root toward m_Target
		/// (rotation weight 0) during normalized time 0.15–0.2.
		/// </summary>
		private void ProcessMatchTarget()
	{
		// wait until the state machine in the blend tree is active.
		if (animator.IsInTransition(0))
			return;
		
		AnimatorStateInfo stateInfo = animator.GetCurrentAnimatorStateInfo(0);
		// The following code will make the match target call only during the state named "ClimbJump"
		if (stateInfo.IsName("Locomotion.ClimbJump"))
		{
			animator.MatchTarget(m_Target, new Quaternion(), AvatarTarget.Root, new MatchTargetWeightMask(Vector3.one, 0), 0.15f, 0.2f);
		}
	}

	/// <summary>
	/// Casts a ray 0.1 units ahead. Only an Obstacle hit places m_Target at the hit point, 0.09
	/// below the collider's top, and raises ClimbJump; any other result lowers it.
	/// </summary>
	private void _ClimbJump()
	{
		bool bClimbJump = false;
		
		RaycastHit hit;
		Vector3 forward = transform.TransformDirection(Vector3.forward);
		if(Physics.Raycast(transform.position, forward, out hit, 0.1f))
		{
			if(hit.collider.tag == "Obstacle")
			{
				m_Target = hit.point;
				m_Target.y = hit.collider.bounds.max.y - 0.09f;
				bClimbJump = (hit.distance < 0.1);
			}
		}
		animator.SetBool("ClimbJump", bClimbJump);
	}
	
	private void _Prone()
	{
		animator.SetBool("ProneIdle",true);
		animator.SetBool("Prone",true);
		Vector3 self = transform.position;
		// Moves forward at the Animator's ProneSpeed value per second.
		transform.position = self + transform.forward * animator.GetFloat ("ProneSpeed") * Time.deltaTime;
	}

	private void _Climb()
	{
		animator.SetBool("ClimbIdle",true);
		animator.SetBool("Climb",true);
		Vector3 self = transform.position;
		// Rises at twice the Animator's ClimbSpeed value per second.
		transform.position = self + transform.up * animator.GetFloat ("ClimbSpeed") * 2 * Time.deltaTime;
	}
	
	//死んだよ
	private void DieAction()
	{
		animator.SetBool("Die", true);
	}

	void OnControllerColliderHit(ControllerColliderHit hit)
	{
		if(hit.gameObject.tag == "Wall")
		{
			animator.SetBool("Prone", false);
			animator.SetBool("ProneIdle", false);
			Prone = false;
			if(!isEternalAction)
			{
				// Range(1,range) excludes range. Below level 6 the roll is 1..5, which only sets
				// isEternalAction. Levels 6–16 give 1..10, a half chance to sit. Levels 17–25 add
				// a climb on 11–12, and level 26 and up climbs on 11–15.
				int range;
				if(level >= 26)
				{
					range = 16;
				}
				else if(level >= 17)
				{
					range = 13;
				}
				else if(level >= 6)
				{
					range = 11;
				}
				else
				{
					range = 6;
				}
				switch(Random.Range(1,range))
				{
				case 1:
				case 2:
				case 3:
				case 4:
				case 5:
					isEternalAction = true;
					break;
				case 6:
				case 7:
				case 8:
				case 9:
				case 10:
					Sit = true;
					break;
				case 11:
				case 12:
				case 13:
				case 14:
				case 15:
					Climb = true;
					break;
				}
			}
		}
		// Obstacleに頭が当たったらClimbJump
		else if(hit.gameObject.tag == "Obstacle")
		{
			Single_ClimbJump = true;
		}
		else if(hit.gameObject.tag == "ResetArea")
		{
			ResetAction();
			// Clears the motion flags and moves the character back to (0,1,0); isEternalAction and
			// isSweat are kept.
			gameObject.transform.position = new Vector3(0,1,0);
		}
	}
}
