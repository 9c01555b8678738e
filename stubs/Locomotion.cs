// Stand-in for the Mecanim sample's Locomotion helper (not the sample itself): it hands speed and
// direction to the animator's parameters.
using UnityEngine;

public class Locomotion
{
	Animator animator;

	public Locomotion(Animator animator)
	{
		this.animator = animator;
	}

	public void Do(float speed, float direction)
	{
		animator.SetFloat("Speed", speed);
		animator.SetFloat("Direction", direction);
	}
}
