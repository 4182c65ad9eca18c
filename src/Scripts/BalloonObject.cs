/*
 * Drives one lettered balloon from flight to reveal. Start finds the scene objects named after
 * _c_type, picks a random flight path and idle animation, and starts BalloonStart; after a
 * staggered delay, BalloonStart moves the balloon back and forth along the path and then allows
 * touches. Update turns a held mouse press over the balloon's collider into BalloonTouched, which
 * plays break animation "4". When "4" completes, the armature event starts GiftFall, which brings
 * the gift to the lower middle of the screen and hands off to showCard. showCard shows the letter
 * sprite, plays its clip twice, shrinks the balloon, then sets the shared CommonData.isTouchEnable
 * flag again and broadcasts "next_card"; because a touch clears that flag, every instance ignores
 * touches while one sequence runs.
 */
using System.Collections;
using UnityEngine;
using DragonBones;

/// <summary>
/// Each instance needs _c_type set and character_ps and the audio clip fields assigned in the
/// inspector; balloon_ps is looked up in Start instead.
/// </summary>
public class BalloonObject : MonoBehaviour
{
	/// <summary>
	/// The object found by name in Start, which need not be this component's own GameObject; every
	/// tween and position change in this class targets it.
	/// </summary>
	private GameObject _balloonObject;
	/// <summary>
	/// Armature of the "Gift" child; GiftFall scales it, changes its sorting order and plays its
	/// animation "2".
	/// </summary>
	private UnityArmatureComponent _gift;
	/// <summary>
	/// Armature of the "Balloon_N" child; it plays the idle animation and the break animation "4",
	/// and its COMPLETE event drives the rest of the sequence.
	/// </summary>
	private UnityArmatureComponent _balloon;

    /// <summary>
    /// Replaced in Start by the press_effect child of _balloonObject, so any inspector value is
    /// overwritten.
    /// </summary>
    public ParticleSystem balloon_ps;

    /// <summary>
    /// Not looked up in Start, so it must be assigned in the inspector; Start stops it and GiftFall
    /// plays it.
    /// </summary>
    public ParticleSystem character_ps;

    public AudioClip au_balloon_break;

    public AudioClip au_gift_fly;
	
	public AudioClip au_appear;

    GameObject _Character;

    /// <summary>
    /// Per-balloon touch gate: false until two seconds after the path tween starts, then set false
    /// for good on the first hit, since nothing here sets it back.
    /// </summary>
    private bool  _touchEnable;


	/// <summary>
	/// Letter index, expected from C_A to C_Z (1 to 26). It also names the scene objects (3 gives
	/// "Balloon_3" and "BalloonObject_3") and sets the start delay at two seconds per unit.
	/// </summary>
	public int _c_type;

	private string _balloonName;
	private string _objectName;

	/// <summary>
	/// Points of the chosen flight path; Start places the balloon at index 0 and BalloonStart
	/// tweens along the whole array.
	/// </summary>
	Vector3[] _path1;

	/// <summary>
	/// Renderer of the Character child; showCard swaps its sprite for the letter picture.
	/// </summary>
	private SpriteRenderer SpriteRender;

	/// <summary>
	/// True while the left mouse button is held; Update sets and clears it.
	/// </summary>
	public bool isTouched = false;

	/// <summary>
	/// Letter indices compared against _c_type in showCard; each one selects the matching "Gift/"
	/// sprite and au_ clip.
	/// </summary>
	public const int C_A = 1;
	public const int C_B = 2;
	public const int C_C = 3;
	public const int C_D = 4;
	public const int C_E = 5;
    public const int C_F = 6;
    public const int C_G = 7;
    public const int C_H = 8;
    public const int C_I = 9;
    public const int C_J = 10;
    public const int C_K = 11;
    public const int C_L = 12;
    public const int C_M = 13;
    public const int C_N = 14;
    public const int C_O = 15;
    public const int C_P = 16;
    public const int C_Q = 17;
    public const int C_R = 18;
    public const int C_S = 19;
    public const int C_T = 20;
    public const int C_U = 21;
    public const int C_V = 22;
    public const int C_W = 23;
    public const int C_X = 24;
    public const int C_Y = 25;
    public const int C_Z = 26;


