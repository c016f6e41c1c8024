/*
 * Holds the sound and music toggles as static flags, flips them from UI buttons that also swap the
 * label text, and mirrors both into PlayerPrefs every frame, where the trigger scripts read them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Menu_Change : MonoBehaviour
{
    private AudioSource audioSource;
    /// <summary>
    /// Static, so every instance shares it; the default of true means both settings read "True"
    /// until toggled.
    /// </summary>
    public static bool BOOLsound=true;
    public static bool BOOLmusic=true;

    [SerializeField]
    private Text sound;
    [SerializeField]
    private Text music;

    // Start is called before the first frame update
    void Start()
    {
        audioSource = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {

        PlayerPrefs.SetString("music", BOOLmusic.ToString());
        PlayerPrefs.SetString("sound", BOOLsound.ToString());
    }

    public void PlayAudio()
    {
        audioSource.Play();
        StartCoroutine(SoundWait());
    }

    IEnumerator SoundWait()
    {
        yield return new WaitForSeconds(1);
    }

    public void SoundOnOROff()
    {
        // Any label other than exactly "Sound ON" counts as off, so a press from an unexpected
        // label turns sound on.
        if (sound.text == "Sound ON")
        {
            sound.text = "Sound Off";
            BOOLsound = false;
        }
        else
        {
            sound.text = "Sound ON";
            BOOLsound = true;
        }
    }
    public void MusicOnOROff()
    {
        if (music.text == "Music ON")
        {
            music.text = "Music Off";
            BOOLmusic = false;
        }
        else
        {
            music.text = "Music ON";
            BOOLmusic = true;
        }
    }


}
