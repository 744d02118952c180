/*
 * Drives turn-based movement of the two players across the upper and lower GameField grids. Each
 * allowed step moves the upper player with the input and the lower player against it, and the
 * hologram copies the lower player's new cell in the upper grid. Grid state is updated through
 * GameField.MoveObj, and the visible move is a DOTween tween. Static events from PaperSheet,
 * Dialogue and CameraChangeWorld block movement while writing, speaking or viewing the lower
 * world. It also exposes itself as instance, publishes the Plate layer mask, and pushes obstacles
 * on GameField's request.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class GameManage : MonoBehaviour
{
    
    [SerializeField] private GameField UpWorld;
    [SerializeField] private GameField DownWorld;
    
    [SerializeField]private Player UpPlayer;
    [SerializeField] private Player DownPlayer;
    [SerializeField] private Obstacle Hologram;
    [SerializeField] private GameMenu gameMenu;
    
    
    bool isSpeaking;
    bool isWriting;
    /// <summary>
    /// Minimum seconds between steps; the timer in coolDownMove grows every frame and is reset only
    /// when a step is tried.
    /// </summary>
    [SerializeField] private float moveCoolDown = 3f;
    private float coolDownMove;
    private bool isUpWorld=true;
    bool isMoving=false;


    /// <summary>
    /// Set in Start; GameField reaches this object through it to push obstacles.
    /// </summary>
    public static GameManage instance;
    public static LayerMask PlateLayer;

    int vertMove;
    int horMove;
    void Start()
    {
        PaperSheet.onWriting += onWriting;
        Dialogue.onSpeaking += onSpeaking;
        CameraChangeWorld.onChangeCamera += onCameraChange;
        instance = this;
        PlateLayer = LayerMask.GetMask("Plate");
    }
    /// <summary>
    /// Static events outlive this component, so its handlers are removed here.
    /// </summary>
    void OnDestroy()
    {
        PaperSheet.onWriting -= onWriting;
        Dialogue.onSpeaking -= onSpeaking;
        CameraChangeWorld.onChangeCamera -= onCameraChange;
    }
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            gameMenu.gameObject.SetActive(true);
        }
        if (Input.GetKeyDown(KeyCode.UpArrow))
        {

        }
        if (Input.GetKeyDown(KeyCode.DownArrow))
        {

        }
        if (Input.GetKeyDown(KeyCode.RightArrow))
        {

        }
        if (Input.GetKeyDown(KeyCode.LeftArrow))
        {

        }
        vertMove = (int)Input.GetAxisRaw("Vertical");
        horMove = (int)Input.GetAxisRaw("Horizontal");
        coolDownMove +=Time.deltaTime;
        // Vertical input is handled first and returns, so a diagonal press moves only vertically.
        // With moveCoolDown 3, holding a key steps once and then again after more than 3 s have
        // passed.
        if (coolDownMove > moveCoolDown&&isUpWorld&&!isSpeaking&&!isWriting)
        {
            if (vertMove != 0)
            {
                coolDownMove = 0f;
                MovePlayer(new Vector2Int(0, vertMove), WorldType.Up);
                MovePlayer(new Vector2Int(0, -vertMove), WorldType.Down);
                return;
            }

            if (horMove != 0)
            {
                coolDownMove = 0f;
                MovePlayer(new Vector2Int(horMove, 0), WorldType.Up);
                MovePlayer(new Vector2Int(-horMove, 0), WorldType.Down);
                return;
            }
        }
        
    }
    void onCameraChange(bool _isUpWorld)
    {
        isUpWorld = _isUpWorld;
    }
    private void onSpeaking(bool _isSpeaking)
    {
        isSpeaking = _isSpeaking;
    }
    private void onWriting(bool _isWriting)
    {
        isWriting = _isWriting;
    }
    /// <summary>
    /// The step happens only when the player's target cell in its own grid is free; a refused step
    /// may still push a box through CanMovePlayer. The grid update and the tween both use the new
    /// cell, and for the lower world the hologram is placed on the same coordinates in the upper
    /// grid.
    /// </summary>
    public void MovePlayer(Vector2Int direction, WorldType worldType)
    {
        GameField currentWorld = worldType == WorldType.Up ? UpWorld : DownWorld;
        Player obj = worldType == WorldType.Up ? UpPlayer : DownPlayer;
        
        if (currentWorld.CanMovePlayer(direction, obj.WorldPos.x, obj.WorldPos.y))
        {
            Vector2Int newPos = obj.WorldPos + direction;
            Vector3 newPosition = currentWorld.GetPlate(newPos.x, newPos.y).transform.position;
            if (worldType == WorldType.Down)
            {
                Vector3 hologramPos = UpWorld.GetPlate(newPos.x, newPos.y).transform.position;
                // The upper grid takes the hologram's new cell where that cell is free, so nothing
                // standing there is lost from it.
                if (UpWorld.CanMoveObstacle(direction, Hologram.WorldPos.x, Hologram.WorldPos.y))
                    UpWorld.MoveObj(Hologram, newPos);
                Hologram.WorldPos = newPos;
                MoveObj(Hologram.gameObject.transform, hologramPos);
            }
            obj.WorldPos = newPos;
            currentWorld.MoveObj(obj, newPos);
            MoveObj(obj.transform, newPosition);
        }
        else
        {
            StartCoroutine(EnableMoving());
           
        }
    }
    public void MoveHologram(Vector2Int direction)
    {
        if (UpWorld.CanMoveObstacle(direction, Hologram.WorldPos.x, Hologram.WorldPos.y))
        {
            Vector2Int newPos = Hologram.WorldPos + direction;
            Vector3 newPosition = UpWorld.GetPlate(newPos.x, newPos.y).transform.position;
            Hologram.WorldPos = newPos;
            UpWorld.MoveObj(Hologram, newPos);
            MoveObj(Hologram.transform, newPosition);
        }
      
    }
    /// <summary>
    /// IsPlate rejects coordinates outside the grid before GetPlate is used, since GetPlate would
    /// throw on them. CanMoveObstacle then requires the target cell to be empty, so a pushed
    /// obstacle cannot push another.
    /// </summary>
    public  void MoveObstacle(Obstacle obj, Vector2Int direction, WorldType type)
    {
        GameField currentWorld = type == WorldType.Up ? UpWorld : DownWorld;
        Vector2Int objPos = obj.WorldPos;
        Vector2Int newPos = objPos + direction;
       
        
            if (currentWorld.IsPlate(newPos.x, newPos.y))
            {

                Vector3 newPosition =currentWorld.GetPlate(newPos.x, newPos.y).transform.position;
                if (currentWorld.CanMoveObstacle(direction, obj.WorldPos.x , obj.WorldPos.y))
                {

                obj.WorldPos = newPos;
                    currentWorld.MoveObj(obj, newPos);
                    MoveObj(obj.transform, newPosition);
                }

            }
            else
            {
                Debug.LogWarning("Out or range exception");
            }


    }
    /// <summary>
    /// The single | runs both TryGetComponent calls, so each out variable is assigned. The run flag
    /// of whichever component exists is set for the 0.4 s tween and cleared on completion. The y
    /// coordinate is kept, so only x and z move.
    /// </summary>
    private void MoveObj(Transform objToMove,Vector3 destination)
    {
        Player player;
        PlayerHologram playerH;
        Vector3 modifiedPosition = new Vector3(destination.x, objToMove.position.y, destination.z);
        if (objToMove.gameObject.TryGetComponent<Player>(out player) | objToMove.gameObject.TryGetComponent<PlayerHologram>(out playerH))
        {
            player?.SetIsRunValue(true);
            playerH?.SetIsRunValue(true);
        }
        objToMove.DOMove(modifiedPosition, 0.4f).OnComplete(() =>
        {
            player?.SetIsRunValue(false);
            playerH?.SetIsRunValue(false);
        });
    }
    IEnumerator EnableMoving()
    {   
        
        isMoving = true;
        yield return new WaitForSecondsRealtime(moveCoolDown);
        isMoving = false;
        StopCoroutine(EnableMoving());
    }

    private void CheckPlayer(WorldType worldType)
    {
        if (worldType == WorldType.Up)
        {
            GameField currentWorld = UpWorld;
        }
        else
        {
            GameField deadWorld = DownWorld;

        }
    }
}
