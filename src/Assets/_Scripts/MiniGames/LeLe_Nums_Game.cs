/*
 * Plays the fishing sequence of a mini-game after a fish is picked. A "fish_get" message stores
 * the fish and starts the lele_fish animation "2". When that animation completes, the hook appears
 * and a chain of coroutines runs: it swings the hook toward the fish, pulls a line out to it,
 * turns the fish to the hook's angle, reels it back to hook_point, sends it along the
 * "fish_to_tong" path while shrinking it, and grows the fish card. Each coroutine waits as long as
 * its tween before starting the next, and Update draws the line while hook_move_enable or
 * fish_move_enable is set.
 */
using System.Collections;
using System.Collections.Generic;
using DragonBones;
using UnityEngine;

public class LeLe_Nums_Game : MonoBehaviour
{
    private GameObject _fishObject ;
    private GameObject fish_hook ;
    private GameObject hook_point ;
    private Rigidbody2D fish_hook_rigidBody;
    private Vector3 hookPosition;
    //hook角度
    private float hook_angles ;
    /// <summary>
    /// Set only during the pull out; Update then draws the line from hook_point to the hook.
    /// </summary>
    private bool hook_move_enable = false ;
    /// <summary>
    /// Set only during the reel in, when the line ends at _fishObject instead; the two flags are
    /// never on together.
    /// </summary>
    private bool fish_move_enable = false ;
    private int maxPointCount = 2;
    private LineRenderer drawLineRenderer;
    private DragonBones.UnityArmatureComponent lele_fish;
    private DragonBones.UnityArmatureComponent fish_tong;

    List<Vector3[]> pathList;
    /// <summary>
    /// Points of the iTween path "fish_to_tong", read once in Start and used for the fish's final
    /// move.
    /// </summary>
    Vector3[] pathToTong;
    public ParticleSystem fish_touch_ps;
    public GameObject fish_card;
    public ParticleSystem fish_card_ps;

    //底部需要显示的Images
    private GameObject m_bt_clownfish;
    private GameObject m_bt_crab;
    private GameObject m_bt_eel;
    private GameObject m_bt_filefish;
    private GameObject m_bt_hippocampus;
    private GameObject m_bt_jellyfish;
    private GameObject m_bt_spotfish;
    private GameObject m_bt_squid;
    private GameObject m_bt_startfish;
    private GameObject m_bt_tropicalfish;

    /// <summary>
    /// Counterparts of the ten images above; initBottomFish places each on its partner's position
    /// but hides only the partners.
    /// </summary>
    private GameObject m_bt_clownfish_1;
    private GameObject m_bt_crab_1;
    private GameObject m_bt_eel_1;
    private GameObject m_bt_filefish_1;
    private GameObject m_bt_hippocampus_1;
    private GameObject m_bt_jellyfish_1;
    private GameObject m_bt_spotfish_1;
    private GameObject m_bt_squid_1;
    private GameObject m_bt_startfish_1;
    private GameObject m_bt_tropicalfish_1;

    // Use this for initialization
    void Start () {
        // The fish root comes from the broadcast object's getFish(), and its child "fish" armature
        // is passed along so fishGet can raise its sorting order.
        Messenger<FishObject>.AddListener("fish_get", fish => fishGet(fish.getFish(), fish.getFish().transform.Find("fish").GetComponent<UnityArmatureComponent>()));

        pathList = new List<Vector3[]>();

        hook_point = GameObject.Find("hook_point");
        fish_hook = GameObject.Find("nums_fish_hook");
        
        // Hidden by zero scale, not deactivation; the hook is shown again later by restoring its
        // scale to 1.
        hook_point.transform.localScale = Vector3.zero;
        fish_hook.transform.localScale = Vector3.zero;

        GameObject.Find("FishPath").transform.localScale = Vector3.zero;

        fish_touch_ps = GameObject.Find("fish_touch_effect").GetComponent<ParticleSystem>();
        fish_touch_ps.gameObject.SetActive(false);
        
        lele_fish = GameObject.Find("lele_fishing").GetComponent<DragonBones.UnityArmatureComponent>();
        lele_fish.AddEventListener(EventObject.COMPLETE, leleFishAnimationEventHandler);

        
        lele_fish.animation.Play("1");
        
        pathToTong = iTweenPath.GetPath("fish_to_tong");

        // Start position of the hook, recorded before any tween moves it; fish_rotation moves the
        // hook back here.
        hookPosition = fish_hook.transform.position;
        
        fish_tong = GameObject.Find("tong").GetComponent<DragonBones.UnityArmatureComponent>();
        fish_tong.animation.Play("1");

        fish_card = GameObject.Find("fish_card");
        fish_card_ps = fish_card.transform.Find("fish_card_effect").gameObject.GetComponent<ParticleSystem>();
        fish_card_ps.Stop();
        fish_card.SetActive(false);
        
        initBottomFish();
        initLineRender();
	}

