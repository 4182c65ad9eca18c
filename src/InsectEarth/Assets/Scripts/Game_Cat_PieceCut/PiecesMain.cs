/*
 * Runs a jigsaw game with alternating 4-piece and 9-piece rounds, read from "CatPieceJson" through
 * ReadJson. Start records where the draggable pieces begin, loads the level 1 four-piece round and
 * lays it out. Update picks up a piece under the pointer on press and drags it while the button is
 * held. On release, an unplaced piece is sent back to _orgPos with gravity restored. Each
 * "PieceMatched" message counts a placed piece, and when the count reaches the round's pieceNum,
 * showPiece_Finish plays the finish sequence and moves on to the next round, next level or the end
 * scene.
 */
using UnityEngine;
using UnityEngine.UI;
using DragonBones;
using System.Collections;
using System.Collections.Generic;

public class PiecesMain : MonoBehaviour
{
    /// <summary>
    /// Settings for the current round. initConfig replaces it before each round's layout.
    /// </summary>
    private PieceInformation mPieceInformation;
    private List<GameObject> PieceChooseList = new List<GameObject>();
    /// <summary>
    /// Captured once in initPos and restored as each piece's position in every initPieceChoose.
    /// </summary>
    private List<Vector3> Piece4PosList = new List<Vector3>();
    private List<Vector3> Piece9PosList = new List<Vector3>();

    public GameObject Piece4Choose;
    public GameObject Piece9Choose;
    public GameObject Piece4Bg;
    public GameObject Piece9Bg;
    /// <summary>
    /// True from a press until a piece is picked or the button is released.
    /// </summary>
    private bool isTouched;
    /// <summary>
    /// Drag flag. PieceMatched clears it, so a placed piece stops following the pointer.
    /// </summary>
    private bool isMouseDown;
    private GameObject _objectMove;
    private UnityArmatureComponent _finishAnimation;
    public GameObject Piece_Finish;
    /// <summary>
    /// Count of placed pieces this round. initPieceChoose resets it to 0.
    /// </summary>
    private int finishPieceNum;
    public GameObject _orgPos;

    public Image englishPic;
    public Text englishText;
    /// <summary>
    /// Set after the first 2-second wait in showPiece_Finish and cleared once the word audio ends.
    /// A call that finds it true returns at once.
    /// </summary>
    private bool isPlaying;

    public GameObject changeParticle;
    /// <summary>
    /// Public, but Start resets it to 1. It rises by one after each 9-piece round.
    /// </summary>
    public int gameLevel;

    private AudioSource audioPlayerBg;

    void Start()
    {
        finishPieceNum = 0;
        isPlaying = false;
        gameLevel = 1;
        // The JSON must be read before initConfig calls LoadInformation.
        ReadJson.getInstance().ReadJsonInfo("CatPieceJson");
        Messenger<GameObject>.AddListener("PieceMatched", PieceMatched);
        _finishAnimation = GameObject.Find("Star_finish").GetComponent<UnityArmatureComponent>();
        englishPic.gameObject.SetActive(false);
        englishText.gameObject.SetActive(false);
        // Runs before initPieceChoose, which indexes Piece4PosList and Piece9PosList.
        initPos();
        initConfig(4, gameLevel);
        initPieceChoose();
        initAudio();
        PlayCustomAudioBg(Resources.Load<AudioClip>("PieceAudio/pintu_bg"), true);
    }

    private void initPos()
    {
        for (int i = 0; i < 4; i++)
        {
            // Children are looked up by the names Piece4_Choose_1 to Piece4_Choose_4. Their
            // scene-start positions become their home positions.
            GameObject _pieceChoose = Piece4Choose.transform.Find("Piece4_Choose_" + (i + 1)).gameObject;
            Piece4PosList.Add(_pieceChoose.transform.position);
        }
        for (int i = 0; i < 9; i++)
        {
            GameObject _pieceChoose = Piece9Choose.transform.Find("Piece9_Choose_" + (i + 1)).gameObject;
            Piece9PosList.Add(_pieceChoose.transform.position);
        }
    }

    /// <summary>
    /// 初始化背景音乐
    /// </summary>
    private void initAudio()
    {
        audioPlayerBg = GameObject.Find("AudioPlayerBg").GetComponent<AudioSource>();
    }

    /// <summary>
    /// Background music here plays at volume 0.1.
    /// </summary>
    private void PlayCustomAudioBg(AudioClip clip, bool isLoop)
    {
        audioPlayerBg.clip = clip;
        audioPlayerBg.volume = 0.1f;
        audioPlayerBg.Play();
        audioPlayerBg.loop = isLoop;
    }

