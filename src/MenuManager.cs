/*
 * Keeps a music loop in step with the shared Menu_Change.BOOLmusic flag, keeps one Menu open at a
 * time, and runs a delayed quit and a delayed load of the scene named blank.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class MenuManager : MonoBehaviour
{
    [SerializeField]
    private Menu CurrentMenu;
    AudioSource audioSource;
    /// <summary>
    /// Records whether Stop was issued, so Stop and Play run once per change of the flag instead of
    /// every frame.
    /// </summary>
    bool isAudioStopped;
    void Awake()
    {

        audioSource = GetComponent<AudioSource>();

        if(audioSource != null)
        {
            audioSource.Play();
        }
     
    }

    void Update()
    {
        if (Menu_Change.BOOLmusic == false && isAudioStopped == false)
        {
            audioSource.Stop();
           
            isAudioStopped = true;
        }
        else if (Menu_Change.BOOLmusic == true && isAudioStopped == true)
        {
            audioSource.Play();

            isAudioStopped = false;
        }

        showMenu(CurrentMenu);
    }

    /// <summary>
    /// Closes the open menu before opening the given one, which must not be null; calling it with
    /// CurrentMenu, as Update does, reopens that same menu.
    /// </summary>
    public void showMenu(Menu menu)
    {
        if (CurrentMenu != null)
        {
            CurrentMenu.IsOpen = false;
        }

        CurrentMenu = menu;
        CurrentMenu.IsOpen = true;
    }

    public void Quit()
    {
        StartCoroutine(ExitApplictionInScene());

    }
    IEnumerator ExitApplictionInScene()
    {
        
        yield return new WaitForSeconds(0.5f);
        
        Application.Quit(); 
    }


    public void LevelStarts()
    {
        StartCoroutine(SceneLoader());
    }

    IEnumerator SceneLoader()
    {
      
        yield return new WaitForSeconds(1f);
        
        SceneManager.LoadScene(sceneName: "blank");
    }
}
