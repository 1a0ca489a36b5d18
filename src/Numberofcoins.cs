using UnityEngine;
using UnityEngine.UI;

public class Numberofcoins : MonoBehaviour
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
    /// Does nothing with the number.
    /// </summary>
    public void Conteo(int number){
    }
}