    /// <summary>
    /// Holds the sprite most recently loaded by showCard.
    /// </summary>
    private Sprite texture2ds;
    /// <summary>
    /// Letter clips; showCard plays the one matching _c_type twice in a row.
    /// </summary>
    public  AudioClip  au_A;
    public AudioClip au_B;
    public AudioClip au_C;
    public AudioClip au_D;
    public AudioClip au_E;
    public AudioClip au_F;
    public AudioClip au_G;
    public AudioClip au_H;
    public AudioClip au_I;
    public AudioClip au_J;
    public AudioClip au_K;
    public AudioClip au_L;
    public AudioClip au_M;
    public AudioClip au_N;
    public AudioClip au_O;
    public AudioClip au_P;
    public AudioClip au_Q;
    public AudioClip au_R;
    public AudioClip au_S;
    public AudioClip au_T;
    public AudioClip au_U;
    public AudioClip au_V;
    public AudioClip au_W;
    public AudioClip au_X;
    public AudioClip au_Y;
    public AudioClip au_Z;
    
    /// <summary>
    /// Played in GiftFall half a second after the gift's animation "2" starts.
    /// </summary>
    public AudioClip _changeFigure;

    // Use this for initialization
    void Start ()
	{


       

        _balloonName = "Balloon_" + _c_type;
		_objectName = "BalloonObject_" + _c_type;
		
		// GameObject.Find returns null when no active object has this name, and the lookups below
		// would then throw, so BalloonObject_N must exist and be active when Start runs.
		_balloonObject = GameObject.Find (_objectName);

		_gift = _balloonObject.transform.Find ("Gift").GetComponent<UnityArmatureComponent> ();
		_balloon = _balloonObject.transform.Find (_balloonName).GetComponent<UnityArmatureComponent> ();
		// This listener hands off from the break animation to GiftFall; without it the sequence
		// stops after the balloon pops.
		_balloon.AddEventListener(EventObject.COMPLETE,balloonAnimationEventHandler);



        balloon_ps = _balloonObject.transform.Find("press_effect").GetComponent<ParticleSystem>();

        // Both effects are stopped here so they show only when BalloonTouched and GiftFall play
        // them.
        balloon_ps.Stop();

        character_ps.Stop();


        SpriteRender = _balloonObject.transform.Find("Character").GetComponent<SpriteRenderer>();


        // 101 draws the letter sprite above the gift, which GiftFall sets to 100.
        SpriteRender.sortingOrder = 101;


        // With int bounds the upper value is excluded, so i is 0 to 3 and each value picks one of
        // four path directions; 0 falls to the default case.
        int i = UnityEngine.Random.Range(0, 4);

		switch (i) {
		case 1:
			_path1 = iTweenPath.GetPath ("balloon_path2");
			break;
		case 2:
			_path1 = iTweenPath.GetPathReversed ("balloon_path2");
			break;
		case 3:
			_path1 = iTweenPath.GetPath ("balloon_path1");
			break;
		default :
			_path1 = iTweenPath.GetPathReversed ("balloon_path1");
			break;
		}

		// j is 0 to 2 and picks idle animation "1", "2" or "3"; the event handler ignores the
		// completion of these.
		int j = UnityEngine.Random.Range(0, 3);

		switch (j) {
		case 0:
			_balloon.animation.Play ("1", -1);
			break;
		case 1:
			_balloon.animation.Play ("2", -1);
			break;
		case 2:
			_balloon.animation.Play ("3", -1);
			break;
		default :
			_balloon.animation.Play ("1", -1);
			break;
		}

        _Character = _balloonObject.transform.Find("Character").gameObject;

        // Places the balloon on the path's first point so the tween in BalloonStart begins without
        // a jump; the path needs at least one point.
        _balloonObject.transform.position = _path1[0];




		StartCoroutine (BalloonStart());
	}


	/// <summary>
	/// Only COMPLETE is registered, and the handler acts only when the finished animation is "4",
	/// the break animation from BalloonTouched, by starting GiftFall.
	/// </summary>
	private void balloonAnimationEventHandler(string type, EventObject eventObject)
	{
		switch (type)
		{
		case EventObject.COMPLETE:


                if(eventObject.animationState.name =="4"){
                    StartCoroutine(GiftFall());
                }

			break;
		}
	}

	

	/// <summary>
	/// Stagger: _c_type 3 waits 6 s and _c_type 26 waits 52 s before moving, so balloons set off
	/// one after another.
	/// </summary>
	IEnumerator BalloonStart(){


		yield return new WaitForSeconds (_c_type*2);

		Hashtable args = new Hashtable ();
		args.Add ("easeType", iTween.EaseType.easeInOutQuad);
		args.Add ("time", 15f);
		// pingPong sends the balloon along the 15 s path and back indefinitely, until iTween.Stop
		// in Update cancels it.
		args.Add ("loopType", iTween.LoopType.pingPong);
		args.Add ("path", _path1);

		iTween.MoveTo (_balloonObject, args);

        // Touches are enabled two seconds into the flight, not at its start.
        yield return new WaitForSeconds(2);

        _touchEnable = true;






    }