    private IEnumerator playStoryAudio()
    {
        yield return new WaitForSeconds(2);
        // An empty storyAudio path skips the narration. Only 4-piece rounds start this coroutine.
        if (mPieceInformation.storyAudio.Length > 0)
        {
            AudioSource.PlayClipAtPoint(Resources.Load<AudioClip>(mPieceInformation.storyAudio), new Vector3(0, 0, -10));
        }
    }

    void OnDestroy()
    {
        Messenger<GameObject>.RemoveListener("PieceMatched", PieceMatched);
    }

    IEnumerator GameEnd()
    {
        // Clears the LearnLock preference and stores "BookScene" in CommonData.curGameName before
        // loading the "Loading" scene.
        PlayerPrefs.SetInt("LearnLock", 0);
        CommonData.curGameName = "BookScene";
        UnityEngine.SceneManagement.SceneManager.LoadScene("Loading");
        yield return null;
    }

    IEnumerator showPiece_Finish()
    {
        if (isPlaying)
        {
            yield break;
        }
        yield return new WaitForSeconds(2);
        isPlaying = true;
        Piece_Finish.SetActive(true);
        Piece_Finish.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>(mPieceInformation.finishTexture);
        // 1080 degrees is three full turns, spun over 2 seconds while the image scales up to 0.45.
        iTween.RotateTo(Piece_Finish, new Vector3(0, 0, 1080), 2f);
        iTween.ScaleTo(Piece_Finish, new Vector3(0.45f, 0.45f, 0.45f), 2f);
        yield return new WaitForSeconds(2);
        _finishAnimation.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
        _finishAnimation.animation.Play("1", -1);
        yield return new WaitForSeconds(2);
        // Only the first englishWord entry is used. It plays Chinese, English, English, Chinese,
        // English, English, waiting for each clip's length before the next.
        if (mPieceInformation.englishWord != null && mPieceInformation.englishWord.Length != 0)
        {
            englishPic.gameObject.SetActive(true);
            englishText.gameObject.SetActive(true);
            englishPic.sprite = Resources.Load(mPieceInformation.englishWord[0].texturePath, typeof(Sprite)) as Sprite;
            englishText.text = mPieceInformation.englishWord[0].word;
            AudioClip _audio = Resources.Load<AudioClip>(mPieceInformation.englishWord[0].audio_china);
            AudioSource.PlayClipAtPoint(_audio, new Vector3(0, 0, -10));
            yield return new WaitForSeconds(_audio.length);
            _audio = Resources.Load<AudioClip>(mPieceInformation.englishWord[0].audio_english);
            AudioSource.PlayClipAtPoint(_audio, new Vector3(0, 0, -10));
            yield return new WaitForSeconds(_audio.length);
            AudioSource.PlayClipAtPoint(_audio, new Vector3(0, 0, -10));
            yield return new WaitForSeconds(_audio.length);
            _audio = Resources.Load<AudioClip>(mPieceInformation.englishWord[0].audio_china);
            AudioSource.PlayClipAtPoint(_audio, new Vector3(0, 0, -10));
            yield return new WaitForSeconds(_audio.length);
            _audio = Resources.Load<AudioClip>(mPieceInformation.englishWord[0].audio_english);
            AudioSource.PlayClipAtPoint(_audio, new Vector3(0, 0, -10));
            yield return new WaitForSeconds(_audio.length);
            _audio = Resources.Load<AudioClip>(mPieceInformation.englishWord[0].audio_english);
            AudioSource.PlayClipAtPoint(_audio, new Vector3(0, 0, -10));
            yield return new WaitForSeconds(_audio.length);
        }
        isPlaying = false;
        changeParticle.SetActive(true);
        // A finished 4-piece round leads to the 9-piece round of the same level.
        if (mPieceInformation.pieceNum == 4)
        {
            Piece4Choose.SetActive(false);
            Piece_Finish.transform.localScale = Vector3.zero;
            Piece_Finish.SetActive(false);
            englishPic.gameObject.SetActive(false);
            englishText.gameObject.SetActive(false);
            initConfig(9, gameLevel);
            initPieceChoose();
        }
        else
        {
            // When isFinish contains "true", the 9-piece round just finished was the last one, so
            // the game leaves for the end scene without resetting the board.
            if (mPieceInformation.isFinish.Contains("true"))
            {
                StartCoroutine(GameEnd());
                yield break;
            }
            Piece9Choose.SetActive(false);
            Piece_Finish.transform.localScale = Vector3.zero;
            Piece_Finish.SetActive(false);
            englishPic.gameObject.SetActive(false);
            englishText.gameObject.SetActive(false);
            // The level rises only after a 9-piece round. Level n's 4-piece round then follows.
            gameLevel++;
            initConfig(4, gameLevel);
            initPieceChoose();
        }
        yield return null;
    }

