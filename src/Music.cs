using UnityEngine;

public class Music : MonoBehaviour
{
    [SerializeField] AudioSource music;
    // Start is called before the first frame update
    void Start()
    {
        // Stored volume is on a 0 to 100 scale; 50 becomes 0.5.
        music.volume = DataHolder.volume / 100f;
    }

}