    /// <summary>
    /// Runs after Update has cleared both touch flags and stopped the tween. After a 0.1 s pause it
    /// plays the press effect, the break animation "4" and the break sound; the rest of the
    /// sequence waits for "4" to complete in balloonAnimationEventHandler.
    /// </summary>
    IEnumerator BalloonTouched()
    {
       


        yield return new WaitForSeconds(0.1f);

        balloon_ps.Play();

        _balloon.animation.Play("4", -1);

        AudioSource.PlayClipAtPoint(au_balloon_break, new Vector3(0, 0, -10), 1f);


    }

    /// <summary>
    /// Started only by the completion of animation "4", and it runs as a timeline of waits: 2 s for
    /// the move, then 0.5 s between the gift animation and the character effect, then 0.5 s before
    /// showCard.
    /// </summary>
    IEnumerator GiftFall()
    {


        // Screen coordinates start at the bottom left, so this is the horizontal centre, one sixth
        // of the height up, 10 units in front of the camera; on a 1920x1080 screen the screen
        // point is (960, 180).
        Vector3 _pos = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width / 2, Screen.height / 6, 10));


        // Moves the whole balloon object there over 2 s while the gift grows to full scale over
        // 1.5 s; the 2 s wait below lets both finish.
        iTween.MoveTo(_balloonObject, _pos, 2);

        iTween.ScaleTo( _gift.gameObject, new Vector3(1f, 1f, 1), 1.5f);

        AudioSource.PlayClipAtPoint(au_gift_fly, new Vector3(0, 0, -10), 1f);

        yield return new WaitForSeconds(2);

        // 100 sits under the Character sprite's 101, so the letter sprite draws over the gift.
        _gift.sortingOrder = 100;




        AudioSource.PlayClipAtPoint(au_appear, new Vector3(0, 0, -10), 1f);

        _gift.animation.Play("2", -1);

        yield return new WaitForSeconds(0.5f);

        AudioSource.PlayClipAtPoint(_changeFigure, new Vector3(0, 0, -10), 1f);


        character_ps.Play();

        yield return new WaitForSeconds(0.5f);

        // showCard runs as its own coroutine, and GiftFall ends here.
        StartCoroutine(showCard());
        








    }

    IEnumerator showCard()
    {

        
        // Logs "A" followed by the type number, such as "A3".
        Debug.Log("A" + _c_type);

        // Loads "Gift/<letter>" from a Resources folder. Resources.Load returns null when the
        // asset is missing, which blanks the sprite; a _c_type outside 1 to 26 matches no case and
        // leaves the sprite as it was.
        switch (_c_type)
        {
            case C_A:
                texture2ds = Resources.Load<Sprite>("Gift/A");
                SpriteRender.sprite = texture2ds;
                break;
            case C_B:
                texture2ds = Resources.Load<Sprite>("Gift/B");
                SpriteRender.sprite = texture2ds;
                break;
            case C_C:
                texture2ds = Resources.Load<Sprite>("Gift/C");
                SpriteRender.sprite = texture2ds;
                break;
            case C_D:
                texture2ds = Resources.Load<Sprite>("Gift/D");
                SpriteRender.sprite = texture2ds;
                break;
            case C_E:
                texture2ds = Resources.Load<Sprite>("Gift/E");
                SpriteRender.sprite = texture2ds;
                break;
            case C_F:
                texture2ds = Resources.Load<Sprite>("Gift/F");
                SpriteRender.sprite = texture2ds;
                break;
            case C_G:
                texture2ds = Resources.Load<Sprite>("Gift/G");
                SpriteRender.sprite = texture2ds;
                break;
            case C_H:
                texture2ds = Resources.Load<Sprite>("Gift/H");
                SpriteRender.sprite = texture2ds;
                break;
            case C_I:
                texture2ds = Resources.Load<Sprite>("Gift/I");
                SpriteRender.sprite = texture2ds;
                break;
            case C_J:
                texture2ds = Resources.Load<Sprite>("Gift/J");
                SpriteRender.sprite = texture2ds;
                break;
            case C_K:
                texture2ds = Resources.Load<Sprite>("Gift/K");
                SpriteRender.sprite = texture2ds;
                break;
            case C_L:
                texture2ds = Resources.Load<Sprite>("Gift/L");
                SpriteRender.sprite = texture2ds;
                break;
            case C_M:
                texture2ds = Resources.Load<Sprite>("Gift/M");
                SpriteRender.sprite = texture2ds;
                break;
            case C_N:
                texture2ds = Resources.Load<Sprite>("Gift/N");
                SpriteRender.sprite = texture2ds;
                break;
            case C_O:
                texture2ds = Resources.Load<Sprite>("Gift/O");
                SpriteRender.sprite = texture2ds;
                break;
            case C_P:
                texture2ds = Resources.Load<Sprite>("Gift/P");
                SpriteRender.sprite = texture2ds;
                break;
            case C_Q:
                texture2ds = Resources.Load<Sprite>("Gift/Q");
                SpriteRender.sprite = texture2ds;
                break;
            case C_R:
                texture2ds = Resources.Load<Sprite>("Gift/R");
                SpriteRender.sprite = texture2ds;
                break;
            case C_S:
                texture2ds = Resources.Load<Sprite>("Gift/S");
                SpriteRender.sprite = texture2ds;
                break;
            case C_T:
                texture2ds = Resources.Load<Sprite>("Gift/T");
                SpriteRender.sprite = texture2ds;
                break;
            case C_U:
                texture2ds = Resources.Load<Sprite>("Gift/U");
                SpriteRender.sprite = texture2ds;
                break;
            case C_V:
                texture2ds = Resources.Load<Sprite>("Gift/V");
                SpriteRender.sprite = texture2ds;
                break;
            case C_W:
                texture2ds = Resources.Load<Sprite>("Gift/W");
                SpriteRender.sprite = texture2ds;
                break;
            case C_X:
                texture2ds = Resources.Load<Sprite>("Gift/X");
                SpriteRender.sprite = texture2ds;
                break;
            case C_Y:
                texture2ds = Resources.Load<Sprite>("Gift/Y");
                SpriteRender.sprite = texture2ds;
                break;
            case C_Z:
                texture2ds = Resources.Load<Sprite>("Gift/Z");
                SpriteRender.sprite = texture2ds;
                break;

        }

        // The character grows to 0.4 scale over the same 0.5 s that is waited next.
        iTween.ScaleTo(_Character, new Vector3(0.4f, 0.4f, 1), 0.5f);

        yield return new WaitForSeconds(0.5f);

        // Each case plays its clip, waits the clip's length, plays it again and waits again, so
        // the letter is heard twice without overlap; a 1.2 s clip takes 2.4 s. A type outside 1 to
        // 26 plays nothing and goes straight on.
        switch (_c_type)
        {
            case C_A:
                AudioSource.PlayClipAtPoint(au_A, new Vector3(0, 0, -10), 1f);
                yield return new WaitForSeconds(au_A.length);
                AudioSource.PlayClipAtPoint(au_A, new Vector3(0, 0, -10), 1f);
                yield return new WaitForSeconds(au_A.length);
                break;
            case C_B:
                AudioSource.PlayClipAtPoint(au_B, new Vector3(0, 0, -10), 1f);
                yield return new WaitForSeconds(au_B.length);
                AudioSource.PlayClipAtPoint(au_B, new Vector3(0, 0, -10), 1f);
                yield return new WaitForSeconds(au_B.length);
                break;
            case C_C:
                AudioSource.PlayClipAtPoint(au_C, new Vector3(0, 0, -10), 1f);
                yield return new WaitForSeconds(au_C.length);
                AudioSource.PlayClipAtPoint(au_C, new Vector3(0, 0, -10), 1f);
                yield return new WaitForSeconds(au_C.length);
                break;
            case C_D:
                AudioSource.PlayClipAtPoint(au_D, new Vector3(0, 0, -10), 1f);
                yield return new WaitForSeconds(au_D.length);
                AudioSource.PlayClipAtPoint(au_D, new Vector3(0, 0, -10), 1f);
                yield return new WaitForSeconds(au_D.length);
                break;
            case C_E:
                AudioSource.PlayClipAtPoint(au_E, new Vector3(0, 0, -10), 1f);
                yield return new WaitForSeconds(au_E.length);
                AudioSource.PlayClipAtPoint(au_E, new Vector3(0, 0, -10), 1f);
                yield return new WaitForSeconds(au_E.length);
                break;
            case C_F:
                AudioSource.PlayClipAtPoint(au_F, new Vector3(0, 0, -10), 1f);
                yield return new WaitForSeconds(au_F.length);
                AudioSource.PlayClipAtPoint(au_F, new Vector3(0, 0, -10), 1f);
                yield return new WaitForSeconds(au_F.length);
                break;
            case C_G:
                AudioSource.PlayClipAtPoint(au_G, new Vector3(0, 0, -10), 1f);
                yield return new WaitForSeconds(au_G.length);
                AudioSource.PlayClipAtPoint(au_G, new Vector3(0, 0, -10), 1f);
                yield return new WaitForSeconds(au_G.length);
                break;
            case C_H:
                AudioSource.PlayClipAtPoint(au_H, new Vector3(0, 0, -10), 1f);
                yield return new WaitForSeconds(au_H.length);
                AudioSource.PlayClipAtPoint(au_H, new Vector3(0, 0, -10), 1f);
                yield return new WaitForSeconds(au_H.length);
                break;
            case C_I:
                AudioSource.PlayClipAtPoint(au_I, new Vector3(0, 0, -10), 1f);
                yield return new WaitForSeconds(au_I.length);
                AudioSource.PlayClipAtPoint(au_I, new Vector3(0, 0, -10), 1f);
                yield return new WaitForSeconds(au_I.length);
                break;
            case C_J:
                AudioSource.PlayClipAtPoint(au_J, new Vector3(0, 0, -10), 1f);
                yield return new WaitForSeconds(au_J.length);
                AudioSource.PlayClipAtPoint(au_J, new Vector3(0, 0, -10), 1f);
                yield return new WaitForSeconds(au_J.length);
                break;
            case C_K:
                AudioSource.PlayClipAtPoint(au_K, new Vector3(0, 0, -10), 1f);
                yield return new WaitForSeconds(au_K.length);
                AudioSource.PlayClipAtPoint(au_K, new Vector3(0, 0, -10), 1f);
                yield return new WaitForSeconds(au_K.length);
                break;
            case C_L:
                AudioSource.PlayClipAtPoint(au_L, new Vector3(0, 0, -10), 1f);
                yield return new WaitForSeconds(au_L.length);
                AudioSource.PlayClipAtPoint(au_L, new Vector3(0, 0, -10), 1f);
                yield return new WaitForSeconds(au_L.length);
                break;
            case C_M:
                AudioSource.PlayClipAtPoint(au_M, new Vector3(0, 0, -10), 1f);
                yield return new WaitForSeconds(au_M.length);
                AudioSource.PlayClipAtPoint(au_M, new Vector3(0, 0, -10), 1f);
                yield return new WaitForSeconds(au_M.length);
                break;
            case C_N:
                AudioSource.PlayClipAtPoint(au_N, new Vector3(0, 0, -10), 1f);
                yield return new WaitForSeconds(au_N.length);
                AudioSource.PlayClipAtPoint(au_N, new Vector3(0, 0, -10), 1f);
                yield return new WaitForSeconds(au_N.length);
                break;
            case C_O:
                AudioSource.PlayClipAtPoint(au_O, new Vector3(0, 0, -10), 1f);
                yield return new WaitForSeconds(au_O.length);
                AudioSource.PlayClipAtPoint(au_O, new Vector3(0, 0, -10), 1f);
                yield return new WaitForSeconds(au_O.length);
                break;
            case C_P:
                AudioSource.PlayClipAtPoint(au_P, new Vector3(0, 0, -10), 1f);
                yield return new WaitForSeconds(au_P.length);
                AudioSource.PlayClipAtPoint(au_P, new Vector3(0, 0, -10), 1f);
                yield return new WaitForSeconds(au_P.length);
                break;
            case C_Q:
                AudioSource.PlayClipAtPoint(au_Q, new Vector3(0, 0, -10), 1f);
                yield return new WaitForSeconds(au_Q.length);
                AudioSource.PlayClipAtPoint(au_Q, new Vector3(0, 0, -10), 1f);
                yield return new WaitForSeconds(au_Q.length);
                break;
            case C_R:
                AudioSource.PlayClipAtPoint(au_R, new Vector3(0, 0, -10), 1f);
                yield return new WaitForSeconds(au_R.length);
                AudioSource.PlayClipAtPoint(au_R, new Vector3(0, 0, -10), 1f);
                yield return new WaitForSeconds(au_R.length);
                break;
            case C_S:
                AudioSource.PlayClipAtPoint(au_S, new Vector3(0, 0, -10), 1f);
                yield return new WaitForSeconds(au_S.length);
                AudioSource.PlayClipAtPoint(au_S, new Vector3(0, 0, -10), 1f);
                yield return new WaitForSeconds(au_S.length);
                break;
            case C_T:
                AudioSource.PlayClipAtPoint(au_T, new Vector3(0, 0, -10), 1f);
                yield return new WaitForSeconds(au_T.length);
                AudioSource.PlayClipAtPoint(au_T, new Vector3(0, 0, -10), 1f);
                yield return new WaitForSeconds(au_T.length);
                break;
            case C_U:
                AudioSource.PlayClipAtPoint(au_U, new Vector3(0, 0, -10), 1f);
                yield return new WaitForSeconds(au_U.length);
                AudioSource.PlayClipAtPoint(au_U, new Vector3(0, 0, -10), 1f);
                yield return new WaitForSeconds(au_U.length);
                break;
            case C_V:
                AudioSource.PlayClipAtPoint(au_V, new Vector3(0, 0, -10), 1f);
                yield return new WaitForSeconds(au_V.length);
                AudioSource.PlayClipAtPoint(au_V, new Vector3(0, 0, -10), 1f);
                yield return new WaitForSeconds(au_V.length);
                break;
            case C_W:
                AudioSource.PlayClipAtPoint(au_W, new Vector3(0, 0, -10), 1f);
                yield return new WaitForSeconds(au_W.length);
                AudioSource.PlayClipAtPoint(au_W, new Vector3(0, 0, -10), 1f);
                yield return new WaitForSeconds(au_W.length);
                break;
            case C_X:
                AudioSource.PlayClipAtPoint(au_X, new Vector3(0, 0, -10), 1f);
                yield return new WaitForSeconds(au_X.length);
                AudioSource.PlayClipAtPoint(au_X, new Vector3(0, 0, -10), 1f);
                yield return new WaitForSeconds(au_X.length);
                break;
            case C_Y:
                AudioSource.PlayClipAtPoint(au_Y, new Vector3(0, 0, -10), 1f);
                yield return new WaitForSeconds(au_Y.length);
                AudioSource.PlayClipAtPoint(au_Y, new Vector3(0, 0, -10), 1f);
                yield return new WaitForSeconds(au_Y.length);
                break;
            case C_Z:
                AudioSource.PlayClipAtPoint(au_Z, new Vector3(0, 0, -10), 1f);
                yield return new WaitForSeconds(au_Z.length);
                AudioSource.PlayClipAtPoint(au_Z, new Vector3(0, 0, -10), 1f);
                yield return new WaitForSeconds(au_Z.length);
                break;
        }

        

       


        // Shrinks the whole balloon to nothing over 1 s, but only half of that is waited, so touch
        // is restored and the next card requested while it is still shrinking.
        iTween.ScaleTo(_balloonObject, new Vector3(0, 0, 1), 1f);

        yield return new WaitForSeconds(0.5f);

        // Turns touches back on for every balloon; this instance's own _touchEnable stays false,
        // so it cannot be touched again.
        CommonData.isTouchEnable = true;
        // Tells any listener registered for "next_card" that this balloon's sequence is done.
        Messenger.Broadcast("next_card");

    }

    /// <summary>
    /// Runs on every balloon each frame; each instance raycasts separately.
    /// </summary>
    private void Update()
    {
        // isTouched follows the button, set on press and cleared on release, so a hit can register
        // on any frame while the button is held, not only on the press frame.
        if (Input.GetMouseButtonDown(0))
        {
            isTouched = true;
        }
        if (Input.GetMouseButtonUp(0))
        {
            isTouched = false;
        }
        if (isTouched == true && CommonData.isTouchEnable == true)
            {
                // A zero direction makes this a point test that returns the 2D collider under the
                // cursor, if there is one.
                RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);

                
                // A hit counts only when something was hit, no other balloon sequence is running,
                // and this balloon is past its two-second warm-up.
                if (hit.collider != null && CommonData.isTouchEnable && _touchEnable)
                {

                    
                    // Only the collider whose object is named _balloonName counts, so each
                    // instance reacts only to its own balloon although every instance raycasts.
                    if (hit.collider.gameObject.name == _balloonName)
                    {

                        // Clearing both flags before the coroutine starts keeps later frames from
                        // starting BalloonTouched again while the button stays held.
                        _touchEnable = false;
                        CommonData.isTouchEnable = false;

                        // Stops the pingPong path tween so the balloon holds still while it pops.
                        iTween.Stop(_balloonObject);

                        StartCoroutine (BalloonTouched ());
                    }
                }

            }

    }

}
