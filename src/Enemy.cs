/*
 * Fires bullets once the controller reports the game running: after startingTime seconds one shot,
 * then one every shootingPeriod seconds until running stops. Each bullet is spawned under
 * bulletPool and pushed along its own up direction.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Enemy : MonoBehaviour
{
    public Sounds sounds;
    public float startingTime = 1.0f;
    public float shootingPeriod = 0.5f;
    public Transform bulletPool;
    public GameObject bullet;
    public bool startShooting;
    public Controller controller;
    void Start()
    {
        
    }

    void Update()
    {
        if (controller.runing && !startShooting){
            StartCoroutine(StartBehaviour());
            // Set right after starting so the coroutine chain begins only once; it is never
            // cleared, so shooting does not resume.
            startShooting = true;
        }
    }
    IEnumerator StartBehaviour(){
        yield return new WaitForSeconds(startingTime);
        shoot();
        StartCoroutine(StartPeriod());
    }
    IEnumerator StartPeriod(){
        while(controller.runing){
            yield return new WaitForSeconds(shootingPeriod);
            shoot();
        }
    }
    void shoot(){
        sounds.playEffect("bullet");
        GameObject enemyBullet;
        enemyBullet = Instantiate(bullet,transform.position,transform.rotation,bulletPool);
        enemyBullet.GetComponent<Rigidbody2D>().AddForce(enemyBullet.transform.up *450);

    }
}
