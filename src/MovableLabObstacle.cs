using UnityEngine;

public class MovableLabObstacle : Obstacle
{
    [SerializeField]
        private Obstacle synchroObj; // MovableLabObstacle мгновенно двинет этот объект точно так же, как сам двинулся.
    private bool isInited;

	private void Start()
	{
		OnWorldPosChanged += MoveSynchroObj;
	}

    private void MoveSynchroObj(Vector2Int prevWorldPos)
    {
        // The first position change is initial placement, so it is not copied to synchroObj.
        if (isInited)
		    GameManage.instance.MoveObstacle(synchroObj, worldPos - prevWorldPos, WorldType.Down);
        else
            isInited = true;
    }
}
