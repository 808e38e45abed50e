/*
 * Drives the menus, HUD, skin look and camera through one lazily created singleton. Start reads
 * every scene object by path under _root. It first tunes the camera to the screen ratio, then
 * binds button actions by their index in the Canvas hierarchy, then calls UIStart to show the
 * title state. _moveArray, _moveDefault and _moveTarget are parallel by index, and button indexes
 * 3 to 13 must line up with the same UIMove indexes. Button1 starts a run: panels slide out, the
 * camera drops and the HUD slides in. GG, StageDone and UIOver end a run.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public sealed class UIManager : MonoBehaviour
{
    /// <summary>
    /// Method names used with StartCoroutine, StopCoroutine and Invoke; each must equal its
    /// method's name, and StopCoroutine by string only stops coroutines that were started by
    /// string.
    /// </summary>
    private const string BUTTON1 = "Button1";
    private const string OVER = "Over";
    private const string STAGE_CLEAR = "StageClear";
    /// <summary>
    /// Camera height during play, and the number of frames the drop from the title height should
    /// take.
    /// </summary>
    private const float CAMERA_TARGET_Y = 3.3f;
    private const int CAMERA_MOVE_FPS = 90;
    /// <summary>
    /// Scene root that every lookup in Start goes through, so it must be assigned before Start
    /// runs.
    /// </summary>
    public Transform _root { get; set; }
    private Transform _transform;
    private Transform _cameraT;
    private Transform _stageClearText;
    private Transform _fail;
    private Transform _select;
    private Transform _catapultT;
    private Text _fpsCount;
    private Text _potCount;
    private Text _scoreCount;
    private Text _stageCount;
    private Text _bulletCount;
    private Vector3 _tempP;
    private Vector3 _tempS;
    private Vector3 _defaultCameraPosition;
    private ButtonEnhanced[] _buttonArray;
    private UIMove[] _moveArray;
    private Image _image6;
    private Image _image14;
    private Image _soundOff;
    private SpriteRenderer _bgSprite;
    private SpriteRenderer _planeSprite;
    private UIBulletAdd _bulletAdd;
    private bool _button6State;
    private bool _button14State;
    private float _cameraSpeed;
    private int i;
    private int j;
    /// <summary>
    /// Index 0 is used for screens taller than 1.8 height/width, index 1 for screens under 1.7.
    /// </summary>
    private readonly int[] CAMERA_FOV = { 72, 48 };
    private readonly float[] DEFAULT_CAMERA_Y = { 23.8f, 29.3f };
    /// <summary>
    /// Positions passed to MoveStart for the title panels when a run starts and for the HUD panels
    /// on UIOver, indexed like _moveArray; CameraFixed may replace entries 0 and 1.
    /// </summary>
    private readonly float[] _moveDefault =
    {
        -975, 1280, 590, -650, -650, -650, -650, 650, 650, 650, 650, 650, 650, 650, 650, 700, -590, -750, -620, 1010
    };
    /// <summary>
    /// Positions passed to MoveStart to show panels: the title ones in UIStart and HUD panels 15
    /// and 17 to 19 in Button1; CameraFixed may replace entries 0, 1 and 19.
    /// </summary>
    private readonly float[] _moveTarget = { -800, -500, 440, -400, -400, -400, -400, 400, 400, 400, 400, 400, 400, 400, 400, 400, -440, -400, -420, 660 };
    /// <summary>
    /// Replacement values for entries 0 and 1, with row 0 for tall screens and row 1 for wide ones.
    /// </summary>
    private readonly float[][] _moveDefaultOffset =
    {
        new[] { -1185f, 1195f }, new[] { -735f, 745f }
    };
    private readonly float[][] _moveTargetOffset = { new[] { -1009f, -700f }, new[] { -560f, -400f } };
    /// <summary>
    /// Open positions of the three skin options and the seven bullet options, filled in Start.
    /// </summary>
    private readonly float[] _skinMoveTarget = new float[3];
    private readonly float[] _bulletMoveTarget = new float[7];
    private readonly Vector3 _hide = new Vector3(-500, 0);
    private readonly Vector3 _clearP = new Vector3(0, 400);
    private readonly Vector3 _catapultP0 = new Vector3(0, 2.73f, -14.1f);
    private readonly Vector3 _catapultP1 = new Vector3(0, 2.94f, -14.04f);
    /// <summary>
    /// Light colors per skin: the row picks Light0 or Light1, and the column picks the skin type.
    /// </summary>
    private readonly Color[][] _lightColorArray =
    {
        new[] { new Color(216 / 255f, 1, 1), new Color(231 / 255f, 219 / 255f, 219 / 255f), new Color(246 / 255f, 251 / 255f, 207 / 255f) },
        new[] { new Color(0, 157 / 255f, 1), new Color(67 / 255f, 68 / 255f, 75 / 255f), new Color(4 / 255f, 137 / 255f, 149 / 255f) }
    };
    private readonly Color[] _tableColor =
    {
        new Color(9 / 255f, 21 / 255f, 63 / 255f), new Color(34 / 255f, 0.101f, 0.105f), new Color(0, 138 / 255f, 116 / 255f)
    };
    /// <summary>
    /// Score label pool: ScoreAdd moves a label from idle to active, and UIScoreCollection moves it
    /// back.
    /// </summary>
    private List<UIScore> _uiScoreIdleList = new List<UIScore>();
    private List<UIScore> _uiScoreActiveList = new List<UIScore>();
    private Material[] _tableMaterialArray = new Material[3];
    /// <summary>
    /// Camera height on the title screen; CameraFixed may change it before Start builds
    /// _defaultCameraPosition from it.
    /// </summary>
    private float _cameraY = 26.8f;
    private readonly Sprite[][] _catapultSpriteArray = new Sprite[3][];
    private readonly Light[] _lightArray = new Light[2];
    private readonly GameObject[] _reflectionArray = new GameObject[3];
    private readonly MeshRenderer[] _tableMeshRendererArray = new MeshRenderer[3];
    private readonly SpriteRenderer[] _catapultImageArray = new SpriteRenderer[3];
    /// <summary>
    /// Skin option images from buttons 3 to 5 and bullet option images from buttons 7 to 13.
    /// </summary>
    private readonly Image[][] _imageArray = { new Image[3], new Image[7] };
    /// <summary>
    /// Read by each Cube in its Start, so only cubes started after a skin change take the new
    /// color.
    /// </summary>
    public Color _cubeColor { get; set; }
    public Vector3 _bulletUIPosition { get; set; }
    
    #region Singleton

    private static UIManager _instance;
    public static UIManager Instance => GetInstance();
    /// <summary>
    /// Creates a new GameObject with a UIManager on first access if none is stored; _root still has
    /// to be set on it before its Start runs.
    /// </summary>
    private static UIManager GetInstance()
    {
        if (null == _instance)
            _instance = new GameObject("UIManager").AddComponent<UIManager>();

        return _instance;
    }

    #endregion Singleton

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
            _fpsCount.color = Color.white;
      
    }
    private void Start()
    {
        // Must run first, because it can change _cameraY and the move arrays that later lines and
        // UIStart read.
        CameraFixed();
        _transform = GetComponent<Transform>();
        _cameraT = _root.Find("Main Camera");
        _defaultCameraPosition = new Vector3(0, _cameraY, -15); 
        // Binds buttons before the loops below, which read positions and images from _buttonArray.
        ButtonBind();

        // Open positions step 140 units up from the first option; a first skin button at y 100
        // gives 240, 380 and 520.
        for (i = 0; i < _skinMoveTarget.Length; i++)
            _skinMoveTarget[i] = _buttonArray[3].transform.localPosition.y +140*(i + 1);

        for (i = 0; i < _bulletMoveTarget.Length; i++)
            _bulletMoveTarget[i] = _buttonArray[14].transform.localPosition.y + 140 * (i + 1);

        for (i = 0; i < _imageArray[0].Length; i++)
            _imageArray[0][i] = _buttonArray[i + 3].GetComponent<Image>();

        for (i = 0; i < _imageArray[1].Length; i++)
            _imageArray[1][i] = _buttonArray[i + 7].GetComponent<Image>();

        _image6 = _buttonArray[6].GetComponent<Image>();
        _image14 = _buttonArray[14].GetComponent<Image>();


        _fpsCount = _root.Find("Canvas/FPSCount").GetComponent<Text>();
        StartCoroutine(FPS());

        _scoreCount = _root.Find("Canvas/ScoreCount").GetComponent<Text>();
        _potCount = _root.Find("Canvas/Bullet/PotCount").GetComponent<Text>();

        _stageClearText = _root.Find("Canvas/Clear");
        _fail = _root.Find("Canvas/Fail");
        _lightArray[0] = _root.Find("Light0").GetComponent<Light>();
        _lightArray[1] = _root.Find("Light1").GetComponent<Light>();

        for (i = 0; i < _reflectionArray.Length; i++)
            _reflectionArray[i] = _root.Find("Reflection" + i).gameObject;

        _tableMaterialArray = Resources.LoadAll<Material>("Materials");
        for (i = 0; i < _tableMeshRendererArray.Length; i++)
            _tableMeshRendererArray[i] = _root.Find("Table" + i).GetComponent<MeshRenderer>();

        _catapultSpriteArray[0] = Resources.LoadAll<Sprite>("Catapult0");
        _catapultSpriteArray[1] = Resources.LoadAll<Sprite>("Catapult1");
        _catapultSpriteArray[2] = Resources.LoadAll<Sprite>("Magazine");
        _catapultImageArray[0] = _root.Find("Catapult0").GetComponent<SpriteRenderer>();
        _catapultImageArray[1] = _root.Find("Catapult0/Catapult1").GetComponent<SpriteRenderer>();
        _catapultImageArray[2] = _root.Find("Catapult0/Magazine").GetComponent<SpriteRenderer>();

        _soundOff = _root.Find("Canvas/Button2/Sound").GetComponent<Image>();
        _moveArray = _root.Find("Canvas").GetComponentsInChildren<UIMove>();
        // Taken from the second-to-last UIMove before UIStart's MoveStart calls run.
        _bulletUIPosition = _moveArray[_moveArray.Length - 2].transform.localPosition;

        _bgSprite = _root.Find("BG").GetComponent<SpriteRenderer>();
        _planeSprite = _root.Find("PlaneMain").GetComponent<SpriteRenderer>();

        _select = _root.Find("Canvas/Select");
        _stageCount = _root.Find("Canvas/Stage/StageCount").GetComponent<Text>();
        _bulletCount = _root.Find("Canvas/Bullet/BulletCount").GetComponent<Text>();

        // Fills the idle pool with every UIScore under Canvas/Text; the active pool starts empty.
        _root.Find("Canvas/Text").GetComponentsInChildren(_uiScoreIdleList);

        _bulletAdd = _root.Find("Canvas/BulletAdd").GetComponent<UIBulletAdd>();
        UIStart();
    }
    public void UIStart()
    {
        // Hides the three guide buttons, then shows the first one only while the guide flag is
        // still 0.
        for (i = 17; i < 20; i++)
            _buttonArray[i].gameObject.SetActive(false);

        if (0 == DataManager.Instance._guide)
            _buttonArray[17].gameObject.SetActive(true);

        AudioManager.Instance.Title();
        GM.Instance._player._isReloading = true;

        // Cancels a running clear or fail animation and any pending StageClear, so returning to
        // the title never starts a stage.
        StopCoroutine(OVER);
        CancelInvoke(STAGE_CLEAR);
        _fail.localScale = _stageClearText.localScale = Vector3.zero;
        _buttonArray[0].gameObject.SetActive(true);
        _cameraT.position = _defaultCameraPosition;

        _moveArray[0].MoveStart(false, _moveTarget[0]);
        _moveArray[1].MoveStart(false, _moveTarget[1]);
        _moveArray[16].MoveStart(true, _moveTarget[16]);

        SelectSkin(DataManager.Instance._skinType);
        SelectBullet(DataManager.Instance._bulletType);

        for (i = 2; i < 15; i++)
            _moveArray[i].MoveStart(true, _moveTarget[i]);

        _select.position = _hide;
        // Sound switch 0 means muted: the off icon is shown and the global listener volume drops
        // to 0.
        if (0 == DataManager.Instance._soundSwitch)
        {
            _soundOff.color = Color.white;
            AudioListener.volume = 0;
        }
        else
        {
            _soundOff.color = Color.clear;
            AudioListener.volume = 1;
        }
    }
    public void UIOver()
    {
        // Slides the HUD panels back to their default positions, then restores the title state.
        _moveArray[15].MoveStart(true, _moveDefault[15]);
        _moveArray[17].MoveStart(true, _moveDefault[17]);
        _moveArray[18].MoveStart(true, _moveDefault[18]);
        _moveArray[19].MoveStart(false, _moveDefault[19]);
        UIStart();
    }
    /// <summary>
    /// Moves the last label of the idle pool into the active pool. Throws when every label is
    /// already flying.
    /// </summary>
    public void ScoreAdd(int addScore)
    {
        _uiScoreIdleList[_uiScoreIdleList.Count - 1].Move(_scoreCount.transform.localPosition, addScore);
        _uiScoreActiveList.Add(_uiScoreIdleList[_uiScoreIdleList.Count - 1]);
        _uiScoreIdleList.Remove(_uiScoreIdleList[_uiScoreIdleList.Count - 1]);
    }
    /// <summary>
    /// Called with a label that has finished its flight. It refreshes the total from GM and returns
    /// the label to the idle pool, so the shown score only changes here.
    /// </summary>
    public void UIScoreCollection(UIScore uiScore)
    {
        _scoreCount.text = GM.Instance._scoreCount.ToString();
        _uiScoreActiveList.Remove(uiScore);
        _uiScoreIdleList.Add(uiScore);
    }
    public void StageUpdate()
    {
        _stageCount.text = (GM.Instance._stageIndex + 1).ToString();
    }
    public void BulletAdd(int count)
    {
        _bulletAdd.Move(count);
    }
    public void BulletUpdate()
    {
        _bulletCount.text = GM.Instance._bulletCount.ToString();
    }
    public void PotUpdate(int count)
    {
        _potCount.text = count.ToString();
    }
    /// <summary>
    /// Shows the clear text now and has GM create the next stage through StageClear three seconds
    /// later.
    /// </summary>
    public void StageDone()
    {
        GG(true);
        Invoke(STAGE_CLEAR, 3);
    }
    private void StageClear()
    {
        GM.Instance.StageCreate();
    }
    private void ButtonBind()
    {
        // The indexes below follow the hierarchy order GetComponentsInChildren returns, so
        // reordering Canvas children rebinds the buttons.
        _buttonArray = _root.Find("Canvas").GetComponentsInChildren<ButtonEnhanced>();
        // Closes whichever option list is open.
        _buttonArray[0]._method = () =>
        {
            if (_button6State)
                Button6();
            if (_button14State)
                Button14();
        };
        // Stopping by name first keeps a second press from running two Button1 coroutines at once.
        _buttonArray[1]._method = () =>
        {
            StopCoroutine(BUTTON1);
            StartCoroutine(BUTTON1);
        };
        _buttonArray[2]._method = Button2;
        _buttonArray[3]._method = () => SelectSkin(0);
        _buttonArray[4]._method = () => SelectSkin(1);
        _buttonArray[5]._method = () => SelectSkin(2);
        _buttonArray[6]._method = Button6;
        _buttonArray[7]._method = () => SelectBullet(0);
        _buttonArray[8]._method = () => SelectBullet(1);
        _buttonArray[9]._method = () => SelectBullet(2);
        _buttonArray[10]._method = () => SelectBullet(3);
        _buttonArray[11]._method = () => SelectBullet(4);
        _buttonArray[12]._method = () => SelectBullet(5);
        _buttonArray[13]._method = () => SelectBullet(6);
        _buttonArray[14]._method = Button14;
        _buttonArray[15]._method = GM.Instance.GG;
        _buttonArray[16]._method = () => Debug.LogWarning("Not ready yet");
        // Guide steps: 17 hands over to 18, 18 hides itself, and 19 stores guide flag 1 in
        // PlayerPrefs so the guide stays hidden on later runs.
        _buttonArray[17]._method = () =>
        {
            _buttonArray[18].gameObject.SetActive(true);
            _buttonArray[17].gameObject.SetActive(false);
        };
        _buttonArray[18]._method = () => _buttonArray[18].gameObject.SetActive(false);
        _buttonArray[19]._method = () =>
        {
            PlayerPrefs.SetInt(DataManager.GUIDE, DataManager.Instance._guide = 1);
            _buttonArray[19].gameObject.SetActive(false);
        };
    }
    private IEnumerator Button1()
    {
        AudioManager.Instance.Title();
        _buttonArray[0].gameObject.SetActive(false);
        _moveArray[0].MoveStart(false, _moveDefault[0]);
        _moveArray[1].MoveStart(false, _moveDefault[1]);
        _moveArray[16].MoveStart(true, _moveDefault[16]);

        for (int i = 2; i < 15; i++)
            _moveArray[i].MoveStart(true, _moveDefault[i]);

        AudioManager.Instance.GameStart();

        // Lowers the camera by _cameraSpeed each frame until one more step would pass the target,
        // then snaps to exactly 3.3; from 26.8 that takes about 90 frames.
        _tempP = Camera.main.transform.position;
        while (CAMERA_TARGET_Y + _cameraSpeed < _tempP.y)
        {
            _tempP.y -= _cameraSpeed;
            _cameraT.position = _tempP;
            yield return null;
        }
        _tempP.y = CAMERA_TARGET_Y;
        _cameraT.position = _tempP;

        _moveArray[15].MoveStart(true, _moveTarget[15]);
        _moveArray[17].MoveStart(true, _moveTarget[17]);
        _moveArray[18].MoveStart(true, _moveTarget[18]);
        _moveArray[19].MoveStart(false, _moveTarget[19]);

        GM.Instance.BulletCountChange(true, 10);
        StageClear();
        GM.Instance.ScoreAdd(-GM.Instance._scoreCount);
        // Runs that start with the guide flag still 0 show the last guide step.
        if (0 == DataManager.Instance._guide)
            _buttonArray[19].gameObject.SetActive(true);

        if (_button6State)
            Button6();

        if (_button14State)
            Button14();

        StopCoroutine(BUTTON1);
    }
    private void Button2()
    {
        // Toggles mute and stores the new switch value through DataManager; 0 is muted and 1 is
        // audible.
        if (0 == DataManager.Instance._soundSwitch)
        {
            _soundOff.color = Color.clear;
            DataManager.Instance.SoundSwitchChange(1);
            AudioListener.volume = 1;
        }
        else
        {
            _soundOff.color = Color.white;
            DataManager.Instance.SoundSwitchChange(0);
            AudioListener.volume = 0;
        }
    }
    /// <summary>
    /// skinType must be 0 to 2, since the option images, light colors, reflections and table colors
    /// each hold three entries.
    /// </summary>
    private void SelectSkin(int skinType)
    {
        _image6.sprite = _imageArray[0][skinType].sprite;
        for (i = 0; i < _imageArray[0].Length; i++)
            _imageArray[0][i].color = Color.gray;

        _imageArray[0][skinType].color = Color.white;
        // Parenting the marker to the chosen option's UIMove and zeroing its local position keeps
        // it on that option while the list slides.
        _select.SetParent(_moveArray[skinType + 3].transform);
        _select.localPosition = Vector3.zero;
        DataManager.Instance.SkinTypeChange(skinType);
        _bgSprite.sprite = DataManager.Instance._bgArray[skinType];
        _planeSprite.sprite = DataManager.Instance._planeArray[skinType];
        _lightArray[0].color = _lightColorArray[0][skinType];
        _lightArray[1].color = _lightColorArray[1][skinType];

        for (i = 0; i < _reflectionArray.Length; i++)
            _reflectionArray[i].SetActive(false);

        _reflectionArray[skinType].SetActive(true);

        // Tables 0 and 2 and _cubeColor share the skin color; table 1 instead gets the material at
        // the skin's index among those LoadAll returned from Materials.
        _cubeColor = _tableMeshRendererArray[2].material.color = _tableMeshRendererArray[0].material.color = _tableColor[skinType];
        _tableMeshRendererArray[1].material = _tableMaterialArray[skinType];

        // Each of the three catapult renderers takes the sprite at the skin's index from its own
        // loaded set.
        for (i = 0; i < _catapultImageArray.Length; i++)
            _catapultImageArray[i].sprite = _catapultSpriteArray[i][skinType];
    }
    /// <summary>
    /// bulletType must be 0 to 6, matching the seven bullet option images.
    /// </summary>
    private void SelectBullet(int bulletType)
    {
        _image14.sprite = _imageArray[1][bulletType].sprite;

        for (i = 0; i < _imageArray[1].Length; i++)
            _imageArray[1][i].color = Color.gray;

        _imageArray[1][bulletType].color = Color.white;
        _select.SetParent(_moveArray[bulletType + 7].transform);
        _select.localPosition = Vector3.zero;
        DataManager.Instance.BulletTypeChange(bulletType);
    }
    /// <summary>
    /// Toggles the skin list. The bullet list is closed first, so at most one list is open at a
    /// time. Closing parks the marker and folds options 3 to 5 onto button 6. Opening re-places the
    /// marker and fans the options out to _skinMoveTarget.
    /// </summary>
    private void Button6()
    {
        if (_button14State)
            Button14();
        
        if (_button6State)
        {
            _select.SetParent(_transform);
            _select.position = _hide;

            for (j = 3; j < 6; j++)
                _moveArray[j].MoveStart(false, _buttonArray[6].transform.localPosition.y);
        }
        else
        {
            SelectSkin(DataManager.Instance._skinType);
            for (j = 3; j < 6; j++)
                _moveArray[j].MoveStart(false, _skinMoveTarget[j - 3]);
        }
       _button6State = !_button6State;
    }
    /// <summary>
    /// Mirror of Button6 for the bullet list: it folds options 7 to 13 onto button 14 or fans them
    /// out to _bulletMoveTarget.
    /// </summary>
    private void Button14()
    {
        if (_button6State)
            Button6();

        if (_button14State)
        {
            _select.position = _hide;
            _select.SetParent(_transform);
            for (j = 7; j < 14; j++)
                _moveArray[j].MoveStart(false, _buttonArray[14].transform.localPosition.y);
        }
        else
        {
            SelectBullet(DataManager.Instance._bulletType);
            for (j = 7; j < 14; j++)
                _moveArray[j].MoveStart(false, _bulletMoveTarget[j - 7]);
        }
        _button14State = !_button14State;
    }
    /// <summary>
    /// Passes the text transform as the single argument allowed by the string form of
    /// StartCoroutine, so UIStart can stop it by name.
    /// </summary>
    public void GG(bool isClear)
    {
        if (isClear)
            StartCoroutine(OVER, _stageClearText);
        else
            StartCoroutine(OVER, _fail);
    }
    private IEnumerator Over(Transform text)
    {
        // Grows the text from 0 to full size over 20 frames (20 × 0.05 = 1), holds for GM's
        // _waitFor1S, then shrinks it over 20 frames.
        text.localScale = _tempS = Vector3.zero;
        text.localPosition = _tempP = _clearP;
        for (i = 0; i < 20; i++)
        {
            _tempS.x = _tempS.y += 0.05f;
            text.localScale = _tempS;
            yield return null;
        }
        yield return GM.Instance._waitFor1S;
        for (i = 0; i < 20; i++)
        {
            _tempS.x = _tempS.y -= 0.05f;
            text.localScale = _tempS;
            yield return null;
        }
        StopCoroutine(OVER);
    }
    
    private IEnumerator FPS()
    {
        while (true)
        {
            // Instantaneous frame rate from the last frame's duration; a frame of 0.016 s shows as
            // 62.5.
            _fpsCount.text = (1 / Time.deltaTime).ToString();
            yield return null;
        }
    }

    /// <summary>
    /// Adjusts camera field of view, height and edge UI offsets by the height/width ratio. Ratios
    /// from 1.7 to 1.8 keep the defaults, and so does any screen with a 2240-pixel side.
    /// </summary>
    private void CameraFixed()
    {
        // Catapult0 is moved only for tall and wide screens.
        _catapultT = _root.Find("Catapult0");
        if (Screen.height == 2240 || Screen.width == 2240)
        {
            // Keeps the default layout.
        }
        else if (1.8f < Screen.height * 1f / Screen.width)
        {
            // Example: 1080 wide by 2400 high gives a ratio of 2.22, so this tall-screen branch
            // applies; 1080 by 1920 gives 1.78, so neither branch applies.
            Camera.main.fieldOfView = CAMERA_FOV[0];
            _cameraY = DEFAULT_CAMERA_Y[0];
            _moveDefault[0] = _moveDefaultOffset[0][0];
            _moveDefault[1] = _moveDefaultOffset[0][1];
            _moveTarget[0] = _moveTargetOffset[0][0];
            _moveTarget[1] = _moveTargetOffset[0][1];
            _catapultT.localPosition = _catapultP0;
        }
        else if (1.7f > Screen.height * 1f / Screen.width)
        {
            Camera.main.fieldOfView = CAMERA_FOV[1];
            _cameraY = DEFAULT_CAMERA_Y[1];
            _moveDefault[0] = _moveDefaultOffset[1][0];
            _moveDefault[1] = _moveDefaultOffset[1][1];
            _moveTarget[0] = _moveTargetOffset[1][0];
            _moveTarget[1] = _moveTargetOffset[1][1];
            // Wide screens also bring HUD panel 19 in to 410 instead of 660.
            _moveTarget[19] = 410;
            _catapultT.localPosition = _catapultP1;
        }
        // Per-frame drop for Button1: the default is (26.8 − 3.3) / 90 ≈ 0.261 units; a tall
        // screen gives 20.5 / 90 ≈ 0.228 and a wide one 26 / 90 ≈ 0.289.
        _cameraSpeed = (_cameraY - CAMERA_TARGET_Y) / CAMERA_MOVE_FPS;
    }
}
