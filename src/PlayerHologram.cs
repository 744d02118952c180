/*
 * Plain obstacle with the same animation and facing logic as Player: it sets isRun and, on each
 * position change, tweens over 0.3 s to face its step direction.
 */
using UnityEngine;
using DG.Tweening;

public class PlayerHologram : Obstacle
{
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
		var q = Quaternion.LookRotation(forward - prevForward, Vector3.up);

		transform.DORotateQuaternion(q, 0.3f);
    }
}
