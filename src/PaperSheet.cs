/*
 * Note UI that switches between a small and a large view; opening and closing broadcast true or
 * false through the static onWriting action, and ChangeText copies typed input into the displayed
 * label.
 */
using UnityEngine;
using TMPro;

public class PaperSheet : MonoBehaviour
{
    [SerializeField] TextMeshProUGUI text;
    [SerializeField] TextMeshProUGUI inputText;
    [SerializeField] GameObject mini;
    [SerializeField] GameObject big;
    public static System.Action<bool> onWriting;
    public void ChangeText() 
    {
        text.text = inputText.text;
    }

    public void Open()
    {
        onWriting.Invoke(true);
        mini.SetActive(false);
        big.SetActive(true);
    }
    public void Close()
    {
        onWriting.Invoke(false);
        mini.SetActive(true);
        big.SetActive(false);
    }
}
