/*
 * Recolours any Plate whose collider enters this object's trigger, and gives it a second material
 * when it leaves, so the plates being overlapped stand out.
 */
using UnityEngine;

public class ChangePlateColor : MonoBehaviour
{   [SerializeField] private Material materialIN;
    [SerializeField] private Material materialEXIT;
    private void OnTriggerEnter(Collider other)
    {
        if (other.TryGetComponent<Plate>(out Plate p))
        {
            p.GetComponent<MeshRenderer>().material= materialIN;
        }
    }
    private void OnTriggerExit(Collider other)
    {
        if (other.TryGetComponent<Plate>(out Plate p))
        {
            p.GetComponent<MeshRenderer>().material = materialEXIT;
        }
    }
}
