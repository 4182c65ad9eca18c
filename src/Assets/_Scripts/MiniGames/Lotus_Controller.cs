/*
 * Handles one lotus match. Inspector-set names pick the two lotus objects, the balloon and its two
 * iTween paths, and Start parks the balloon at the first point of path one. On colliding with the
 * object named _lotusName, it sets Frog_Game.isMatched and runs MatchAction. MatchAction freezes
 * both lotuses' physics, slides _Lotus onto _Lotus_1, plays the match sound and broadcasts
 * "lotus_matched" with lotusType. Meanwhile qiqiuSheng raises the balloon, plays the number audio
 * and sends the balloon along path two.
 */
using System.Collections;
using System.Collections.Generic;
using DragonBones;
using UnityEngine;

public class Lotus_Controller : MonoBehaviour
{
    private GameObject _Lotus_1;
    private GameObject _Lotus;
    private GameObject _qiqiu;

    private Rigidbody2D _rigidBodyLotus_1;
    private Rigidbody2D _rigidBodyLotus;

    public string _lotusName = string.Empty;

    public string _lotusName_1 = string.Empty;

    public string _qiqiuName = string.Empty;

    public string _pathName1 = string.Empty;

    public string _pathName2 = string.Empty;

    public int lotusType = 0;

    public Vector3 org_pos;

    private Vector3[] m_qiqiupath1;

    private Vector3[] m_qiqiupath2;
    
    public AudioClip au_matched;

    public AudioClip au_num;

    public AudioClip au_num_english;
    
    public AudioClip au_qiqiu_rise;//小气球升天的那个音频
    // Use this for initialization
    void Start ()
    {
        m_qiqiupath1 = iTweenPath.GetPath(_pathName1);
        m_qiqiupath2 = iTweenPath.GetPath(_pathName2);
        _Lotus_1 = GameObject.Find(_lotusName_1);
        _Lotus = GameObject.Find(_lotusName);
        _qiqiu = GameObject.Find(_qiqiuName);

        // Original balloon position, recorded before the balloon is moved to the path start.
        org_pos = _qiqiu.transform.position;
        
        _qiqiu.transform.position = m_qiqiupath1[0];
    }

    // Update is called once per frame
    void Update () {
        
    }

    IEnumerator MatchAction()
    {
        _Lotus.GetComponent<SpriteRenderer>().sortingOrder = 5;
        _rigidBodyLotus_1 = (Rigidbody2D) _Lotus_1.GetComponent("Rigidbody2D");
        _rigidBodyLotus_1.simulated = false;
        _rigidBodyLotus = (Rigidbody2D) _Lotus.GetComponent("Rigidbody2D");

        // _Lotus loses its Rigidbody2D entirely and _Lotus_1 stops simulating, so physics moves
        // neither while the tween runs.
        Destroy(_rigidBodyLotus);
        
        // Started, not awaited: the balloon sequence runs alongside the lotus move below.
        StartCoroutine(qiqiuSheng());

        iTween.MoveTo(_Lotus, _Lotus_1.transform.position, 1.0f);
        
        yield return new WaitForSeconds(0.4f);

        AudioSource.PlayClipAtPoint(au_matched,new Vector3(0,0,-10),1.0f);

        yield return new WaitForSeconds(0.6f);
        
        // Broadcast 1.0 s after the match (0.4 + 0.6), once the 1 s move has finished.
        Messenger<int>.Broadcast("lotus_matched",lotusType);
        
        yield return new WaitForSeconds(2.0f);
     }
    
    
     IEnumerator qiqiuSheng()
     {
         AudioSource.PlayClipAtPoint(au_qiqiu_rise,new Vector3(0,0,-10),1.0f);
         
         Hashtable args = new Hashtable();
         args.Add("easeType", iTween.EaseType.easeOutBack);
         args.Add("time", 2.5f);
         args.Add("loopType", "none");
         args.Add("path",m_qiqiupath1);
         args.Add("oncompletetarget",_qiqiu);
         iTween.MoveTo(_qiqiu, args);
         yield return new WaitForSeconds(2.5f);
        
         AudioSource.PlayClipAtPoint(au_num,new Vector3(0,0,-10),1.0f);
         yield return new WaitForSeconds(au_num.length);
         AudioSource.PlayClipAtPoint(au_num_english,new Vector3(0,0,-10),1.0f);
         // The English clip plays twice, 0.5 s apart. Example: with au_num 1.2 s and
         // au_num_english 0.8 s, path two starts 2.5 + 1.2 + 1.3 + 0.8 = 5.8 s after the first
         // rise.
         yield return new WaitForSeconds(au_num_english.length+0.5f);
         AudioSource.PlayClipAtPoint(au_num_english,new Vector3(0,0,-10),1.0f);
         yield return new WaitForSeconds(au_num_english.length);
         
         AudioSource.PlayClipAtPoint(au_qiqiu_rise,new Vector3(0,0,-10),1.0f);
         args = new Hashtable();
         args.Add("easeType", iTween.EaseType.easeOutBack);
         args.Add("time", 2.5f);
         args.Add("loopType", "none");
         args.Add("path",m_qiqiupath2);
         args.Add("oncompletetarget",_qiqiu);
         iTween.MoveTo(_qiqiu, args);
     }

    void OnCollisionEnter2D(Collision2D c)
    {
        Debug.Log(c.collider.transform.name);

        // An empty _lotusName never matches, and any other collider is only logged.
        if (_lotusName != string.Empty && c.collider.transform.name == _lotusName)
        {
            Frog_Game.isMatched = true;
            StartCoroutine(MatchAction());
        }
    } 
}
