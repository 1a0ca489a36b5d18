using UnityEngine;

public class Barrier : MonoBehaviour {
    public Controller controller;
    public GameObject player;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Ends the run once the player falls more than 12 units behind the parent's x position,
        // and it re-fires every frame after that.
        if (transform.parent.transform.position.x - 12 > player.transform.position.x) {
                controller.GameOver(player.gameObject);
        }
    }
}
