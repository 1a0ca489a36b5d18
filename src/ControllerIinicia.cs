/*
 * Loads the Nivel1 scene as soon as any key is held during a GUI event.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ControllerIinicia : MonoBehaviour
{
    public string LeveltoLoad;

    private void Start() {
        
    }
    private void Update() {
    }

    private void OnGUI() {
        if (Input.anyKey){
            SceneManager.LoadScene("Nivel1");
        }
    }
}
