/*
 * Animates two gate panels. At Start they slide open and then hide, revealing the UI and the paper
 * sheet. CloseGates shows them, hides the UI, slides them shut and loads the named scene when the
 * left panel's half-second tween completes. Dialogue uses it to leave a level.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Gates : MonoBehaviour
{
   [SerializeField] GameObject left;
   [SerializeField] GameObject right;
   [SerializeField] GameObject UI;
   [SerializeField] GameObject PaperSheet;
   
   
    public void Start()
    {
        DOTween.Init();
        OpenGates();
    }
    public void OpenGates()
    {
        StartCoroutine(Open());
       
    }
    public void CloseGates(string _sceneName)
    {
        StartCoroutine(Close(_sceneName));
    }
   /// <summary>
   /// Only the z coordinate of each panel is tweened. The coroutine starts the tweens and yields a
   /// single frame, so callers do not wait for the animation.
   /// </summary>
   private IEnumerator Open()
    {
        
        Vector3 fromPosLeft = new Vector3(left.transform.localPosition.x, left.transform.localPosition.y, -3.2f);
        Vector3 fromPosRight = new Vector3(left.transform.localPosition.x, right.transform.localPosition.y, 1.4f);
        left.transform.DOLocalMove(fromPosLeft, 0.5f).OnComplete(
           () => {
               UI.SetActive(true);
               PaperSheet.SetActive(true);
               left.SetActive(false);
               right.SetActive(false);
           });
        right.transform.DOLocalMove(fromPosRight, 0.5f);
        yield return new WaitForEndOfFrame();
    }
    private IEnumerator Close(string _sceneName)
    {
        // The panels are reactivated before moving so the closing slide is visible.
        left.SetActive(true);
        right.SetActive(true);
        UI.SetActive(false);
        PaperSheet.SetActive(false);
        Vector3 toPosLeft = new Vector3(left.transform.localPosition.x, left.transform.localPosition.y, -1.95823f);
        Vector3 toPosRight = new Vector3(left.transform.localPosition.x, right.transform.localPosition.y, 0f);
        left.transform.DOLocalMove(toPosLeft, 0.5f).OnComplete(
               () => {
                   SceneManager.LoadScene(_sceneName);
               });
        right.transform.DOLocalMove(toPosRight, 0.5f);
        yield return new WaitForEndOfFrame();
    }
}
