/*
 * Plain holder for one fish's GameObject, type, direction and finished flag, accessed through
 * get/set pairs; Fish_Controller fills it and sends it with the "fish_get" message.
 */
using UnityEngine;

public class FishObject {
	GameObject _fish;
	
	int _direction;
	
	bool _isFinished;

	int _type;

	public FishObject () {
		
	}

	public void setFinished(bool _value) {
		_isFinished = _value;
	}

	public bool getFinished() {
		return _isFinished;
	}

	public void setType(int _value){
		_type = _value;
	}

	public int getType(){
		return _type;
	}

	public void setFish(GameObject _value) {
		_fish = _value;
	}
	
	public GameObject getFish() {
		return _fish;
	}

	public void setDirection(int _value) {
		_direction = _value;
	}

	public int getDirection () {
		return _direction;
	}
}
