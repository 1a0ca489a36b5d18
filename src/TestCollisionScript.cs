/*
 * Moves a platform back and forth and carries the player. Touching it parents the player and turns
 * off its physics so it rides along; DeParent blocks grabbing for waitTime seconds so the jump can
 * leave without being caught again. A coroutine flips speed's sign every interval seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TestCollisionScript : MonoBehaviour
{
    public float interval;
    public bool upDown;
    public float speed;
    public float waitTime = 0.5f;
    public bool isStatic;
    private bool ejectable = true;
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(move());
    }

    // Update is called once per frame
    void Update()
    {
        if (!isStatic){
            if(upDown){
                // Moves by speed each frame in local axes, so frame rate sets actual velocity.
                transform.Translate(new Vector3(0,speed,0));
            }else{
                transform.Translate(new Vector3(speed,0,0));
            }
        }
    }

    private void OnCollisionEnter2D(Collision2D pCollision) {
        if (pCollision.gameObject.tag.Equals("Player")&&ejectable){
            pCollision.gameObject.GetComponent<Rigidbody2D>().simulated = false;
            pCollision.transform.parent = gameObject.transform;
        }
    }

    public void DeParent(){
        ejectable = false;
        StartCoroutine(WaitEjection());
    }
    IEnumerator move(){
        while(true){
            yield return new WaitForSeconds(interval);
            speed = -speed;
        }
    }
    IEnumerator WaitEjection(){
        yield return new WaitForSeconds(waitTime);
        ejectable = true;
    }
     
}
