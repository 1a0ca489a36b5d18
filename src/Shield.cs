using UnityEngine;

public class Shield : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    private void OnTriggerEnter2D(Collider2D collision) {
        // Blocks only Bullet-tagged shots. Bullet2 passes through.
        if(collision.gameObject.tag.Equals ("Bullet")) {
            Destroy(collision.gameObject);
        }
    }
}
