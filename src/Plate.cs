/*
 * Grid plate tracking which Obstacle stands on it: Awake scans for one already present, then
 * trigger enter and exit set and clear onPlate, with virtual hooks subclasses override.
 */
using UnityEngine;

public class Plate : MonoBehaviour
{
    public Obstacle onPlate;
    public bool isReady;
    public bool playerHere;

    private void Awake()
    {
        // Sphere of radius 0.3 centred half a unit above the plate; if several obstacles overlap,
        // the last one found is kept.
        foreach (var col in Physics.OverlapSphere(transform.position + Vector3.up * 0.5f, 0.3f))
        {
            if (col.gameObject.TryGetComponent(out Obstacle obj))
            {
                onPlate = obj;
                if (onPlate is Player)
                    playerHere = true;
            }
        }
        isReady = true;
    }

    private void OnTriggerEnter(Collider other)
    {
        OnPlateEnter(other.gameObject);
    }
    private void OnTriggerStay(Collider other)
    {
        OnPlateStay();
    }
    private void OnTriggerExit(Collider other)
    {
        OnPlateExit();
    }

    protected virtual void OnPlateEnter(GameObject obj)
    {
        onPlate = obj.GetComponent<Obstacle>();
    }
    protected virtual void OnPlateStay()
    {
    }

    protected virtual void OnPlateExit()
    {
        onPlate = null;
    }
}
