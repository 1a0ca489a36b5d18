using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
public class Final : MonoBehaviour
{
    public GameObject winner;
    public Sounds sounds;
    public Sprite winning;
    public Controller controller;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Restart input only works once the win screen is showing.
        if(winner.active){
            if (Input.GetKeyDown(KeyCode.Joystick1Button1))
            {
                Debug.Log("X");
                SceneManager.LoadScene("Nivel1");
            }
            if (Input.GetKeyDown(KeyCode.Joystick1Button3))
            {
                Debug.Log("Triangulo");
                SceneManager.LoadScene("prueba1");
            }
        }
    }

    private void OnTriggerEnter2D(Collider2D collision) {
        if (collision.tag.Equals("Player")){
            // Re-entering the trigger starts the sequence again.
            StartCoroutine(secuence(collision.gameObject));
        }
    }
    IEnumerator secuence(GameObject player){
        // Stopping the run halts the music, the shooting and the scrolling. The controller is
        // disabled so that a key pressed during the win doesn't start the run again.
        controller.runing = false;
        controller.enabled = false;
        sounds.onWingEffect();
        GetComponent<SpriteRenderer>().enabled = false;
        player.GetComponent<SpriteRenderer>().sprite = winning;
        // Holds the win pose for 5 seconds before showing the restart screen.
        yield return new WaitForSeconds(5.0f);
        winner.SetActive(true);
    }
}
