/*
 * Runs one round of a matching game: items appear one at a time in shuffled order, the player
 * drags the current piece, and when a "farmItem_matched" message arrives a card with that item's
 * picture and two voice clips is shown before the next item appears. Control moves through
 * coroutines in a loop. startGame leads to showItem, and a match runs farmItemMatch, then
 * showCard, then showItem again, until every shuffled index has been shown and the game-over
 * prefab is spawned. typeIndex and curItemName are set in showItem and read by the touch, match
 * and card code to find the current item. Five seconds after the end screen appears, pressing its
 * next or replay object loads a scene chosen from _sceneType.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic; 
using UnityEngine.SceneManagement;

public class FarmBehaviour : MonoBehaviour {
	public string GameDir;

	public ParticleSystem my_ps;
	public ParticleSystem my_matched_ps;
	public ParticleSystem my_sing_ps;

	/// <summary>
	/// Parallel arrays: index i in arrItem, arrItem_1, arrAudio and arrAudioChinese belongs to the
	/// same item. The shuffle only produces indices below arrItem.Length, so the other arrays need
	/// at least that many entries.
	/// </summary>
	public GameObject[] arrItem;
	public GameObject[] arrItem_1;
	public AudioClip[] arrAudio; 
	public AudioClip[] arrAudioChinese; 

	// 音乐播放
	public GameObject audioPlayerBg_Object;
	/// <summary>
	/// Found by name in initAudio, and PlayCustomAudioBg needs it set first, which is why Start
	/// calls initAudio before playing au_bg.
	/// </summary>
	AudioSource audioPlayerBg;

	public AudioClip audio_game_begin;
	public AudioClip audio_effect;

	public AudioClip au_bg;
	public AudioClip au_common_click;

	/// <summary>
	/// isTouched is a one-shot flag for hit-testing a press and is cleared once the current item is
	/// hit; isMouseDown stays true until release and drives dragging.
	/// </summary>
	bool isTouched;
	bool isMouseDown;

	/// <summary>
	/// Static, so one value is shared by every instance; showItem clears it for each new item and
	/// farmItemMatch sets it.
	/// </summary>
	static public bool isMatched = false;
	
	/// <summary>
	/// The item being dragged and its touch particles; both are set when the unmatched current item
	/// is pressed and cleared on release.
	/// </summary>
	GameObject animalMove;
	ParticleSystem my_animal_ps;

	GameObject card;
	ParticleSystem my_Card_ps;
	SpriteRenderer sCard;

	/// <summary>
	/// Shuffled order of item indices: itemIndex is the next position to show, and typeIndex is the
	/// array index of the item now on screen.
	/// </summary>
	IList<int> itemList;
	int itemIndex;
	int typeIndex;

	string curItemName;

	public string _sceneType;
	public GameObject _gameOver;

	/// <summary>
	/// Set five seconds after the game-over prefab appears; it gates the next and replay handling
	/// in Update.
	/// </summary>
	bool _endEnable = false;

	void Start () {
		my_ps.Stop ();
		my_matched_ps.Stop();
		my_sing_ps.Stop ();

		initAudio ();

		// 初始化item
		foreach(GameObject item in arrItem) {
			item.SetActive(false);
			item.transform.Find("touch_effect").gameObject.GetComponent<ParticleSystem>().Stop();
		}
		
		foreach(GameObject item in arrItem_1) {
			item.SetActive(false);
		}

		// 初始化card
		card = GameObject.Find("card");
		// The card stays hidden at zero scale until showCard tweens it up, and showCard sets it
		// back to zero afterwards.
		card.transform.localScale = Vector3.zero;
		my_Card_ps = card.transform.Find("card_effect").gameObject.GetComponent<ParticleSystem>();
		my_Card_ps.Stop();
		
		sCard = card.GetComponent<SpriteRenderer> ();

		// 打乱出现顺序
		itemList = new List<int> ();

		IList<int> ilist = new List<int>();
		for (int i = 0; i < arrItem.Length; i++) {
			ilist.Add(i);
		}

		// 从ilist 随机取出,放入itemList
		GetRandomList(ilist);

		StartCoroutine(startGame());

		// Registered here and removed in OnDestroy, so a destroyed behaviour no longer receives
		// match messages.
		Messenger<string>.AddListener ("farmItem_matched", farmItemMatch);

		PlayCustomAudioBg (au_bg, true);
	}

	// 乱序算法,递归取出元素
	void GetRandomList(IList<int> randomList) {
		// Consumes its argument: each call moves one random element into itemList, so recursion
		// depth equals the starting count. Example with [0,1,2]: if index 1 is drawn, itemList
		// becomes [1] and [0,2] remains; drawing index 0 next gives [1,0] and leaves [2], which
		// the last call adds.
		if (randomList.Count == 0) {
			return;
		}

		int index = Random.Range(0, randomList.Count);

		itemList.Add (randomList[index]);

		randomList.RemoveAt (index);

		GetRandomList (randomList);
	}

	void initAudio() {
		audioPlayerBg = GameObject.Find ("AudioPlayerBg").GetComponent<AudioSource> ();
	}

	IEnumerator startGame() {
		AudioSource.PlayClipAtPoint (audio_game_begin, new Vector3(0, 0, -10));

		// Waits for the opening clip to finish, plus two seconds, before showing the first item.
		yield return new WaitForSeconds(audio_game_begin.length);
		
		yield return new WaitForSeconds (2);

		StartCoroutine (showItem ());
	}

	// 游戏结束
	IEnumerator showGameOver() {
		yield return new WaitForSeconds (1);

		Instantiate (_gameOver, new Vector3 (0, 0, 0), Quaternion.identity);

		yield return new WaitForSeconds (5);

		_endEnable = true;
	}

	IEnumerator showItem() {
		// 结束提示
		if (itemIndex >= itemList.Count) {
			Debug.Log ("关卡完成");

			StartCoroutine(showGameOver());

			yield break;
		}
		
		// Reset for each item so presses on the new item count as unmatched; lastMousePosition is
		// zeroed, which the drag code treats as having no previous sample.
		isMatched = false;

		lastMousePosition = Vector3.zero;
		
		my_ps.Play ();

		AudioSource.PlayClipAtPoint (audio_effect, new Vector3(0, 0, -10));
		
		yield return new WaitForSeconds (1);

		// typeIndex and curItemName are set only after the one-second wait, so during that wait
		// they still refer to the previous item.
		typeIndex = itemList [itemIndex];
		
		GameObject gbItem = arrItem [typeIndex];
		GameObject gbItem_1 = arrItem_1 [typeIndex];
		AudioClip audio = arrAudio [typeIndex];

		curItemName = gbItem.name;

		gbItem.SetActive (true);
		gbItem_1.SetActive (true);
		
		AudioSource.PlayClipAtPoint (audio, new Vector3(0, 0, -10));
		yield return new WaitForSeconds (audio.length);

		// Advanced only after the item's clip finishes; the end check at the top compares against
		// it on the next call.
		itemIndex ++;
	}

	IEnumerator showCard() {
		
		AudioClip audioChinese = arrAudioChinese [typeIndex];
		AudioClip audio = arrAudio [typeIndex];

		Debug.Log ("curItemName=" + curItemName);

		// The picture is loaded from Resources at GameDir/picture/card_ plus the item name, and
		// the new sprite reuses the current sprite's textureRect as its rectangle.
		Texture2D texture = (Texture2D) Resources.Load (GameDir + "/picture/card_" + curItemName);
		
		Sprite s = Sprite.Create(texture, sCard.sprite.textureRect, new Vector2(0.5f, 0.5f));
		
		sCard.sprite = s;

		my_Card_ps.Play ();

		iTween.ScaleTo (card, new Vector3(1.5f, 1.5f, 1), 1);
		iTween.RotateTo (card, new Vector3(0, 0, 360), 1);
		yield return new WaitForSeconds (1);

		// The Chinese clip plays first, then the arrAudio clip, each awaited for its full length,
		// then a 1.5 second pause before the card is hidden.
		AudioSource.PlayClipAtPoint (audioChinese, new Vector3(0, 0, -10));
		
		yield return new WaitForSeconds (audioChinese.length);
		
		AudioSource.PlayClipAtPoint (audio, new Vector3(0, 0, -10));
		yield return new WaitForSeconds (audio.length);
		
		yield return new WaitForSeconds (1.5f);

		my_Card_ps.Stop ();
		my_Card_ps.Clear ();

		card.transform.localScale = Vector3.zero;

		// Starting showItem here is what moves the round on after a match.
		StartCoroutine (showItem ());
	}

	void farmItemMatch(string itemName) {
		Debug.Log ("farmItemMatch");

		isMatched = true;

		// Raises the current item's sprite sortingOrder to 1, plays the matched particles at its
		// arrItem_1 partner's position, then starts the card sequence.
		GameObject gbItem = arrItem [typeIndex];
		GameObject gbItem_1 = arrItem_1 [typeIndex];

		(gbItem.GetComponent<SpriteRenderer> ()).sortingOrder = 1;

		my_matched_ps.transform.position = gbItem_1.transform.position;
		my_matched_ps.Play ();

		StartCoroutine (showCard ());
	}

	IEnumerator show_touched_effect() {
		// A three-second effect; Update checks isPlaying so that a repeated press does not restart
		// it.
		my_sing_ps.Play ();
		yield return new WaitForSeconds (3);
		my_sing_ps.Stop ();
	}

	Vector3 lastMousePosition = Vector3.zero;

	void Update () {
		if (Input.GetMouseButtonDown (0)) {
			isTouched = true;
			isMouseDown = true;
		}

		if (Input.GetMouseButtonUp (0)) {
			// 停止播动画
			if (my_animal_ps != null) {
				Debug.Log ("touched");
				my_animal_ps.Stop ();
				my_animal_ps.Clear ();
			}
			
			// Release ends any drag and clears _lastMoveName, so the next drag begins with a frame
			// that records the name without moving anything.
			isTouched = false;
			isMouseDown = false;
			animalMove = null;

			my_animal_ps = null;
			_lastMoveName = string.Empty;
		}

		if (isTouched) {
			RaycastHit2D hit = Physics2D.Raycast (Camera.main.ScreenToWorldPoint (Input.mousePosition), Vector3.zero);
			
			// Only the object whose name equals curItemName responds; a press elsewhere leaves
			// isTouched set, so the hit test repeats each frame while the button is held.
			if ((hit.collider != null) && hit.collider.gameObject.name == curItemName) {
				isTouched = false;
				GameObject gbItem = arrItem [typeIndex];
				GameObject gbItem_1 =  arrItem_1 [typeIndex];
				
				// 已经match了
				if (isMatched) {
					// After a match, pressing the item again plays the sing effect at the
					// arrItem_1 position instead of starting a drag.
					if (!my_sing_ps.isPlaying) {
						my_sing_ps.transform.position = gbItem_1.transform.position;
						StartCoroutine (show_touched_effect ());
					}
				} else {
					AudioSource.PlayClipAtPoint (au_common_click, new Vector3(0, 0, -10));
					
					my_animal_ps = gbItem.transform.Find("touch_effect").gameObject.GetComponent<ParticleSystem>();
					my_animal_ps.Play ();
					
					isTouched = false;
					animalMove = gbItem;
				}
			}
		}
		
		if (isMouseDown && animalMove != null) {
			// On the first frame of a drag only the name is stored. Later frames move the item by
			// the pointer's world-space change since the previous frame, because lastMousePosition
			// is updated only after this block. Example: a pointer at world x 1.0 last frame and
			// 1.3 now moves the item 0.3 to the right.
			if (_lastMoveName == animalMove.name) {
				if (lastMousePosition != Vector3.zero) {
					Vector3 offset = Camera.main.ScreenToWorldPoint (Input.mousePosition) - lastMousePosition;
					animalMove.transform.position += offset;
				}
			} else {
				_lastMoveName = animalMove.name;
			}
			
		}

		if (isMouseDown) {
			lastMousePosition = Camera.main.ScreenToWorldPoint (Input.mousePosition);
		}

		// 游戏结束进行选择
		if (_endEnable && isMouseDown) {
			RaycastHit2D hit = Physics2D.Raycast (Camera.main.ScreenToWorldPoint (Input.mousePosition), Vector3.zero);
			
			if (hit.collider != null) {
				
				if (hit.collider.gameObject.name == "game_next") {
					
					Debug.Log("next," + _sceneType);
					// Cleared before loading, so further presses during the load are ignored.
					_endEnable = false;
					
					// Next sets CommonData.curGameName to a scene that depends on _sceneType and
					// goes through the Loading scene; replay below loads its matching scene
					// directly.
					if (_sceneType.CompareTo("market") == 0) {
						CommonData.curGameName = "Animal_Scene";
						SceneManager.LoadScene ("Loading");
					} else if (_sceneType.CompareTo("garden") == 0) {
						CommonData.curGameName = "Farm_Scene";
						SceneManager.LoadScene ("Loading");
					} else if (_sceneType.CompareTo("music") == 0) {
						CommonData.curGameName = "Pose_Scene";
						SceneManager.LoadScene ("Loading");
					} else if (_sceneType.CompareTo("farm") == 0) {
						CommonData.curGameName = "Musical_Scene";
						SceneManager.LoadScene ("Loading");
					} else if (_sceneType.CompareTo("pose") == 0) {
						CommonData.curGameName = "Frog_Scene";
						SceneManager.LoadScene ("Loading");
					}
					
				} else if (hit.collider.gameObject.name == "game_replay") {
					
					Debug.Log("replay");
					_endEnable = false;
					
					if (_sceneType.CompareTo("market") == 0) {
						SceneManager.LoadScene ("Shelf_Scene");
					} else if (_sceneType.CompareTo("garden") == 0) {
						SceneManager.LoadScene ("Garden_Scene");
					} else if (_sceneType.CompareTo("music") == 0) {
						SceneManager.LoadScene ("Musical_Scene");
					} else if (_sceneType.CompareTo("farm") == 0) {
						SceneManager.LoadScene ("Farm_Scene");
					}  else if (_sceneType.CompareTo("pose") == 0) {
						SceneManager.LoadScene ("Pose_Scene");
					}
				}
			}
		}
	}

	string _lastMoveName = string.Empty;

	void OnDestroy() {
		Messenger<string>.RemoveListener ("farmItem_matched", farmItemMatch);
	}

	// 播放选择的音乐
	void PlayCustomAudioBg(AudioClip clip, bool isLoop) {
		// Loop and volume are set after Play and apply to the source while it plays.
		audioPlayerBg.clip = clip;
		audioPlayerBg.Play ();
		audioPlayerBg.loop = isLoop;
		audioPlayerBg.volume = 0.5f;
	}
}
