/*
 * A pickup that, when the player enters its trigger, adds score through the controller and removes
 * itself.
 */
using UnityEngine;

public class Coins : MonoBehaviour
{
    public Controller puntos;
    void Start()
    {
        
    }

    void Update()
    {
        
    }

    private void OnTriggerEnter2D(Collider2D collision) {
        if(collision.gameObject.tag.Equals("Player")){
            Debug.Log("dsfsfdsafa");
            puntos.Coins();
            Destroy(gameObject);
        }
    }
}
