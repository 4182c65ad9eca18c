/*
 * Runs a fifteen-round game. In each round a marker appears at a lotus's original scene spot, the
 * lotus slides into view and the player can drag it, and when a "lotus_matched" message arrives a
 * frog jumps along a path. Start caches the scene's lotus pairs and iTween paths, hides every
 * lotus, and plays an intro clip before the first round shows. Update turns mouse input into
 * picking and dragging the current round's lotus, and lotusMatch starts frog_skip. The shared
 * counter finishedLevel selects the current lotus and rises only in move_end, after a jump tween
 * completes. After round fifteen the frog leaves along a last path, and a game-over prefab enables
 * next and replay buttons.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Frog_Game : MonoBehaviour
{
    #region private properties
    private GameObject lotus_1;
    private GameObject lotus_2;
    private GameObject lotus_3;
    private GameObject lotus_4;
    private GameObject lotus_5;
    private GameObject lotus_6;
    private GameObject lotus_7;
    private GameObject lotus_8;
    private GameObject lotus_9;
    private GameObject lotus_10;
    private GameObject lotus_11;
    private GameObject lotus_12;
    private GameObject lotus_13;
    private GameObject lotus_14;
    private GameObject lotus_15;
    private GameObject lotus_1_1;
    private GameObject lotus_2_1;
    private GameObject lotus_3_1;
    private GameObject lotus_4_1;
    private GameObject lotus_5_1;
    private GameObject lotus_6_1;
    private GameObject lotus_7_1;
    private GameObject lotus_8_1;
    private GameObject lotus_9_1;
    private GameObject lotus_10_1;
    private GameObject lotus_11_1;
    private GameObject lotus_12_1;
    private GameObject lotus_13_1;
    private GameObject lotus_14_1;
    private GameObject lotus_15_1;

    /// <summary>
    /// Marker objects named lotus_N_1, with lotus N at index N-1. initLotus places each one on its
    /// lotus's original scene position, and showLotusBg shows it when that lotus's round starts.
    /// </summary>
    private List<GameObject> lotus_1_List;
    /// <summary>
    /// Draggable lotus objects named lotus_N, with lotus N at index N-1. finishedLevel indexes this
    /// list to choose the current round's lotus.
    /// </summary>
    private List<GameObject> lotus_List;

    /// <summary>
    /// Holds paths 0 through 14 in order and is filled in Start; the jumps in frog_skip read the
    /// m_path fields directly.
    /// </summary>
    private List<Vector3[]> path_List;

    /// <summary>
    /// The resting frog and the jumping frog swap by scale. move_end copies the jumper's landing
    /// position back to the resting frog, so the two stay in step.
    /// </summary>
    private GameObject m_frog;
    private GameObject m_frog_skip;
    /// <summary>
    /// m_path_0 to m_path_14 are the jumps for rounds 1 to 15, and m_path_15 is the exit path used
    /// by game_ending.
    /// </summary>
    private Vector3[] m_path_0;
    private Vector3[] m_path_1;
    private Vector3[] m_path_2;
    private Vector3[] m_path_3;
    private Vector3[] m_path_4;
    private Vector3[] m_path_5;
    private Vector3[] m_path_6;
    private Vector3[] m_path_7;
    private Vector3[] m_path_8;
    private Vector3[] m_path_9;
    private Vector3[] m_path_10;
    private Vector3[] m_path_11;
    private Vector3[] m_path_12;
    private Vector3[] m_path_13;
    private Vector3[] m_path_14;
    private Vector3[] m_path_15;
    private Vector3[] m_qiqiupath_1;
    private Vector3[] m_qiqiupath_2;

    /// <summary>
    /// Count of completed rounds, from 0 to 15. It is also the index of the current round in both
    /// lotus lists, and only move_end raises it.
    /// </summary>
    private int finishedLevel;
    #endregion
    #region public properties
    public ParticleSystem num_ps;
    /// <summary>
    /// Particle system of the lotus being held. Update reassigns it from the lotus's touch_effect
    /// child on each pick, and stops, clears and nulls it on release.
    /// </summary>
    public ParticleSystem lotus_ps;
    #endregion
    #region delegates implementation
    /// <summary>
    /// isMouseDown stays true while the button is held. isTouched is set on the same press but is
    /// cleared as soon as a lotus is picked, so the pick raycast runs only until something valid is
    /// hit.
    /// </summary>
    private bool isMouseDown;
    private bool isTouched;
    /// <summary>
    /// The lotus currently being dragged, or null. It is cleared on release, when a match message
    /// arrives and after each jump.
    /// </summary>
    private GameObject MoveObject;
    /// <summary>
    /// World position of the pointer on the previous held frame. Vector3.zero means there is no
    /// earlier sample, so the drag step doesn't move the lotus.
    /// </summary>
    private Vector3 lastMousePosition;
    /// <summary>
    /// frog_skip sets the flag for its round. Once a flag is set, a hit on that lotus name can no
    /// longer start a pick in Update.
    /// </summary>
    private bool lotus_1_finished;
    private bool lotus_2_finished;
    private bool lotus_3_finished;
    private bool lotus_4_finished;
    private bool lotus_5_finished;
    private bool lotus_6_finished;
    private bool lotus_7_finished;
    private bool lotus_8_finished;
    private bool lotus_9_finished;
    private bool lotus_10_finished;
    private bool lotus_11_finished;
    private bool lotus_12_finished;
    private bool lotus_13_finished;
    private bool lotus_14_finished;
    private bool lotus_15_finished;
    #endregion
    #region frog_game audio

    public AudioSource audioPlayer;
    public AudioClip au_bg;
    public AudioClip au_frog_skip;
    public AudioClip au_frog_voice;
    public AudioClip au_game_begin;
    #endregion

    #region GameOver
    /// <summary>
    /// Prefab that showGameOver spawns at the origin.
    /// </summary>
    public GameObject _gameOver;

    /// <summary>
    /// Becomes true five seconds after the game-over prefab appears, which enables the next and
    /// replay buttons in Update. The first button hit clears it, so the scene load starts once.
    /// </summary>
    private bool _endEnable;
    /// <summary>
    /// Name of the object dragged on the last frame. When it differs from MoveObject, the frame
    /// only records the name, so no jump is made from a pointer position sampled before the pick.
    /// </summary>
    private string _lastMoveName;
    #endregion

    /// <summary>
    /// Static flag that blocks both dragging and the snap-back on release while it is true; in this
    /// class it is only cleared, in resetFrogMove.
    /// </summary>
    public static bool isMatched = false;

    #region Life_Cycle_Start
    void Start()
    {
		// The listener is added before any round starts and is removed again in OnDestroy.
		Messenger<int>.AddListener ("lotus_matched", lotusMatch);
        finishedLevel = 0;

        lotus_1_List = new List<GameObject>();
        lotus_List = new List<GameObject>();
        path_List = new List<Vector3[]>();
        
        // Paths are looked up by name from the scene's iTweenPath objects. m_path_0 must be loaded
        // before initFrog runs, because initFrog places the frog on its first point.
        m_path_0 = iTweenPath.GetPath("frog_path_0");
        m_path_1 = iTweenPath.GetPath("frog_path_1");
        m_path_2 = iTweenPath.GetPath("frog_path_2");
        m_path_3 = iTweenPath.GetPath("frog_path_3");
        m_path_4 = iTweenPath.GetPath("frog_path_4");
        m_path_5 = iTweenPath.GetPath("frog_path_5");
        m_path_6 = iTweenPath.GetPath("frog_path_6");
        m_path_7 = iTweenPath.GetPath("frog_path_7");
        m_path_8 = iTweenPath.GetPath("frog_path_8");
        m_path_9 = iTweenPath.GetPath("frog_path_9");
        m_path_10 = iTweenPath.GetPath("frog_path_10");
        m_path_11 = iTweenPath.GetPath("frog_path_11");
        m_path_12 = iTweenPath.GetPath("frog_path_12");
        m_path_13 = iTweenPath.GetPath("frog_path_13");
        m_path_14 = iTweenPath.GetPath("frog_path_14");
        m_path_15 = iTweenPath.GetPath("frog_path_15");
        

        path_List.Add(m_path_0);
        path_List.Add(m_path_1);
        path_List.Add(m_path_2);
        path_List.Add(m_path_3);
        path_List.Add(m_path_4);
        path_List.Add(m_path_5);
        path_List.Add(m_path_6);
        path_List.Add(m_path_7);
        path_List.Add(m_path_8);
        path_List.Add(m_path_9);
        path_List.Add(m_path_10);
        path_List.Add(m_path_11);
        path_List.Add(m_path_12);
        path_List.Add(m_path_13);
        path_List.Add(m_path_14);
        
        // initLotus must fill both lists before GameStart, because its first round indexes them at
        // finishedLevel 0.
        initLotus();
        initFrog();
        StartCoroutine(GameStart());

        // The background music loops on audioPlayer. The intro and frog clips play through
        // PlayClipAtPoint, so they don't replace it.
        PlayCustomAudio(au_bg, true);
    }
    void OnDestroy()
	{
	  	// Removing the listener keeps a later lotus_matched message from reaching this destroyed
	  	// component.
	  	Messenger<int>.RemoveListener("lotus_matched", lotusMatch);
	}
    #endregion
    #region Custom Function
    void showNumPS(int num)
    {
    }

	/// <summary>
	/// 收到消息通知，荷叶与青蛙配套
	/// </summary>
	/// <param name="_index">索引</param>
	private void lotusMatch(int _index)
	{
		// Dropping the held lotus stops Update from dragging it or snapping it back while the frog
		// jumps. The message index counts from zero and frog_skip's cases count from one, so index
		// 0 runs case 1 with path 0.
		MoveObject = null;
        StartCoroutine(frog_skip(_index + 1));
	}

    #region 游戏开始
    IEnumerator GameStart()
    {
        // The intro clip plays at a fixed point, and the coroutine waits for its full length, so
        // the first lotus appears only after the intro ends.
        AudioSource.PlayClipAtPoint(au_game_begin, new Vector3(0, 0, -10f), 1f);
        yield return new WaitForSeconds(au_game_begin.length);
        showLotusBg();
        yield return null;
    }
    void showLotusBg()
    {
        // Shows the marker for the current round at full scale, then starts showLotus for the
        // lotus itself. GameStart calls this for round 0, and newStart calls it for later rounds.
        lotus_1_List[finishedLevel].transform.localScale = new Vector3(1f, 1f, 1f);
        StartCoroutine(showLotus());
    }

    #endregion
    #region 显示荷花
    IEnumerator showLotus()
    {
        lotus_List[finishedLevel].transform.localScale = new Vector3(1f, 1f, 1f);
        // Slides the lotus from its parked position (0, -4, 0) to a rest point one third across
        // and one eighth up the screen, ten units in front of the camera. With integer division, a
        // 1920 by 1080 screen gives the screen point (690, 135). Update's release branch sends a
        // dropped lotus back to this same point.
        iTween.MoveTo(lotus_List[finishedLevel], Camera.main.ScreenToWorldPoint(new Vector3(Screen.width / 3 + 50, Screen.height / 8, 10)), 1f);

        yield return new WaitForSeconds(1f);
        StartCoroutine(showAudio());
    }

    IEnumerator showAudio()
    {
        yield return new WaitForSeconds(1f);
    }
    #endregion

    #region 初始化荷花青蛙
    void initLotus()
    {
        // i runs from 1 to 15, so list index i-1 holds lotus i and its marker.
        for (int i = 1; i < 16; i++)
        {
            string str = "lotus_" + i;
            string str_1 = "lotus_" + i + "_1";
            lotus_List.Add(GameObject.Find(str));
            lotus_1_List.Add(GameObject.Find(str_1));
            // The marker must copy the lotus's position before the lotus is moved below; otherwise
            // it would sit on the parked spot instead of the original one.
            GameObject.Find(str_1).transform.position = GameObject.Find(str).transform.position;
            // Both objects stay hidden at zero scale until their round starts, and the lotus waits
            // at (0, -4, 0) for showLotus.
            GameObject.Find(str).transform.localScale = Vector3.zero;
            GameObject.Find(str_1).transform.localScale = Vector3.zero;
            GameObject.Find(str).transform.position = new Vector3(0, -4, 0);
        }
    }

    void initFrog()
    {
        m_frog = GameObject.Find("frog_normal");
        m_frog_skip = GameObject.Find("frog_skip");
        // The jumping frog waits, hidden, on the resting frog's spot, which is the first point of
        // path 0.
        m_frog.transform.position = m_path_0[0];
        m_frog_skip.transform.position = m_frog.transform.position;
        // Vector2.zero converts to a zero Vector3, so the jumping frog is hidden.
        m_frog_skip.transform.localScale = Vector2.zero;
    }
    #endregion

    #region 青蛙跳动
    IEnumerator frog_skip(int num)
    {
        // Each case from 1 to 15 does the same steps with its own flag and path num-1. It swaps in
        // the jumping frog, tweens it along the path for one second, and plays the croak after
        // that second. Any other value of num matches no case, and nothing happens.
        switch (num)
        {
            case 1:
                AudioSource.PlayClipAtPoint(au_frog_skip, new Vector3(0, 0, -10f), 1f);
                lotus_1_finished = true;
                m_frog_skip.transform.localScale = new Vector3(1f, 1f, 1f);
                m_frog.transform.localScale = Vector3.zero;
                Hashtable args_0 = new Hashtable();
                args_0.Add("easeType", iTween.EaseType.easeInOutQuad);
                args_0.Add("time", 1f);
                args_0.Add("loopType", "none");
                args_0.Add("path", m_path_0);
                // iTween sends move_end to the object named by oncompletetarget, here the jumping
                // frog. So move_end below runs when this component is on that object.
                args_0.Add("oncomplete", "move_end");
                args_0.Add("oncompletetarget", m_frog_skip);
                iTween.MoveTo(m_frog_skip, args_0);
                // The one-second wait equals the tween time, so the croak sounds as the jump
                // lands.
                yield return new WaitForSeconds(1f);
                AudioSource.PlayClipAtPoint(au_frog_voice, new Vector3(0, 0, -10f), 1f);
                break;
            case 2:
                AudioSource.PlayClipAtPoint(au_frog_skip, new Vector3(0, 0, -10f), 1f);
                lotus_2_finished = true;
                m_frog_skip.transform.localScale = new Vector3(1f, 1f, 1f);
                m_frog.transform.localScale = Vector3.zero;
                Hashtable args_1 = new Hashtable();
                args_1.Add("easeType", iTween.EaseType.easeInOutQuad);
                args_1.Add("time", 1f);
                args_1.Add("loopType", "none");
                args_1.Add("path", m_path_1);
                args_1.Add("oncomplete", "move_end");
                args_1.Add("oncompletetarget", m_frog_skip);
                iTween.MoveTo(m_frog_skip, args_1);
                yield return new WaitForSeconds(1f);
                AudioSource.PlayClipAtPoint(au_frog_voice, new Vector3(0, 0, -10f), 1f);
                break;
            case 3:
                AudioSource.PlayClipAtPoint(au_frog_skip, new Vector3(0, 0, -10f), 1f);
                lotus_3_finished = true;
                m_frog_skip.transform.localScale = new Vector3(1f, 1f, 1f);
                m_frog.transform.localScale = Vector3.zero;
                Hashtable args_2 = new Hashtable();
                args_2.Add("easeType", iTween.EaseType.easeInOutQuad);
                args_2.Add("time", 1f);
                args_2.Add("loopType", "none");
                args_2.Add("path", m_path_2);
                args_2.Add("oncomplete", "move_end");
                args_2.Add("oncompletetarget", m_frog_skip);
                iTween.MoveTo(m_frog_skip, args_2);
                yield return new WaitForSeconds(1f);
                AudioSource.PlayClipAtPoint(au_frog_voice, new Vector3(0, 0, -10f), 1f);
                break;
            case 4:
                AudioSource.PlayClipAtPoint(au_frog_skip, new Vector3(0, 0, -10f), 1f);
                lotus_4_finished = true;
                m_frog_skip.transform.localScale = new Vector3(1f, 1f, 1f);
                m_frog.transform.localScale = Vector3.zero;
                Hashtable args_3 = new Hashtable();
                args_3.Add("easeType", iTween.EaseType.easeInOutQuad);
                args_3.Add("time", 1f);
                args_3.Add("loopType", "none");
                args_3.Add("path", m_path_3);
                args_3.Add("oncomplete", "move_end");
                args_3.Add("oncompletetarget", m_frog_skip);
                iTween.MoveTo(m_frog_skip, args_3);
                yield return new WaitForSeconds(1f);
                AudioSource.PlayClipAtPoint(au_frog_voice, new Vector3(0, 0, -10f), 1f);
                break;
            case 5:
                AudioSource.PlayClipAtPoint(au_frog_skip, new Vector3(0, 0, -10f), 1f);
                lotus_5_finished = true;
                m_frog_skip.transform.localScale = new Vector3(1f, 1f, 1f);
                m_frog.transform.localScale = Vector3.zero;
                Hashtable args_4 = new Hashtable();
                args_4.Add("easeType", iTween.EaseType.easeInOutQuad);
                args_4.Add("time", 1f);
                args_4.Add("loopType", "none");
                args_4.Add("path", m_path_4);
                args_4.Add("oncomplete", "move_end");
                args_4.Add("oncompletetarget", m_frog_skip);
                iTween.MoveTo(m_frog_skip, args_4);
                yield return new WaitForSeconds(1f);
                AudioSource.PlayClipAtPoint(au_frog_voice, new Vector3(0, 0, -10f), 1f);
                break;
            case 6:
                AudioSource.PlayClipAtPoint(au_frog_skip, new Vector3(0, 0, -10f), 1f);
                lotus_6_finished = true;
                m_frog_skip.transform.localScale = new Vector3(1f, 1f, 1f);
                m_frog.transform.localScale = Vector3.zero;
                Hashtable args_5 = new Hashtable();
                args_5.Add("easeType", iTween.EaseType.easeInOutQuad);
                args_5.Add("time", 1f);
                args_5.Add("loopType", "none");
                args_5.Add("path", m_path_5);
                args_5.Add("oncomplete", "move_end");
                args_5.Add("oncompletetarget", m_frog_skip);
                iTween.MoveTo(m_frog_skip, args_5);
                yield return new WaitForSeconds(1f);
                AudioSource.PlayClipAtPoint(au_frog_voice, new Vector3(0, 0, -10f), 1f);
                break;
            case 7:
                AudioSource.PlayClipAtPoint(au_frog_skip, new Vector3(0, 0, -10f), 1f);
                lotus_7_finished = true;
                m_frog_skip.transform.localScale = new Vector3(1f, 1f, 1f);
                m_frog.transform.localScale = Vector3.zero;
                Hashtable args_6 = new Hashtable();
                args_6.Add("easeType", iTween.EaseType.easeInOutQuad);
                args_6.Add("time", 1f);
                args_6.Add("loopType", "none");
                args_6.Add("path", m_path_6);
                args_6.Add("oncomplete", "move_end");
                args_6.Add("oncompletetarget", m_frog_skip);
                iTween.MoveTo(m_frog_skip, args_6);
                yield return new WaitForSeconds(1f);
                AudioSource.PlayClipAtPoint(au_frog_voice, new Vector3(0, 0, -10f), 1f);
                break;
            case 8:
                AudioSource.PlayClipAtPoint(au_frog_skip, new Vector3(0, 0, -10f), 1f);
                lotus_8_finished = true;
                m_frog_skip.transform.localScale = new Vector3(1f, 1f, 1f);
                m_frog.transform.localScale = Vector3.zero;
                Hashtable args_7 = new Hashtable();
                args_7.Add("easeType", iTween.EaseType.easeInOutQuad);
                args_7.Add("time", 1f);
                args_7.Add("loopType", "none");
                args_7.Add("path", m_path_7);
                args_7.Add("oncomplete", "move_end");
                args_7.Add("oncompletetarget", m_frog_skip);
                iTween.MoveTo(m_frog_skip, args_7);
                yield return new WaitForSeconds(1f);
                AudioSource.PlayClipAtPoint(au_frog_voice, new Vector3(0, 0, -10f), 1f);
                break;
            case 9:
                AudioSource.PlayClipAtPoint(au_frog_skip, new Vector3(0, 0, -10f), 1f);
                lotus_9_finished = true;
                m_frog_skip.transform.localScale = new Vector3(1f, 1f, 1f);
                m_frog.transform.localScale = Vector3.zero;
                Hashtable args_8 = new Hashtable();
                args_8.Add("easeType", iTween.EaseType.easeInOutQuad);
                args_8.Add("time", 1f);
                args_8.Add("loopType", "none");
                args_8.Add("path", m_path_8);
                args_8.Add("oncomplete", "move_end");
                args_8.Add("oncompletetarget", m_frog_skip);
                iTween.MoveTo(m_frog_skip, args_8);
                yield return new WaitForSeconds(1f);
                AudioSource.PlayClipAtPoint(au_frog_voice, new Vector3(0, 0, -10f), 1f);
                break;
            case 10:
                AudioSource.PlayClipAtPoint(au_frog_skip, new Vector3(0, 0, -10f), 1f);
                lotus_10_finished = true;
                m_frog_skip.transform.localScale = new Vector3(1f, 1f, 1f);
                m_frog.transform.localScale = Vector3.zero;
                Hashtable args_9 = new Hashtable();
                args_9.Add("easeType", iTween.EaseType.easeInOutQuad);
                args_9.Add("time", 1f);
                args_9.Add("loopType", "none");
                args_9.Add("path", m_path_9);
                args_9.Add("oncomplete", "move_end");
                args_9.Add("oncompletetarget", m_frog_skip);
                iTween.MoveTo(m_frog_skip, args_9);
                yield return new WaitForSeconds(1f);
                AudioSource.PlayClipAtPoint(au_frog_voice, new Vector3(0, 0, -10f), 1f);
                break;
            case 11:
                AudioSource.PlayClipAtPoint(au_frog_skip, new Vector3(0, 0, -10f), 1f);
                lotus_11_finished = true;
                m_frog_skip.transform.localScale = new Vector3(1f, 1f, 1f);
                m_frog.transform.localScale = Vector3.zero;
                Hashtable args_10 = new Hashtable();
                args_10.Add("easeType", iTween.EaseType.easeInOutQuad);
                args_10.Add("time", 1f);
                args_10.Add("loopType", "none");
                args_10.Add("path", m_path_10);
                args_10.Add("oncomplete", "move_end");
                args_10.Add("oncompletetarget", m_frog_skip);
                iTween.MoveTo(m_frog_skip, args_10);
                yield return new WaitForSeconds(1f);
                AudioSource.PlayClipAtPoint(au_frog_voice, new Vector3(0, 0, -10f), 1f);
                break;
            case 12:
                AudioSource.PlayClipAtPoint(au_frog_skip, new Vector3(0, 0, -10f), 1f);
                lotus_12_finished = true;
                m_frog_skip.transform.localScale = new Vector3(1f, 1f, 1f);
                m_frog.transform.localScale = Vector3.zero;
                Hashtable args_11 = new Hashtable();
                args_11.Add("easeType", iTween.EaseType.easeInOutQuad);
                args_11.Add("time", 1f);
                args_11.Add("loopType", "none");
                args_11.Add("path", m_path_11);
                args_11.Add("oncomplete", "move_end");
                args_11.Add("oncompletetarget", m_frog_skip);
                iTween.MoveTo(m_frog_skip, args_11);
                yield return new WaitForSeconds(1f);
                AudioSource.PlayClipAtPoint(au_frog_voice, new Vector3(0, 0, -10f), 1f);
                break;
            case 13:
                AudioSource.PlayClipAtPoint(au_frog_skip, new Vector3(0, 0, -10f), 1f);
                lotus_13_finished = true;
                m_frog_skip.transform.localScale = new Vector3(1f, 1f, 1f);
                m_frog.transform.localScale = Vector3.zero;
                Hashtable args_12 = new Hashtable();
                args_12.Add("easeType", iTween.EaseType.easeInOutQuad);
                args_12.Add("time", 1f);
                args_12.Add("loopType", "none");
                args_12.Add("path", m_path_12);
                args_12.Add("oncomplete", "move_end");
                args_12.Add("oncompletetarget", m_frog_skip);
                iTween.MoveTo(m_frog_skip, args_12);
                yield return new WaitForSeconds(1f);
                AudioSource.PlayClipAtPoint(au_frog_voice, new Vector3(0, 0, -10f), 1f);
                break;
            case 14:
                AudioSource.PlayClipAtPoint(au_frog_skip, new Vector3(0, 0, -10f), 1f);
                lotus_14_finished = true;
                m_frog_skip.transform.localScale = new Vector3(1f, 1f, 1f);
                m_frog.transform.localScale = Vector3.zero;
                Hashtable args_13 = new Hashtable();
                args_13.Add("easeType", iTween.EaseType.easeInOutQuad);
                args_13.Add("time", 1f);
                args_13.Add("loopType", "none");
                args_13.Add("path", m_path_13);
                args_13.Add("oncomplete", "move_end");
                args_13.Add("oncompletetarget", m_frog_skip);
                iTween.MoveTo(m_frog_skip, args_13);
                yield return new WaitForSeconds(1f);
                AudioSource.PlayClipAtPoint(au_frog_voice, new Vector3(0, 0, -10f), 1f);
                break;
            case 15:
                AudioSource.PlayClipAtPoint(au_frog_skip, new Vector3(0, 0, -10f), 1f);
                lotus_15_finished = true;
                m_frog_skip.transform.localScale = new Vector3(1f, 1f, 1f);
                m_frog.transform.localScale = Vector3.zero;
                Hashtable args_14 = new Hashtable();
                args_14.Add("easeType", iTween.EaseType.easeInOutQuad);
                args_14.Add("time", 1f);
                args_14.Add("loopType", "none");
                args_14.Add("path", m_path_14);
                args_14.Add("oncomplete", "move_end");
                args_14.Add("oncompletetarget", m_frog_skip);
                iTween.MoveTo(m_frog_skip, args_14);
                yield return new WaitForSeconds(1f);
                AudioSource.PlayClipAtPoint(au_frog_voice, new Vector3(0, 0, -10f), 1f);
                break;
        }
        yield return null;
    }
    #endregion

    
    
    /// <summary>
    /// Ends a jump. It puts the resting frog where the jumper landed, swaps the two back, and
    /// counts the round as done. Raising finishedLevel here, not in frog_skip, keeps it on the
    /// jumping round until the jump completes.
    /// </summary>
    void move_end()
    {
        m_frog.transform.position = m_frog_skip.transform.position;
        m_frog_skip.transform.localScale = Vector2.zero;
        m_frog.transform.localScale = new Vector3(1f, 1f, 1f);
        finishedLevel++;
        StartCoroutine(resetFrogMove());
    }

    IEnumerator resetFrogMove()
    {
        // After a 3.5 second pause, the drag state and isMatched are cleared, and finishedLevel
        // picks the next step. Values from 1 to 14 start another round, and 15 starts the ending.
        // For example, after the fifteenth jump finishedLevel is 15, so game_ending runs.
        yield return new WaitForSeconds(3.5f);
        MoveObject = null;
        isMatched = false;
        if (finishedLevel < 15)
            StartCoroutine(newStart());
        else
            StartCoroutine(game_ending());
    }
    #region 游戏结束
    IEnumerator game_ending()
    {
        yield return new WaitForSeconds(3f);
        m_frog_skip.transform.localScale = new Vector3(1f, 1f, 1f);
        m_frog.transform.localScale = Vector3.zero;
        Hashtable args_0 = new Hashtable();
        args_0.Add("easeType", iTween.EaseType.easeInOutQuad);
        args_0.Add("time", 1.5f);
        args_0.Add("loopType", "none");
        // The exit jump takes 1.5 seconds along m_path_15, while a separate 3 second tween shrinks
        // the jumper to zero. So game_end is called before the shrink finishes.
        args_0.Add("path", m_path_15);
        args_0.Add("oncomplete", "game_end");
        args_0.Add("oncompletetarget", m_frog_skip);
        iTween.MoveTo(m_frog_skip, args_0);
        iTween.ScaleTo(m_frog_skip, new Vector3(0, 0, 0), 3f);
    }

    IEnumerator showGameOver()
    {
        // Stores 0 under the LearnLock key in PlayerPrefs before the game-over screen appears.
        PlayerPrefs.SetInt("LearnLock", 0);

        yield return new WaitForSeconds(1f);

        Instantiate(_gameOver, new Vector3(0, 0, 0), Quaternion.identity);

        // Button clicks are only honoured five seconds after the prefab is spawned.
        yield return new WaitForSeconds(5f);

        _endEnable = true;
    }

    /// <summary>
    /// Called through iTween's oncomplete at the end of the exit path, and starts the game-over
    /// sequence.
    /// </summary>
    void game_end()
    {
        StartCoroutine(showGameOver());
    }
    #endregion

    IEnumerator newStart()
    {
        // A 1.5 second gap, on top of resetFrogMove's 3.5 seconds, before the next round's marker
        // and lotus appear.
        yield return new WaitForSeconds(1.5f);
        showLotusBg();
    }

    #endregion
    #region Update
    /// <summary>
    /// Each frame handles, in order: press and release, picking, dragging, sampling the pointer,
    /// and the game-over buttons.
    /// </summary>
    void Update()
    {
        #region 交互设定
        // A press arms both picking and dragging, and a release undoes both.
        if (Input.GetMouseButtonDown(0))
        {
            isMouseDown = true;
            isTouched = true;
        }
        if (Input.GetMouseButtonUp(0))
        {
			// A lotus let go before a match returns in one second to the rest point used by
			// showLotus. Once isMatched is set, the lotus stays where it was dropped.
			if(MoveObject != null && isMatched == false)
			{
				iTween.MoveTo(MoveObject, Camera.main.ScreenToWorldPoint(new Vector3(Screen.width/3 + 50, Screen.height/8, 10)), 1f);
			}
            isMouseDown = false;
            isTouched = false;
            MoveObject = null;
            lastMousePosition = Vector3.zero;
            _lastMoveName = string.Empty;
            // The touch effect is stopped and its particles cleared. Because the field is nulled,
            // the next pick must look the effect up again.
            if (lotus_ps != null)
            {
                lotus_ps.Stop();
                lotus_ps.Clear();
                lotus_ps = null;
            }
        }

        if (isTouched)
        {
            Vector3 pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);

            // A raycast with zero direction only tests colliders at the pointer itself, so it acts
            // as a 2D point pick. It repeats each frame the button is held until a pick succeeds,
            // so dragging onto a lotus also picks it.
            if (Physics2D.Raycast(pos, Vector2.zero).collider != null)
            {
                string hitName = Physics2D.Raycast(pos, Vector2.zero).collider.gameObject.name;
                // Every branch picks lotus_List[finishedLevel], the current round's lotus,
                // whichever unfinished lotus name was hit; the name only decides whether a pick
                // happens. The held lotus gets a new sorting order, and its touch_effect child
                // starts playing.
                if (hitName == "lotus_1" && !lotus_1_finished)
                {
                    isTouched = false;
                    MoveObject = lotus_List[finishedLevel];
                    MoveObject.GetComponent<SpriteRenderer>().sortingOrder = 15;
                    lotus_ps = lotus_List[finishedLevel].transform.Find("touch_effect").gameObject.GetComponent<ParticleSystem>();
                    lotus_ps.Play();
                }
                else if (hitName == "lotus_2" && !lotus_2_finished)
                {
                    isTouched = false;
                    MoveObject = lotus_List[finishedLevel];
                    MoveObject.GetComponent<SpriteRenderer>().sortingOrder = 15;
                    lotus_ps = lotus_List[finishedLevel].transform.Find("touch_effect").gameObject.GetComponent<ParticleSystem>();
                    lotus_ps.Play();
                }
                else if (hitName == "lotus_3" && !lotus_3_finished)
                {
                    isTouched = false;
                    MoveObject = lotus_List[finishedLevel];
                    MoveObject.GetComponent<SpriteRenderer>().sortingOrder = 15;
                    lotus_ps = lotus_List[finishedLevel].transform.Find("touch_effect").gameObject.GetComponent<ParticleSystem>();
                    lotus_ps.Play();
                }
                else if (hitName == "lotus_4" && !lotus_4_finished)
                {
                    isTouched = false;
                    MoveObject = lotus_List[finishedLevel];
                    MoveObject.GetComponent<SpriteRenderer>().sortingOrder = 15;
                    lotus_ps = lotus_List[finishedLevel].transform.Find("touch_effect").gameObject.GetComponent<ParticleSystem>();
                    lotus_ps.Play();
                }
                else if (hitName == "lotus_5" && !lotus_5_finished)
                {
                    isTouched = false;
                    MoveObject = lotus_List[finishedLevel];
                    MoveObject.GetComponent<SpriteRenderer>().sortingOrder = 15;
                    lotus_ps = lotus_List[finishedLevel].transform.Find("touch_effect").gameObject.GetComponent<ParticleSystem>();
                    lotus_ps.Play();
                }
                else if (hitName == "lotus_6" && !lotus_6_finished)
                {
                    isTouched = false;
                    MoveObject = lotus_List[finishedLevel];
                    MoveObject.GetComponent<SpriteRenderer>().sortingOrder = 15;
                    lotus_ps = lotus_List[finishedLevel].transform.Find("touch_effect").gameObject.GetComponent<ParticleSystem>();
                    lotus_ps.Play();
                }
                else if (hitName == "lotus_7" && !lotus_7_finished)
                {
                    isTouched = false;
                    MoveObject = lotus_List[finishedLevel];
                    MoveObject.GetComponent<SpriteRenderer>().sortingOrder = 15;
                    lotus_ps = lotus_List[finishedLevel].transform.Find("touch_effect").gameObject.GetComponent<ParticleSystem>();
                    lotus_ps.Play();
                }
                else if (hitName == "lotus_8" && !lotus_8_finished)
                {
                    isTouched = false;
                    MoveObject = lotus_List[finishedLevel];
                    MoveObject.GetComponent<SpriteRenderer>().sortingOrder = 5;
                    lotus_ps = lotus_List[finishedLevel].transform.Find("touch_effect").gameObject.GetComponent<ParticleSystem>();
                    lotus_ps.Play();
                }
                else if (hitName == "lotus_9" && !lotus_9_finished)
                {
                    isTouched = false;
                    MoveObject = lotus_List[finishedLevel];
                    MoveObject.GetComponent<SpriteRenderer>().sortingOrder = 15;
                    lotus_ps = lotus_List[finishedLevel].transform.Find("touch_effect").gameObject.GetComponent<ParticleSystem>();
                    lotus_ps.Play();
                }
                else if (hitName == "lotus_10" && !lotus_10_finished)
                {
                    isTouched = false;
                    MoveObject = lotus_List[finishedLevel];
                    MoveObject.GetComponent<SpriteRenderer>().sortingOrder = 5;
                    lotus_ps = lotus_List[finishedLevel].transform.Find("touch_effect").gameObject.GetComponent<ParticleSystem>();
                    lotus_ps.Play();
                }
                else if (hitName == "lotus_11" && !lotus_11_finished)
                {
                    isTouched = false;
                    MoveObject = lotus_List[finishedLevel];
                    MoveObject.GetComponent<SpriteRenderer>().sortingOrder = 15;
                    lotus_ps = lotus_List[finishedLevel].transform.Find("touch_effect").gameObject.GetComponent<ParticleSystem>();
                    lotus_ps.Play();
                }
                else if (hitName == "lotus_12" && !lotus_12_finished)
                {
                    isTouched = false;
                    MoveObject = lotus_List[finishedLevel];
                    MoveObject.GetComponent<SpriteRenderer>().sortingOrder = 15;
                    lotus_ps = lotus_List[finishedLevel].transform.Find("touch_effect").gameObject.GetComponent<ParticleSystem>();
                    lotus_ps.Play();
                }
                else if (hitName == "lotus_13" && !lotus_13_finished)
                {
                    isTouched = false;
                    MoveObject = lotus_List[finishedLevel];
                    MoveObject.GetComponent<SpriteRenderer>().sortingOrder = 15;
                    lotus_ps = lotus_List[finishedLevel].transform.Find("touch_effect").gameObject.GetComponent<ParticleSystem>();
                    lotus_ps.Play();
                }
                else if (hitName == "lotus_14" && !lotus_14_finished)
                {
                    isTouched = false;
                    MoveObject = lotus_List[finishedLevel];
                    MoveObject.GetComponent<SpriteRenderer>().sortingOrder = 15;
                    lotus_ps = lotus_List[finishedLevel].transform.Find("touch_effect").gameObject.GetComponent<ParticleSystem>();
                    lotus_ps.Play();
                }
                else if (hitName == "lotus_15" && !lotus_15_finished)
                {
                    isTouched = false;
                    MoveObject = lotus_List[finishedLevel];
                    MoveObject.GetComponent<SpriteRenderer>().sortingOrder = 15;
                    lotus_ps = lotus_List[finishedLevel].transform.Find("touch_effect").gameObject.GetComponent<ParticleSystem>();
                    lotus_ps.Play();
                }
            }
        }
        #endregion
        #region Drag
        // Dragging moves the lotus by the pointer's world-space change since the last frame. For
        // example, a last sample of (1, 2, z) and a current one of (1.5, 2, z) add (0.5, 0, 0) to
        // the lotus's position.
        if (isMouseDown && MoveObject != null && isMatched == false)
        {
            if (_lastMoveName == MoveObject.name)
            {
                if (lastMousePosition != Vector3.zero)
                {
                    Vector3 moveDelta = Camera.main.ScreenToWorldPoint(Input.mousePosition) - lastMousePosition;
                    MoveObject.transform.position += moveDelta;
                }
            }
            else
            {
                _lastMoveName = MoveObject.name;
            }
           
        }
        #endregion

        //记录上一次移动位置
        if (isMouseDown)
        {
            // The pointer is sampled after the drag step, so the next frame's delta spans exactly
            // one frame.
            lastMousePosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        }

        #region 游戏结束点击失效
        // Reached only after showGameOver. A hit on game_next or game_replay stores a scene name
        // in CommonData and loads the Loading scene. _endEnable is cleared at once, so holding the
        // button doesn't start a second load.
        if (_endEnable && isMouseDown)
        {
            Vector3 pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);

            if (Physics2D.Raycast(pos, Vector2.zero).collider != null)
            {
                string hitName = Physics2D.Raycast(pos, Vector2.zero).collider.gameObject.name;
                if (hitName == "game_next")
                {
                    _endEnable = false;
                    CommonData.curGameName = "Fish_Scene";
                    UnityEngine.SceneManagement.SceneManager.LoadScene("Loading");
                }
                else if (hitName == "game_replay")
                {
                    _endEnable = false;
                    CommonData.curGameName = "Frog_Scene";
                    UnityEngine.SceneManagement.SceneManager.LoadScene("Loading");
                }
            }
        }
        #endregion
    }
    #endregion

#region 声音播放
    void PlayCustomAudio(AudioClip clip, bool isLoop)
    {
        // Loop and volume are set after Play on the same source, so they apply to the clip already
        // playing. Volume is fixed at half.
        this.audioPlayer.clip = clip;
        this.audioPlayer.Play();
        this.audioPlayer.loop = isLoop;
        this.audioPlayer.volume = 0.5f;
    }
#endregion
}
