/*
 * Runs a round-based matching game. Start hides every item and its partner in arrItem_1, shuffles
 * their indices into itemList, and after the intro clip calls showItem, which reveals one pair and
 * speaks its name. Update lets the player drag the arrItem object. A "farmItem_matched" broadcast
 * makes farmItemMatch play effects and start showCard, which spins in a picture card, speaks both
 * name clips and then calls showItem for the next pair. When itemList runs out, showGameOver
 * either chains to the next stage or shows a game-over prefab whose next and replay buttons Update
 * handles.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;


public class AnimalBehaviour : MonoBehaviour
{
    /// <summary>
    /// Picks the follow-up in showGameOver and prefixes the Resources path of the card pictures.
    /// </summary>
    public string GameDir;

    public ParticleSystem my_ps;
    public ParticleSystem my_matched_ps;
    public ParticleSystem my_sing_ps;

    /// <summary>
    /// arrItem, arrItem_1, arrAudio and arrAudioChinese are all indexed by the same typeIndex. Each
    /// must therefore hold at least arrItem.Length entries, in matching order.
    /// </summary>
    public GameObject[] arrItem;
    public GameObject[] arrItem_1;
    public AudioClip[] arrAudio;
    public AudioClip[] arrAudioChinese;

    public GameObject audioPlayerBg_Object;
    private AudioSource audioPlayerBg;
    public AudioClip audio_game_begin;
    public AudioClip audio_effect;
    public AudioClip au_bg;
    public AudioClip au_common_click;

    private bool isTouched = false;
    private bool isMouseDown = false;

    private GameObject animalMove;
    private ParticleSystem my_animal_ps;

    private GameObject card;
    private ParticleSystem my_Card_ps;
    private SpriteRenderer sCard;

    /// <summary>
    /// True from a match until showItem starts the next pair. While it is set, a click on the
    /// current item plays the sing effect instead of starting a drag.
    /// </summary>
    public static bool isMatched = false;
    private IList itemList;
    /// <summary>
    /// itemIndex counts the pairs already taken from itemList. typeIndex is the shuffled entry for
    /// the current pair and indexes all four arrays.
    /// </summary>
    private int itemIndex;
    private int typeIndex;

    private string curItemName;
    /// <summary>
    /// Cursor world position from the previous held frame. Vector3.zero means there is no previous
    /// position yet.
    /// </summary>
    private Vector3 lastMousePosition = Vector3.zero;
    public string _sceneType;
    public GameObject _gameOver;

    /// <summary>
    /// Set five seconds after the game-over prefab appears. It is cleared on the first next or
    /// replay hit, so only one scene load starts.
    /// </summary>
    bool _endEnable = false;

    Vector3 _org_postion;

    /// <summary>
    /// Name of the object whose drag has been seeded. It is cleared on mouse up, so the next grab
    /// starts from a fresh cursor position.
    /// </summary>
    string _lastMoveName;

    // Use this for initialization
    void Start()
    {
        my_ps.Stop();
        my_matched_ps.Stop();
        my_sing_ps.Stop();
        initAudio();
        // Every item needs a child named touch_effect with a ParticleSystem, or this loop throws.
        foreach (var item in arrItem)
        {
            _org_postion = item.transform.position;
            item.SetActive(false);
            item.transform.Find("touch_effect").GetComponent<ParticleSystem>().Stop();
        }
        foreach (var item in arrItem_1)
        {
            item.SetActive(false);
        }

        // The scene must contain an active object named card with a card_effect child. Scale zero
        // keeps the card hidden until showCard.
        card = GameObject.Find("card");
        card.transform.localScale = Vector3.zero;
        my_Card_ps = card.transform.Find("card_effect").GetComponent<ParticleSystem>();
        my_Card_ps.Stop();

        sCard = card.GetComponent<SpriteRenderer>();

        itemList = new List<int>();
        IList randomList = new List<int>();
        for (int i = 0; i < arrItem.Length; i++)
        {
            randomList.Add(i);
        }
        GetRandomList(randomList);
        StartCoroutine(startGame());


        // Paired with the RemoveListener call in OnDestroy.
        Messenger<string>.AddListener("farmItem_matched", farmItemMatch);

        PlayCustomAudioBg(au_bg, true);

    }

    /// <summary>
    /// Recursively moves a random element of randomList to the end of itemList until randomList is
    /// empty, so itemList becomes a shuffle of the indices. For [0,1,2], drawing i=1, then i=0,
    /// then i=0 yields 1,0,2. Random.Range with ints excludes its upper bound, so i is always a
    /// valid index.
    /// </summary>
    void GetRandomList(IList randomList)
    {
        if (randomList.Count == 0)
        {
            return;
        }
        int i = Random.Range(0, randomList.Count);
        itemList.Add(randomList[i]);
        randomList.RemoveAt(i);
        GetRandomList(randomList);

    }

    void initAudio()
    {
        audioPlayerBg = GameObject.Find("AudioPlayerBg").GetComponent<AudioSource>();
    }

    /// <summary>
    /// When an intro clip is set, the first pair waits for the whole clip to finish.
    /// </summary>
    IEnumerator startGame()
    {
        if (audio_game_begin != null)
        {
            AudioSource.PlayClipAtPoint(audio_game_begin,
                                     new Vector3(0, 0, -10.0f), 1.0f);
            yield return new WaitForSeconds(audio_game_begin.length);
        }

        StartCoroutine(showItem());
    }


    /// <summary>
    /// Animal_1 and Animal_2 store the next stage name in CommonData.curGameName and load the
    /// Loading scene. Any other GameDir clears the LearnLock preference, shows the game-over prefab
    /// and enables its buttons five seconds later.
    /// </summary>
    IEnumerator showGameOver()
    {
        yield return new WaitForSeconds(1.0f);
        if (GameDir.Equals("Animal_1"))
        {
            CommonData.curGameName = "Animal_Scene_1";
            UnityEngine.SceneManagement.SceneManager.LoadScene("Loading");
        }
        else if (GameDir.Equals("Animal_2"))
        {
            CommonData.curGameName = "Animal_Scene_2";
            UnityEngine.SceneManagement.SceneManager.LoadScene("Loading");
        }
        else
        {
            PlayerPrefs.SetInt("LearnLock", 0);
            Instantiate(_gameOver, new Vector3(0, 0, 0), Quaternion.identity);
            yield return new WaitForSeconds(5.0f);
            _endEnable = true;
        }

    }

    /// <summary>
    /// Each call shows one pair. It resets the match flag and drag origin, plays the appear effect,
    /// waits a second, activates arrItem and arrItem_1 at the next shuffled index and speaks the
    /// name. itemIndex advances only after that clip ends.
    /// </summary>
    IEnumerator showItem()
    {
        if (itemIndex >= itemList.Count)
        {
            Debug.Log("关卡完成");
            StartCoroutine(showGameOver());
            yield break;
        }

        isMatched = false;
        lastMousePosition = Vector3.zero;

        my_ps.Play();
        AudioSource.PlayClipAtPoint(audio_effect,
                                   new Vector3(0, 0, -10.0f), 1.0f);
        yield return new WaitForSeconds(1.0f);
        // itemList is a non-generic IList, so the stored int is unboxed here.
        typeIndex = (int)itemList[itemIndex];
        GameObject gbItem = arrItem[typeIndex];
        GameObject gbItem_1 = arrItem_1[typeIndex];
        AudioClip audio = arrAudio[typeIndex];

        curItemName = gbItem.name;

        gbItem.SetActive(true);
        gbItem_1.SetActive(true);

        AudioSource.PlayClipAtPoint(audio,
                                     new Vector3(0, 0, -10.0f), 1.0f);
        yield return new WaitForSeconds(audio.length);

        itemIndex += 1;

    }

    /// <summary>
    /// Reads the typeIndex and curItemName left by showItem, and ends by calling showItem itself to
    /// continue the round.
    /// </summary>
    IEnumerator showCard()
    {

        AudioClip audioChinese = arrAudioChinese[typeIndex];
        AudioClip audio = arrAudio[typeIndex];

        Debug.Log("curItemName=" + curItemName);
		// For GameDir Animal_1 and an item named lion, this loads the Resources path
		// Animal_1/picture/card_lion.
		Texture2D texture = (Texture2D)Resources.Load(GameDir+"/picture/card_" + curItemName);
        // The new sprite takes the current sprite's texture rect, so each card picture must cover
        // that rect.
        Sprite s = Sprite.Create(texture,sCard.sprite.textureRect,new Vector2(0.5f,0.5f));
        
        sCard.sprite = s;

        my_Card_ps.Play();
        iTween.ScaleTo(card, new Vector3(1.5f, 1.5f, 1.0f), 1.0f);
        iTween.RotateTo(card, new Vector3(0.0f, 0.0f, 360.0f), 1.0f);
        yield return new WaitForSeconds(1.0f);
        AudioSource.PlayClipAtPoint(audioChinese,
                              new Vector3(0, 0, -10.0f), 1.0f);

        yield return new WaitForSeconds(audioChinese.length);

        AudioSource.PlayClipAtPoint(audio,
                                     new Vector3(0, 0, -10.0f), 1.0f);

        yield return new WaitForSeconds(audio.length);
        // With a 2 s Chinese clip and a 1.5 s name clip, the card stays up for 1 + 2 + 1.5 + 1.5 =
        // 6 s before it is hidden and the next pair appears.
        yield return new WaitForSeconds(1.5f);
        my_Card_ps.Stop();
        my_Card_ps.Clear();
        card.transform.localScale = Vector3.zero;
        StartCoroutine(showItem());

    }

    /// <summary>
    /// Handles the "farmItem_matched" broadcast. itemName is not read; the current pair comes from
    /// typeIndex. Sorting order 1 draws the item above lower-order sprites in its layer while the
    /// matched particles play at the partner's position.
    /// </summary>
    void farmItemMatch(string itemName)
    {
        Debug.Log("farmItemMatch");
        isMatched = true;
        GameObject gbItem = arrItem[typeIndex];
        GameObject gbItem_1 = arrItem_1[typeIndex];
        gbItem.GetComponent<SpriteRenderer>().sortingOrder = 1;

        my_matched_ps.transform.position = gbItem_1.transform.position;
        my_matched_ps.Play();

        StartCoroutine(showCard());
    }

    /// <summary>
    /// Plays the sing particles for three seconds. Update starts this only when they are not
    /// already playing.
    /// </summary>
    IEnumerator show_touched_effect()
    {
        my_sing_ps.Play();
        yield return new WaitForSeconds(3.0f);
        my_sing_ps.Stop();

    }

    // Update is called once per frame
    void Update()
    {

        if (Input.GetMouseButtonDown(0))
        {
            isTouched = true;
            isMouseDown = true;
        }
        // Release stops and clears the touch particles and forgets the dragged object, so the next
        // press must hit the item again to resume dragging.
        if (Input.GetMouseButtonUp(0))
        {

            if (my_animal_ps != null)
            {
                Debug.Log("touched");
                my_animal_ps.Stop();
                my_animal_ps.Clear();

            }



            isTouched = false;
            isMouseDown = false;

            animalMove = null;
            my_animal_ps = null;
            _lastMoveName = string.Empty;

        }


        if (isTouched)
        {
            Vector2 v2 = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            // A raycast with a zero direction returns the collider under the cursor point.
            RaycastHit2D hit2D = Physics2D.Raycast(v2, Vector2.zero);

            if (hit2D.collider != null)
            {
                if (hit2D.collider.gameObject.name == curItemName)
                {
                    // After a hit, the test stops for the rest of the press. A miss keeps testing
                    // each held frame, so sliding onto the item still grabs it.
                    isTouched = false;
                    GameObject gbItem = arrItem[typeIndex];
                    GameObject gbItem_1 = arrItem_1[typeIndex];


                    if (isMatched)
                    {
                        if (!my_sing_ps.isPlaying)
                        {
                            my_sing_ps.transform.position = gbItem_1.transform.position;
                            StartCoroutine(show_touched_effect());
                        }
                    }
                    else
                    {
                        AudioSource.PlayClipAtPoint(au_common_click,
                                                    new Vector3(0, 0, -10.0f), 1.0f);
                        my_animal_ps = gbItem.transform.Find("touch_effect").GetComponent<ParticleSystem>();
                        my_animal_ps.Play();
                        isTouched = false;

                        animalMove = gbItem;

                    }
                }

            }
        }

        if (isMouseDown && animalMove != null)
        {
            // The first frame on a newly grabbed object only seeds lastMousePosition. Later frames
            // add the cursor's world movement since the previous frame: a cursor going from x 1.0
            // to x 1.5 moves the item 0.5 to the right. z cancels because both points are
            // converted at the same screen depth.
            if (_lastMoveName == animalMove.name)
            {



                if (lastMousePosition != Vector3.zero)
                {
                    Vector3 point = Camera.main.ScreenToWorldPoint(Input.mousePosition) - lastMousePosition;
                    animalMove.transform.position = animalMove.transform.position + point;
                }

            }
            else
            {
                _lastMoveName = animalMove.name;
                lastMousePosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            }


        }


        // Refreshed on every held frame after the drag step, so the next frame's delta covers only
        // one frame.
        if (isMouseDown)
        {
            lastMousePosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        }


        // Held presses count too. The first hit on game_next or game_replay clears _endEnable so
        // only one load starts.
        if (_endEnable && isMouseDown)
        {
            Vector2 v2 = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            RaycastHit2D hit2D = Physics2D.Raycast(v2, Vector2.zero);

            if (hit2D.collider != null)
            {
                if (hit2D.collider.gameObject.name == "game_next")
                {
                    Debug.Log("next," + _sceneType);
                    _endEnable = false;
                    // An _sceneType other than animal or cloth matches neither branch, and the
                    // buttons stay disabled.
                    if (_sceneType.CompareTo("animal") == 0)
                    {
                        CommonData.curGameName = "story_main";
                        UnityEngine.SceneManagement.SceneManager.LoadScene("Loading");
                    }
                    else if (_sceneType.CompareTo("cloth") == 0)
                    {
                        CommonData.curGameName = "Frog_Scene";
                        UnityEngine.SceneManagement.SceneManager.LoadScene("Loading");
                    }
                }
                else if (hit2D.collider.gameObject.name == "game_replay")
                {
                    Debug.Log("replay");
                    _endEnable = false;
                    if (_sceneType.CompareTo("animal") == 0)
                    {
                        CommonData.curGameName = "Animal_Scene";
                        UnityEngine.SceneManagement.SceneManager.LoadScene("Loading");
                    }
                    else if (_sceneType.CompareTo("cloth") == 0)
                    {
                        CommonData.curGameName = "cloth";
                        UnityEngine.SceneManagement.SceneManager.LoadScene("Loading");
                    }
                }

            }
        }

    }

    void OnDestroy()
    {
        Messenger<string>.RemoveListener("farmItem_matched", farmItemMatch);
    }


    /// <summary>
    /// Volume is fixed at half. loop is set after Play and applies to the clip already playing.
    /// </summary>
    void PlayCustomAudioBg(AudioClip clip, bool isLoop)
    {
        audioPlayerBg.clip = clip;
        audioPlayerBg.Play();
        audioPlayerBg.loop = isLoop;
        audioPlayerBg.volume = 0.5f;
    }


}
