/*
 * Switches between the upper and lower world when Space is released. A transition video plays over
 * the swap, one camera-and-light set is turned on and the other off, and onChangeCamera reports
 * the new side to listeners such as GameManage. Dialogue and PaperSheet report speaking and
 * writing through static events, and while either is active the switch is refused. The video
 * object hides itself again when playback reaches its end.
 */
using DG.Tweening;
using System;
using UnityEngine;
using UnityEngine.Video;

public class CameraChangeWorld : MonoBehaviour
{
    [SerializeField] private GameObject upCamera;
    [SerializeField] private GameObject downCamera;
    [SerializeField] private GameObject sun1;
    [SerializeField] private GameObject pointLight;
    [SerializeField] private GameObject videoPlayer;
    private VideoPlayer VideoPlayer;
    private bool isChanging;
    private bool isSpeaking;
    private bool isWriting;
    private bool isUpWorld=true;
    public static Action<bool> onChangeCamera;
    void Start()
    {
        VideoPlayer = videoPlayer.GetComponent<VideoPlayer>();
        VideoPlayer.loopPointReached += CheckOver;
        PaperSheet.onWriting += onWriting;
        Dialogue.onSpeaking += onSpeaking;
    }
    /// <summary>
    /// The static events outlive this object, so its handlers are removed here; otherwise a later
    /// raise would call into a destroyed component.
    /// </summary>
    void OnDestroy()
    {
        PaperSheet.onWriting -= onWriting;
        Dialogue.onSpeaking -= onSpeaking;
    }
    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyUp(KeyCode.Space)&&!isChanging&&!isSpeaking&&!isWriting)
        {
            isChanging = true;
            ChangeWorld();
        }
    }
    private void onSpeaking(bool _isSpeaking)
    {
        isSpeaking = _isSpeaking;
    }
    private void onWriting(bool _isWriting)
    {
        isWriting = _isWriting;
    }
    void CheckOver(VideoPlayer vp)
    {
        videoPlayer.SetActive(false);
    }
    void ChangeWorld()
    {
        videoPlayer.SetActive(true);
        VideoPlayer.Play();
        if (isUpWorld)
        {
                downCamera.SetActive(true);
                sun1.SetActive(true); 
                pointLight.SetActive(false);
                upCamera.SetActive(false);
                isUpWorld = false;
        }
        else
        {
            
                downCamera.SetActive(false);
                sun1.SetActive(false); 
                pointLight.SetActive(true);
                upCamera.SetActive(true);
           

                isUpWorld = true;

        }
        onChangeCamera.Invoke(isUpWorld);
        isChanging= false;
    }

}
