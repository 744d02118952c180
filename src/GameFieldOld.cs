/*
 * Moves three PlayerOld objects with arrow input using physics probes rather than a grid. The
 * upper player moves one unit with the input, while the lower player and the hologram move one
 * unit the opposite way, each only if ground lies at the probed target. Moves are smooth coroutine
 * steps, and the static OnDay and OnNight events enable and disable input.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameFieldOld : MonoBehaviour
{
    [SerializeField] private PlayerOld playerUp;
    [SerializeField] private PlayerOld playerDown;
    [SerializeField] private PlayerOld hologram;
    [SerializeField] private Vector2Int startPlayerPos;
    [SerializeField] private LayerMask whatisGround;
    [SerializeField] private bool canMove;
    private bool isNight;
    public static System.Action OnDay;
    public static System.Action OnNight;

    void Start()
    {
        canMove = true;
        OnDay += OnChangeDay;
        OnNight += OnChangeNight;
    }
    void OnDestroy()
    {
        OnDay -= OnChangeDay;
        OnNight -= OnChangeNight;
    }
   public void OnChangeDay()
    {
        isNight = false;
        canMove = true;
    }
    void OnChangeNight()
    {
        isNight = true;
        canMove = false;
    }
    void Update()
    {
        if (canMove)
        {   //Work with both Hologram and player
            int hor = (int)Input.GetAxisRaw("Horizontal");
            int ver = (int)Input.GetAxisRaw("Vertical");
            // Horizontal input wins over vertical when both are held, so only one axis moves per
            // frame.
            if (hor != 0)
            {
                Vector3 playerUpPos = playerUp.transform.position + new Vector3(hor, 0);
                Vector3 playerDownPos = playerDown.transform.position - new Vector3(hor, 0);
                Vector3 hologramPos = hologram.transform.position - new Vector3(hor, 0);
                if (IsBoxHere(playerUpPos))
                    StartCoroutine(MovePlayer(playerUp, playerUpPos));
                // The hologram moves only when the lower player's target has ground; its own
                // target is not probed.
                if (IsBoxHere(playerDownPos))
                {
                    StartCoroutine(MovePlayer(playerDown, playerDownPos));
                    StartCoroutine(MovePlayer(hologram, hologramPos));
                }
            }
            else if (ver != 0)
            {
                Vector3 playerUpPos = playerUp.transform.position + new Vector3(0, 0, ver);
              
                Vector3 playerDownPos = playerDown.transform.position - new Vector3(0, 0, ver);
                Vector3 hologramPos = hologram.transform.position - new Vector3(0, 0, ver);
                if (IsBoxHere(playerUpPos))
                    StartCoroutine(MovePlayer(playerUp, playerUpPos));
                if (IsBoxHere(playerDownPos))
                {
                    StartCoroutine(MovePlayer(hologram, hologramPos));
                    StartCoroutine(MovePlayer(playerDown, playerDownPos));
                }
            }
        }
    }
    /// <summary>
    /// True when any collider on the whatisGround layers lies within 0.6 of the point, meaning
    /// there is a box to stand on.
    /// </summary>
    bool IsBoxHere(Vector3 _position)
    {
        return Physics.OverlapSphere(_position, 0.6f, whatisGround).Length != 0;
    }
    IEnumerator MovePlayer(PlayerOld player, Vector3 _toPos)
    {
        // Input is blocked until this coroutine reaches the target; with several coroutines
        // running, the first one to finish reopens it, unless night has come meanwhile.
        canMove = false;
        // The target keeps the mover's own height, so only x and z change.
        Vector3 toPos = new Vector3(_toPos.x,player.transform.position.y,_toPos.z);
        
        while (player.transform.position != toPos)
        {
            // Steps 0.05 units each frame. MoveTowards lands exactly on the target, which ends the
            // loop, so a one-unit move takes 20 frames.
            player.transform.position = Vector3.MoveTowards(player.transform.position,toPos, 0.05f);
            yield return new WaitForEndOfFrame();
        }
        canMove = !isNight;
        yield return new WaitForEndOfFrame();
    }
}
