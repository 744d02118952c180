/*
 * Shows the remaining tries as up to three lamps and routes losses to the dialogue. At Start, full
 * tries play the opening dialogue, while fewer tries hide one lamp per try used, without the
 * opening dialogue. Each loss lowers DataHolder.tries and plays the lose dialogue, which reloads
 * the scene. A loss with no tries left plays the death dialogue and restores tries to 3.
 */
using UnityEngine;

public class Lamps : MonoBehaviour
{
    [SerializeField] private GameObject lamp1;
    [SerializeField] private GameObject lamp2;
    [SerializeField] private GameObject lamp3;
    [SerializeField] private Dialogue dialogue;
    public void Start()
    {
        if (DataHolder.tries == 3)
        {
            dialogue.gameObject.SetActive(true);
            dialogue.StartD();

        }
        else if (DataHolder.tries == 2) { lamp3.SetActive(false); 
           
        }
        else if (DataHolder.tries == 1) { lamp3.SetActive(false);
            lamp2.SetActive(false);
    
        }
        else
        {
            lamp3.SetActive(false);
            lamp2.SetActive(false);
            lamp1.SetActive(false);
           
        }
    }

    public void Lose ()
    {
        if (DataHolder.tries == 3)
        {
            // Each loss removes one lamp; the reloaded scene's Lamps shows the tries left. At 0
            // tries the next loss is death.
            DataHolder.tries -= 1;
            lamp3.SetActive(false);
            dialogue.gameObject.SetActive(true);
            dialogue.Lose();
           
           
        }
        else if (DataHolder.tries == 2)
        {
            DataHolder.tries -= 1;
            lamp2.SetActive(false);
            dialogue.gameObject.SetActive(true);
            dialogue.Lose();

        } 
        else if(DataHolder.tries == 1) 
        {
            DataHolder.tries -= 1;
            lamp1.SetActive(false);
            dialogue.gameObject.SetActive(true);
            dialogue.Lose();
           
        }
        else
        {
            Death();
        }

    }
    /// <summary>
    /// tries is reset at once, before the death dialogue reaches the Menu scene, so the next run
    /// starts with three lamps.
    /// </summary>
    public void Death()
    {
        dialogue.gameObject.SetActive (true);
        dialogue.Death();
       DataHolder.tries = 3;
    }
}
