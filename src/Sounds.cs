/*
 * Plays the music and sound effects. Music starts the first time the controller reports running
 * and stops whenever it is not; playEffect picks a clip by name for the shared effects source, and
 * the win clip also has its own source.
 */
using UnityEngine;

public class Sounds : MonoBehaviour
{
    public AudioClip song;
    public AudioClip coin;
    public AudioClip bullet;
    public AudioClip die;
    public AudioClip win;
    public AudioClip jump;
    public AudioClip explotion;

    public AudioSource songs;
    public AudioSource effects;
    public AudioSource onWin;
    public Controller audio;
    private bool began = false;
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        if (!audio.runing){
            songs.Stop();
        }else{
            // began keeps the song from being reassigned and restarted every frame while running;
            // it is never reset.
            if (!began){
                songs.clip = song;
                songs.Play();
                began=true;
            }
        }
    }
    public void restartSong(){
        songs.Play();
    }
    public void playEffect(string effect){
        switch (effect){
            case "coin":
                effects.clip = coin;
            break;
            case "die":
                effects.clip = die;
            break;
            case "jump":
                effects.clip = jump;
            break;
            case "bullet":
                effects.clip = bullet;
            break;
            case "explotion":
                effects.clip = explotion;
            break;
            case "win":
                effects.clip = win;
            break;
        }
        // Plays even for an unknown name, replaying whatever clip was set last.
        effects.Play();
        
    }
    public void onWingEffect(){
        onWin.clip = win;
        onWin.Play();
    }
}
