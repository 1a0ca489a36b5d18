using UnityEngine;

public class techo : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
     /// <summary>
     /// Removes bullets that hit the ceiling.
     /// </summary>
     private void OnCollisionEnter2D(Collision2D collision) {
        if(collision.gameObject.tag.Equals ("Bullet")) {
            Destroy(collision.gameObject);
        }
    }
}
