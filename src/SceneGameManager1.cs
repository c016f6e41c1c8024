/*
 * Each frame, counts and shows the score while Character is active; once it is inactive, freezes
 * time and shows AdsMenu, and R reloads the current scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class SceneGameManager1 : MonoBehaviour
{

    public GameObject Character;
    public GameObject[] MainBody;
    int Score;
    public Text ShowScore;
    public Canvas AdsMenu;


    private void Update()
    {


        // Update still runs at Time.timeScale 0, so R works after the freeze.
        if (Input.GetKeyDown(KeyCode.R))
                {
                    SceneManager.LoadScene(SceneManager.GetActiveScene().name);
                }
        if (Character.active == false)
        {
            ShowScore.text = Score.ToString();
            Time.timeScale = 0f;
            AdsMenu.enabled = true;
                
           

        }

        else if (Character.active == true)
        {

            // Grows by one per frame, so the rate depends on the frame rate.
            Score++;
            ShowScore.text = Score.ToString();
            Time.timeScale = 1f;
            AdsMenu.enabled = false;
           
        }
    }

    public void Restart()
    {
        SceneManager.LoadScene("LevelStart");
    }

}