    /// <summary>
    /// Each lookup is an exact, case-sensitive scene name, so the mixed capitals here must match
    /// the hierarchy.
    /// </summary>
    private void initBottomFish()
    {
        //1
        m_bt_clownfish = GameObject.Find("bt_clownfish");
        m_bt_clownfish.transform.localScale = new Vector3(0.0f, 0.0f, 0.0f);
        //2
        m_bt_crab = GameObject.Find("bt_Crab");
        m_bt_crab.transform.localScale = new Vector3(0.0f,0.0f,0.0f);
        //3
        m_bt_eel = GameObject.Find("bt_eel");
        m_bt_eel.transform.localScale = new Vector3(0.0f, 0.0f, 0.0f);
        //4
        m_bt_filefish = GameObject.Find("bt_filefish");
        m_bt_filefish.transform.localScale = new Vector3(0.0f, 0.0f, 0.0f);
        //5
        m_bt_hippocampus = GameObject.Find("bt_Hippocampus");
        m_bt_hippocampus.transform.localScale = new Vector3(0.0f, 0.0f, 0.0f);
        //6
        m_bt_jellyfish = GameObject.Find("bt_Jellyfish");
        m_bt_jellyfish.transform.localScale = new Vector3(0.0f, 0.0f, 0.0f);
        //7
        m_bt_startfish = GameObject.Find("bt_Starfish");
        m_bt_startfish.transform.localScale = new Vector3(0.0f, 0.0f, 0.0f);
        //8
        m_bt_tropicalfish = GameObject.Find("bt_tropicalFish");
        m_bt_tropicalfish.transform.localScale = new Vector3(0.0f, 0.0f, 0.0f);
        //9
        m_bt_spotfish = GameObject.Find("bt_SpotFish");
        m_bt_spotfish.transform.localScale = new Vector3(0.0f, 0.0f, 0.0f);
        //10
        m_bt_squid = GameObject.Find("bt_squid");
        m_bt_squid.transform.localScale = new Vector3(0.0f, 0.0f, 0.0f);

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
    /// Order 5 draws the caught fish above sprites with a lower order. Playing "2" is what later
    /// starts the hook sequence through the COMPLETE handler.
    /// </summary>
    private void fishGet(GameObject _object,UnityArmatureComponent _fish)
    {
        _fishObject = _object;
        _fish.sortingOrder = 5;
        fish_touch_ps.gameObject.SetActive(true);
        fish_touch_ps.gameObject.transform.position = _fishObject.transform.position;
        fish_touch_ps.Play();

        lele_fish.animation.Play("2");
    }


    private void leleFishAnimationEventHandler(string type, DragonBones.EventObject eventObject)
    {
        switch (type)
        {
            case DragonBones.EventObject.COMPLETE:
                if (eventObject.animationState.name == "2")
                {
                    fish_hook.transform.localScale = new Vector3(1,1,1);
                    lele_fish.animation.Play("3");
                    StartCoroutine(hook_rotate(_fishObject));
                } else if (eventObject.animationState.name == "4")
                {
                    lele_fish.animation.Play("1");
                }
                break;
        }
    }


    private void initLineRender()
    {
        GameObject lineObject = GameObject.Find("LineObject");
        drawLineRenderer = (LineRenderer)lineObject.GetComponent("LineRenderer");
        // No vertices yet, so no line shows until Update sets two points.
        drawLineRenderer.SetVertexCount(0);
    }

    private IEnumerator hook_rotate(GameObject _fish)
    {
        //计算hook需要旋转的角度值
        float angle = cal_hook_angle(fish_hook.transform.position,_fish.transform.Find("fish_point").gameObject.transform.position);
        // Swings the hook around hook_point over 0.5 s; the equal wait below makes the pull start
        // after the swing ends.
        Jalrorio_RotateAround.RotateAround(fish_hook, hook_point.transform.position, angle,0.5f);
        yield return new WaitForSeconds(0.5f);
        StartCoroutine(line_move_to_fish(_fish));
    }

    private void fish_with_hook(int type)
    {
        
    }

    private IEnumerator fish_rotation(GameObject _fish)
    {
        // Turns the fish around its fish_point by hook_angles - 90 over 0.1 s; for example,
        // hook_angles 45 gives -45. This replaces the shared Jalrorio_RotateAround request the
        // hook used.
        Jalrorio_RotateAround.RotateAround(_fish, _fish.transform.Find("fish_point").gameObject.transform.position, hook_angles-90, 0.1f);
        yield return new WaitForSeconds(0.1f);
        // The hook returns to its start pose, hidden, ready for the next catch.
        fish_hook.transform.position = hookPosition;
        fish_hook.transform.rotation = Quaternion.identity;
        fish_hook.transform.localScale = Vector3.zero;
        StartCoroutine(line_move_to_hook(_fish));
    }
    
    private IEnumerator line_move_to_fish(GameObject _fish)
    {
        //开始画线
        drawLineRenderer.transform.localScale = new Vector3(1,1,1);
        hook_move_enable = true;
        
        Hashtable args = new Hashtable();
        args.Add("easeType", iTween.EaseType.linear);
        args.Add("time", 3.0f);
        args.Add("loopType", "none");
        args.Add("x",_fish.transform.Find("fish_point").gameObject.transform.position.x);
        args.Add("y", _fish.transform.Find("fish_point").gameObject.transform.position.y);
        // The target is the fish's fish_point child with z forced to 0; the linear 3 s move
        // matches the 3 s wait below.
        args.Add("z", 0);
            
        iTween.MoveTo(fish_hook, args);
        yield return new WaitForSeconds(3.0f);
        
        hook_move_enable = false;
        // The hook hides on arrival, but the line keeps its last two points until the reel in
        // redraws it.
        fish_hook.transform.localScale = Vector3.zero;
        StartCoroutine(fish_rotation(_fish));
    }

    private IEnumerator line_move_to_hook(GameObject _fish)
    {
        fish_move_enable = true;
        
        Hashtable args = new Hashtable();
        args.Add("easeType", iTween.EaseType.linear);
        args.Add("time", 3.0f);
        args.Add("loopType", "none");
        args.Add("x",hook_point.transform.position.x);
        args.Add("y", hook_point.transform.position.y);
        args.Add("z", 0);
        
        iTween.MoveTo(_fish, args);
        yield return new WaitForSeconds(3.0f);
        
        fish_move_enable = false;
        
        drawLineRenderer.transform.localScale = Vector3.zero;
        fish_hook.transform.localScale = Vector3.zero;
            
        Hashtable args1 = new Hashtable();
        args1.Add("easeType", iTween.EaseType.spring);
        args1.Add("time", 2.0f);
        args1.Add("loopType", "none");
        // The path takes 2 s with spring easing while the separate ScaleTo runs 3 s, so the fish
        // keeps shrinking for a second after the path ends.
        args1.Add("path",pathToTong);
        iTween.MoveTo(_fish, args1);
        iTween.ScaleTo(_fish,new Vector3(0,0,0),3.0f);
        // Animation "4" returns to the idle "1" through the COMPLETE handler. The tong plays "2"
        // 0.5 s later, and the card follows after another 0.5 s.
        lele_fish.animation.Play("4");

        yield return new WaitForSeconds(0.5f);
        fish_tong.animation.Play("2");

        yield return new WaitForSeconds(0.5f);

        StartCoroutine(fish_Card_Show());
    }
    
    
    private IEnumerator fish_Card_Show()
    {
        fish_card.SetActive(true);
        // Scale is zeroed after activation so every showing grows from nothing over 2 s; the
        // card's particles start only once the growth ends.
        fish_card.transform.localScale = Vector3.zero;
        iTween.ScaleTo(fish_card,new Vector3(1,1,1),2.0f);
        
        yield return new WaitForSeconds(2.0f);
        fish_card_ps.Play();
        
        yield return new WaitForSeconds(2.0f);
    }
    

    /// <summary>
    /// Returns the degrees between straight down and the from-to direction, and stores it in
    /// hook_angles for fish_rotation. Example: hook (0,0) and fish point (3,-3) give x=-3, y=3,
    /// Atan2 = -45°, result 45; a point straight below gives 0.
    /// </summary>
    private float cal_hook_angle(Vector3 from_,Vector3 to_)
    {
        float x = from_.x - to_.x;
        float y = from_.y - to_.y;
        hook_angles = 0 - Mathf.Atan2(x, y) * Mathf.Rad2Deg;

        return hook_angles;
    }

    // Update is called once per frame
    void Update () {
        if (hook_move_enable)
        {
            drawLineRenderer.SetVertexCount(1);
            // Rebuilt every frame from hook_point to the hook's current position, so the line
            // follows the tween.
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
    }
}
