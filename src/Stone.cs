/*
 * Pushable block: when a Player enters its trigger, the currently held movement axis picks a
 * neighbouring cell, and if that cell overlaps the ground layer the stone slides there over
 * several frames.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Stone : MonoBehaviour
{
    [SerializeField] private LayerMask whatisGround;

    private void OnTriggerEnter(Collider other)
    {
        if (other.TryGetComponent(out Player player))
        {
            int x = (int)Input.GetAxisRaw("Horizontal");
            int y = (int)Input.GetAxisRaw("Vertical");
            // Horizontal input wins when both axes are held; horizontal moves along X, vertical
            // along Z.
            if (x != 0)
            {
                Debug.Log("Horiz");
                var toPos = gameObject.transform.position + new Vector3(x, 0);
                if (IsBoxHere(toPos))
                    StartCoroutine(MoveStone(gameObject, toPos));
            }
            else if (y != 0)
            {
                Debug.Log("Vert");
                var toPos = gameObject.transform.position + new Vector3(0, 0, y);
                if (IsBoxHere(toPos))
                    StartCoroutine(MoveStone(gameObject, toPos));
            }
        }
    }

    private bool IsBoxHere(Vector3 _position)
    {
        return Physics.OverlapSphere(_position, 0.6f, whatisGround).Length != 0;
    }

    IEnumerator MoveStone(GameObject stone, Vector3 _toPos) 
    {
        Vector3 toPos = new Vector3(_toPos.x, stone.transform.position.y, _toPos.z);
        // Steps 0.05 units per frame, so a one-unit push from x=2 to x=3 takes 20 frames; height
        // stays unchanged.
        while (stone.transform.position != toPos)
        {
            stone.transform.position = Vector3.MoveTowards(stone.transform.position, toPos, 0.05f);

            yield return new WaitForEndOfFrame();
        }
        yield return new WaitForEndOfFrame();
    }
}
