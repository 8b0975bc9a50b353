using System.Linq;
using UnityEngine;

public class AudioManager : MonoBehaviour
{
    public static AudioManager Instance { get; private set; }

    [SerializeField] private AudioClip[] clips;
    private AudioSource source;

    private void Awake()
    {
        Instance = this;
        source = GetComponent<AudioSource>();
    }

    public void Play(string name)
    {
        var clip = clips.FirstOrDefault(c => c.name == name);
        if (clip != null)
            source.PlayOneShot(clip);
    }
}
