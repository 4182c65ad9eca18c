/*
 * Runs a drag-and-match round for nine farm animals. Start finds the scene's animal sprites, their
 * paired "_1" objects, the card and the effect objects, and hides them; after an intro clip it
 * reveals one animal per call of animal_show, starting from a random id and cycling modulo nine.
 * Update turns mouse input into picking and dragging an animal, which tweens back to a fixed spot
 * on release unless the static isMatched flag is true at that moment. An "animal_matched" message
 * carrying an id runs animalMatch, whose showCard sequence marks the animal matched and then
 * reveals the next animal or ends the game. After the game-over prefab has been up for five
 * seconds, touching the next or replay object loads another scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Family_Animals : MonoBehaviour
{
    /// <summary>
    /// Public particle fields are reassigned from scene objects in Start, so values set in the
    /// Inspector for my_ps, my_matched_ps, my_animalCard_ps and my_sing_ps are replaced.
    /// </summary>
    public ParticleSystem my_ps;
    public ParticleSystem my_matched_ps;
    /// <summary>
    /// Touch effect of the animal picked in the current press; Update sets it on pick, then stops,
    /// clears and nulls it on mouse release.
    /// </summary>
    public ParticleSystem my_animal_ps;
    public GameObject my_ps_object;

    /// <summary>
    /// Draggable animal sprites, each looked up by name and expected to have a child named
    /// "touch_effect" with a ParticleSystem; the raycast in Update compares hit names against these
    /// same names.
    /// </summary>
    GameObject m_cat;
    GameObject m_dog;
    GameObject m_goose;
    GameObject m_horse;
    GameObject m_chicken;
    GameObject m_sheep;
    GameObject m_cow;
    GameObject m_goat;
    GameObject m_pig;


    /// <summary>
    /// Paired objects activated together with each animal; their positions are where the match
    /// effect and the sing effect are placed for that animal.
    /// </summary>
    GameObject m_cat_1;
    GameObject m_dog_1;
    GameObject m_goose_1;
    GameObject m_horse_1;
    GameObject m_chicken_1;
    GameObject m_sheep_1;
    GameObject m_cow_1;
    GameObject m_goat_1;
    GameObject m_pig_1;

    GameObject m_animal_bg;
    /// <summary>
    /// Running reveal counter: Start seeds it with 0..8 and animal_show uses it modulo 9 and then
    /// increments it, so any nine consecutive reveals cover every id once.
    /// </summary>
    int m_choose_id = 0;

    public GameObject audioPlayerBg_Object;
    AudioSource audioPlayerBg;

    /// <summary>
    /// Clips played with PlayClipAtPoint; in showCard the *_chinese clip of an animal plays first
    /// and the plain clip follows once it ends.
    /// </summary>
    public AudioClip audio_game_begin;
    public AudioClip audio_effect;
    public AudioClip audio_dog;
    public AudioClip audio_goose;
    public AudioClip audio_cat;
    public AudioClip audio_horse;
    public AudioClip audio_chicken;
    public AudioClip audio_sheep;
    public AudioClip audio_pig;
    public AudioClip audio_goat;
    public AudioClip audio_cow;
    public AudioClip audio_singEffect;
    public AudioClip au_bg;
    public AudioClip audio_dog_chinese;
    public AudioClip audio_goose_chinese;
    public AudioClip audio_cat_chinese;
    public AudioClip audio_horse_chinese;
    public AudioClip audio_chicken_chinese;
    public AudioClip audio_sheep_chinese;
    public AudioClip audio_pig_chinese;
    public AudioClip audio_goat_chinese;
    public AudioClip audio_cow_chinese;
    public AudioClip au_common_click;

    /// <summary>
    /// Animal ids shared by every switch in this class, by the reveal counter and by the int
    /// payload of the "animal_matched" message.
    /// </summary>
    public const int DOG = 0;
    public const int GOOSE = 1;
    public const int CHICKEN = 2;
    public const int COW = 3;
    public const int SHEEP = 4;
    public const int GOAT = 5;
    public const int PIG = 6;
    public const int CAT = 7;
    public const int HORSE = 8;

    /// <summary>
    /// Set on mouse-down and cleared as soon as a raycast picks an unlocked animal, so a press
    /// picks at most one animal; it stays true while the press is over a locked animal, which keeps
    /// the sing check running every frame.
    /// </summary>
    bool isTouched = false;


    /// <summary>
    /// Lock flags: set the moment animalMatch handles an id, after which touching that animal no
    /// longer picks it for dragging.
    /// </summary>
    bool cow_enable = false;
    bool goat_enable = false;
    bool dog_enable = false;
    bool goose_enable = false;
    bool cat_enable = false;
    bool horse_enable = false;
    bool sheep_enable = false;
    bool pig_enable = false;
    bool chicken_enable = false;

    /// <summary>
    /// True from mouse-down to mouse-up; drives the drag offset and the end-screen button checks.
    /// </summary>
    bool isMouseDown = false;

    /// <summary>
    /// Set only at the end of showCard, after the card and voice sequence; touching the animal
    /// plays the sing effect only once this is true, and all nine being true ends the game.
    /// </summary>
    bool cow_matched = false;
    bool goat_matched = false;
    bool dog_matched = false;
    bool goose_matched = false;
    bool cat_matched = false;
    bool horse_matched = false;
    bool sheep_matched = false;
    bool pig_matched = false;
    bool chicken_matched = false;
    /// <summary>
    /// Static and reset to false on every mouse release; if it is still false at release, the
    /// dragged animal tweens back to prePosition.
    /// </summary>
    public static bool isMatched = false;

    /// <summary>
    /// World position of the "change_figure" object captured in Start; released animals tween here.
    /// </summary>
    Vector3 prePosition;


    /// <summary>
    /// 当前移动的动物
    /// </summary>

    GameObject animalMove;

    /// <summary>
    /// 动物卡片卡牌特效
    /// </summary>
    GameObject animalCard;
    public ParticleSystem my_animalCard_ps;
    public ParticleSystem my_sing_ps;
    /// <summary>
    /// SpriteRenderer on "animal_card"; showCard swaps its sprite for the card of the matched
    /// animal.
    /// </summary>
    SpriteRenderer SpriteRender;
    Sprite texture2ds;

    /// <summary>
    /// Game-end effect object; Start stops its particles and deactivates it.
    /// </summary>
    GameObject _gameEndObject;
    private ParticleSystem gameEndPS;

    /// <summary>
    /// Every GameObject.Find below must succeed, because each result is dereferenced straight away
    /// and a missing name throws here.
    /// </summary>
    void Start()
    {

        // Registration is paired with the removal in OnDestroy so a reloaded scene does not leave
        // a handler pointing at a destroyed instance.
        Messenger<int>.AddListener("animal_matched", animalMatch);

        my_ps_object = GameObject.Find("change_figure");
        // Captured before any animal is dragged, so it stays fixed for the whole round.
        prePosition = my_ps_object.transform.position;
        my_ps = my_ps_object.GetComponent<ParticleSystem>();
        my_ps.Stop();

        my_matched_ps = GameObject.Find("match_effect").GetComponent<ParticleSystem>();
        my_matched_ps.Stop();




        // Each animal is found while still active and only then deactivated; this order matters
        // because GameObject.Find does not return inactive objects.
        m_cat = GameObject.Find("cat");
        m_cat.SetActive(false);
        m_cat.transform.Find("touch_effect").gameObject.GetComponent<ParticleSystem>().Stop();
        m_dog = GameObject.Find("dog");
        m_dog.SetActive(false);
        m_dog.transform.Find("touch_effect").gameObject.GetComponent<ParticleSystem>().Stop();
        m_goose = GameObject.Find("goose");
        m_goose.SetActive(false);
        m_goose.transform.Find("touch_effect").gameObject.GetComponent<ParticleSystem>().Stop();
        m_cow = GameObject.Find("cow");
        m_cow.SetActive(false);
        m_cow.transform.Find("touch_effect").gameObject.GetComponent<ParticleSystem>().Stop();
        m_goat = GameObject.Find("goat");
        m_goat.SetActive(false);
        m_goat.transform.Find("touch_effect").gameObject.GetComponent<ParticleSystem>().Stop();
        m_horse = GameObject.Find("horse");
        m_horse.SetActive(false);
        m_horse.transform.Find("touch_effect").gameObject.GetComponent<ParticleSystem>().Stop();
        m_chicken = GameObject.Find("chicken");
        m_chicken.SetActive(false);
        m_chicken.transform.Find("touch_effect").gameObject.GetComponent<ParticleSystem>().Stop();
        m_sheep = GameObject.Find("sheep");
        m_sheep.SetActive(false);
        m_sheep.transform.Find("touch_effect").gameObject.GetComponent<ParticleSystem>().Stop();
        m_pig = GameObject.Find("pig");
        m_pig.SetActive(false);
        m_pig.transform.Find("touch_effect").gameObject.GetComponent<ParticleSystem>().Stop();

        // The paired objects stay hidden until animal_show activates them together with their
        // animal.
        m_cat_1 = GameObject.Find("cat_1");
        m_cat_1.SetActive(false);

        m_dog_1 = GameObject.Find("dog_1");
        m_dog_1.SetActive(false);

        m_goose_1 = GameObject.Find("goose_1");
        m_goose_1.SetActive(false);

        m_cow_1 = GameObject.Find("cow_1");
        m_cow_1.SetActive(false);

        m_goat_1 = GameObject.Find("goat_1");
        m_goat_1.SetActive(false);

        m_horse_1 = GameObject.Find("horse_1");
        m_horse_1.SetActive(false);

        m_chicken_1 = GameObject.Find("chicken_1");
        m_chicken_1.SetActive(false);

        m_sheep_1 = GameObject.Find("sheep_1");
        m_sheep_1.SetActive(false);

        m_pig_1 = GameObject.Find("pig_1");
        m_pig_1.SetActive(false);

        animalCard = GameObject.Find("animal_card");
        // A zero scale hides the card without deactivating it; showCard scales it to 1 and then
        // back to zero.
        animalCard.transform.localScale = Vector3.zero;
        my_animalCard_ps = animalCard.transform.Find("card_effect").gameObject.GetComponent<ParticleSystem>();
        my_animalCard_ps.Stop();

        m_animal_bg = GameObject.Find("animals_bg");
        // Scaled to zero here; showGameEnd deactivates it.
        m_animal_bg.transform.localScale = Vector3.zero;

        my_ps_object = GameObject.Find("change_figure");

        _gameEndObject = GameObject.Find("game_end_effect");
        gameEndPS = _gameEndObject.GetComponent<ParticleSystem>();
        gameEndPS.Stop();
        // Stopped before deactivation so its particles are not running.
        _gameEndObject.SetActive(false);

        my_sing_ps = GameObject.Find("animal_matched_sing_effect").GetComponent<ParticleSystem>();
        my_sing_ps.Stop();

        SpriteRender = GameObject.Find("animal_card").GetComponent<SpriteRenderer>();

        // Int Random.Range excludes its upper bound, so HORSE + 1 gives a starting id from 0 to 8
        // inclusive.
        m_choose_id = Random.Range(DOG, HORSE + 1);
        // initAudio must run before PlayCustomAudioBg, which uses the audioPlayerBg it assigns.
        initAudio();
        // game_start delays the first reveal until the intro clip has finished.
        StartCoroutine(game_start());

        PlayCustomAudioBg(au_bg, true);
    }

    /// <summary>
    /// Detaches animalMatch from the Messenger when this object is destroyed, for example on scene
    /// reload.
    /// </summary>
    void OnDestroy()
    {
        Messenger<int>.RemoveListener("animal_matched", animalMatch);
    }

    /// <summary>
    /// Looks up the scene's "AudioPlayerBg" object, which supplies the looping background music
    /// source.
    /// </summary>
    void initAudio()
    {
        audioPlayerBg = GameObject.Find("AudioPlayerBg").GetComponent<AudioSource>();
    }
    /// <summary>
    /// Runs after a match: shows the animal's card, voices it, marks the animal matched, then
    /// either reveals the next animal or ends the game. With type CAT the timing is 1 s of scale
    /// and spin, the card effect starting halfway through, audio_cat_chinese then audio_cat back to
    /// back, 1.5 s more, then hide.
    /// </summary>
    IEnumerator showCard(int type)
    {

        // The sprite is loaded from Resources under family_animals/picture/<animal>_card; an id
        // outside 0..8 leaves the previous sprite in place.
        switch (type)
        {
            case DOG:
                texture2ds = Resources.Load("family_animals/picture/dog_card", typeof(Sprite)) as Sprite;
                SpriteRender.sprite = texture2ds;
                break;
            case GOOSE:
                texture2ds = Resources.Load("family_animals/picture/goose_card", typeof(Sprite)) as Sprite;
                SpriteRender.sprite = texture2ds;
                break;
            case CHICKEN:
                texture2ds = Resources.Load("family_animals/picture/chicken_card", typeof(Sprite)) as Sprite;
                SpriteRender.sprite = texture2ds;
                break;
            case COW:
                texture2ds = Resources.Load("family_animals/picture/cow_card", typeof(Sprite)) as Sprite;
                SpriteRender.sprite = texture2ds;
                break;
            case SHEEP:
                texture2ds = Resources.Load("family_animals/picture/sheep_card", typeof(Sprite)) as Sprite;
                SpriteRender.sprite = texture2ds;
                break;
            case GOAT:
                texture2ds = Resources.Load("family_animals/picture/goat_card", typeof(Sprite)) as Sprite;
                SpriteRender.sprite = texture2ds;
                break;
            case PIG:
                texture2ds = Resources.Load("family_animals/picture/pig_card", typeof(Sprite)) as Sprite;
                SpriteRender.sprite = texture2ds;
                break;
            case CAT:
                texture2ds = Resources.Load("family_animals/picture/cat_card", typeof(Sprite)) as Sprite;
                SpriteRender.sprite = texture2ds;
                break;
            case HORSE:
                texture2ds = Resources.Load("family_animals/picture/horse_card", typeof(Sprite)) as Sprite;
                SpriteRender.sprite = texture2ds;
                break;
        }

        // Scale and spin both run over one second; the two 0.5 s waits below line the voice
        // playback up with the end of this tween.
        iTween.ScaleTo(animalCard, new Vector3(1.0f, 1.0f, 1.0f), 1.0f);
        iTween.RotateTo(animalCard, new Vector3(0.0f, 0.0f, 360f), 1.0f);
        yield return new WaitForSeconds(0.5f);
        my_animalCard_ps.Play();


        yield return new WaitForSeconds(0.5f);

        // Each wait equals the clip length, so the second clip starts when the first ends and the
        // coroutine only moves on after both.
        switch (type)
        {
            case DOG:
                AudioSource.PlayClipAtPoint(audio_dog_chinese, new Vector3(0, 0, -10), 1);
                yield return new WaitForSeconds(audio_dog_chinese.length);
                AudioSource.PlayClipAtPoint(audio_dog, new Vector3(0, 0, -10), 1);
                yield return new WaitForSeconds(audio_dog.length);
                break;
            case GOOSE:
                AudioSource.PlayClipAtPoint(audio_goose_chinese, new Vector3(0, 0, -10), 1);
                yield return new WaitForSeconds(audio_goose_chinese.length);
                AudioSource.PlayClipAtPoint(audio_goose, new Vector3(0, 0, -10), 1);
                yield return new WaitForSeconds(audio_goose.length);
                break;
            case CHICKEN:
                AudioSource.PlayClipAtPoint(audio_chicken_chinese, new Vector3(0, 0, -10), 1);
                yield return new WaitForSeconds(audio_chicken_chinese.length);
                AudioSource.PlayClipAtPoint(audio_chicken, new Vector3(0, 0, -10), 1);
                yield return new WaitForSeconds(audio_chicken.length);
                break;
            case COW:
                AudioSource.PlayClipAtPoint(audio_cow_chinese, new Vector3(0, 0, -10), 1);
                yield return new WaitForSeconds(audio_cow_chinese.length);
                AudioSource.PlayClipAtPoint(audio_cow, new Vector3(0, 0, -10), 1);
                yield return new WaitForSeconds(audio_cow.length);
                break;
            case SHEEP:
                AudioSource.PlayClipAtPoint(audio_sheep_chinese, new Vector3(0, 0, -10), 1);
                yield return new WaitForSeconds(audio_sheep_chinese.length);
                AudioSource.PlayClipAtPoint(audio_sheep, new Vector3(0, 0, -10), 1);
                yield return new WaitForSeconds(audio_sheep.length);
                break;
            case GOAT:
                AudioSource.PlayClipAtPoint(audio_goat_chinese, new Vector3(0, 0, -10), 1);
                yield return new WaitForSeconds(audio_goat_chinese.length);
                AudioSource.PlayClipAtPoint(audio_goat, new Vector3(0, 0, -10), 1);
                yield return new WaitForSeconds(audio_goat.length);
                break;
            case PIG:
                AudioSource.PlayClipAtPoint(audio_pig_chinese, new Vector3(0, 0, -10), 1);
                yield return new WaitForSeconds(audio_pig_chinese.length);
                AudioSource.PlayClipAtPoint(audio_pig, new Vector3(0, 0, -10), 1);
                yield return new WaitForSeconds(audio_pig.length);
                break;
            case CAT:
                AudioSource.PlayClipAtPoint(audio_cat_chinese, new Vector3(0, 0, -10), 1);
                yield return new WaitForSeconds(audio_cat_chinese.length);
                AudioSource.PlayClipAtPoint(audio_cat, new Vector3(0, 0, -10), 1);
                yield return new WaitForSeconds(audio_cat.length);
                break;
            case HORSE:
                AudioSource.PlayClipAtPoint(audio_horse_chinese, new Vector3(0, 0, -10), 1);
                yield return new WaitForSeconds(audio_horse_chinese.length);
                AudioSource.PlayClipAtPoint(audio_horse, new Vector3(0, 0, -10), 1);
                yield return new WaitForSeconds(audio_horse.length);
                break;
        }




        // Stopping and then clearing removes live particles at once, so the card effect does not
        // linger after the card is hidden.
        yield return new WaitForSeconds(1.5f);
        my_animalCard_ps.Stop();
        my_animalCard_ps.Clear();
        animalCard.transform.localScale = Vector3.zero;

        // Setting the matched flag only here means a touch during the card sequence neither picks
        // nor sparkles this animal, because its lock flag is already set.
        switch (type)
        {
            case DOG:
                dog_matched = true;
                break;
            case GOOSE:
                goose_matched = true;
                break;
            case CHICKEN:
                chicken_matched = true;
                break;
            case COW:
                cow_matched = true;
                break;
            case SHEEP:
                sheep_matched = true;
                break;
            case GOAT:
                goat_matched = true;
                break;
            case PIG:
                pig_matched = true;
                break;
            case CAT:
                cat_matched = true;
                break;
            case HORSE:
                horse_matched = true;
                break;
        }
        // Chains the round on: each completed card starts the next reveal, so reveals and matches
        // alternate.
        reset_animal_show();

    }
    /// <summary>
    /// Prefab spawned at the origin when every animal is matched.
    /// </summary>
    public GameObject _gameOver;
    /// <summary>
    /// After 1 s the game-over prefab appears; 5 s later _endEnable lets Update react to the next
    /// and replay objects.
    /// </summary>
    IEnumerator showGameOver()
    {
        yield return new WaitForSeconds(1f);
        Instantiate(_gameOver, new Vector3(0f, 0f, 0f), Quaternion.identity);
        yield return new WaitForSeconds(5f);
        _endEnable = true;
    }
    void showGameEnd()
    {
        // Deactivates the animal background before the game-over prefab appears.
        m_animal_bg.SetActive(false);
        StartCoroutine(showGameOver());

    }
    /// <summary>
    /// Ends the game if all nine matched flags are set, otherwise starts the next reveal.
    /// </summary>
    void reset_animal_show()
    {
        if (dog_matched && goose_matched && cow_matched && goat_matched && cat_matched && horse_matched && sheep_matched && pig_matched && chicken_matched)
        {
            showGameEnd();
            return;
        }
        StartCoroutine(animal_show());
    }
    /// <summary>
    /// Message handler for "animal_matched". For each known id it locks the animal against further
    /// picks, sends its sprite behind sortingOrder 0, plays the match effect at the paired object
    /// and starts showCard; an unknown id does nothing. A repeated id runs the whole sequence
    /// again, including another reveal afterwards.
    /// </summary>
    private void animalMatch(int type)
    {

        switch (type)
        {
            case DOG:
                dog_enable = true;
                // -1 puts the matched animal beneath the order of 1 given to animals on reveal.
                m_dog.GetComponent<SpriteRenderer>().sortingOrder = -1;
                my_matched_ps.transform.position = m_dog_1.transform.position;
                my_matched_ps.Play();
                StartCoroutine(showCard(type));
                break;
            case GOOSE:
                goose_enable = true;
                m_goose.GetComponent<SpriteRenderer>().sortingOrder = -1;
                my_matched_ps.transform.position = m_goose_1.transform.position;
                my_matched_ps.Play();
                StartCoroutine(showCard(type));
                break;
            case CHICKEN:
                chicken_enable = true;
                m_chicken.GetComponent<SpriteRenderer>().sortingOrder = -1;
                my_matched_ps.transform.position = m_chicken_1.transform.position;
                my_matched_ps.Play();
                StartCoroutine(showCard(type));
                break;
            case COW:
                cow_enable = true;
                m_cow.GetComponent<SpriteRenderer>().sortingOrder = -1;
                my_matched_ps.transform.position = m_cow_1.transform.position;
                my_matched_ps.Play();
                StartCoroutine(showCard(type));
                break;
            case SHEEP:
                sheep_enable = true;
                m_sheep.GetComponent<SpriteRenderer>().sortingOrder = -1;
                my_matched_ps.transform.position = m_sheep_1.transform.position;
                my_matched_ps.Play();
                StartCoroutine(showCard(type));
                break;
            case GOAT:
                goat_enable = true;
                m_goat.GetComponent<SpriteRenderer>().sortingOrder = -1;
                my_matched_ps.transform.position = m_goat_1.transform.position;
                my_matched_ps.Play();
                StartCoroutine(showCard(type));
                break;
            case PIG:
                pig_enable = true;
                m_pig.GetComponent<SpriteRenderer>().sortingOrder = -1;
                my_matched_ps.transform.position = m_pig_1.transform.position;
                my_matched_ps.Play();
                StartCoroutine(showCard(type));
                break;
            case CAT:
                cat_enable = true;
                m_cat.GetComponent<SpriteRenderer>().sortingOrder = -1;
                my_matched_ps.transform.position = m_cat_1.transform.position;
                my_matched_ps.Play();
                StartCoroutine(showCard(type));
                break;
            case HORSE:
                horse_enable = true;
                m_horse.GetComponent<SpriteRenderer>().sortingOrder = -1;
                my_matched_ps.transform.position = m_horse_1.transform.position;
                my_matched_ps.Play();
                StartCoroutine(showCard(type));
                break;
        }
    }
    /// <summary>
    /// Plays the intro clip, waits its full length, then makes the first reveal.
    /// </summary>
    IEnumerator game_start()
    {
        AudioSource.PlayClipAtPoint(audio_game_begin, new Vector3(0, 0, -10), 1);
        yield return new WaitForSeconds(audio_game_begin.length);
        StartCoroutine(animal_show());
    }
    /// <summary>
    /// Plays the sing effect for three seconds; Update only starts it while it is not already
    /// playing, which stops rapid touches from restarting it.
    /// </summary>
    IEnumerator show_touched_effect()
    {
        my_sing_ps.Play();
        yield return new WaitForSeconds(3f);
        my_sing_ps.Stop();

    }
    /// <summary>
    /// Reveals one animal: plays the "change_figure" particles and a sound, waits 1 s, then
    /// activates the animal chosen by the counter with its paired object and plays its sound.
    /// Example: a starting id of 7 reveals CAT, then HORSE, then 9 % 9 = 0 gives DOG.
    /// </summary>
    IEnumerator animal_show()
    {
        my_ps.Play();


        AudioSource.PlayClipAtPoint(audio_effect, new Vector3(0, 0, -10), 1);
        yield return new WaitForSeconds(1f);
        switch (m_choose_id % 9)
        {
            case DOG:
                // Order 1 draws the revealed animal above the animals already locked at -1 by
                // animalMatch.
                m_dog.GetComponent<SpriteRenderer>().sortingOrder = 1;
                m_dog.SetActive(true);
                m_dog_1.SetActive(true);

                AudioSource.PlayClipAtPoint(audio_dog, new Vector3(0, 0, -10), 1);
                yield return new WaitForSeconds(audio_dog.length);
                break;
            case GOOSE:
                m_goose.SetActive(true);
                m_goose_1.SetActive(true);
                m_goose.GetComponent<SpriteRenderer>().sortingOrder = 1;
                AudioSource.PlayClipAtPoint(audio_goose, new Vector3(0, 0, -10), 1);
                yield return new WaitForSeconds(audio_goose.length);
                break;
            case CHICKEN:
                m_chicken.SetActive(true);
                m_chicken.GetComponent<SpriteRenderer>().sortingOrder = 1;
                m_chicken_1.SetActive(true);

                AudioSource.PlayClipAtPoint(audio_chicken, new Vector3(0, 0, -10), 1);
                yield return new WaitForSeconds(audio_chicken.length);
                break;
            case COW:
                m_cow.SetActive(true);
                m_cow_1.SetActive(true);
                m_cow.GetComponent<SpriteRenderer>().sortingOrder = 1;
                AudioSource.PlayClipAtPoint(audio_cow, new Vector3(0, 0, -10), 1);
                yield return new WaitForSeconds(audio_cow.length);
                break;
            case SHEEP:
                m_sheep.SetActive(true);
                m_sheep_1.SetActive(true);
                m_sheep.GetComponent<SpriteRenderer>().sortingOrder = 1;
                AudioSource.PlayClipAtPoint(audio_sheep, new Vector3(0, 0, -10), 1);
                yield return new WaitForSeconds(audio_sheep.length);
                break;
            case GOAT:
                m_goat.SetActive(true);
                m_goat_1.SetActive(true);
                m_goat.GetComponent<SpriteRenderer>().sortingOrder = 1;
                AudioSource.PlayClipAtPoint(audio_goat, new Vector3(0, 0, -10), 1);
                yield return new WaitForSeconds(audio_goat.length);
                break;
            case PIG:
                m_pig.SetActive(true);
                m_pig_1.SetActive(true);
                m_pig.GetComponent<SpriteRenderer>().sortingOrder = 1;
                AudioSource.PlayClipAtPoint(audio_pig, new Vector3(0, 0, -10), 1);
                yield return new WaitForSeconds(audio_pig.length);
                break;
            case CAT:
                m_cat.SetActive(true);
                m_cat_1.SetActive(true);
                m_cat.GetComponent<SpriteRenderer>().sortingOrder = 1;
                AudioSource.PlayClipAtPoint(audio_cat, new Vector3(0, 0, -10), 1);
                yield return new WaitForSeconds(audio_cat.length);
                break;
            case HORSE:
                m_horse.SetActive(true);
                m_horse_1.SetActive(true);
                m_horse.GetComponent<SpriteRenderer>().sortingOrder = 1;
                AudioSource.PlayClipAtPoint(audio_horse, new Vector3(0, 0, -10), 1);
                yield return new WaitForSeconds(audio_horse.length);
                break;
        }
        // Incremented only after the animal's clip has finished, at the end of the reveal.
        m_choose_id += 1;
    }
    /// <summary>
    /// Last world-space pointer position while the button is down; Vector3.zero here means no
    /// position has been recorded yet.
    /// </summary>
    Vector3 lastMousePosition = Vector3.zero;
    /// <summary>
    /// Per-frame order matters: release handling runs first, then picking, then dragging, then the
    /// pointer is recorded, and the end-screen buttons come last. The drag step uses the previous
    /// frame's pointer, so the frame that picks an animal only records a position and movement
    /// starts on the next frame.
    /// </summary>
    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            isTouched = true;
            isMouseDown = true;
        }

        // On release the picked animal's touch effect is stopped and cleared, the animal returns
        // to prePosition unless isMatched is true, and all drag state, including the static
        // isMatched, is reset for the next press.
        if (Input.GetMouseButtonUp(0))
        {

            if (my_animal_ps != null)
            {
                Debug.Log("touched");
                my_animal_ps.Stop();
                my_animal_ps.Clear();
            }
            if (animalMove != null)
            {
                if (!isMatched)
                {
                    // iTween moves it over one second rather than snapping it back.
                    iTween.MoveTo(animalMove, prePosition, 1f);
                }
            }
            isTouched = false;
            isMouseDown = false;
            isMatched = false;
            animalMove = null;
            my_animal_ps = null;
            lastMousePosition = Vector3.zero;
            // Clearing the name makes the next pick record a fresh start position instead of
            // applying an offset left over from the previous drag.
            _lastMoveName = string.Empty;

        }

        if (isTouched)
        {
            // A zero-direction 2D raycast returns the collider under the pointer's world point;
            // picking compares the hit object's name with the animal names.
            RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);
            if (hit.collider != null)
            {
                // An animal that is not locked is picked: it plays the click and touch effect and
                // becomes animalMove, and isTouched is cleared so no other animal is picked during
                // this press. A locked animal can only play the sing effect, and only after its
                // matched flag is set.
                if (hit.collider.gameObject.name == "chicken")
                {
                    if (!chicken_enable)
                    {

                        AudioSource.PlayClipAtPoint(au_common_click, new Vector3(0, 0, -10), 1);

                        my_animal_ps = m_chicken.transform.Find("touch_effect").gameObject.GetComponent<ParticleSystem>();
                        my_animal_ps.Play();
                        isTouched = false;
                        // Picking one animal takes the same steps in every branch below; only the
                        // animal object, its flags and its paired object change.
                        animalMove = m_chicken;
                    }
                    else
                    {
                        if (chicken_matched)
                        {
                            if (!my_sing_ps.isPlaying)
                            {
                                my_sing_ps.transform.position = m_chicken_1.transform.position;
                                StartCoroutine(show_touched_effect());
                            }
                        }
                    }
                }
                else if (hit.collider.gameObject.name == "dog")
                {

                    if (!dog_enable)
                    {
                        AudioSource.PlayClipAtPoint(au_common_click, new Vector3(0, 0, -10), 1);
                        my_animal_ps = m_dog.transform.Find("touch_effect").gameObject.GetComponent<ParticleSystem>();
                        my_animal_ps.Play();
                        isTouched = false;
                        animalMove = m_dog;

                    }
                    else
                    {
                        if (dog_matched)
                        {
                            if (!my_sing_ps.isPlaying)
                            {
                                my_sing_ps.transform.position = m_dog_1.transform.position;
                                StartCoroutine(show_touched_effect());
                            }
                        }
                    }
                }
                else if (hit.collider.gameObject.name == "goose")
                {
                    if (!goose_enable)
                    {
                        AudioSource.PlayClipAtPoint(au_common_click, new Vector3(0, 0, -10), 1);
                        my_animal_ps = m_goose.transform.Find("touch_effect").gameObject.GetComponent<ParticleSystem>();
                        my_animal_ps.Play();
                        isTouched = false;
                        animalMove = m_goose;
                    }
                    else
                    {
                        if (goose_matched)
                        {
                            if (!my_sing_ps.isPlaying)
                            {
                                my_sing_ps.transform.position = m_goose_1.transform.position;
                                StartCoroutine(show_touched_effect());
                            }
                        }
                    }
                }
                else if (hit.collider.gameObject.name == "cow")
                {
                    if (!cow_enable)
                    {
                        AudioSource.PlayClipAtPoint(au_common_click, new Vector3(0, 0, -10), 1);
                        my_animal_ps = m_cow.transform.Find("touch_effect").gameObject.GetComponent<ParticleSystem>();
                        my_animal_ps.Play();
                        isTouched = false;
                        animalMove = m_cow;
                    }
                    else
                    {
                        if (cow_matched)
                        {
                            if (!my_sing_ps.isPlaying)
                            {
                                my_sing_ps.transform.position = m_cow_1.transform.position;
                                StartCoroutine(show_touched_effect());
                            }
                        }
                    }
                }
                else if (hit.collider.gameObject.name == "sheep")
                {
                    if (!sheep_enable)
                    {
                        AudioSource.PlayClipAtPoint(au_common_click, new Vector3(0, 0, -10), 1);
                        my_animal_ps = m_sheep.transform.Find("touch_effect").gameObject.GetComponent<ParticleSystem>();
                        my_animal_ps.Play();
                        isTouched = false;
                        animalMove = m_sheep;
                    }
                    else
                    {
                        if (sheep_matched)
                        {
                            if (!my_sing_ps.isPlaying)
                            {
                                my_sing_ps.transform.position = m_sheep_1.transform.position;
                                StartCoroutine(show_touched_effect());
                            }
                        }
                    }
                }
                else if (hit.collider.gameObject.name == "goat")
                {
                    if (!goat_enable)
                    {
                        AudioSource.PlayClipAtPoint(au_common_click, new Vector3(0, 0, -10), 1);
                        my_animal_ps = m_goat.transform.Find("touch_effect").gameObject.GetComponent<ParticleSystem>();
                        my_animal_ps.Play();
                        isTouched = false;
                        animalMove = m_goat;
                    }
                    else
                    {
                        if (goat_matched)
                        {
                            if (!my_sing_ps.isPlaying)
                            {
                                my_sing_ps.transform.position = m_goat_1.transform.position;
                                StartCoroutine(show_touched_effect());
                            }
                        }
                    }
                }
                else if (hit.collider.gameObject.name == "pig")
                {
                    if (!pig_enable)
                    {
                        AudioSource.PlayClipAtPoint(au_common_click, new Vector3(0, 0, -10), 1);
                        my_animal_ps = m_pig.transform.Find("touch_effect").gameObject.GetComponent<ParticleSystem>();
                        my_animal_ps.Play();
                        isTouched = false;
                        animalMove = m_pig;
                    }
                    else
                    {
                        if (pig_matched)
                        {
                            if (!my_sing_ps.isPlaying)
                            {
                                my_sing_ps.transform.position = m_pig_1.transform.position;
                                StartCoroutine(show_touched_effect());
                            }
                        }
                    }
                }
                else if (hit.collider.gameObject.name == "cat")
                {
                    if (!cat_enable)
                    {
                        AudioSource.PlayClipAtPoint(au_common_click, new Vector3(0, 0, -10), 1);
                        my_animal_ps = m_cat.transform.Find("touch_effect").gameObject.GetComponent<ParticleSystem>();
                        my_animal_ps.Play();
                        isTouched = false;
                        animalMove = m_cat;
                    }
                    else
                    {
                        if (cat_matched)
                        {
                            if (!my_sing_ps.isPlaying)
                            {
                                my_sing_ps.transform.position = m_cat_1.transform.position;
                                StartCoroutine(show_touched_effect());
                            }
                        }
                    }
                }
                else if (hit.collider.gameObject.name == "horse")
                {
                    if (!horse_enable)
                    {
                        AudioSource.PlayClipAtPoint(au_common_click, new Vector3(0, 0, -10), 1);
                        my_animal_ps = m_horse.transform.Find("touch_effect").gameObject.GetComponent<ParticleSystem>();
                        my_animal_ps.Play();
                        isTouched = false;
                        animalMove = m_horse;
                    }
                    else
                    {
                        if (horse_matched)
                        {
                            if (!my_sing_ps.isPlaying)
                            {
                                my_sing_ps.transform.position = m_horse_1.transform.position;
                                StartCoroutine(show_touched_effect());
                            }
                        }
                    }
                }
            }
        }
        // Drag step: the first frame for a newly picked animal records its name and the pointer;
        // on later frames the animal moves by the world-space distance the pointer covered since
        // the previous frame. For example, a pointer going from (1,2,0) to (1.5,2,0) moves the
        // animal 0.5 along x.
        if (isMouseDown)
        {
            if (animalMove != null)
            {
                if (_lastMoveName == animalMove.name)
                {
                    // A recorded position of exactly zero counts as not yet recorded, so no offset
                    // is applied on that frame.
                    if (lastMousePosition != Vector3.zero)
                    {
                        Vector3 offset = Camera.main.ScreenToWorldPoint(Input.mousePosition) - lastMousePosition;
                        animalMove.transform.position += offset;
                    }
                }
                else
                {
                    _lastMoveName = animalMove.name;
                    lastMousePosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                }
            }
        }
        // Recorded on every frame the button is down, so each drag offset spans exactly one frame.
        if (isMouseDown)
        {
            lastMousePosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        }

        // Checked only after showGameOver has set _endEnable; each button clears the flag before
        // loading a scene, so one press loads one scene.
        if (_endEnable && isMouseDown)
        {
            RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);
            if (hit.collider != null)
            {
                if (hit.collider.gameObject.name == "game_next")
                {
                    Debug.Log("next");
                    _endEnable = false;
                    // The "next" button stores the name of the next game in CommonData.curGameName
                    // and goes through the "Loading" scene instead of loading that scene directly.
                    CommonData.curGameName = "Garden_Scene";
                    SceneManager.LoadScene("Loading");
                }
                else if(hit.collider.gameObject.name == "game_replay")
                {
                    Debug.Log("replay");
                    _endEnable = false;
                    // Replay reloads this scene, which runs Start again with a new random starting
                    // animal.
                    SceneManager.LoadScene("Family_Animals");
                }
            }
        }
    }
    /// <summary>
    /// Swaps the background clip and starts it; loop is set after Play, and setting it on a playing
    /// source still applies.
    /// </summary>
    private void PlayCustomAudioBg(AudioClip clip, bool isLoop)
    {

        audioPlayerBg.clip = clip;
        audioPlayerBg.Play();

        audioPlayerBg.loop = isLoop;
    }

    /// <summary>
    /// Name of the animal whose drag start has been recorded; null at first and emptied on release,
    /// so neither equals an animal name and the first frame of a drag always records a start
    /// position.
    /// </summary>
    private string _lastMoveName;
    /// <summary>
    /// Set true only at the end of showGameOver; while false, Update ignores the end-screen
    /// buttons.
    /// </summary>
    private bool _endEnable = false;
}
