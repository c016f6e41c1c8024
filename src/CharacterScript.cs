/*
 * Drives a touch-controlled character. Each frame it keeps x inside a band, turns the first touch
 * into vertical impulses, and plays the AudioSource once the Animator bool IsDeath is set. The
 * collision callbacks run the same touch test with a stronger factor, and OnCollisionEnter and
 * OnCollisionExit also play the AudioSource in the upward case. A coroutine gives the object the
 * Player tag only after four seconds, so scripts that search by that tag ignore it until then.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CharacterScript : MonoBehaviour
{

    AudioSource m_Audio;
    /// <summary>
    /// Multiplies every force below. With the default 20, the impulse from Update is 0.1 * 20 = 2
    /// units up or down, and the impulse from the collision callbacks is 0.15 * 20 = 3.
    /// </summary>
    public float m_jumpSpeed = 20f;
    public Vector3 position;
    private Vector3 touchOriginal;
    Animator m_animator;

    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(DeathStartTime());
        m_Audio = GetComponent<AudioSource>();
        m_animator = GetComponent<Animator>();
        position = transform.position;
      
      }

    // Update is called once per frame
    void Update()
    {
       
        Vector3 pos = transform.position;
        // Keeps x within -40 to 0. Once outside, x is clamped and then moved 0.1 back inside.
        float clampedX = Mathf.Clamp(pos.x, -40f, 0f);
        if (!Mathf.Approximately(clampedX, pos.x))
        {
            pos.x = clampedX;
            transform.position = pos - new Vector3(clampedX < 0f ? -0.1f : 0.1f, 0f, 0f);
        }

        if (position.x < 7f)
        {
            position.x = 0f;

        }
      else if (position.x > -2)
            {
                position.x = 0f;
            }
            else
            {
                position.x = 0;
            }
        if (Input.touchCount > 0)
        {
            // Only the first touch counts, and its position is in screen pixels from the
            // bottom-left corner.
            Touch touch = Input.touches[0];
            touchOriginal = touch.position;
           
           // Goes upward when the touch is right of x 600 and its x exceeds its y, for example
           // (900, 300), while a touch at (300, 800) goes down; it is applied every frame the
           // finger stays down.
           if(touchOriginal.x>touchOriginal.y && touchOriginal.x > 600f)
           {
                GetComponent<Rigidbody>().AddForce(new Vector3(0f, 0.1f, 0f) * m_jumpSpeed, ForceMode.Impulse);
           }
           else if(touchOriginal.y > touchOriginal.x || touchOriginal.x < 600f)
           {
                GetComponent<Rigidbody>().AddForce(new Vector3(0f, -0.1f, 0f) * m_jumpSpeed, ForceMode.Impulse);
           }
           else if (Input.GetMouseButton(0))
           {
                GetComponent<Rigidbody>().AddForce(new Vector3(0f, -1, 0f) * m_jumpSpeed);
           }
        }
        
        // Starts the death sound once the flag is set, without restarting it while it plays.
        if (m_animator.GetBool("IsDeath") && !m_Audio.isPlaying)
        {
            m_Audio.Play();
            Debug.Log("Veldarix");

        }
    }


    
    /// <summary>
    /// Runs the same touch test as Update once when a contact begins, using the 0.15 factor.
    /// </summary>
    private void OnCollisionEnter(Collision collision)
    {
        if (Input.touchCount > 0)
        {
            Touch touch = Input.touches[0];
            touchOriginal = touch.position;

            if (touchOriginal.x > touchOriginal.y && touchOriginal.x > 600f)
            {
                m_Audio.Play();
                GetComponent<Rigidbody>().AddForce(new Vector3(0f, 0.15f, 0f) * m_jumpSpeed, ForceMode.Impulse);
            }
            else if (touchOriginal.y > touchOriginal.x || touchOriginal.x < 600f)
            {
                GetComponent<Rigidbody>().AddForce(new Vector3(0f, -0.15f, 0f) * m_jumpSpeed, ForceMode.Impulse);
            }
            else if (Input.GetMouseButton(0))
            {
                GetComponent<Rigidbody>().AddForce(new Vector3(0f, -1, 0f) * m_jumpSpeed);
            }
        }
    }
    /// <summary>
    /// Runs each physics step while contact lasts, so a held touch keeps adding impulses on top of
    /// those from Update.
    /// </summary>
    private void OnCollisionStay(Collision collision)
    {
    
        if (Input.touchCount > 0)
        {
            Touch touch = Input.touches[0];
            touchOriginal = touch.position;

            if (touchOriginal.x > touchOriginal.y && touchOriginal.x > 600f)
            {
                GetComponent<Rigidbody>().AddForce(new Vector3(0f, 0.15f, 0f) * m_jumpSpeed, ForceMode.Impulse);
            }
            else if (touchOriginal.y > touchOriginal.x || touchOriginal.x < 600f)
            {
                GetComponent<Rigidbody>().AddForce(new Vector3(0f, -0.15f, 0f) * m_jumpSpeed, ForceMode.Impulse);
            }
            else if (Input.GetMouseButton(0))
            {
                GetComponent<Rigidbody>().AddForce(new Vector3(0f, -1, 0f) * m_jumpSpeed);
            }
        }
    }
    /// <summary>
    /// Runs as a contact ends, with the same test and factor as OnCollisionEnter.
    /// </summary>
    private void OnCollisionExit(Collision collision)
    {
        if (Input.touchCount > 0)
        {
            Touch touch = Input.touches[0];
            touchOriginal = touch.position;

            if (touchOriginal.x > touchOriginal.y && touchOriginal.x > 600f)
            {
                m_Audio.Play();
                GetComponent<Rigidbody>().AddForce(new Vector3(0f, 0.15f, 0f) * m_jumpSpeed, ForceMode.Impulse);
            }
            else if (touchOriginal.y > touchOriginal.x || touchOriginal.x < 600f)
            {
                GetComponent<Rigidbody>().AddForce(new Vector3(0f, -0.15f, 0f) * m_jumpSpeed, ForceMode.Impulse);
            }
            else if (Input.GetMouseButton(0))
            {
                GetComponent<Rigidbody>().AddForce(new Vector3(0f, -1, 0f) * m_jumpSpeed);
            }
        }
    }

    /// <summary>
    /// Until this tag is set, FindGameObjectWithTag("Player") in other scripts never returns this
    /// object, so their trigger and collision checks skip it.
    /// </summary>
    IEnumerator DeathStartTime()
    {
        yield return new WaitForSeconds(4);
        this.gameObject.tag = "Player";
    }
   

    
   
}
