using System.Collections;
using UnityEngine;
using TMPro;
using UnityEngine.SceneManagement;
using System;
using DG.Tweening;
using UnityEngine.UI;
public class Dialogue : MonoBehaviour
{   
    [SerializeField] private TextMeshProUGUI text;
    [SerializeField]private string[] linesStart;
    [SerializeField]private string[] linesFirst;
    [SerializeField]private string[] linesSecond;
    [SerializeField]private string[] winLines;
    [SerializeField]private string[] loseLines;
    [SerializeField]private string[] deathLines;
    [SerializeField]private string firstAnswer;
    [SerializeField]private string secondAnswer;
    [SerializeField]private float TextSpeed;
    [SerializeField]private GameObject ButtonPanel;
    [SerializeField]private TextMeshProUGUI Button1;
    [SerializeField]private TextMeshProUGUI Button2;
    [SerializeField] private AudioSource speech;
    [SerializeField] private Gates gates;
    [SerializeField] private string nextLevel;

    [SerializeField] private Image robot;
    [SerializeField] private Sprite robotSprite;
    [SerializeField] private Sprite robotFirstAnswerSprite;
    [SerializeField] private Sprite robotSecondAnswerSprite;
    [SerializeField] private Sprite robotLoseSprite;
    [SerializeField] private Sprite robotWinSprite;
    [SerializeField] private Sprite robotDeathSprite;


    private int index;
    /// <summary>
    /// Branch name that Update and NextLine match as plain strings; a value other than the six
    /// names set by the entry methods makes clicks do nothing.
    /// </summary>
    private string currentPath="start";
    public static Action<bool> onSpeaking;
    private void Start()
    {
        Button1.text = firstAnswer;
        Button2.text= secondAnswer;
    }
    private void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            if (currentPath == "start")
            {
                CheckLines(linesStart);
            }
            else if (currentPath == "first")
            {
                CheckLines(linesFirst);
            }
            else if (currentPath == "second")
            {
                CheckLines(linesSecond);
            }
            else if (currentPath == "win")
            {
                CheckLines(winLines);
            }
            else if (currentPath == "lose")
            {
                CheckLines(loseLines);
            }
            else if (currentPath == "death")
            {   
                CheckLines(deathLines);
            }
        }
       
    }
    /// <summary>
    /// Compares the shown text with the whole current line. If they match, typing has finished and
    /// the click advances; if not, the typing coroutine is stopped and the full line is shown at
    /// once. For a line "Hi", a click after "H" shows "Hi", and the next click moves on.
    /// </summary>
    void  CheckLines(string[] lines)
    {
        if (text.text == lines[index])
        {
            NextLine(lines);
        }
        else
        {
            StopAllCoroutines();
            text.text = lines[index];
        }
    }
    public void StartDialog(string[] lines)
    {
        onSpeaking(true);
        text.text = string.Empty;
        index = 0;
        StartCoroutine(TypeLine(lines));
    }

    public void StartD() {
        robot.sprite = robotSprite;
        currentPath = "start";
        StartDialog(linesStart); 
            }
    public void ChooseFirst()
    {
        robot.sprite = robotFirstAnswerSprite;
        currentPath = "first";
        StartDialog(linesFirst);
        ButtonPanel.SetActive(false);
        
    }
    public void ChooseSecond()
    {
        robot.sprite = robotSecondAnswerSprite;
        currentPath = "second";
        StartDialog(linesSecond);
        ButtonPanel.SetActive(false);
        
    }
    public void Win() { 
        robot.sprite = robotWinSprite;
        currentPath = "win";
        StartDialog(winLines);
      
    }
    public void Lose()
    {
        
        robot.sprite = robotLoseSprite;
        currentPath = "lose";
        StartDialog(loseLines);
        
    }
    public void Death()
    {
        robot.sprite = robotDeathSprite;
        currentPath = "death";
        StartDialog(deathLines);
    }

    /// <summary>
    /// Appends one character per step, playing the speech sound each time and waiting TextSpeed
    /// seconds between steps, so a 10-character line with TextSpeed 0.05 takes about 0.5 s.
    /// </summary>
    IEnumerator TypeLine(string[] lines)
    {
        foreach (char letter in lines[index].ToCharArray())
        {
            text.text += letter;
            speech.Play();
            yield return new WaitForSeconds(TextSpeed);
        }
    }
    private void NextLine(string[] lines)
    {
        if(index < lines.Length - 1)
        {
            index++;
            text.text = string.Empty;
            StartCoroutine(TypeLine(lines));
        }
        else
        {
            if(currentPath == "start")
            {
               ButtonPanel.SetActive(true);
                
            }else if (currentPath == "lose")
            {
                gates.CloseGates(SceneManager.GetActiveScene().name);
            }
            else if (currentPath == "death")
            {
                gates.CloseGates("Menu");
            }
            else if (currentPath=="win")
            {
                DataHolder.tries = 3;
                gates.CloseGates(nextLevel);      
            }
            else
            {
                onSpeaking(false);
                this.gameObject.SetActive(false);
            }
        }
    }
}
