/*
 * Keeps an ending-scene character cycling spray motions, setting a random Spray value 1..4 until a
 * spray-tagged state, read one frame late, is entered.
 */
using UnityEngine;

[RequireComponent(typeof(Animator))]
public class EndingMotion : MonoBehaviour {
	protected Animator animator;
	private AnimatorStateInfo state;	
	private void Start()
	{
		animator = GetComponent<Animator>(); 
	}
	private void Update () 
	{
		if(animator)
		{
			_Spray();
		}
		state = animator.GetCurrentAnimatorStateInfo(0);		
	}
	private void _Spray()
	{
		if( state.IsTag ( "spray" ) )
		{
			animator.SetInteger( "Spray", 0 );
		}
		else
		{
			int action = Random.Range(1,5);
			animator.SetInteger( "Spray", action );
		}
	}
}
