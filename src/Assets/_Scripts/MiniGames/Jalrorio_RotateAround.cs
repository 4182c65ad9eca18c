/*
 * Rotates a GameObject about the Z axis around a point, spreading an angle over a duration.
 * RotateAround stores the request in static fields that every instance shares, then adds this
 * component to the target. Update turns the target by each frame's change in a lerped angle and
 * removes the component once the full angle is reached.
 */
using UnityEngine;

public class Jalrorio_RotateAround : MonoBehaviour
{
    private static GameObject _object=null;
    static float _actionTime;
    static Vector3 _aroundPos;
    static float _aroundAngle;
    static float _preAngle;
    static float _lerpAngle;

    static float _last_time;

    // Use this for initialization
    void Start()
    {

    }

    public static void RotateAround(GameObject _instance, Vector3 _pos, float _angle, float _time)
    {
        _actionTime = _time;

        _object = _instance;
        _aroundPos = _pos;
        _aroundAngle = _angle;
        _last_time = Time.time;
        // _preAngle starts at the lerp's start value: 0 for a positive angle, or the angle itself
        // for a negative one.
        if (_angle > 0)
        {
            _preAngle = 0;
        }
        else
        {
            _preAngle = _angle;
        }


        _object.AddComponent<Jalrorio_RotateAround>();
    }

    // Update is called once per frame
    void Update()
    {

        if (_actionTime > 0)
        {
            if (_aroundAngle > 0)
            {
                // Lerp clamps t to 1, so the last step lands exactly on the end value (the angle,
                // or 0 in the negative branch). The next frame's equality check then removes the
                // component.
                _lerpAngle = Mathf.Lerp(0, _aroundAngle, (Time.time - _last_time) / _actionTime);
                if (_aroundAngle == _preAngle)
                {
                    Destroy(_object.GetComponent<Jalrorio_RotateAround>());
                    return;
                }
                _object.transform.RotateAround(_aroundPos, new Vector3(0, 0, 1), _lerpAngle - _preAngle);
            }
            else
            {
                _lerpAngle = Mathf.Lerp(_aroundAngle, 0, (Time.time - _last_time) / _actionTime);
                if (_preAngle == 0)
                {
                    Destroy(_object.GetComponent<Jalrorio_RotateAround>());
                    return;
                }
                _object.transform.RotateAround(_aroundPos, new Vector3(0, 0, 1), _preAngle - _lerpAngle);
            }
            _preAngle = _lerpAngle;

        }
        else
        {
            _object.transform.RotateAround(_aroundPos, new Vector3(0, 0, 1), _aroundAngle);
        }
    }
}
