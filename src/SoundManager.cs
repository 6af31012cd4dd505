using UnityEngine;

/// <summary>
/// Holds the game's sound clips; the scene wires them and the AudioSource beside this component.
/// </summary>
public class SoundManager : MonoBehaviour
{
    public static SoundManager instance;
    public AudioClip winClip;
    public AudioClip loseClip;
    public AudioClip wrongAnswerClip;

    void Awake()
    {
        instance = this;
    }

    public void PlayWrongAnswerClip()
    {
        GetComponent<AudioSource>().clip = wrongAnswerClip;
        GetComponent<AudioSource>().Play();
    }
}
