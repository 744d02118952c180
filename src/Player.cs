/*
 * Movable entity that sets the animator's isRun flag and turns toward each grid step it takes.
 */
using UnityEngine;
using DG.Tweening;

public class Player : MovableObject
{
	public enum AnimationState
	{
		Idle,
		Run,
	}

	private Animator animator;

	private void Start()
	{
		animator = GetComponent<Animator>();
		OnWorldPosChanged += RotateToPos;
	}

	public void SetIsRunValue(bool value)
	{
		animator.SetBool("isRun", value);
	}

    private void RotateToPos(Vector2Int prevPos)
    {
		var newPos = worldPos;
		var forward = new Vector3(newPos.x, 0, newPos.y);
		var prevForward = new Vector3(prevPos.x, 0, prevPos.y);
		// Facing is the step vector, e.g. moving from (2,3) to (3,3) looks along +X; the turn is
		// tweened over 0.3 s.
		var q = Quaternion.LookRotation(forward - prevForward, Vector3.up);

		transform.DORotateQuaternion(q, 0.3f);
    }

	// Update is called once per frame
	void Update()
	{
		
	}
}