    private void PieceMatched(GameObject _object)
    {
        isMouseDown = false;
        // Only an exact match of 4 or 9 against pieceNum starts the finish sequence. Any other
        // pieceNum never triggers it.
        finishPieceNum++;

        if (mPieceInformation.pieceNum == 4 && finishPieceNum == 4)
        {
            StartCoroutine(showPiece_Finish());
        }
        else if (mPieceInformation.pieceNum == 9 && finishPieceNum == 9)
        {
            StartCoroutine(showPiece_Finish());
        }
    }

    private void initConfig(int num, int level)
    {
        mPieceInformation = ReadJson.getInstance().LoadInformation(num, level);
    }

    private void initPieceChoose()
    {
        if (mPieceInformation.pieceNum == 4)
        {
            finishPieceNum = 0;
            Piece4Bg.SetActive(true);
            Piece9Bg.SetActive(false);
            Piece4Choose.SetActive(true);
            Piece9Choose.SetActive(false);
            // Random.Range with int arguments excludes 15, so the start is 0 to 14. Starting at 6
            // gives 6 % 4 = 2, and the pieces receive images 2, 3, 0, 1.
            int index = UnityEngine.Random.Range(0, 15);
            for (int i = 0; i < 4; i++)
            {
                //每块图块的大小相同
                GameObject _pieceChoose = Piece4Choose.transform.Find("Piece4_Choose_" + (i + 1)).gameObject;
                // 0.5 / 2 is 0.25, the same scale as the 9-piece layout.
                _pieceChoose.transform.localScale = new Vector3(0.5f / 2f, 0.5f / 2f, 0.5f / 2f);
                _pieceChoose.transform.position = Piece4PosList[i];
                index = index % 4;
                //随机找一些图块来赋值
                Sprite _sprite = Resources.Load<Sprite>(mPieceInformation.texturePath + index);
                _pieceChoose.GetComponent<SpriteRenderer>().sprite = _sprite;
                PieceMode _piece = _pieceChoose.GetComponent<PieceMode>();
                _piece.PieceIndex = index;
                _piece.isFinished = false;
                Rigidbody2D rg2d = _pieceChoose.GetComponent("Rigidbody2D") as Rigidbody2D;
                // Physics is re-enabled with gravity, so pieces placed in the previous round fall
                // again.
                rg2d.simulated = true;
                rg2d.isKinematic = false;
                rg2d.gravityScale = 1;
                index++;
            }
            for (int i = 0; i < 4; i++)
            {
                // Resets every target slot: scale 0.45, not matched, and a trigger collider.
                GameObject _pieceBg = Piece4Bg.transform.Find("Piece_" + (i + 1) + "_bg").gameObject;
                _pieceBg.transform.localScale = new Vector3(0.45f, 0.45f, 0.45f);
                PieceCollision pieceCollision = _pieceBg.GetComponent<PieceCollision>();
                pieceCollision.isMatched = false;
                CircleCollider2D pieceCollider = _pieceBg.GetComponent("CircleCollider2D") as CircleCollider2D;
                pieceCollider.isTrigger = true;
            }
            StartCoroutine(playStoryAudio());
        }
        else
        {
            finishPieceNum = 0;
            Piece4Bg.SetActive(false);
            Piece9Bg.SetActive(true);
            Piece4Choose.SetActive(false);
            Piece9Choose.SetActive(true);
            // With 9 pieces, a start of 11 gives 11 % 9 = 2, and the pieces receive images 2 to 8,
            // then 0 and 1.
            int index = UnityEngine.Random.Range(0, 15);
            for (int i = 0; i < 9; i++)
            {
                GameObject _pieceChoose = Piece9Choose.transform.Find("Piece9_Choose_" + (i + 1)).gameObject;
                _pieceChoose.transform.localScale = new Vector3(0.25f, 0.25f, 0.25f);
                _pieceChoose.transform.position = Piece9PosList[i];
                index = index % 9;
                Sprite _sprite = Resources.Load<Sprite>(mPieceInformation.texturePath + index);
                _pieceChoose.GetComponent<SpriteRenderer>().sprite = _sprite;
                PieceMode _piece = _pieceChoose.GetComponent<PieceMode>();
                _piece.PieceIndex = index;
                _piece.isFinished = false;
                Rigidbody2D rg2d = _pieceChoose.GetComponent("Rigidbody2D") as Rigidbody2D;
                rg2d.simulated = true;
                rg2d.isKinematic = false;
                rg2d.gravityScale = 1;
                index++;
            }
            for (int i = 0; i < 9; i++)
            {
                GameObject _pieceBg = Piece9Bg.transform.Find("Piece9_" + (i + 1) + "_bg").gameObject;
                _pieceBg.transform.localScale = new Vector3(0.45f, 0.45f, 0.45f);
                PieceCollision pieceCollision = _pieceBg.GetComponent<PieceCollision>();
                pieceCollision.isMatched = false;
                CircleCollider2D pieceCollider = _pieceBg.GetComponent("CircleCollider2D") as CircleCollider2D;
                pieceCollider.isTrigger = true;
            }
        }
    }

