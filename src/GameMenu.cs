/*
 * Button handlers that either hide this panel or load the Menu scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameMenu : MonoBehaviour
{
  public void BackToMenu()
    {
        SceneManager.LoadScene("Menu");
    }
  public void CloseGameMenu()
    {
        this.gameObject.SetActive(false);
    }
}
