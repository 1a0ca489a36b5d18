/*
 * On a physical collision, ends the game if the player touches this object and destroys any object
 * tagged Bullet.
 */
using UnityEngine;

public class Piso : MonoBehaviour
{
    public Controller controller;
    // Start is called before the first frame update
    void Start()
    {
        
    }
    private void OnCollisionEnter2D(Collision2D collision) {
        if(collision.gameObject.tag.Equals ("Player")) {
            controller.GameOver(collision.gameObject);
        }
        if(collision.gameObject.tag.Equals ("Bullet")) {
            Destroy(collision.gameObject);
        }
    }
}
