/*
 * Runs a fruit-matching round loop in a Unity scene with drag-and-drop and spoken fruit names.
 * Start hides the effect, the card and every fruit and _1 object, then startGame plays an opening
 * clip and hands off to chooseFruit, which shows one fruit with its _1 object and plays its
 * Chinese clip. Update lets the player grab an unmatched fruit under the pointer and drag it. A
 * "fruit_matched" message calls fruitMatch, which marks that type done, shows the big card and
 * spinning effect, and starts fruitAudio; when fruitAudio finishes it starts chooseFruit again.
 * When all twelve matched flags are set, showGameOver spawns the end prefab, and Update then waits
 * for a press on the next or replay button.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using System.Collections.Generic;

/// <summary>
/// Start looks up scene objects by the exact names passed to GameObject.Find, and each must exist
/// and be active at that moment; otherwise the SetActive or GetComponent call that follows throws.
/// </summary>
public class Fruit_Game : MonoBehaviour {

	/// <summary>
	/// Overwritten in initAudio by the scene object named AudioPlayer, so any value set in the
	/// inspector is replaced.
	/// </summary>
	public GameObject audioPlayer_Object = null;
	/// <summary>
	/// Single voice source: PlayCustomAudio swaps its clip, so each new word clip cuts off the one
	/// before it.
	/// </summary>
	private AudioSource audioPlayer;

	public GameObject audioPlayerBg_Object = null;
	/// <summary>
	/// Background music source, looped at half volume by PlayCustomAudioBg.
	/// </summary>
	private AudioSource audioPlayerBg;

	/// <summary>
	/// English clips play second in fruitAudio, after the Chinese clip of the same fruit; their
	/// lengths set the waits there, so each must be assigned.
	/// </summary>
	public AudioClip english_apple = null;
	public AudioClip english_pear = null;
	public AudioClip english_banana = null;
	public AudioClip english_grape = null;
	public AudioClip english_orange = null;
	public AudioClip english_mango = null;
	public AudioClip english_cherry = null;
	public AudioClip english_peach = null;
	public AudioClip english_watermelon = null;
	public AudioClip english_strawberry = null;
	public AudioClip english_pineapple = null;
	public AudioClip english_carambola = null;

	/// <summary>
	/// Chinese clips play when a fruit is shown in chooseFruit and again first in fruitAudio; their
	/// lengths set the waits in both places, so each must be assigned.
	/// </summary>
	public AudioClip chinese_apple = null;
	public AudioClip chinese_pear = null;
	public AudioClip chinese_banana = null;
	public AudioClip chinese_grape = null;
	public AudioClip chinese_orange = null;
	public AudioClip chinese_mango = null;
	public AudioClip chinese_cherry = null;
	public AudioClip chinese_peach = null;
	public AudioClip chinese_watermelon = null;
	public AudioClip chinese_strawberry = null;
	public AudioClip chinese_pineapple = null;
	public AudioClip chinese_carambola = null;

	public AudioClip au_bg = null;
	public AudioClip au_common_click = null;
	/// <summary>
	/// Played once at startup; its length sets how long startGame waits before the first round.
	/// </summary>
	public AudioClip au_game_begin;

	/// <summary>
	/// Type numbers follow the order in which fruits are added to fruitList and fruitList_1, so a
	/// type number is also the index into those lists; e.g. ORANGE = 3 is the fourth entry,
	/// orange_1.
	/// </summary>
	public const int APPLE = 0;
	public const int PEAR = 1;
	public const int BANANA = 2;
	public const int ORANGE = 3;
	public const int GRAPE = 4;
	public const int MANGO = 5;
	public const int CHERRY = 6;
	public const int PEACH = 7;
	public const int WATERMELON = 8;
	public const int STRAWBERRY = 9;
	public const int PINEAPPLE = 10;
	public const int CARAMBOLA = 11;

	/// <summary>
	/// Scene names of the _1 objects; chooseFruit and fruitAudio map them back to type numbers
	/// through a dictionary.
	/// </summary>
	public const string APPLENAME = "apple_1";
	public const string PEARNAME = "pear_1";
	public const string BANANANAME = "banana_1";
	public const string ORANGENAME = "orange_1";
	public const string GRAPENAME = "grape_1";
	public const string MANGONAME = "mango_1";
	public const string CHERRYNAME = "cherry_1";
	public const string PEACHNAME = "peach_1";
	public const string WATERMELONNAME = "watermelon_1";
	public const string STRAWBERRYNAME = "strawberry_1";
	public const string PINEAPPLENAME = "pineapple_1";
	public const string CARAMBOLANAME = "carambola_1";

	/// <summary>
	/// Draggable fruit objects, found by name in initFruits and hidden until their round.
	/// </summary>
	private GameObject _apple = null;
	private GameObject _pear = null;
	private GameObject _banana = null;
	private GameObject _orange = null;
	private GameObject _grape = null;
	private GameObject _mango = null;
	private GameObject _cherry = null;
	private GameObject _peach = null;
	private GameObject _watermelon = null;
	private GameObject _strawberry = null;
	private GameObject _pineapple = null;
	private GameObject _carambola = null;

	/// <summary>
	/// Companion objects shown together with the fruit of the same type in chooseFruit.
	/// </summary>
	private GameObject _apple_1 = null;
	private GameObject _pear_1 = null;
	private GameObject _banana_1 = null;
	private GameObject _orange_1 = null;
	private GameObject _grape_1 = null;
	private GameObject _mango_1 = null;
	private GameObject _cherry_1 = null;
	private GameObject _peach_1 = null;
	private GameObject _watermelon_1 = null;
	private GameObject _strawberry_1 = null;
	private GameObject _pineapple_1 = null;
	private GameObject _carambola_1 = null;

	//rigidbody
	private Rigidbody2D _appleRigidBody = null;
	private Rigidbody2D _pearRigidBody = null;
	private Rigidbody2D _bananaRigidBody = null;
	private Rigidbody2D _orangeRigidBody = null;
	private Rigidbody2D _grapeRigidBody = null;
	private Rigidbody2D _mangoRigidBody = null;
	private Rigidbody2D _cherryRigidBody = null;
	private Rigidbody2D _peachRigidBody = null;
	private Rigidbody2D _watermelonRigidBody = null;
	private Rigidbody2D _strawberryRigidBody = null;
	private Rigidbody2D _pineappleRigidBody = null;
	private Rigidbody2D _carambolaRigidBody = null;
	/// <summary>
	/// Body of the fruit currently held; Update sets its gravity on release and then clears it, so
	/// null means nothing is held.
	/// </summary>
	private Rigidbody2D _fruitRigidBody = null;


	/// <summary>
	/// chooseFruit and fruitAudio index fruitList_1 by _chooseTmpNum to get the current round's
	/// name.
	/// </summary>
	private List<GameObject> fruitList = null;
	private List<GameObject> fruitList_1 = null;

	//event
	private Vector3 lastMousePosition = Vector3.zero;

	/// <summary>
	/// Matched flags: fruitMatch sets them, Update refuses to grab a fruit whose flag is set, and
	/// when all are true chooseFruit ends the game.
	/// </summary>
	private bool _appleEnable;
	private bool _pearEnable;
	private bool _orangeEnable;
	private bool _grapeEnable;
	private bool _mangoEnable;
	private bool _cherryEnable;
	private bool _watermelonEnable;
	private bool _strawberryEnable;
	private bool _peachEnable;
	private bool _pineappleEnable;
	private bool _bananaEnable;
	private bool _carambolaEnable;

	/// <summary>
	/// Index of the current round's fruit, 0 to 11; Start seeds it at random and chooseFruit
	/// advances it by one before each round.
	/// </summary>
	private int _chooseTmpNum  = 0;

	/// <summary>
	/// isMouseDown follows the left button. isTouched stays true from the press until a grabbable
	/// fruit is hit or the button is released, so sliding onto a fruit while still pressing picks
	/// it up.
	/// </summary>
	private bool isMouseDown = false;
	private bool isTouched = false;
	/// <summary>
	/// isMatched is true from a match until the next round starts; while it is set, dragging stops
	/// and a released fruit keeps zero gravity.
	/// </summary>
	private bool isMatched = false;
	/// <summary>
	/// Set by the "left_bound" message and consumed by the next drag step, which then drops the
	/// horizontal part of that one move.
	/// </summary>
	private bool isLeftBound = false;

	/// <summary>
	/// Fruit being dragged, or null when nothing is held.
	/// </summary>
	private GameObject fruitMoveObject = null;

	//effect
	private GameObject supereffect = null;

	//card
	private GameObject fruitCardObject = null;
	/// <summary>
	/// SpriteRender draws the big card; replaceTexture swaps its sprite on each match.
	/// </summary>
	private Sprite fruitCard = null;
	private SpriteRenderer SpriteRender = null;

	//sprite
	private Sprite  texture2ds;

	//game over
	public GameObject _gameOver = null;
	/// <summary>
	/// Becomes true five seconds after the game-over prefab appears, and enables the next and
	/// replay buttons in Update.
	/// </summary>
	private bool _endEnable = false;

	/// <summary>
	/// Name of the fruit held on the previous drag frame. The first frame for a newly grabbed fruit
	/// only records this name, so the first move uses two frames that both held this fruit.
	/// </summary>
	private string _lastMoveName;

	// Use this for initialization
	void Start () {
		// Subscribes first so match and bound messages are handled from the start; OnDestroy
		// removes the same two handlers.
		Messenger<int>.AddListener("fruit_matched", fruitMatch);
		Messenger.AddListener("left_bound", leftBound);

		supereffect = GameObject.Find("supereffect");
		// Zero scale keeps the effect invisible until startEffectAction grows it.
		supereffect.transform.localScale = new Vector3(0f, 0f, 0f);

		SpriteRender = GameObject.Find("fruit_Card").GetComponent<SpriteRenderer>();
		fruitCard = SpriteRender.sprite;
		fruitCardObject = GameObject.Find("fruit_Card");
		// The card starts at zero scale; showCard grows it on a match and HideCard shrinks it
		// again.
		GameObject.Find("fruit_Card").transform.localScale = new Vector3(0f, 0f, 0f);
		// Random.Range with ints excludes the upper bound, giving 0 to 11. chooseFruit adds one
		// before use, so a roll of 11 opens on index 0, the apple.
		_chooseTmpNum = Random.Range(0,CARAMBOLA + 1);
		// initAudio fills both AudioSources before anything plays; the background call below needs
		// audioPlayerBg.
		initAudio();
		// initFruits ends by starting startGame, so the round loop begins from here.
		initFruits();
		PlayCustomAudioBg(au_bg, true);
	}
	void OnDestroy()
	{
		// Mirrors the AddListener calls in Start with the same names and handlers.
		Messenger<int>.RemoveListener("fruit_matched", fruitMatch);
		Messenger.RemoveListener("left_bound", leftBound);
	}

	private void startEffectAction()
	{
		// Grows the effect to full size over one second and spins it about z in a linear loop, one
		// turn every three seconds, until stopEffect. It then starts the audio sequence that
		// closes the round.
		iTween.ScaleTo(supereffect,new Vector3(1f, 1f, 1f),1f);
		iTween.RotateBy(supereffect,iTween.Hash("z",1,"easeType",iTween.EaseType.linear,"loopType","loop","time",3));
		StartCoroutine (fruitAudio());
	}

	private void stopEffect()
	{
		// Stopping the tweens before zeroing the scale keeps the looping rotation, or a scale-up
		// still running, from overriding the hide.
		iTween.Stop(supereffect);
		supereffect.transform.localScale = new Vector3(0, 0, 0);
	}

	/// <summary>
	/// Grows the card to full size while turning it to 360 degrees about z, both over one second.
	/// The trailing wait does not hold back the caller, because the caller starts this as a
	/// separate coroutine.
	/// </summary>
	private IEnumerator showCard()
	{
		iTween.ScaleTo (fruitCardObject, new Vector3 (1.0f, 1.0f, 1.0f), 1f);
		iTween.RotateTo(fruitCardObject,new Vector3(0f,0f,360),1f);
		yield return new WaitForSeconds(1f);
	}

	/// <summary>
	/// Shrinks the card back to zero over one second; fruitAudio calls it when the round's audio
	/// ends.
	/// </summary>
	private void HideCard()
	{
		iTween.ScaleTo (fruitCardObject, new Vector3 (0.0f, 0.0f, 0.0f), 1f);
		iTween.RotateTo(fruitCardObject,new Vector3(0f,0f,360),1f);
	}

	/// <summary>
	/// Starts the card animation, then loads the big sprite for the matched type from Resources
	/// under FruitGame/picture, named as the fruit plus _big_english. A type outside 0 to 11 leaves
	/// the previous sprite in place.
	/// </summary>
	private void replaceTexture(int type)
	{
		StartCoroutine (showCard ());
		switch (type) {
		case APPLE:
			texture2ds = Resources.Load<Sprite>("FruitGame"+"/"+"picture"+"/"+"apple_big_english");
			SpriteRender.sprite = texture2ds;
			break;
		case BANANA:
			texture2ds = Resources.Load<Sprite>("FruitGame"+"/"+"picture"+"/"+"banana_big_english");
			SpriteRender.sprite = texture2ds;
			break;
		case PEAR:
			texture2ds = Resources.Load<Sprite>("FruitGame"+"/"+"picture"+"/"+"pear_big_english");
			SpriteRender.sprite = texture2ds;
			break;
		case ORANGE:
			texture2ds = Resources.Load<Sprite>("FruitGame"+"/"+"picture"+"/"+"orange_big_english");
			SpriteRender.sprite = texture2ds;
			break;
		case GRAPE:
			texture2ds = Resources.Load<Sprite>("FruitGame"+"/"+"picture"+"/"+"grape_big_english");
			SpriteRender.sprite = texture2ds;
			break;
		case MANGO:
			texture2ds = Resources.Load<Sprite>("FruitGame"+"/"+"picture"+"/"+"mango_big_english");
			SpriteRender.sprite = texture2ds;
			break;
		case CHERRY:
			texture2ds = Resources.Load<Sprite>("FruitGame"+"/"+"picture"+"/"+"cherry_big_english");
			SpriteRender.sprite = texture2ds;
			break;
		case PEACH:
			texture2ds = Resources.Load<Sprite>("FruitGame"+"/"+"picture"+"/"+"peach_big_english");
			SpriteRender.sprite = texture2ds;
			break;
		case WATERMELON:
			texture2ds = Resources.Load<Sprite>("FruitGame"+"/"+"picture"+"/"+"watermelon_big_english");
			SpriteRender.sprite = texture2ds;
			break;
		case STRAWBERRY:
			texture2ds = Resources.Load<Sprite>("FruitGame"+"/"+"picture"+"/"+"strawberry_big_english");
			SpriteRender.sprite = texture2ds;
			break;
		case PINEAPPLE:
			texture2ds = Resources.Load<Sprite>("FruitGame"+"/"+"picture"+"/"+"pineapple_big_english");
			SpriteRender.sprite = texture2ds;
			break;
		case CARAMBOLA:
			texture2ds = Resources.Load<Sprite>("FruitGame"+"/"+"picture"+"/"+"carambola_big_english");
			SpriteRender.sprite = texture2ds;
			break;
		}
	}


	private IEnumerator delayTimer()
	{
		yield return new WaitForSeconds(10);
	}

	//event handle
	private void fruitMatch(int type)
	{
		// Handler for "fruit_matched" with the matched type number. Setting isMatched first stops
		// dragging and makes the release keep the fruit in place. The effect call starts
		// fruitAudio, which later begins the next round. A number outside 0 to 11 sets no matched
		// flag.
		isMatched = true;
		startEffectAction ();
		replaceTexture (type);
		switch(type)
		{
		case APPLE:
			_appleEnable = true;
			break;
		case PEAR:
			_pearEnable = true;
			break;
		case BANANA:
			_bananaEnable = true;
			break;
		case ORANGE:
			_orangeEnable = true;
			break;
		case GRAPE:
			_grapeEnable = true;
			break;
		case MANGO:
			_mangoEnable = true;
			break;
		case CHERRY:
			_cherryEnable = true;
			break;
		case PEACH:
			_peachEnable = true;
			break;
		case WATERMELON:
			_watermelonEnable = true;
			break;
		case STRAWBERRY:
			_strawberryEnable = true;
			break;
		case PINEAPPLE:
			_pineappleEnable = true;
			break;
		case CARAMBOLA:
			_carambolaEnable = true;
			break;
		}
	}

	private void leftBound()
	{
		UnityEngine.Debug.Log("leftbound is ");
		isLeftBound = true;
	}

	private void initFruits()
	{
		// Both lists are filled in type order (apple, pear, banana, orange, and so on), which lets
		// a type number double as a list index. Each object is hidden right after it is found,
		// because GameObject.Find returns only active objects and so every object must be looked
		// up while still active.
		fruitList = new List<GameObject> ();
		fruitList_1 = new List<GameObject> ();
		//init apple
		_apple = GameObject.Find("apple");
		_apple.SetActive(false);
		fruitList.Add(_apple);
		//init pear
		_pear = GameObject.Find("pear");
		_pear.SetActive(false);
		fruitList.Add(_pear);
		//init banana
		_banana = GameObject.Find("banana");
		_banana.SetActive(false);
		fruitList.Add(_banana);
		//init orange
		_orange = GameObject.Find("orange");
		_orange.SetActive(false);
		fruitList.Add(_orange);
		//init grape
		_grape = GameObject.Find("grape");
		_grape.SetActive(false);
		fruitList.Add(_grape);
		//init mango
		_mango = GameObject.Find("mango");
		_mango.SetActive(false);
		fruitList.Add(_mango);
		//init cherry
		_cherry = GameObject.Find("cherry");
		_cherry.SetActive(false);
		fruitList.Add(_cherry);
		//init peach
		_peach = GameObject.Find("peach");
		_peach.SetActive(false);
		fruitList.Add(_peach);
		//init watermelon
		_watermelon = GameObject.Find("watermelon");
		_watermelon.SetActive(false);
		fruitList.Add(_watermelon);
		//init strawberry
		_strawberry = GameObject.Find("strawberry");
		_strawberry.SetActive(false);
		fruitList.Add(_strawberry);
		//init pineapple
		_pineapple = GameObject.Find("pineapple");
		_pineapple.SetActive(false);
		fruitList.Add(_pineapple);
		//init carambola
		_carambola = GameObject.Find("carambola");
		_carambola.SetActive(false);
		fruitList.Add(_carambola);

		// GetComponent by type name with an as-cast yields null when the object has no
		// Rigidbody2D.
		_appleRigidBody = _apple.GetComponent("Rigidbody2D") as Rigidbody2D;
		_pearRigidBody = _pear.GetComponent("Rigidbody2D") as Rigidbody2D;
		_bananaRigidBody = _banana.GetComponent("Rigidbody2D") as Rigidbody2D;
		_orangeRigidBody = _orange.GetComponent("Rigidbody2D") as Rigidbody2D;
		_grapeRigidBody = _grape.GetComponent("Rigidbody2D") as Rigidbody2D;
		_mangoRigidBody = _mango.GetComponent("Rigidbody2D") as Rigidbody2D;
		_cherryRigidBody = _cherry.GetComponent("Rigidbody2D") as Rigidbody2D;
		_peachRigidBody = _peach.GetComponent("Rigidbody2D") as Rigidbody2D;
		_watermelonRigidBody = _watermelon.GetComponent("Rigidbody2D") as Rigidbody2D;
		_strawberryRigidBody = _strawberry.GetComponent("Rigidbody2D") as Rigidbody2D;
		_pineappleRigidBody = _pineapple.GetComponent("Rigidbody2D") as Rigidbody2D;
		_carambolaRigidBody = _carambola.GetComponent("Rigidbody2D") as Rigidbody2D;

		//Chinese name
		//init apple
		_apple_1 = GameObject.Find(APPLENAME);
		_apple_1.SetActive(false);
		fruitList_1.Add(_apple_1);
		//init pear
		_pear_1 = GameObject.Find(PEARNAME);
		_pear_1.SetActive(false);
		fruitList_1.Add(_pear_1);
		//init banana
		_banana_1 = GameObject.Find(BANANANAME);
		_banana_1.SetActive(false);
		fruitList_1.Add(_banana_1);
		//init orange
		_orange_1 = GameObject.Find(ORANGENAME);
		_orange_1.SetActive(false);
		fruitList_1.Add(_orange_1);
		//init grape
		_grape_1 = GameObject.Find(GRAPENAME);
		_grape_1.SetActive(false);
		fruitList_1.Add(_grape_1);
		//init mango
		_mango_1 = GameObject.Find(MANGONAME);
		_mango_1.SetActive(false);
		fruitList_1.Add(_mango_1);
		//init cherry
		_cherry_1 = GameObject.Find(CHERRYNAME);
		_cherry_1.SetActive(false);
		fruitList_1.Add(_cherry_1);
		//init peach
		_peach_1 = GameObject.Find(PEACHNAME);
		_peach_1.SetActive(false);
		fruitList_1.Add(_peach_1);
		//init watermelon
		_watermelon_1 = GameObject.Find(WATERMELONNAME);
		_watermelon_1.SetActive(false);
		fruitList_1.Add(_watermelon_1);
		//init strawberry
		_strawberry_1 = GameObject.Find(STRAWBERRYNAME);
		_strawberry_1.SetActive(false);
		fruitList_1.Add(_strawberry_1);
		//init pineapple
		_pineapple_1 = GameObject.Find(PINEAPPLENAME);
		_pineapple_1.SetActive(false);
		fruitList_1.Add(_pineapple_1);
		//init carambola
		_carambola_1 = GameObject.Find(CARAMBOLANAME);
		_carambola_1.SetActive(false);
		fruitList_1.Add(_carambola_1);
		// Started only after every fruit and _1 object is hidden, so the first round shows just
		// its own pair.
		StartCoroutine (startGame());

	}
	private IEnumerator startGame()
	{
		// Plays on a temporary source of its own at a fixed point and full volume, apart from the
		// two AudioSources.
		AudioSource.PlayClipAtPoint (au_game_begin,new Vector3(0,0,-10),1);
		// Waiting for the clip's length makes the first round begin when the opening clip has
		// finished.
		yield return new WaitForSeconds (au_game_begin.length);
		StartCoroutine(chooseFruit());
	}

	// Update is called once per frame
	void Update () {

		// Press and release are read separately each frame; a press arms isTouched so the pick-up
		// check below runs.
		if (Input.GetMouseButtonDown (0)) {
			isMouseDown = true;
			isTouched = true;
		}

		if (Input.GetMouseButtonUp (0)) {
			isMouseDown = false;
			isTouched = false;
			fruitMoveObject = null;
			// Clearing the last name makes the next grab spend one frame recording before it
			// moves.
			_lastMoveName = string.Empty;

			// A matched fruit keeps zero gravity and stays where it was dropped; an unmatched one
			// gets gravity 1 and falls.
			if(isMatched)
			{
				if(_fruitRigidBody != null)
				{
					_fruitRigidBody.gravityScale = 0.0f;
				}
			}else
			{
				if(_fruitRigidBody != null)
				{
					_fruitRigidBody.gravityScale = 1.0f;
				}
			}
			// Vector3.zero marks the last position as unset, and the drag step checks for it
			// before moving.
			lastMousePosition = Vector3.zero;
			_fruitRigidBody = null;
		}

		// A raycast with a zero direction returns the collider at the pointer's point. Only a
		// fruit whose matched flag is still false can be picked. On a hit the click plays,
		// isTouched clears so no second pick happens in this press, and gravity is zeroed so the
		// fruit does not fall while held.
		if (isTouched) {
			Vector2 position = UnityEngine.Camera.main.ScreenToWorldPoint (Input.mousePosition);
			RaycastHit2D hit = Physics2D.Raycast (position, Vector2.zero);
			if (hit.collider != null) {
				if (hit.collider.gameObject.name == "apple" && !_appleEnable) {
					AudioSource.PlayClipAtPoint (au_common_click,new Vector3(0,0,-10),1);
					isTouched = false;
					_appleRigidBody.gravityScale = 0.0f;
					fruitMoveObject = _apple;
					_fruitRigidBody = _appleRigidBody;
				} 
				else if (hit.collider.gameObject.name == "pear" && !_pearEnable) 
				{
					AudioSource.PlayClipAtPoint (au_common_click,new Vector3(0,0,-10),1);
					isTouched = false;
					_pearRigidBody.gravityScale=0.0f;
					fruitMoveObject = _pear;
					_fruitRigidBody = _pearRigidBody;
				}
				else if (hit.collider.gameObject.name == "banana" && !_bananaEnable) 
				{
					AudioSource.PlayClipAtPoint (au_common_click,new Vector3(0,0,-10),1);
					isTouched = false;
					_bananaRigidBody.gravityScale = 0.0f;
					fruitMoveObject = _banana;
					_fruitRigidBody = _bananaRigidBody;
				}
				else if (hit.collider.gameObject.name == "orange" && !_orangeEnable)
				{
					AudioSource.PlayClipAtPoint (au_common_click,new Vector3(0,0,-10),1);
					isTouched = false;
					_orangeRigidBody.gravityScale = 0.0f;
					fruitMoveObject = _orange;
					_fruitRigidBody = _orangeRigidBody;
				}
				else if (hit.collider.gameObject.name == "grape" && !_grapeEnable)
				{
					AudioSource.PlayClipAtPoint (au_common_click,new Vector3(0,0,-10),1);
					isTouched = false;
					_grapeRigidBody.gravityScale = 0.0f;
					fruitMoveObject = _grape;
					_fruitRigidBody = _grapeRigidBody;
				}
				else if (hit.collider.gameObject.name == "mango" && !_mangoEnable)
				{
					AudioSource.PlayClipAtPoint (au_common_click,new Vector3(0,0,-10),1);
					isTouched = false;
					_mangoRigidBody.gravityScale = 0.0f;
					fruitMoveObject = _mango;
					_fruitRigidBody = _mangoRigidBody;
				}
				else if (hit.collider.gameObject.name == "cherry" && !_cherryEnable)
				{
					AudioSource.PlayClipAtPoint (au_common_click,new Vector3(0,0,-10),1);
					isTouched = false;
					_cherryRigidBody.gravityScale = 0.0f;
					fruitMoveObject = _cherry;
					_fruitRigidBody = _cherryRigidBody;
				}
				else if (hit.collider.gameObject.name == "peach" && !_peachEnable)
				{
					AudioSource.PlayClipAtPoint (au_common_click,new Vector3(0,0,-10),1);
					isTouched = false;
					_peachRigidBody.gravityScale = 0.0f;
					fruitMoveObject = _peach;
					_fruitRigidBody = _peachRigidBody;
				}
				else if (hit.collider.gameObject.name == "watermelon" && !_watermelonEnable)
				{
					AudioSource.PlayClipAtPoint (au_common_click,new Vector3(0,0,-10),1);
					isTouched = false;
					_watermelonRigidBody.gravityScale = 0.0f;
					fruitMoveObject = _watermelon;
					_fruitRigidBody = _watermelonRigidBody;
				}
				else if(hit.collider.gameObject.name == "strawberry" && !_strawberryEnable)
				{
					AudioSource.PlayClipAtPoint (au_common_click,new Vector3(0,0,-10),1);
					isTouched = false;
					_strawberryRigidBody.gravityScale = 0.0f;
					fruitMoveObject = _strawberry;
					_fruitRigidBody = _strawberryRigidBody;
				}
				else if(hit.collider.gameObject.name == "pineapple" && !_pineappleEnable)
				{
					AudioSource.PlayClipAtPoint (au_common_click,new Vector3(0,0,-10),1);
					isTouched = false;
					_pineappleRigidBody.gravityScale = 0.0f;
					fruitMoveObject = _pineapple;
					_fruitRigidBody = _pineappleRigidBody;
				}
				else if(hit.collider.gameObject.name == "carambola" && !_carambolaEnable)
				{
					AudioSource.PlayClipAtPoint (au_common_click,new Vector3(0,0,-10),1);
					isTouched = false;
					_carambolaRigidBody.gravityScale = 0.0f;
					fruitMoveObject = _carambola;
					_fruitRigidBody = _carambolaRigidBody;
				}
			}
		}


		// Dragging runs only while the button is held, a fruit is held, and the round is not yet
		// matched.
		if (isMouseDown && fruitMoveObject != null && !isMatched) {
			if(_lastMoveName == fruitMoveObject.name)
			{
				if(lastMousePosition != Vector3.zero)
				{
					// Moves the fruit by the pointer's world-space change since the last frame.
					// E.g. last (1.0, 2.0) and now (1.3, 1.8) give an offset of (0.3, -0.2), or
					// (0, -0.2) if a left bound was reported.
					Vector3 mouseOffset = Camera.main.ScreenToWorldPoint (Input.mousePosition) - lastMousePosition;
					if(isLeftBound){
						mouseOffset.x = 0;
						isLeftBound = false;
					}
					fruitMoveObject.transform.position += mouseOffset;
				}
			}else
			{
				_lastMoveName = fruitMoveObject.name;
			}
		}
		// Recorded on every held frame, even with no fruit held, so each offset is measured
		// against the previous frame.
		if(isMouseDown){
			lastMousePosition = Camera.main.ScreenToWorldPoint (Input.mousePosition);
		}

		// Runs only after showGameOver enables it. A press on game_next or game_replay stores the
		// next game name in CommonData and loads the Loading scene. _endEnable is cleared first so
		// the load is requested only once.
		if (_endEnable && isMouseDown) {
			Vector2 position = UnityEngine.Camera.main.ScreenToWorldPoint (Input.mousePosition);
			RaycastHit2D hit = Physics2D.Raycast (position, Vector2.zero);
			if (hit.collider != null) {
				if (hit.collider.gameObject.name == "game_next") {
					UnityEngine.Debug.Log("next");
					_endEnable = false;
					CommonData.curGameName = "Family_Animals";
					SceneManager.LoadScene ("Loading");
				}else if(hit.collider.gameObject.name == "game_replay"){
					UnityEngine.Debug.Log("replay");
					_endEnable = false;
					CommonData.curGameName = "Fruit_Scene";
					SceneManager.LoadScene ("Loading");
				}
			}
		}
	}

	/// <summary>
	/// Waits one second, spawns the end prefab at the origin, then waits five more seconds before
	/// the buttons respond.
	/// </summary>
	private IEnumerator showGameOver()
	{
		yield return new WaitForSeconds (1);
		Instantiate (_gameOver, new Vector3 (0, 0, 0), Quaternion.identity);
		yield return new WaitForSeconds (5);
		_endEnable = true;
	}

	/// <summary>
	/// Starts one round. It ends the game if every matched flag is set; otherwise it advances the
	/// index and shows that fruit. startGame calls it for the first round and fruitAudio calls it
	/// after each match.
	/// </summary>
	private IEnumerator chooseFruit()
	{
		if (_appleEnable && _pearEnable && _orangeEnable && _grapeEnable && _mangoEnable && _cherryEnable
			&& _cherryEnable && _watermelonEnable && _strawberryEnable && _strawberryEnable && _peachEnable
			&& _pineappleEnable && _bananaEnable && _carambolaEnable) {
			StartCoroutine (showGameOver ());
			yield break;
		}
		// Modulo wraps the index through 0 to 11; e.g. 11 plus 1 gives 12, and 12 % 12 is 0, the
		// apple. Resetting isMatched here reopens dragging for the new round.
		_chooseTmpNum ++;
		isMatched = false;
		_chooseTmpNum = _chooseTmpNum % 12;
		// Because fruitList_1 is in type order, the dictionary lookup below returns the same
		// number as _chooseTmpNum.
		string name = fruitList_1 [_chooseTmpNum].name;
		Dictionary<string, int> dict = new Dictionary<string, int>(12)
		{
			{APPLENAME, APPLE},
			{PEARNAME, PEAR},
			{BANANANAME, BANANA},
			{ORANGENAME, ORANGE},
			{GRAPENAME, GRAPE},
			{MANGONAME, MANGO},
			{CHERRYNAME, CHERRY},
			{PEACHNAME, PEACH},
			{WATERMELONNAME, WATERMELON},
			{STRAWBERRYNAME, STRAWBERRY},
			{PINEAPPLENAME, PINEAPPLE},
			{CARAMBOLANAME, CARAMBOLA}
		};
		int type = -1;
		// Activates the fruit and its _1 object together, plays the Chinese clip and waits for its
		// length. The coroutine then ends, and the round stays open until a "fruit_matched"
		// message arrives.
		if (name != null && dict.TryGetValue(name, out type)) {
			switch (type) {
			case APPLE:
				_apple_1.SetActive (true);
				_apple.SetActive (true);
				PlayCustomAudio(chinese_apple,false);
				yield return new WaitForSeconds(chinese_apple.length);
				break;
			case PEAR:
				_pear_1.SetActive (true);
				_pear.SetActive (true);
				PlayCustomAudio(chinese_pear,false);
				yield return new WaitForSeconds(chinese_pear.length);
				break;
			case BANANA:
				_banana_1.SetActive (true);
				_banana.SetActive (true);
				PlayCustomAudio(chinese_banana,false);
				yield return new WaitForSeconds(chinese_banana.length);
				break;
			case ORANGE:
				_orange_1.SetActive (true);
				_orange.SetActive (true);
				PlayCustomAudio(chinese_orange,false);
				yield return new WaitForSeconds(chinese_orange.length);
				break;
			case GRAPE:
				_grape_1.SetActive (true);
				_grape.SetActive (true);
				PlayCustomAudio(chinese_grape,false);
				yield return new WaitForSeconds(chinese_grape.length);
				break;
			case MANGO:
				_mango_1.SetActive (true);
				_mango.SetActive (true);
				PlayCustomAudio(chinese_mango,false);
				yield return new WaitForSeconds(chinese_mango.length);
				break;
			case CHERRY:
				_cherry_1.SetActive (true);
				_cherry.SetActive (true);
				PlayCustomAudio(chinese_cherry,false);
				yield return new WaitForSeconds(chinese_cherry.length);
				break;
			case PEACH:
				_peach_1.SetActive (true);
				_peach.SetActive (true);
				PlayCustomAudio(chinese_peach,false);
				yield return new WaitForSeconds(chinese_peach.length);
				break;
			case WATERMELON:
				_watermelon_1.SetActive (true);
				_watermelon.SetActive (true);
				PlayCustomAudio(chinese_watermelon,false);
				yield return new WaitForSeconds(chinese_watermelon.length);
				break;
			case STRAWBERRY:
				_strawberry_1.SetActive (true);
				_strawberry.SetActive (true);
				PlayCustomAudio(chinese_strawberry,false);
				yield return new WaitForSeconds(chinese_strawberry.length);
				break;
			case PINEAPPLE:
				_pineapple_1.SetActive (true);
				_pineapple.SetActive (true);
				PlayCustomAudio(chinese_pineapple,false);
				yield return new WaitForSeconds(chinese_pineapple.length);
				break;
			case CARAMBOLA:
				_carambola_1.SetActive (true);
				_carambola.SetActive (true);
				PlayCustomAudio(chinese_carambola,false);
				yield return new WaitForSeconds(chinese_carambola.length);
				break;
			}
		}
		yield return null;
	}

	IEnumerator fruitAudio()
	{
		// Plays the current round's Chinese clip, then the English clip, and holds two extra
		// seconds after the English one; timeOffset1 / 4 adds nothing. The fruit comes from
		// _chooseTmpNum, not from the type passed to fruitMatch. E.g. a 1.2 s Chinese clip and a
		// 0.8 s English clip hide the card after 4.0 s, and the next round starts 2 s later.
		float timeOffset = 2f;
		float timeOffset1 = 0f;
		string name = fruitList_1 [_chooseTmpNum].name;
		Dictionary<string, int> dict = new Dictionary<string, int>(12)
		{
			{APPLENAME, APPLE},
			{PEARNAME, PEAR},
			{BANANANAME, BANANA},
			{ORANGENAME, ORANGE},
			{GRAPENAME, GRAPE},
			{MANGONAME, MANGO},
			{CHERRYNAME, CHERRY},
			{PEACHNAME, PEACH},
			{WATERMELONNAME, WATERMELON},
			{STRAWBERRYNAME, STRAWBERRY},
			{PINEAPPLENAME, PINEAPPLE},
			{CARAMBOLANAME, CARAMBOLA}
		};

		int type = -1;
		if (name != null && dict.TryGetValue(name, out type)) {
			switch (type) {
			case APPLE:
				PlayCustomAudio(chinese_apple,false);
				yield return new WaitForSeconds(chinese_apple.length + timeOffset1/4);
				PlayCustomAudio(english_apple,false);
				yield return new WaitForSeconds(english_apple.length + timeOffset);
				break;
			case PEAR:
				PlayCustomAudio(chinese_pear,false);
				yield return new WaitForSeconds(chinese_pear.length + timeOffset1/4);
				PlayCustomAudio(english_pear,false);
				yield return new WaitForSeconds(english_pear.length + timeOffset);
				break;
			case BANANA:
				PlayCustomAudio(chinese_banana,false);
				yield return new WaitForSeconds(chinese_banana.length + timeOffset1 / 4);
				PlayCustomAudio(english_banana,false);
				yield return new WaitForSeconds(english_banana.length + timeOffset);
				break;
			case ORANGE:
				PlayCustomAudio(chinese_orange,false);
				yield return new WaitForSeconds(chinese_orange.length + timeOffset1/4);
				PlayCustomAudio(english_orange,false);
				yield return new WaitForSeconds(english_orange.length + timeOffset);
				break;
			case GRAPE:
				PlayCustomAudio(chinese_grape,false);
				yield return new WaitForSeconds(chinese_grape.length + timeOffset1/4);
				PlayCustomAudio(english_grape,false);
				yield return new WaitForSeconds(english_grape.length + timeOffset);
				break;
			case MANGO:
				PlayCustomAudio(chinese_mango,false);
				yield return new WaitForSeconds(chinese_mango.length + timeOffset1/4);
				PlayCustomAudio(english_mango,false);
				yield return new WaitForSeconds(english_mango.length + timeOffset);
				break;
			case CHERRY:
				PlayCustomAudio(chinese_cherry,false);
				yield return new WaitForSeconds(chinese_cherry.length + timeOffset1 / 4);
				PlayCustomAudio(english_cherry,false);
				yield return new WaitForSeconds(english_cherry.length + timeOffset);
				break;
			case PEACH:
				PlayCustomAudio(chinese_peach,false);
				yield return new WaitForSeconds(chinese_peach.length + timeOffset1/4);
				PlayCustomAudio(english_peach,false);
				yield return new WaitForSeconds(english_peach.length + timeOffset);
				break;
			case WATERMELON:
				PlayCustomAudio(chinese_watermelon,false);
				yield return new WaitForSeconds(chinese_watermelon.length + timeOffset1/4);
				PlayCustomAudio(english_watermelon,false);
				yield return new WaitForSeconds(english_watermelon.length + timeOffset);
				break;
			case STRAWBERRY:
				PlayCustomAudio(chinese_strawberry,false);
				yield return new WaitForSeconds(chinese_strawberry.length + timeOffset1/4);
				PlayCustomAudio(english_strawberry,false);
				yield return new WaitForSeconds(english_strawberry.length + timeOffset);
				break;
			case PINEAPPLE:
				PlayCustomAudio(chinese_pineapple,false);
				yield return new WaitForSeconds(chinese_pineapple.length + timeOffset1/4);
				PlayCustomAudio(english_pineapple,false);
				yield return new WaitForSeconds(english_pineapple.length + timeOffset);
				break;
			case CARAMBOLA:
				PlayCustomAudio(chinese_carambola,false);
				yield return new WaitForSeconds(chinese_carambola.length + timeOffset1/4);
				PlayCustomAudio(english_carambola,false);
				yield return new WaitForSeconds(english_carambola.length + timeOffset);
				break;
			}
		}
		yield return null;
		// The card and effect are hidden before the pause, so the screen is clear for the two
		// seconds before chooseFruit shows the next pair.
		HideCard ();
		stopEffect ();
		yield return new WaitForSeconds(2);
		StartCoroutine(chooseFruit());
	}

	private void initAudio()
	{
		audioPlayer_Object = GameObject.Find ("AudioPlayer");
		audioPlayer = audioPlayer_Object.GetComponent<AudioSource> ();
		audioPlayerBg = GameObject.Find ("AudioPlayerBg").GetComponent<AudioSource> ();
	}

	/// <summary>
	/// Sets the clip and restarts the source; the loop flag is set after Play but still applies to
	/// this playback.
	/// </summary>
	private void PlayCustomAudio(AudioClip clip,bool isLoop)
	{
		audioPlayer.clip = clip;
		audioPlayer.Play ();
		audioPlayer.loop = isLoop;
	}

	/// <summary>
	/// Works like PlayCustomAudio for the background source, fixed at half volume; Start calls it
	/// with looping on.
	/// </summary>
	private void PlayCustomAudioBg(AudioClip clip,bool isLoop)
	{
		audioPlayerBg.clip = clip;
		audioPlayerBg.Play ();
		audioPlayerBg.loop = isLoop;
		audioPlayerBg.volume = 0.5f;
	}
}
