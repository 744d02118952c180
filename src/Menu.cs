/*
 * Main menu button handlers for panels, scene loading and quitting, plus a volume slider whose
 * value is stored in DataHolder so it is restored on return.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class Menu : MonoBehaviour
{
   
    [SerializeField] GameObject Settings;
    [SerializeField] GameObject Levels;
    [SerializeField] private AudioSource music;
    [SerializeField] Slider volume;
    
    public void Start()
    {
        volume.value = DataHolder.volume;
    }
    public void changeVolume()
    {
       // The slider value is divided by 100 for the AudioSource, so 50 becomes 0.5; DataHolder
       // keeps the raw slider value.
       AudioCtrl.SetVolume(volume.value/100);
       DataHolder.volume = volume.value;
    }

    public void openSettings()
    {
        Settings.SetActive(true);
    }
    public void closeSettings()
    {
        Settings.SetActive(false);
    }
    public void StartGame(string scene)
    {
        SceneManager.LoadScene(scene);
    }
    public void OpenLevels() {
        Levels.SetActive(true);
        
    }
    public void Exit()
    {
        Application.Quit();
    }
}
