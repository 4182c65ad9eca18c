/*
 * Runs a fishing mini-game in which each caught fish is reeled in, dropped into a bucket and shown
 * on a named card, until all ten kinds have been collected. A catch comes in as a "fish_get"
 * message to fishGet, which locks out further catches through _fishFull and starts the angler
 * animation. When that animation completes, a chain of coroutines runs in a fixed order: aim the
 * hook, cast the line, turn the fish, reel it in, drop it in the bucket, show the card and then
 * play its voice clips. The coroutines share _fishObject, _fishType, _direction and hook_angles,
 * and Update draws the line from those objects while the cast or reel flags are set. After the
 * voices finish, _fishFull is cleared; once all ten finished flags are set, the game-over prefab
 * appears and its next and replay buttons become clickable.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DragonBones;
using UnityEngine.SceneManagement;

public class LeLe_Fish_Game : MonoBehaviour {
    private int maxPointCount = 2;
    private GameObject _fishObject;
    private GameObject fish_hook, hook_point;
    private Rigidbody2D fish_hook_rigidBody;
    /// <summary>
    /// Hook position captured in Start; fish_rotation puts the hook back here after each cast.
    /// </summary>
    private Vector3 hookPosition;
    /// <summary>
    /// Hook angle in degrees, written by cal_hook_angle and read later by fish_rotation, so a cast
    /// must always be aimed before the fish is turned.
    /// </summary>
    private float hook_angles;
    /// <summary>
    /// While either flag is set, Update redraws the line each frame: to the hook while casting, to
    /// the caught fish while reeling.
    /// </summary>
    private bool hook_move_enable, fish_move_enable;
    private bool isMouseDown;
    private LineRenderer drawLineRenderer;
    private UnityArmatureComponent lele_fish;
    private UnityArmatureComponent fish_tong;

    private List<Vector3[]> pathList;
    private Vector3[] pathToTong;

    public ParticleSystem fish_touch_ps;
    public GameObject fish_card;
    public ParticleSystem fish_card_ps;
    GameObject m_bt_clownfish, m_bt_crab, m_bt_eel, m_bt_filefish, m_bt_hippocampus, m_bt_jellyfish, m_bt_spotfish, m_bt_squid,
        m_bt_startfish, m_bt_tropicalfish;

    GameObject m_bt_clownfish_1, m_bt_crab_1, m_bt_eel_1, m_bt_filefish_1, m_bt_hippocampus_1, m_bt_jellyfish_1, m_bt_spotfish_1, m_bt_squid_1,
        m_bt_startfish_1, m_bt_tropicalfish_1;

    bool m_bt_clownfish_finished = false, m_bt_crab_finished = false, m_bt_eel_finished = false,
        m_bt_filefish_finished = false, m_bt_hippocampus_finished = false, m_bt_jellyfish_finished = false,
        m_bt_spotfish_finished = false, m_bt_squid_finished = false,
        m_bt_startfish_finished = false, m_bt_tropicalfish_finished = false;

    /// <summary>
    /// Busy flag: true from an accepted catch until the card voices end. While it is set, further
    /// catches are answered with "fish_wait".
    /// </summary>
    private bool _fishFull = false;
    private int _fishType, _direction;
    private Sprite texture2ds;
    private SpriteRenderer SpriteRender;
    public GameObject _gameOver;
    /// <summary>
    /// Left false until five seconds after the game-over prefab appears, so the next and replay
    /// buttons ignore clicks before then.
    /// </summary>
    private bool _touchEnable = false;

    public AudioSource audioPlayer;
    public AudioClip au_bg, au_begin, au_fish_touched, au_appear, au_drop_tong, au_drop_line;
    public AudioClip au_clownfish, au_clownfish_english,
        au_startfish, au_startfish_english,
        au_crab, au_crab_english,
        au_eel, au_eel_english,
        au_filefish, au_filefish_english,
        au_hippocampus, au_hippocampus_english,
        au_jellyfish, au_jellyfish_english,
        au_spotfish, au_spotfish_english,
        au_squid, au_squid_english,
        au_tropicalfish, au_tropicalfish_english;
    public AudioClip au_fish_game_begin;

	void Start () {
        CommonData.isFishingEnable = true;
        _fishFull = false; _touchEnable = false;
        // Catches come in only through this message; the matching RemoveListener is in OnDestroy.
        Messenger<FishObject>.AddListener("fish_get", fishGet);

        pathList = new List<Vector3[]>();

        hook_point = GameObject.Find("hook_point");
        fish_hook = GameObject.Find("nums_fish_hook");

        // A scale of zero hides the hook and its anchor until the cast begins.
        hook_point.transform.localScale = Vector3.zero;
        fish_hook.transform.localScale = Vector3.zero;

        GameObject.Find("FishPath").transform.localScale = Vector3.zero; //force fish to start rotate at the wright position
        fish_touch_ps = GameObject.Find("fish_touch_effect").GetComponent<ParticleSystem>();
        fish_touch_ps.gameObject.SetActive(false);
        lele_fish = GameObject.Find("lele_fishing").GetComponent<UnityArmatureComponent>();
        lele_fish.AddEventListener(EventObject.COMPLETE, leleFishAnimationEventHandler);
        lele_fish.animation.Play("1");
        // Waypoints for the fish's flight into the bucket, used in line_move_to_hook.
        pathToTong = iTweenPath.GetPath("fish_to_tong");
        hookPosition = fish_hook.transform.position;

        fish_tong = GameObject.Find("tong").GetComponent<UnityArmatureComponent>();
        fish_tong.animation.Play("1");

        // The card is looked up while it is still active, because GameObject.Find returns only
        // active objects. It is deactivated a few lines below, after its particle system and
        // SpriteRenderer have been fetched.
        fish_card = GameObject.Find("fish_card");
        fish_card_ps = fish_card.transform.Find("fish_card_effect").gameObject.GetComponent<ParticleSystem>();

        fish_card_ps.Stop();

        SpriteRender = GameObject.Find("fish_card").GetComponent<SpriteRenderer>();
        fish_card.SetActive(false);
        initBottomFish();
        initLineRender();

        // The background clip loops on the shared AudioSource, while one-shot sounds use
        // PlayClipAtPoint so they don't cut it off.
        PlayCustomAudio(au_bg, true);
        AudioSource.PlayClipAtPoint(au_fish_game_begin, new Vector3(0, 0, -10), 1f);
    }

    void OnDestroy()
    {
        // Removing the listener keeps later "fish_get" broadcasts from reaching this destroyed
        // component, for example after the scene reloads.
        Messenger<FishObject>.RemoveListener("fish_get", fishGet);
    }

    /// <summary>
    /// Hides the ten collection icons at scale zero; fish_Card_Show grows each one when its fish is
    /// caught. The "_1" counterparts stay visible and are moved onto the same positions, so each
    /// revealed icon covers its counterpart.
    /// </summary>
    void initBottomFish()
    {
        m_bt_clownfish = GameObject.Find("bt_clownfish");
        m_bt_clownfish.transform.localScale = new Vector3(0, 0,0);
        m_bt_crab = GameObject.Find("bt_Crab");
        m_bt_crab.transform.localScale = new Vector3(0, 0, 0);
        m_bt_eel = GameObject.Find("bt_eel");
        m_bt_eel.transform.localScale = new Vector3(0, 0, 0);
        m_bt_filefish = GameObject.Find("bt_filefish");
        m_bt_filefish.transform.localScale = new Vector3(0, 0, 0);
        m_bt_hippocampus = GameObject.Find("bt_Hippocampus");
        m_bt_hippocampus.transform.localScale = new Vector3(0, 0, 0);
        m_bt_jellyfish = GameObject.Find("bt_Jellyfish");
        m_bt_jellyfish.transform.localScale = new Vector3(0, 0, 0);
        m_bt_startfish = GameObject.Find("bt_Starfish");
        m_bt_startfish.transform.localScale = new Vector3(0, 0, 0);
        m_bt_tropicalfish = GameObject.Find("bt_tropicalFish");
        m_bt_tropicalfish.transform.localScale = new Vector3(0, 0, 0);
        m_bt_spotfish = GameObject.Find("bt_SpotFish");
        m_bt_spotfish.transform.localScale = new Vector3(0, 0, 0);
        m_bt_squid = GameObject.Find("bt_squid");
        m_bt_squid.transform.localScale = new Vector3(0, 0, 0);

        m_bt_clownfish_1 = GameObject.Find("bt_clownfish_1");
        m_bt_crab_1 = GameObject.Find("bt_Crab_1");
        m_bt_eel_1 = GameObject.Find("bt_eel_1");
        m_bt_filefish_1 = GameObject.Find("bt_filefish_1");
        m_bt_hippocampus_1 = GameObject.Find("bt_Hippocampus_1");
        m_bt_jellyfish_1 = GameObject.Find("bt_Jellyfish_1");
        m_bt_startfish_1 = GameObject.Find("bt_Starfish_1");
        m_bt_tropicalfish_1 = GameObject.Find("bt_tropicalFish_1");
        m_bt_spotfish_1 = GameObject.Find("bt_SpotFish_1");
        m_bt_squid_1 = GameObject.Find("bt_squid_1");

        m_bt_clownfish_1.transform.position = m_bt_clownfish.transform.position;
        m_bt_crab_1.transform.position = m_bt_crab.transform.position;
        m_bt_eel_1.transform.position = m_bt_eel.transform.position;
        m_bt_filefish_1.transform.position = m_bt_filefish.transform.position;
        m_bt_hippocampus_1.transform.position = m_bt_hippocampus.transform.position;
        m_bt_jellyfish_1.transform.position = m_bt_jellyfish.transform.position;
        m_bt_startfish_1.transform.position = m_bt_startfish.transform.position;
        m_bt_tropicalfish_1.transform.position = m_bt_tropicalfish.transform.position;
        m_bt_spotfish_1.transform.position = m_bt_spotfish.transform.position;
        m_bt_squid_1.transform.position = m_bt_squid.transform.position;
    }

    /// <summary>
    /// Accepts a catch only when no other is in progress. It records the fish's type and direction
    /// for the later steps, freezes the fish and plays the angler's animation "2", whose completion
    /// continues the sequence.
    /// </summary>
    void fishGet(FishObject _fish)
    {
        if (!_fishFull)
        {
            UnityArmatureComponent _fish_o = _fish.getFish().transform.Find("fish").GetComponent<UnityArmatureComponent>();

            _fishType = _fish.getType();
            _direction = _fish.getDirection();
            _fishFull = true;

            // Direction picks the hit animation: 0 plays "2", anything else plays "5". The sound
            // is the same either way.
            if (_fish.getDirection() == 0)
            {
                AudioSource.PlayClipAtPoint(au_fish_touched, new Vector3(0, 0, -10), 1f);
                _fish_o.animation.Play("2");
            }
            else
            {
                AudioSource.PlayClipAtPoint(au_fish_touched, new Vector3(0, 0, -10), 1f);
                _fish_o.animation.Play("5");
            }
            // Stopping the fish's tween keeps it in place, so the hook aimed at its fish_point in
            // hook_rotate still meets it.
            iTween.Stop(_fish.getFish());
            _fishObject = _fish.getFish();
            // Sorting order 5 draws the caught fish above other sprites while it is reeled in.
            _fish_o.sortingOrder = 5;
            fish_touch_ps.gameObject.SetActive(true);
            fish_touch_ps.gameObject.transform.position = _fishObject.transform.position;
            fish_touch_ps.Play();

            lele_fish.animation.Play("2");
        }
        else
        {
            // Busy: the fish's type is sent back on "fish_wait" and this catch is ignored.
            Messenger<int>.Broadcast("fish_wait", _fish.getType());
            return;
        }
    }

    /// <summary>
    /// Drives the angler's states: finishing "2" shows the hook and starts the cast, and finishing
    /// "4" (started in line_move_to_hook) returns to idle "1". Completions of other states are
    /// ignored.
    /// </summary>
    void leleFishAnimationEventHandler(string type, EventObject eventObject)
    {
        switch (type)
        {
            case EventObject.COMPLETE:
                if (eventObject.animationState.name == "2")
                {
                    fish_hook.transform.localScale = new Vector3(1, 1, 1);
                    lele_fish.animation.Play("3");
                    StartCoroutine(hook_rotate(_fishObject));
                }
                else if (eventObject.animationState.name == "4")
                {
                    lele_fish.animation.Play("1");
                }
                break;
        }
    }

    void initLineRender()
    {
        GameObject line = GameObject.Find("LineObject");

        drawLineRenderer = (LineRenderer)line.GetComponent("LineRenderer");
        // Starts with no vertices, so no line shows until Update fills it in during a cast.
        drawLineRenderer.SetVertexCount(0);
    }
    /// <summary>
    /// Aims the hook by turning it about hook_point toward the fish, then casts. The half-second
    /// wait matches the 0.5 s rotation, so the hook only moves after it has turned.
    /// </summary>
    IEnumerator hook_rotate(GameObject _fish)
    {
        float angle = cal_hook_angle(fish_hook.transform.position, _fish.transform.Find("fish_point").gameObject.transform.position);
        Jalrorio_RotateAround.RotateAround(fish_hook, hook_point.transform.position, angle, 0.5f);

        yield return new WaitForSeconds(0.5f);
        StartCoroutine(line_move_to_fish(_fish));
    }

    void fish_with_hook(int type)
    {
    }

    /// <summary>
    /// Turns the fish about its own fish_point so it hangs from the line, using the angle stored at
    /// aim time. For example, with hook_angles 0, direction 0 turns the fish by -90 and the other
    /// direction by 0. It then puts the hook back at its saved position and rotation, hidden,
    /// before reeling.
    /// </summary>
    IEnumerator fish_rotation(GameObject _fish)
    {
        if (_direction == 0)
        {
            Jalrorio_RotateAround.RotateAround(
                _fish,
                _fish.transform.Find("fish_point").gameObject.transform.position,
                hook_angles - 90,
                0.1f);
        }
        else
        {
            Jalrorio_RotateAround.RotateAround(
                _fish,
                _fish.transform.Find("fish_point").gameObject.transform.position,
                -hook_angles,
                0.1f);
        }

        yield return new WaitForSeconds(0.1f);
        fish_hook.transform.position = hookPosition;
        fish_hook.transform.rotation = Quaternion.identity;
        fish_hook.transform.localScale = Vector3.zero;
        StartCoroutine(line_move_to_hook(_fish));
    }

    /// <summary>
    /// Casts: the hook tweens linearly to the fish's fish_point in 1.5 s while Update draws the
    /// line to it. The wait has the same length, so the flag is cleared and the hook hidden only
    /// once it has arrived.
    /// </summary>
    IEnumerator line_move_to_fish(GameObject _fish)
    {
        AudioSource.PlayClipAtPoint(au_drop_line, new Vector3(0, 0, -10), 1);
        drawLineRenderer.transform.localScale = new Vector3(1, 1, 1);
        hook_move_enable = true;
        Hashtable args = new Hashtable();
        args.Add("easeType", iTween.EaseType.linear);
        args.Add("time", 1.5f);   //time cost
        args.Add("loopType", "none");
        args.Add("x", _fish.transform.Find("fish_point").gameObject.transform.position.x);
        args.Add("y", _fish.transform.Find("fish_point").gameObject.transform.position.y);
        // Only x and y come from the fish, so the hook moves on the z = 0 plane.
        args.Add("z", 0);
        iTween.MoveTo(fish_hook, args);
        yield return new WaitForSeconds(1.5f);
        hook_move_enable = false;
        fish_hook.transform.localScale = Vector3.zero;
        StartCoroutine(fish_rotation(_fish));
    }
    /// <summary>
    /// Reels the fish to hook_point in 1.5 s while Update draws the line to the fish, then hides
    /// the line. The fish springs along the bucket path in 2 s while shrinking to zero over 3 s, so
    /// it vanishes as it lands.
    /// </summary>
    IEnumerator line_move_to_hook(GameObject _fish)
    {
        fish_move_enable = true;
        AudioSource.PlayClipAtPoint(au_drop_line, new Vector3(0, 0, -10), 2);

        Hashtable args = new Hashtable();
        args.Add("easeType", iTween.EaseType.linear);
        args.Add("time", 1.5f);   //time cost
        args.Add("loopType", "none");
        args.Add("x", hook_point.transform.position.x);
        args.Add("y", hook_point.transform.position.y);
        args.Add("z", 0);
        iTween.MoveTo(_fish, args);
        yield return new WaitForSeconds(1.5f);
        fish_move_enable = false;
        drawLineRenderer.transform.localScale = Vector3.zero;
        fish_hook.transform.localScale = Vector3.zero;

        Hashtable args1 = new Hashtable();
        args1.Add("easeType", iTween.EaseType.spring);
        args1.Add("time", 2f);   //time cost
        args1.Add("loopType", "none");
        args1.Add("path", pathToTong);
        iTween.MoveTo(_fish, args1);

        iTween.ScaleTo(_fish, new Vector3(0, 0, 0), 3f);
        // Animation "4" on the angler ends in a COMPLETE event that returns it to idle "1".
        lele_fish.animation.Play("4");

        // The bucket reacts half a second into the drop, and the card follows half a second after
        // that.
        yield return new WaitForSeconds(0.5f);
        fish_tong.animation.Play("2");
        AudioSource.PlayClipAtPoint(au_drop_tong, new Vector3(0, 0, -10), 1);
        yield return new WaitForSeconds(0.5f);
        StartCoroutine(fish_Card_Show());
    }

    /// <summary>
    /// Shows the card for the caught type. It grows from zero to full size in 1 s, and its
    /// particles start halfway through. Each case sets that type's finished flag, so a repeat catch
    /// of a kind is never counted twice. It also grows the matching bottom icon to 0.8 (over 5 s,
    /// squid over 3 s) and loads the card picture from Resources.
    /// </summary>
    IEnumerator fish_Card_Show()
    {
        fish_card.SetActive(true);
        fish_card.transform.localScale = Vector3.zero;
        switch (_fishType)
        {
            case Fish_Controller.BANDIANYU:
                m_bt_spotfish_finished = true;
                iTween.ScaleTo(m_bt_spotfish, new Vector3(0.8f, 0.8f, 1.0f), 5f);
                texture2ds = Resources.Load<Sprite>("Nums/picture/SpotFish_1");
                SpriteRender.sprite = texture2ds;
                break;
            case Fish_Controller.HAIMA:
                m_bt_hippocampus_finished = true;
                iTween.ScaleTo(m_bt_hippocampus, new Vector3(0.8f, 0.8f, 1.0f), 5f);
                texture2ds = Resources.Load<Sprite>("Nums/picture/Hippocampus_1");
                SpriteRender.sprite = texture2ds;
                break;
            case Fish_Controller.PANGXIE:
                m_bt_crab_finished = true;
                iTween.ScaleTo(m_bt_crab, new Vector3(0.8f, 0.8f, 1.0f), 5f);
                texture2ds = Resources.Load<Sprite>("Nums/picture/Crab_1");
                SpriteRender.sprite = texture2ds;
                break;
            case Fish_Controller.HAIXING:
                m_bt_startfish_finished = true;
                iTween.ScaleTo(m_bt_startfish, new Vector3(0.8f, 0.8f, 1.0f), 5f);
                texture2ds = Resources.Load<Sprite>("Nums/picture/Starfish_1");
                SpriteRender.sprite = texture2ds;
                break;
            case Fish_Controller.REDAIYU:
                m_bt_tropicalfish_finished = true;
                iTween.ScaleTo(m_bt_tropicalfish, new Vector3(0.8f, 0.8f, 1.0f), 5f);
                texture2ds = Resources.Load<Sprite>("Nums/picture/TropicalFish_1");
                SpriteRender.sprite = texture2ds;
                break;
            case Fish_Controller.MANYU:
                m_bt_eel_finished = true;
                iTween.ScaleTo(m_bt_eel, new Vector3(0.8f, 0.8f, 1.0f), 5f);
                texture2ds = Resources.Load<Sprite>("Nums/picture/Eel_1");
                SpriteRender.sprite = texture2ds;
                break;
            case Fish_Controller.SHUIMU:
                m_bt_jellyfish_finished = true;
                iTween.ScaleTo(m_bt_jellyfish, new Vector3(0.8f, 0.8f, 1.0f), 5f);
                texture2ds = Resources.Load<Sprite>("Nums/picture/Jellyfish_1");
                SpriteRender.sprite = texture2ds;
                break;
            case Fish_Controller.TUNYU:
                m_bt_filefish_finished = true;
                iTween.ScaleTo(m_bt_filefish, new Vector3(0.8f, 0.8f, 1.0f), 5f);
                texture2ds = Resources.Load<Sprite>("Nums/picture/Filefish_1");
                SpriteRender.sprite = texture2ds;
                break;
            case Fish_Controller.WUZHEI:
                m_bt_squid_finished = true;
                iTween.ScaleTo(m_bt_squid, new Vector3(0.8f, 0.8f, 1.0f), 3f);
                texture2ds = Resources.Load<Sprite>("Nums/picture/squid_1");
                SpriteRender.sprite = texture2ds;
                break;
            case Fish_Controller.XIAOCHOUYU:
                m_bt_clownfish_finished = true;
                iTween.ScaleTo(m_bt_clownfish, new Vector3(0.8f, 0.8f, 1.0f), 5f);
                texture2ds = Resources.Load<Sprite>("Nums/picture/Clownfish_1");
                SpriteRender.sprite = texture2ds;
                break;
            // An unmatched type sets no flag and leaves the previous card picture in place.
            default:
                break;
        }

        iTween.ScaleTo(fish_card, new Vector3(1, 1, 1), 1.0f);
        yield return new WaitForSeconds(0.5f);
        fish_card_ps.Play();

        StartCoroutine(showCardVoice());
    }

    /// <summary>
    /// Plays the caught type's two name clips one after the other, waiting each clip's length so
    /// they don't overlap. Then it hides the card and ends the catch.
    /// </summary>
    IEnumerator showCardVoice()
    {
        switch(_fishType)
        {
            case Fish_Controller.BANDIANYU:
                AudioSource.PlayClipAtPoint(au_spotfish, new Vector3(0, 0, -10), 1f);
                yield return new WaitForSeconds(au_spotfish.length);
                AudioSource.PlayClipAtPoint(au_spotfish_english, new Vector3(0, 0, -10), 1f);
                yield return new WaitForSeconds(au_spotfish_english.length);
                break;

            case Fish_Controller.HAIMA:
                AudioSource.PlayClipAtPoint(au_hippocampus, new Vector3(0, 0, -10), 1f);
                yield return new WaitForSeconds(au_hippocampus.length);
                AudioSource.PlayClipAtPoint(au_hippocampus_english, new Vector3(0, 0, -10), 1f);
                yield return new WaitForSeconds(au_hippocampus_english.length);
                break;

            case Fish_Controller.PANGXIE:
                AudioSource.PlayClipAtPoint(au_crab, new Vector3(0, 0, -10), 1f);
                yield return new WaitForSeconds(au_crab.length);
                AudioSource.PlayClipAtPoint(au_crab_english, new Vector3(0, 0, -10), 1f);
                yield return new WaitForSeconds(au_crab_english.length);
                break;

            case Fish_Controller.HAIXING:
                AudioSource.PlayClipAtPoint(au_startfish, new Vector3(0, 0, -10), 1f);
                yield return new WaitForSeconds(au_startfish.length);
                AudioSource.PlayClipAtPoint(au_startfish_english, new Vector3(0, 0, -10), 1f);
                yield return new WaitForSeconds(au_startfish_english.length);
                break;

            case Fish_Controller.REDAIYU:
                AudioSource.PlayClipAtPoint(au_tropicalfish, new Vector3(0, 0, -10), 1f);
                yield return new WaitForSeconds(au_tropicalfish.length);
                AudioSource.PlayClipAtPoint(au_tropicalfish_english, new Vector3(0, 0, -10), 1f);
                yield return new WaitForSeconds(au_tropicalfish_english.length);
                break;

            case Fish_Controller.MANYU:
                AudioSource.PlayClipAtPoint(au_eel, new Vector3(0, 0, -10), 1f);
                yield return new WaitForSeconds(au_eel.length);
                AudioSource.PlayClipAtPoint(au_eel_english, new Vector3(0, 0, -10), 1f);
                yield return new WaitForSeconds(au_eel_english.length);
                break;

            case Fish_Controller.SHUIMU:
                AudioSource.PlayClipAtPoint(au_jellyfish, new Vector3(0, 0, -10), 1f);
                yield return new WaitForSeconds(au_jellyfish.length);
                AudioSource.PlayClipAtPoint(au_jellyfish_english, new Vector3(0, 0, -10), 1f);
                yield return new WaitForSeconds(au_jellyfish_english.length);
                break;

            case Fish_Controller.TUNYU:
                AudioSource.PlayClipAtPoint(au_filefish, new Vector3(0, 0, -10), 1f);
                yield return new WaitForSeconds(au_filefish.length);
                AudioSource.PlayClipAtPoint(au_filefish_english, new Vector3(0, 0, -10), 1f);
                yield return new WaitForSeconds(au_filefish_english.length);
                break;

            case Fish_Controller.WUZHEI:
                AudioSource.PlayClipAtPoint(au_squid, new Vector3(0, 0, -10), 1f);
                yield return new WaitForSeconds(au_squid.length);
                AudioSource.PlayClipAtPoint(au_squid_english, new Vector3(0, 0, -10), 1f);
                yield return new WaitForSeconds(au_squid_english.length);
                break;

            case Fish_Controller.XIAOCHOUYU:
                AudioSource.PlayClipAtPoint(au_clownfish, new Vector3(0, 0, -10), 1f);
                yield return new WaitForSeconds(au_clownfish.length);
                AudioSource.PlayClipAtPoint(au_clownfish_english, new Vector3(0, 0, -10), 1f);
                yield return new WaitForSeconds(au_clownfish_english.length);
                break;
            default:
                break;
        }
        yield return new WaitForSeconds(1.0f);
        iTween.ScaleTo(fish_card, new Vector3(0, 0, 0), 0.5f);
        fish_card_ps.Stop();
        fish_card_ps.Clear();
        // Clearing the busy flag here lets fishGet accept the next catch while the card is still
        // shrinking.
        _fishFull = false;
        yield return new WaitForSeconds(1.0f);
        CommonData.isFishingEnable = true;

        // Game over only when all ten kinds have been collected at least once.
        if (m_bt_clownfish_finished &&
        m_bt_squid_finished &&
        m_bt_filefish_finished &&
        m_bt_jellyfish_finished &&
        m_bt_eel_finished &&
        m_bt_tropicalfish_finished &&
        m_bt_startfish_finished &&
        m_bt_crab_finished &&
        m_bt_hippocampus_finished &&
        m_bt_spotfish_finished)
        {
            StartCoroutine(ShowGameOver());
        }
    }

    /// <summary>
    /// Spawns the game-over prefab at (0, 0.5, 0) and waits five seconds before its buttons
    /// respond.
    /// </summary>
    IEnumerator ShowGameOver()
    {
        Instantiate(_gameOver, new Vector3(0, 0.5f, 0), Quaternion.identity);
        yield return new WaitForSeconds(5f);
        _touchEnable = true;
    }

    /// <summary>
    /// Returns the hook's turn in degrees and also stores it in hook_angles for fish_rotation.
    /// Atan2 gets dx as its first argument, so 0 means the fish is straight below the hook. For
    /// example, fish one unit right and one below: dx = -1, dy = 1, Atan2 gives -π/4, which
    /// converts to -45 and is negated to 45.
    /// </summary>
    float cal_hook_angle(Vector3 from_, Vector3 to_)
    {
        float dx = from_.x - to_.x;
        float dy = from_.y - to_.y;
        hook_angles = - Mathf.Atan2(dx, dy) * 360 / (2 * Mathf.PI);
        return hook_angles;
    }
    // Update is called once per frame
    void Update()
    {
        // The mouse state is kept across frames, so a held button still counts on the frame the
        // buttons become active.
        if (Input.GetMouseButtonDown(0))
        {
            isMouseDown = true;
        }
        if (Input.GetMouseButtonUp(0))
        {
            isMouseDown = false;
        }
        if (hook_move_enable)
        {
            // The line always has two points: hook_point, then either the hook or the fish. Only
            // one flag is set at a time in the cast sequence.
            drawLineRenderer.SetVertexCount(1);
            drawLineRenderer.SetPosition(0, hook_point.transform.position);
            drawLineRenderer.SetVertexCount(2);
            drawLineRenderer.SetPosition(1, fish_hook.transform.position);
        }
        if (fish_move_enable)
        {
            drawLineRenderer.SetVertexCount(1);
            drawLineRenderer.SetPosition(0, hook_point.transform.position);
            drawLineRenderer.SetVertexCount(2);
            drawLineRenderer.SetPosition(1, _fishObject.transform.position);
        }
        // A zero-direction ray tests only the point under the cursor, which picks the button being
        // pressed.
        RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);
        if (_touchEnable && isMouseDown && hit.collider != null)
        {
            if (hit.collider.gameObject.name == "game_next")
            {
                // The flag is cleared before loading, so a held button can't trigger the load
                // again on the following frames.
                _touchEnable = false;
                CommonData.curGameName = "FindAnswer";
                SceneManager.LoadScene("Loading");
            }
            else if (hit.collider.gameObject.name == "game_replay")
            {
                _touchEnable = false;
                SceneManager.LoadScene("Fish_Scene");
            }
        }
    }

    /// <summary>
    /// Puts a clip on the shared source at half volume. The loop setting is applied after Play and
    /// takes effect on the playing clip.
    /// </summary>
    void PlayCustomAudio(AudioClip clip, bool isLoop)
    {
        audioPlayer.clip = clip;
        audioPlayer.Play();
        audioPlayer.loop = isLoop;
        audioPlayer.volume = 0.5f;
    }


}
