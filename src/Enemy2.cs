/*
 * Shoots on the same timetable as Enemy: a first shot after startingTime seconds, then one every
 * shootingPeriod seconds while the game runs. Bullets are spawned under bulletPool with no force
 * applied.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Enemy2 : MonoBehaviour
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
            startShooting = true;
        }
    }
    IEnumerator StartBehaviour(){
        yield return new WaitForSeconds(startingTime);
        shoot();
        StartCoroutine(StartPeriod());
    }
    IEnumerator StartPeriod(){
        // Checked only before each wait, so one last shot can fire after running stops.
        while(controller.runing){
            yield return new WaitForSeconds(shootingPeriod);
            shoot();
        }
    }
    void shoot(){
        sounds.playEffect("bullet");
        Instantiate(bullet,transform.position,transform.rotation,bulletPool);
    }
}
