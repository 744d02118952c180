/*
 * Builds one world's grid of plates and of the obstacles standing on them, and answers move
 * queries for GameManage. At Start the plates are found by probing the physics scene around
 * startPlate, then each plate's occupant is copied into ObstacleMap with its grid position, then
 * the player's cell is located. That order matters because the later steps read plateArea.
 * GameManage keeps each object's WorldPos and calls MoveObj so the map follows the moves it makes.
 */
using System;
using UnityEngine;

public class GameField : MonoBehaviour
{
    private enum State
    {
        Empty,
        Obstacle,
        MovableObstacle
    }
    [SerializeField] private int width;
    [SerializeField] private int length;
    [SerializeField] private Plate startPlate;
    [SerializeField] private LayerMask whatIsPlate;
    [SerializeField] private WorldType worldType;
    [SerializeField] private Plate[,] plateArea;
    [SerializeField] private Obstacle[,] ObstacleMap;

    [SerializeField] private Plate[] Plates;

    public void Start()
    {
        whatIsPlate = GameManage.PlateLayer;
        FillArrayOfPlates();
        CreateObstacleMap();
        FindPlayerPos();
    }
    /// <summary>
    /// Takes the first plate flagged playerHere, scanning x then y, writes its occupant's WorldPos
    /// and returns the cell; the exception stops Start when no such plate exists.
    /// </summary>
    Vector2Int FindPlayerPos()
    {
        for (int i = 0; i < width; i++)
        {
            for (int j = 0; j < length; j++)
            {
                if (plateArea[i, j] != null && plateArea[i, j].playerHere)
                {
                    plateArea[i, j].onPlate.WorldPos = new Vector2Int(i, j);
                    return new Vector2Int(i, j);
                }
            }
        }
        throw new Exception("Player not found");
    }
    void CreateObstacleMap()
    {
        ObstacleMap = new Obstacle[width, length];
        for (int i = 0; i < width; i++)
        {
            for (int j = 0; j < length; j++)
            {
                if (plateArea[i, j] != null)
                {
                    if (plateArea[i, j].onPlate != null)
                    {
                        ObstacleMap[i, j]=plateArea[i,j].onPlate;
                        ObstacleMap[i, j].WorldPos = new Vector2Int(i, j);
                    }
                    else ObstacleMap[i, j] = null;
                }
            }
        }
    }
    /// <summary>
    /// Grid cell (i, j) is the point i units along x and j units along z from startPlate, probed
    /// with a 0.5-radius sphere. If several Plates overlap the probe, the last one returned wins,
    /// and cells with no Plate stay null.
    /// </summary>
    void FillArrayOfPlates()
    {
        plateArea = new Plate[width, length];

        Vector3 sP = startPlate.gameObject.transform.position;
        for (int i = 0; i < width; i++)
        {

            for (int j = 0; j < length; j++)
            {
                Collider[] inSpherePlates = Physics.OverlapSphere(sP + new Vector3(i, 0, j), 0.5f);

                if (inSpherePlates.Length != 0)
                {
                    foreach (var item in inSpherePlates)
                    {
                        if (item.gameObject.TryGetComponent<Plate>(out Plate plate))
                        {
                            plateArea[i, j] = plate;
                        }
                    }



                }
                else
                {
                    plateArea[i, j] = null;
                }
            }
        }

    }
    /// <summary>
    /// Clears whatever cell holds obj and stores it at pos, e.g. a box at (1,2) moved to (1,3); if
    /// obj is not in the map nothing changes. Callers check pos against the bounds first.
    /// </summary>
    public void MoveObj(Obstacle obj,Vector2Int pos)
    {   
        for (int i = 0; i < width; i++)
        {

            for (int j = 0; j < length; j++)
            {
                if(ObstacleMap[i,j]==obj)
                {

                    ObstacleMap[i, j] = null;
                    ObstacleMap[pos.x, pos.y] = obj;
                }
            }
        }
    }
    /// <summary>
    /// An index outside the array makes GetPlate throw, which is caught as false; any cell inside
    /// the grid counts as true, even one holding null.
    /// </summary>
    public bool IsPlate(int x, int y)
    {   
        try
        {
            GetPlate(x, y);
            return true;
        }catch
        {
            return false;
        }
    }
    public Plate GetPlate(int x, int y)
    {
        return plateArea[x, y];
    }

    public Vector2Int GetPlatePos(Plate plate)
    {
        for (int i = 0; i < width; i++)
        {
            for (int j = 0; j < length; j++)
            {
                if (plateArea[i,j] == plate)
                {
                    return new Vector2Int(i, j);
                }
            }
        }
        return new Vector2Int(-1, -1);
    }
    /// <summary>
    /// A free cell allows the step. A movable obstacle that is not a player is pushed one cell the
    /// same way through GameManage, and the step is refused, so the player enters only on a later
    /// move. For example, a player at (2,2) moving (1,0) into a box at (3,2) sends the box to (4,2)
    /// if that cell is free, and stays put.
    /// </summary>
    public bool CanMovePlayer(Vector2Int moveDirection, int x,int y)
    {
        int newX= x + moveDirection.x;
        int newY= y + moveDirection.y;
        if (newY >length - 1) return false;
        if (newX > width - 1) return false;
        if (newX < 0) return false;
        if (newY < 0) return false;
        if (ObstacleMap[newX, newY] == null )
        {
            return true;
        }
        else if(ObstacleMap[newX, newY] is MovableLabObstacle&&!(ObstacleMap[newX, newY] is Player))
        {
            MovableLabObstacle obj = ObstacleMap[newX, newY] as MovableLabObstacle;
            print(obj == null);
            GameManage.instance.MoveObstacle(obj, moveDirection, worldType);
           
            return false;
        }
        else if(ObstacleMap[newX, newY] is Player)
        {
            return false;
        }
       
             return false;
    }
    public bool CanMoveObstacle(Vector2Int moveDirection, int x, int y)
    { int newX = x + moveDirection.x;
        int newY = y + moveDirection.y;
        if (newY > length - 1) return false;
        if (newX > width - 1) return false;
        if (newX < 0) return false;
        if (newY < 0) return false;
        if (ObstacleMap[newX, newY] == null)
        {
            return true;
        }
        return false;
    }
}
