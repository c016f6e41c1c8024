using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Obstacle: touching the tagged player sets its death flag and removes it one second later.
/// </summary>
public class OpticalScript : MonoBehaviour
{
    GameObject m_Player;
    Animator m_Characteranimator;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        m_Player = GameObject.FindGameObjectWithTag("Player");
        // No object has the "Player" tag before the grace period ends or after the player dies.
        if (m_Player != null)
        {
            m_Characteranimator = m_Player.GetComponent<Animator>();
        }
    }


    private void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.Equals(m_Player))
        {
            // The flag makes CharacterScript play its death sound.
            m_Characteranimator.SetBool("IsDeath", true);
            StartCoroutine(PlayerDeath());
        }
    }

    IEnumerator PlayerDeath()
    {
        yield return new WaitForSeconds(1);
        // Once destroyed, no tagged player remains and the game manager shows game over.
        Destroy(m_Player);
    }

}
