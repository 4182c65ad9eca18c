/*
 * Moves one fish back and forth along iTween paths and reports when the player presses it. Start
 * picks a random direction and loads the named paths. After that, fishMove runs a reversed path,
 * and iTween's completion calls OnComplete to start fishMoveBack on a forward path, whose
 * completion starts fishMove again. A press on the collider named _name works only while this fish
 * accepts touches and CommonData.isFishingEnable is true; it turns both off and broadcasts this
 * fish's FishObject as "fish_get". A "fish_wait" message with a matching type turns touches back
 * on.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DragonBones;

public class Fish_Controller : MonoBehaviour {
	FishObject _fishNode;

	GameObject _fish_object;
	List<Vector3[]> pathList;
	List<Vector3[]> pathListReversed;
	UnityArmatureComponent _fish;
	int _direction;
	public string _name;
	bool _touchEnable;
	GameObject completeObject;
	int pathIndex;

	public int _fishType;

	/// <summary>
	/// Integer type codes 1 to 10.
	/// </summary>
	public const int BANDIANYU = 1;
	public const int XIAOCHOUYU = 2;
	public const int PANGXIE = 3;
	public const int MANYU = 4;
	public const int HAIMA = 5;
	public const int HAIXING = 6;
	public const int REDAIYU = 7;
	public const int SHUIMU = 8;
	public const int TUNYU = 9;
	public const int WUZHEI = 10;

	void Start () {
		Messenger<int>.AddListener ("fish_wait", fishWait);
		
		_fishNode = new FishObject ();

		// Random.Range with int arguments excludes the upper bound, so this gives 0 or 1.
		_direction = Random.Range(0, 2);
		_touchEnable = false;

		pathList = new List<Vector3[]>();
		pathListReversed = new List<Vector3[]>();

		_fish_object = this.transform.gameObject;
		_fish = this.transform.Find ("fish").GetComponent<UnityArmatureComponent> ();
		_fishNode.setFish (_fish_object);
		_fishNode.setType (_fishType);

		initPath();

		if (_direction == 0) {
			StartCoroutine (fishMove ());
		} else {
			StartCoroutine (fishMoveBack ());
		}
	}

	void initPath() {
		pathList.Clear ();
		pathListReversed.Clear ();

		// Loads fish_path_1 through fish_path_8 in both directions, with the same index in both
		// lists.
		for (int i = 1; i < 9; i ++) {
			string _pathName = "fish_path_" + i;
			pathListReversed.Add (iTweenPath.GetPathReversed (_pathName));
			pathList.Add (iTweenPath.GetPath (_pathName));
		}
	}

	IEnumerator fishMove () {
		_direction = 0;
		_fishNode.setDirection (0);

		// Picks index 0 to 5, so only the first six loaded paths are used; the fish is placed at
		// the first point of the chosen path.
		pathIndex = Random.Range (0, 6);
		_fish_object.transform.position = pathListReversed [pathIndex] [0];

		// A delay of 1 to 9 whole seconds.
		int _delayTime = Random.Range (1, 10);
		yield return new WaitForSeconds (_delayTime);

		// Unlike fishMoveBack, touch and animation start only after the delay.
		_touchEnable = true;
		_fish.animation.Play("1", -1);

		Hashtable args = new Hashtable();

		args.Add("easeType", iTween.EaseType.linear);
		args.Add("time", 15f);
		args.Add("loopType", iTween.LoopType.none);
		args.Add("path", pathListReversed[pathIndex]);
		// iTween sends OnComplete to _fish_object, the object this component sits on, which is how
		// the return trip is chained.
		args.Add("oncomplete", "OnComplete" );
		args.Add("onCompleteTarget", _fish_object);
		iTween.MoveTo(_fish_object, args);

		yield return new WaitForSeconds (15);
	}

	IEnumerator fishMoveBack () {
		_direction = 1;
		_fishNode.setDirection (1);

		_touchEnable = true;
		_fish.animation.Play("4", -1);

		pathIndex = Random.Range (0, 6);
		_fish_object.transform.position = pathList [pathIndex] [0];
		
		int _delayTime = Random.Range (1, 10);
		yield return new WaitForSeconds (_delayTime);

		Hashtable args = new Hashtable ();
		
		args.Add ("easeType", iTween.EaseType.linear);
		args.Add ("time", 20f);
		args.Add ("loopType", iTween.LoopType.none);
		args.Add ("path", pathList [pathIndex]);
		args.Add ("oncomplete", "OnCompleteBack");
		args.Add ("onCompleteTarget", _fish_object);
		iTween.MoveTo (_fish_object, args);

		yield return new WaitForSeconds (20);
	}

	void OnComplete () {
		StartCoroutine (fishMoveBack ());
	}

	void OnCompleteBack () {
		StartCoroutine (fishMove ());
	}

	void fishWait(int _type) {
		if (_type == _fishType) {
			_touchEnable = true;
		}
	}

	bool isTouched;
	
	void Update () {
		if (Input.GetMouseButtonDown (0)) {
			isTouched = true;
		}

		if (Input.GetMouseButtonUp (0)) {
			isTouched = false;
		}

		if (isTouched && CommonData.isFishingEnable) {
			RaycastHit2D hit = Physics2D.Raycast (Camera.main.ScreenToWorldPoint (Input.mousePosition), Vector3.zero);
			
			if ((hit.collider != null) && _touchEnable && hit.collider.gameObject.name == _name) {
				_touchEnable = false;
				CommonData.isFishingEnable = false;
				
				Messenger<FishObject>.Broadcast("fish_get", _fishNode);
			}
		}
	}
}
