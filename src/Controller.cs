/*
 * Holds game state: runing starts when any key is pressed before the game ends, GameOver stops it
 * and shows the final screen, and each coin adds 10 points to the displayed score. After the end,
 * two controller buttons reload one of two scenes.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class Controller : MonoBehaviour
{
    public int numScore=0;
    public CoinsNumber coinsNumber;
    public Vector3 reSpawn;
    public GameObject startScreen;
    public GameObject finalScreen;
    public bool runing;
    /// <summary>
    /// Set only by GameOver; once true, key presses no longer restart the run and instead reach the
    /// scene-loading checks.
    /// </summary>
    private bool gameEnded;
    void Start()
    {
    }
    void Update()
    {
        if (gameEnded && Input.anyKey) {
                if (Input.GetKeyDown(KeyCode.Joystick1Button1))
                {
                    Debug.Log("X");
                    SceneManager.LoadScene("Nivel1");
                }
                if (Input.GetKeyDown(KeyCode.Joystick1Button3))
                {
                    Debug.Log("Triangulo");
                    SceneManager.LoadScene("prueba1");
                }
            }     
    }

    public void GameOver(GameObject other){
         Debug.Log("adf");
        runing  = false;
        finalScreen.SetActive(true);
        gameEnded = true;
    }

    public void Coins (){
        // Each coin is worth 10, so three coins show 30.
        numScore+=10;
        coinsNumber.Conteo(numScore);
    }
    private void OnGUI() {
        if (!gameEnded && Input.anyKey) {
            startScreen.SetActive(false);
            runing  = true;
        } else {
            if (Input.GetKeyDown(KeyCode.Joystick1Button1))
            {
                Debug.Log("X");
                SceneManager.LoadScene("Nivel1");
            }
            if (Input.GetKeyDown(KeyCode.Joystick1Button3))
            {
                Debug.Log("Triangulo");
                SceneManager.LoadScene("prueba1");
            }
        }
        
    }
}
