using UnityEngine;

// Сущность, коорую можно двигать.
public class MovableObject : Obstacle
{
}
