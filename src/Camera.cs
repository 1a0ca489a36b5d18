using UnityEngine;

public class Camera : MonoBehaviour
{
    public Controller controller;
    public Character character;
    public float distance;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Scrolls only after the run has started and the player has jumped at least once. The step
        // is per frame, so the speed depends on frame rate.
        if (controller.runing && character.first){
            transform.Translate(new Vector3(distance,0,0));
        }
    }
}
