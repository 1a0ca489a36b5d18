/*
 * Displays a number as the text of the Text component on the same object.
 */
using UnityEngine;
using UnityEngine.UI;
public class CoinsNumber : MonoBehaviour
{
    private Rigidbody2D rigid;
    public float velocity=2.0f;
    void Start()
    {
        
    }

    void Update()
    {
    }

    public void Conteo(int number){
        GetComponent<Text>().text = number.ToString();


    }
}
