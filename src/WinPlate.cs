/*
 * Plate that, when an object with a Player component enters, activates the dialogue object and
 * calls its Win method.
 */
using UnityEngine;

public class WinPlate : Plate
{
    [SerializeField] private Dialogue dialogue;

    protected override void OnPlateEnter(GameObject obj)
    {
        if (obj.TryGetComponent(out Player player))
        { 
            Win();
        }
    }

    public void Win()
    {
        dialogue.gameObject.SetActive(true);
        dialogue.Win();
        Debug.Log("Krasawa");
    }
}
