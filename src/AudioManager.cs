/*
 * Plays the game's sound effects and fades the title music, as a singleton created on first access
 * to Instance. Start looks up every AudioSource under _root, so _root must be assigned before the
 * object's first frame. Each effect method plays only while DataManager's sound switch is 1. The
 * shot and pot-hit methods first pick a random clip from arrays that DataManager loads in its
 * Awake.
 */
using UnityEngine;
using System.Collections;

public sealed class AudioManager : MonoBehaviour
{
    private const string TITLE_CHANGE = "TitleChange";
    private const char C = 'C';
    private const char G = 'G';
    private const char M = 'M';
    private const char P = 'P';
    private const char W = 'W';
    private const int FPS = 20;
    /// <summary>
    /// Subtracted from the title volume each frame and negated after each fade, so calls alternate:
    /// the first call raises the volume by 0.05 per frame and the next lowers it.
    /// </summary>
    private float _volume = -.05f;
    private AudioSource _title;
    private AudioSource _buttonAudio;
    private AudioSource _start;
    private AudioSource _clear;
    private AudioSource _fail;
    private AudioSource _shoot;
    private int i;
    public Transform _root { get; set; }
    private static AudioManager _instance;
    public static AudioManager Instance => GetInstance();

    private void Start()
    {
        _title = _root.GetComponent<AudioSource>();
        _buttonAudio = _root.Find("Canvas").GetComponent<AudioSource>();
        _start = _root.Find("Main Camera").GetComponent<AudioSource>();
        _clear = _root.Find("Canvas/Clear").GetComponent<AudioSource>();
        _fail = _root.Find("Canvas/Fail").GetComponent<AudioSource>();
        _shoot = _root.Find("Player").GetComponent<AudioSource>();
    }

    public void Title()
    {
        StartCoroutine(TITLE_CHANGE);
    }

    /// <summary>
    /// Twenty frames of 0.05 make a full change between 0 and 1. Playback starts only if the fade
    /// begins at silence, and it stops only if the fade ends at volume 0.
    /// </summary>
    private IEnumerator TitleChange()
    {
        if (0 == _title.volume)
        {
            _title.Play();
        }
        i = 0;
        while (FPS > i)
        {
            _title.volume -= _volume;
            yield return null;
            ++i;
        }
        if (0 == _title.volume)
        {
            _title.Stop();
        }
        _volume = -_volume;
        StopCoroutine(TITLE_CHANGE);
    }

    public void Button()
    {
        if (AudioSwitch())
        {
            _buttonAudio.Play();
        }
    }

    public void GameStart()
    {
        if (AudioSwitch())
        {
            _start.Play();
        }
    }

    public void Clear()
    {
        if (AudioSwitch())
        {
            _clear.Play();
        }
    }

    public void GG()
    {
        if (AudioSwitch())
        {
            _fail.Play();
        }
    }

    public void Shoot()
    {
        if (AudioSwitch())
        {
            // Unity's integer Random.Range excludes its upper bound, so the index stays within the
            // clips loaded from the Shoot folder.
            _shoot.clip = DataManager.Instance._bulletAudioClip[Random.Range(0, DataManager.Instance._bulletAudioClip.Length)];
            _shoot.Play();
        }
    }

    public void PotAudioPlay(AudioSource audioSource, bool isPlane)
    {
        if (AudioSwitch())
        {
            // The first letter of the source's GameObject name picks the material index, in the
            // same order as DataManager's Ceramics, Glass, Metal, Plastic and Wood folders. For
            // example, a name starting with G and isPlane false reads _potAudioClipArray[1][1].
            // Any other first letter keeps the clip already assigned.
            switch (audioSource.name[0])
            {
                case C:
                    {
                        audioSource.clip = AudioClipGet(isPlane, 0);
                        break;
                    }
                case G:
                    {
                        audioSource.clip = AudioClipGet(isPlane, 1);
                        break;
                    }
                case M:
                    {
                        audioSource.clip = AudioClipGet(isPlane, 2);
                        break;
                    }
                case P:
                    {
                        audioSource.clip = AudioClipGet(isPlane, 3);
                        break;
                    }
                case W:
                    {
                        audioSource.clip = AudioClipGet(isPlane, 4);
                        break;
                    }
            }
            audioSource.Play();
        }
    }

    private AudioClip AudioClipGet(bool isPlane, int index)
    {
        // Outer index 0 holds the Plane clip folders and 1 the Bullet ones, then material, then a
        // random clip among those loaded.
        return isPlane ? DataManager.Instance._potAudioClipArray[0][index][Random.Range(0, DataManager.Instance._potAudioClipArray[0][index].Length)] : DataManager.Instance._potAudioClipArray[1][index][Random.Range(0, DataManager.Instance._potAudioClipArray[1][index].Length)];
    }

    private bool AudioSwitch()
    {
        // Any stored value other than 1 counts as muted.
        return 1 == DataManager.Instance._soundSwitch;
    }

    private static AudioManager GetInstance()
    {
        // The new object has no _root, so the caller must set it before Start runs.
        if (null == _instance)
        {
            _instance = new GameObject("AudioManager").AddComponent<AudioManager>();
        }
        return _instance;
    }
}
