/*
 * Copies the assigned AudioSource to a static field so any script can set its volume.
 */
using UnityEngine;

public class AudioCtrl : MonoBehaviour
{
    public static AudioSource source;

    [SerializeField] private AudioSource m_AudioSource;
    void Start()
    {
        source = m_AudioSource;
    }

    public static void SetVolume(float value)
    {
        source.volume = value;
    }
}
