/*
 * Holds the game's loaded assets, saved settings and bullet pool, as a singleton created on first
 * access to Instance. Awake reads the settings from PlayerPrefs, loads the Resources folders,
 * builds one free list and one in-use list per bullet prefab, and fills the stage table. BulletGet
 * and the two collection methods move bullets between the lists of the current _bulletType.
 * Returned bullets are parked at a hidden position with physics off. The setting setters write
 * straight through to PlayerPrefs.
 */
using UnityEngine;
using System.Collections.Generic;

public sealed class DataManager : MonoBehaviour
{
    public const string GUIDE = "Guide";
    public const string SKIN_TYPE = "_skinType";
    public const string BULLET_TYPE = "_bulletType";
    public const string SOUND_SWITCH = "_soundSwitch";
    /// <summary>
    /// Scratch holder for BulletGet's result, shared across calls.
    /// </summary>
    private GameObject _bullet;
    /// <summary>
    /// Free bullets per prefab index; BulletGet reuses them newest first.
    /// </summary>
    private List<GameObject>[] _bulletBackList;
    /// <summary>
    /// Bullets handed out and not yet returned, per prefab index.
    /// </summary>
    private List<GameObject>[] _bulletUsedList;
    private int i;
    public Transform _root { get; set; }
    public Sprite[] _bgArray { get; set; }
    public Sprite[] _planeArray { get; set; }
    public GameObject[] _bulletArray { get; set; }
    public GameObject[] _stagePrefabArray { get; set; }
    public AudioClip[] _bulletAudioClip { get; set; }
    /// <summary>
    /// Awake replaces this five-slot array with one sized to the Stage folder.
    /// </summary>
    public PotStage[][] _stageArray { get; set; } = new PotStage[5][];
    /// <summary>
    /// Indexed [source][material][clip]; Awake fills 0 from Plane folders and 1 from Bullet
    /// folders.
    /// </summary>
    public AudioClip[][][] _potAudioClipArray { get; set; } = new AudioClip[2][][] { new AudioClip[5][], new AudioClip[5][] };//0 Plane & 1 Bullet
    public int _guide { get; set; }
    public int _skinType { get; set; }
    public int _bulletType { get; set; }
    public int _soundSwitch { get; set; }
    public readonly Vector3 _bulletStartPosition = new(0f, 2.5f, -14f);
    private readonly Vector3 _magazinePosition = new(0f, -2f, -25f);
    private static DataManager _instance;
    public static DataManager Instance => GetInstance();

    private void Awake()
    {
        _guide = PlayerPrefs.GetInt(GUIDE, 0);
        _skinType = PlayerPrefs.GetInt(SKIN_TYPE, 0);
        // Only values above the allowed top are reset, so a stored skin type of 3 becomes 0. The
        // bullet type defaults to 5 and resets to 0 above 6, and the sound switch is capped at 1.
        if (2 < _skinType)
        {
            _skinType = 0;
        }
        _bulletType = PlayerPrefs.GetInt(BULLET_TYPE, 5);
        if (6 < _bulletType)
        {
            _bulletType = 0;
        }
        _soundSwitch = PlayerPrefs.GetInt(SOUND_SWITCH, 1);
        if (1 < _soundSwitch)
        {
            _soundSwitch = 1;
        }
        _bulletArray = Resources.LoadAll<GameObject>("Bullet");
        _bgArray = Resources.LoadAll<Sprite>("BG");
        _planeArray = Resources.LoadAll<Sprite>("Plane");
        // _bulletType indexes these lists, so the Bullet folder needs more prefabs than the saved
        // bullet type's value.
        _bulletBackList = new List<GameObject>[_bulletArray.Length];
        _bulletUsedList = new List<GameObject>[_bulletArray.Length];
        _stagePrefabArray = Resources.LoadAll<GameObject>("Stage");
        _stageArray = new PotStage[_stagePrefabArray.Length][];
        _potAudioClipArray[0][0] = Resources.LoadAll<AudioClip>("Audio/Plane/Ceramics");
        _potAudioClipArray[0][1] = Resources.LoadAll<AudioClip>("Audio/Plane/Glass");
        _potAudioClipArray[0][2] = Resources.LoadAll<AudioClip>("Audio/Plane/Metal");
        _potAudioClipArray[0][3] = Resources.LoadAll<AudioClip>("Audio/Plane/Plastic");
        _potAudioClipArray[0][4] = Resources.LoadAll<AudioClip>("Audio/Plane/Wood");
        _potAudioClipArray[1][0] = Resources.LoadAll<AudioClip>("Audio/Bullet/Ceramics");
        _potAudioClipArray[1][1] = Resources.LoadAll<AudioClip>("Audio/Bullet/Glass");
        _potAudioClipArray[1][2] = Resources.LoadAll<AudioClip>("Audio/Bullet/Metal");
        _potAudioClipArray[1][3] = Resources.LoadAll<AudioClip>("Audio/Bullet/Plastic");
        _potAudioClipArray[1][4] = Resources.LoadAll<AudioClip>("Audio/Bullet/Wood");
        _bulletAudioClip = Resources.LoadAll<AudioClip>("Audio/Shoot");
        for (i = 0; _bulletArray.Length > i; ++i)
        {
            _bulletBackList[i] = new List<GameObject>();
            _bulletUsedList[i] = new List<GameObject>();
        }
        StageData();
    }