    void Update()
    {
        #region 点击屏幕
        if (Input.GetMouseButtonDown(0))
        {
            isTouched = true;
            isMouseDown = true;
        }
        if (Input.GetMouseButtonUp(0))
        {
            // Every unplaced piece returns to the single point _orgPos, not to its own home
            // position. Its gravity is restored and it drops back to sorting order 10.
            if (_objectMove != null)
            {
                PieceMode _piece = _objectMove.GetComponent<PieceMode>();
                if (!_piece.isFinished)
                {
                    iTween.MoveTo(_objectMove, _orgPos.transform.position, 0.3f);
                    Rigidbody2D rg2d = _objectMove.GetComponent("Rigidbody2D") as Rigidbody2D;
                    rg2d.gravityScale = 1;
                    rg2d.isKinematic = false;
                    _objectMove.GetComponent<SpriteRenderer>().sortingOrder = 10;
                }
            }
            _objectMove = null;
            isTouched = false;
            isMouseDown = false;
        }
        #endregion

        if (isTouched)
        {
            // Every 2D collider under the pointer is tested. If several unplaced pieces overlap,
            // the last one in the array becomes _objectMove.
            Collider2D[] _col = Physics2D.OverlapPointAll(Camera.main.ScreenToWorldPoint(Input.mousePosition));
            //如果当前ray两边有物体
            if (_col.Length > 0)
            {
                foreach (Collider2D _c in _col)
                {
                    //如果这个物体是一个图块，并且不是已经匹配过的图块
                    #region 碰撞到图块后的操作
                    if (_c.gameObject.name.Contains("Piece9_Choose"))
                    {
                        PieceMode _pieceMode = _c.gameObject.GetComponent<PieceMode>();
                        if (!_pieceMode.isFinished)
                        {
                            //点击到图片上便播放一下音频
                            AudioSource.PlayClipAtPoint(Resources.Load<AudioClip>("PieceAudio/pintu_touch"), new Vector3(0, 0, -10));
                            isTouched = false;
                            _objectMove = _c.gameObject;
                            //2D刚体
                            Rigidbody2D rg2d = _objectMove.GetComponent("Rigidbody2D") as Rigidbody2D;
                            rg2d.gravityScale = 0;
                            rg2d.isKinematic = true;
                            // Sorting order 12 draws the carried piece above the rest. Gravity is
                            // off and it is kinematic, so only the drag moves it.
                            _objectMove.GetComponent<SpriteRenderer>().sortingOrder = 12;
                        }
                    }
                    else if (_c.gameObject.name.Contains("Piece4_Choose"))
                    {
                        PieceMode _pieceMode = _c.gameObject.GetComponent<PieceMode>();
                        if (!_pieceMode.isFinished)
                        {
                            AudioSource.PlayClipAtPoint(Resources.Load<AudioClip>("PieceAudio/pintu_touch"), new Vector3(0, 0, -10));
                            isTouched = false;
                            _objectMove = _c.gameObject;
                            Rigidbody2D rg2d = _objectMove.GetComponent("Rigidbody2D") as Rigidbody2D;
                            rg2d.gravityScale = 0;
                            rg2d.isKinematic = true;
                            _objectMove.GetComponent<SpriteRenderer>().sortingOrder = 12;
                        }
                    }
                    #endregion
                }
            }
        }
        //拿起属性后的操作
        if (isMouseDown && _objectMove != null)
        {
            // ScreenToWorldPoint takes z as the distance from the camera. Adding farClipPlane
            // places the point at that depth, while x and y follow the pointer.
            _objectMove.transform.position = Camera.main.ScreenToWorldPoint(Input.mousePosition + new Vector3(0, 0, Camera.main.farClipPlane));
        }

    }
}
