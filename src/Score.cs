/*
 * Carries no behaviour; both of its Unity callbacks are empty.
 */
using UnityEngine;

public class Score : MonoBehaviour
{
    void Start()
    {
        
    }

    void Update()
    {
        
    }
}