    private void Update()
    {
        // Escape writes the default settings to PlayerPrefs but leaves the fields in memory alone,
        // so the reset shows only after the next Awake. GM also reacts to Escape by starting a
        // stage.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            PlayerPrefs.SetInt(GUIDE, 0);
            PlayerPrefs.SetInt(SKIN_TYPE, 0);
            PlayerPrefs.SetInt(BULLET_TYPE, 5);
            PlayerPrefs.SetInt(SOUND_SWITCH, 1);
        }
    }

    /// <summary>
    /// No range check here; Awake's reset applies only when the value is read back on a later run.
    /// </summary>
    public void SkinTypeChange(int skinType)
    {
        _skinType = skinType;
        PlayerPrefs.SetInt(SKIN_TYPE, _skinType);
    }

    public void BulletTypeChange(int bulletType)
    {
        _bulletType = bulletType;
        PlayerPrefs.SetInt(BULLET_TYPE, _bulletType);
    }

    public void SoundSwitchChange(int soundSwitch)
    {
        _soundSwitch = soundSwitch;
        PlayerPrefs.SetInt(SOUND_SWITCH, _soundSwitch);
    }

    public GameObject BulletGet()
    {
        // With no free bullet of the current type, a new one is instantiated at the start position
        // under this object; otherwise the last free one is taken. Either way it is recorded as in
        // use.
        if (0 == _bulletBackList[_bulletType].Count)
        {
            _bullet = Instantiate(_bulletArray[_bulletType], _bulletStartPosition, Quaternion.identity, transform);
            _bulletUsedList[_bulletType].Add(_bullet);
        }
        else
        {
            _bullet = _bulletBackList[_bulletType][_bulletBackList[_bulletType].Count - 1];
            _bulletBackList[_bulletType].Remove(_bullet);
            _bulletUsedList[_bulletType].Add(_bullet);
        }
        return _bullet;
    }

    public void BulletCollection(GameObject bullet)
    {
        // Kinematic and without gravity, the bullet stops moving and waits at _magazinePosition
        // until Fire turns physics back on. It is filed under the current _bulletType's lists,
        // whatever prefab it came from.
        bullet.GetComponent<Rigidbody>().useGravity = false;
        bullet.GetComponent<Rigidbody>().isKinematic = true;
        bullet.transform.position = _magazinePosition;
        _bulletBackList[_bulletType].Add(bullet);
        _bulletUsedList[_bulletType].Remove(bullet);
    }

    public void BulletCollectionAll()
    {
        // Each in-use bullet is parked and added to the free list by index. The in-use list is
        // cleared once after the loop, so the indices stay valid while iterating.
        for (i = 0; _bulletUsedList[_bulletType].Count > i; ++i)
        {
            _bulletUsedList[_bulletType][i].GetComponent<Rigidbody>().useGravity = false;
            _bulletUsedList[_bulletType][i].GetComponent<Rigidbody>().isKinematic = true;
            _bulletUsedList[_bulletType][i].transform.position = _magazinePosition;
            _bulletBackList[_bulletType].Add(_bulletUsedList[_bulletType][i]);
        }
        _bulletUsedList[_bulletType].Clear();
    }

    private void StageData()
    {
        // Stages are indexed by their position in the Stage folder. The indices written here go up
        // to 49, so that folder needs at least 50 prefabs, and stages not listed stay null.
        _stageArray[28] = new PotStage[]{
            new PotStage(false, 0, 0, 0, 2, 0, 0, 180)
        };
        _stageArray[30] = new PotStage[]{
            new PotStage(false, 2, -2, 0, 0, 0, 0, 180)
        };
        _stageArray[31] = new PotStage[]{
            new PotStage(false, -2, 2, 0, 0, 0, 0, 180),
            new PotStage(false, 2, -2, 0, 0, 0, 0, 180)
        };
        _stageArray[33] = new PotStage[]{
            new PotStage(false, 0, 0, 0, 2.5f, 0, 0, 180)
        };
        _stageArray[34] = new PotStage[]{
            new PotStage(false, 0, 0, 0, -1.25f, 0, 0, 180)
        };
        _stageArray[35] = new PotStage[]{
            new PotStage(false, 2, -2, 0, 0, 0, 0, 180)
        };
        _stageArray[36] = new PotStage[]{
            new PotStage(false, 0, 0, 0, 3, 0, 0, 180),
            new PotStage(false, 0, 0, .5f, 4, 0, 0, 180)
        };
        _stageArray[37] = new PotStage[]{
            new PotStage(false, 1f, -1f, 0, 1.6f, 0, 0, 180),
        };
        _stageArray[42] = new PotStage[]{
            new PotStage(false, 1.35f, -1.35f, 0, 2.75f, 0, 0, 180),
        };
        _stageArray[44] = new PotStage[]{
            new PotStage(false, 0, 0, 1.85f, 0, 0, 0, 180),
            new PotStage(false, 0, 0, 0, 1.85f, 0, 0, 180),
        };
        _stageArray[45] = new PotStage[]{
            new PotStage(false, 2, -2, 2, 0, 0, 0, 180),
            new PotStage(false, 2, -2, 0, 0, 0, 0, 180)
        };
        _stageArray[47] = new PotStage[]{
            new PotStage(false, 2, -2, 0, 0, 0, 0, 180),
            new PotStage(false, -2, 2, 0, 0, 0, 0, 180)
        };
        _stageArray[49] = new PotStage[]{
            new PotStage(true, -6, 6, 0, 0, 0, 0, 180),
            new PotStage(true, 6, -6, 0, 0, 0, 0, 180),
            new PotStage(false, 0, 0, 3, 1, 0, 0, 180),
            new PotStage(false, -3, 3, 0, 0, 0, 0, 180)
        };
    }

    private static DataManager GetInstance()
    {
        // Awake runs during AddComponent, so the data is loaded before Instance returns.
        if (null == _instance)
        {
            _instance = new GameObject("DataManager").AddComponent<DataManager>();
        }
        return _instance;
    }
}
