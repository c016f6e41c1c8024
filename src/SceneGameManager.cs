/*
 * Runs the in-game score and pause flow each frame. While an object tagged Player or Player2
 * exists, the score grows by tier and Escape toggles ResumeMenu. Once neither exists, the score is
 * shown, the best is saved under the PlayerPrefs key "score", and AdsMenu or NormalMenu opens
 * according to ShowRewardAds. DisableOrEnable drops to 0 while the resume menu is open.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class SceneGameManager : MonoBehaviour
{
    public Canvas AdsLoadingMenu;

    GameObject Character;
    GameObject GainCharacter;
    /// <summary>
    /// Fractional accumulator behind Score, which is its truncation: at rate 0.5, two frames give
    /// 1.0 and Score 1, and a third frame gives 1.5 with Score still 1.
    /// </summary>
    float increasingScore;
    
    float ScoreincreasingRate = 0.1f;

    public static int DisableOrEnable = 1 ;
    public static int Score;
    public Text ShowScore;
    public static bool ShowRewardAds = true;
    public Canvas AdsMenu;
    public Canvas NormalMenu;
    public GameObject InstantiaCharacter;
    HomeOpen home;
    public Canvas ResumeMenu;
   
    // Start is called before the first frame update
    void Start()
    {
        ResumeMenu.enabled = false;
       // ShowRewardAds is static, so it is reset to true here each time this scene starts.
       ShowRewardAds = true;
    }

    // Update is called once per frame
    void Update()
    {

        if (ResumeMenu.enabled == false && AdsMenu.enabled == false && NormalMenu.enabled == false)
        {
           
            DisableOrEnable = 1;
        }

        if (Input.GetKeyDown(KeyCode.Escape) && AdsLoadingMenu.enabled == true)
        {
            AdsLoadingMenu.enabled = false;
        }
        Character = GameObject.FindGameObjectWithTag("Player");
        GainCharacter = GameObject.FindGameObjectWithTag("Player2");


        if(Character == null && GainCharacter == null) {
            ResumeMenu.enabled = false;
            ShowScore.text = "Score "+Score.ToString();
            // A missing key reads as 0, so the first positive score is always saved.
            if(PlayerPrefs.GetInt("score") < Score)
            {
                PlayerPrefs.SetInt("score", Score);
            }
           
            

            if (ShowRewardAds == true) {
              
                    AdsMenu.enabled = true;
                    NormalMenu.enabled = false;

            }else if(ShowRewardAds == false)
            {
                   NormalMenu.enabled = true;
                   AdsMenu.enabled = false;
            }
          
        }
        else
        {
            // Gain per frame by tier: 0.1 up to 100, then 0.2, 0.3, 0.4 and 0.5 up to 800, 2000,
            // 5000 and 10000, and 0.7 above that; it is 0 while ResumeMenu is open, which freezes
            // the score.
            if (Score >= 0 && Score <= 100 && ResumeMenu.enabled == false)
            {
                ScoreincreasingRate = 0.1f;
            }
            else if(Score > 100 && Score <= 800 && ResumeMenu.enabled == false)
            {
                ScoreincreasingRate = 0.2f;
            
            }else if(Score > 800 && Score <= 2000 && ResumeMenu.enabled == false)
            {
                ScoreincreasingRate = 0.3f;
            }else if(Score > 2000 && Score <= 5000 && ResumeMenu.enabled == false)
            {
                ScoreincreasingRate = 0.4f;
            }
            else if(Score > 5000 && Score <= 10000 && ResumeMenu.enabled == false)
            {
                ScoreincreasingRate = 0.5f;
            }else if(ResumeMenu.enabled == false)
            {
                ScoreincreasingRate = 0.7f;
            }
            
            else
            {
                ScoreincreasingRate = 0f;
            }
           
            increasingScore += ScoreincreasingRate;
            // Score is static but is overwritten from this instance's accumulator, so a value left
            // from an earlier scene is replaced on the first live frame.
            Score = (int)increasingScore;
          
            
            ShowScore.text = "Score "+Score.ToString();

            bool resumeOpened = false;

            if (Input.GetKeyDown(KeyCode.Escape) && NormalMenu.enabled == false && AdsMenu.enabled == false) {
                if(Character != null || GainCharacter != null) {
                    if(ResumeMenu.enabled == false) { 
                        ResumeMenu.enabled = true;
                        DisableOrEnable = 0;
                        // Marks this frame's Escape press as used, so the close check below does
                        // not shut the menu in the same frame it opened.
                        resumeOpened = true;
                    }
                }
            }

            if (!resumeOpened && Input.GetKeyDown(KeyCode.Escape) && NormalMenu.enabled == false && AdsMenu.enabled == false)
            {
                if (Character != null || GainCharacter != null)
                {
                    if(ResumeMenu.enabled == true)
                    {
                        DisableOrEnable = 1;
                       
                        ResumeMenu.enabled = false;
                    }
                }
            }
            
            AdsMenu.enabled = false;
            NormalMenu.enabled = false;

        }


    }
}
