/*
 * Moves and resolves enemy projectiles: a Bullet2-tagged one homes on the player while parented,
 * and trigger contacts end the game on a Player hit or destroy the projectile unless it touched
 * another bullet or a coin.
 */
using UnityEngine;

public class Bullets : MonoBehaviour
{
    public Controller controller;
    public Transform player;
    void Start()
    {
        
    }

    void Update()
    {
        if (gameObject.tag.Equals("Bullet2")){
            if(transform.parent!=null){
                // Recomputed every frame, so the speed stays 3 and the heading tracks the player.
                GetComponent<Rigidbody2D>().velocity = (player.transform.position-transform.position).normalized *3 ;
                if(player.transform.position ==transform.position){
                    Destroy(gameObject); 
                }          
            }
        }
    }

    private void OnTriggerEnter2D(Collider2D collision) {
        if(collision.gameObject.tag.Equals("Player")){
            controller.GameOver(collision.gameObject);
        } else if (!collision.gameObject.tag.Equals("Bullet")&&!collision.gameObject.tag.Equals("Coins")&&!collision.tag.Equals("Bullet2")){
            Destroy(gameObject);            
        }
        // A player hit also destroys the bullet.
        if (collision.gameObject.tag.Equals("Player")){
            Destroy(gameObject);
        }
        Debug.Log(collision.tag);
    }
}
