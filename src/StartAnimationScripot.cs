/*
 * Loads the scene named blank ten seconds after this component wakes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class StartAnimationScripot : MonoBehaviour
{


    private void Awake()
    {
        StartCoroutine(veldarix());

    }
    IEnumerator veldarix()
    {
        // The wait uses scaled time, so a lower Time.timeScale stretches it.
        yield return new WaitForSeconds(10f);
        UnityEngine.SceneManagement.SceneManager.LoadScene(sceneName:"blank");
    }
   
    
}
