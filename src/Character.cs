/*
 * Aims two pivots from two stick pairs and launches the character off the platform it rides. While
 * parented, the aim pivot shows; once free, the shield pivot does. Jumping pauses the platform's
 * grab, detaches, turns physics back on, pushes along the first stick and sets first, which the
 * camera checks before scrolling.
 */
using UnityEngine;

public class Character : MonoBehaviour
{
    private Rigidbody2D rigidbody;
    public Sounds sounds;
    public GameObject pivot;
    public GameObject pivotShield;

    public float horizontalAxis;
    public float verticalAxis;

    public float horizontal2Axis;
    public float vertical2Axis;

    public bool first;
    
    // Start is called before the first frame update
    void Start()
    {
        rigidbody = GetComponent<Rigidbody2D>();
    }

    private void OnMouseDown() {
        
    }
    private void OnGUI() {
        horizontalAxis = Input.GetAxis("Horizontal");
        verticalAxis = Input.GetAxis("Vertical");

        horizontal2Axis = Input.GetAxis("Horizontal2");
        vertical2Axis = Input.GetAxis("Vertical2");

        // Atan2 takes y first: stick straight up, (0,1), gives 90 degrees.
        float angle = Mathf.Atan2(verticalAxis, horizontalAxis) * Mathf.Rad2Deg;

        pivot.transform.rotation = Quaternion.Euler(0f,0f,angle);
        angle = Mathf.Atan2(vertical2Axis, horizontal2Axis) * Mathf.Rad2Deg;

        pivotShield.transform.rotation = Quaternion.Euler(0f,0f,angle);
    }

    // Update is called once per frame
    void Update()
    {
        // Both shoulder buttons do the same jump with force 150.
        if (Input.GetKeyDown(KeyCode.Joystick1Button6))
        {
            Debug.Log("R");
            jump(150);
        }
        if (Input.GetKeyDown(KeyCode.Joystick1Button7))
        {
            Debug.Log("L");
            jump(150);
        }

        if (transform.parent!=null){
            pivotShield.SetActive(false);
            pivot.SetActive(true);
            
        }else{
            pivotShield.SetActive(true);
            pivot.SetActive(false);
        }
        
    }

    private void OnCollisionEnter2D(Collision2D pCollision) {
    }

    private void jump(int force){
        if (transform.parent != null){
            // Looked up through the parent, so it must run before the parent is cleared; it pauses
            // the platform's grab.
            transform.parent.GetComponent<TestCollisionScript>().DeParent();
            transform.parent = null;
            rigidbody.simulated = true;
            rigidbody.AddForce( new Vector3(horizontalAxis, verticalAxis)*force );
            sounds.playEffect("jump");
            first = true;
        }
    }
}
