/*
 * A plate that counts as a loss when the player or its hologram steps onto it, passing the loss to
 * the lamps.
 */
using UnityEngine;

public class DeathPlate : Plate
{
    [SerializeField] private Lamps lamps;
    protected override void OnPlateEnter(GameObject obj)
    {
        if (obj.TryGetComponent<Player>(out Player _) || obj.TryGetComponent<PlayerHologram>(out PlayerHologram _))
        {
            Lose();
        }
    }
   
    public void Lose()
    {
        lamps.Lose();
        Debug.Log("LOSER");
    }
}
