/*
 * Attaches no behaviour; its start and per-frame callbacks are empty.
 */
using UnityEngine;

public class Bullet : MonoBehaviour
{
    void Start()
    {
        
    }

    void Update()
    {
        
    }
}
