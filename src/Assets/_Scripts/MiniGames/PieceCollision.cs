/*
 * Sits on a puzzle slot whose PieceBgIndex names the piece it accepts. When a PieceMode object
 * with the same PieceIndex enters its trigger and the slot is still free, MatchAction runs. It
 * freezes the piece, broadcasts "PieceMatched" and tweens the piece onto the slot at 0.45 scale.
 * It then plays the match sound and effect and hides the slot.
 */
using System.Collections;
using System.Collections.Generic;
using DragonBones;
using UnityEngine;

public class PieceCollision : MonoBehaviour
{
    public bool isMatched = false;
    public int PieceBgIndex;
    public GameObject matchEffectObject;
    private UnityArmatureComponent matchEffects;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    IEnumerator MatchAction(GameObject _object)
    {
        Rigidbody2D rigidBody = (Rigidbody2D)_object.GetComponent("Rigidbody2D");
        rigidBody.simulated = false;
        // isMatched is set before the first yield, which StartCoroutine runs at once, so any later
        // matching piece is rejected by the check in OnTriggerEnter2D.
        isMatched = true;
        
        Messenger<GameObject>.Broadcast("PieceMatched",_object);


        // The slot's collider stops being a trigger, so it raises no further OnTriggerEnter2D
        // calls.
        gameObject.GetComponent<Collider2D>().isTrigger = false;
        iTween.MoveTo(_object, gameObject.transform.position, 0.5f);
        iTween.ScaleTo(_object, new Vector3(0.45f, 0.45f, 1.0f), 0.5f);

        yield return new WaitForSeconds(0.5f);

        AudioSource.PlayClipAtPoint(Resources.Load<AudioClip>("PieceAudio/pintu_right"),new Vector3(0,0,10));
        matchEffectObject.SetActive(true);
        matchEffectObject.transform.position = gameObject.transform.position;
        matchEffects = matchEffectObject.GetComponent<UnityArmatureComponent>();
        matchEffects.animation.Play("1");
        gameObject.transform.localScale = Vector3.zero;
        _object.GetComponent<SpriteRenderer>().sortingOrder = 10;

        yield return null;
    }

    void OnTriggerEnter2D(Collider2D c)
    {
        Debug.Log(c.GetComponent<Collider2D>().transform.name+"OnTriggerEnter2D");

        PieceMode _objectMode = c.GetComponent<Collider2D>().gameObject.GetComponent<PieceMode>();
        
        if (isMatched == false && _objectMode.PieceIndex == PieceBgIndex)
        {
            StartCoroutine(MatchAction(c.GetComponent<Collider2D>().gameObject));
            _objectMode.isFinished = true;
        }
    }
}
