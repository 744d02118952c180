/*
 * Grid entity holding a cell position; writing WorldPos stores the new cell, then notifies
 * subscribers with the previous cell, even when unchanged.
 */
using UnityEngine;

// Сущность (которая расположена на сетке), на коорую нельзя вставать.
public class Obstacle : MonoBehaviour
{
	protected System.Action<Vector2Int> OnWorldPosChanged;

    protected Vector2Int worldPos;
    public Vector2Int WorldPos { get => GetWorldPos(); set => SetWorldPos(value); }
	protected Vector2Int GetWorldPos() => worldPos;
	protected void SetWorldPos(Vector2Int value)
	{
		var prevWorldPos = worldPos;
		worldPos = value;

		OnWorldPosChanged?.Invoke(prevWorldPos);
	}
}
