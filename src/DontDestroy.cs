/*
 * Marks the listed objects to persist across scene loads, then loads the Menu scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class DontDestroy : MonoBehaviour
{
    [SerializeField] GameObject[] objs;
    void Awake()
    {
        foreach (var item in objs)
        {
            DontDestroyOnLoad(item);
        }
        SceneManager.LoadScene("Menu");
    }
}
