/*
 * Timed prompt that measures seconds since Start. If _isDisappear is set and _waitTime passes
 * while IsPress is false, it starts PlayAnimation for the optional _animation object and
 * deactivates its own GameObject.
 */
using UnityEngine;

public class QTE : MonoBehaviour
{

    public float _waitTime;
    public bool _isDisappear = false;
    public GameObject _animation;
    private float _startTime;
    private float _currentTime;
    private float _elapsedTime;
    private bool _isPress = false;

    void Start()
    {
        _startTime = Time.time;
    }

	// Update is called once per frame
	void Update () 
    {
        _currentTime = Time.time;
        // Recomputed every frame, so a value written through ElaspsedTime lasts only until the
        // next Update.
        _elapsedTime = _currentTime - _startTime;

        // Example: started at Time.time 10 with _waitTime 3, the object hides on the first frame
        // at or after 13 unless IsPress is set then.
        if (_isDisappear && _elapsedTime >= _waitTime && !_isPress)
        {
            if (_animation)
            {
                StartCoroutine("PlayAnimation");
            }
            gameObject.SetActiveRecursively(false);
            Debug.Log("After Play Anim");
        }
	}

    public float ElaspsedTime
    {
        get
        {
            return _elapsedTime;
        }
        set
        {
            _elapsedTime = value;
        }
    }

    public bool IsPress
    {
        get
        {
            return _isPress;
        }
        set
        {
            _isPress = value;
        }
    }
    public float WaitTime
    {
        get
        {
            return _waitTime;
        }
        set
        {
            _waitTime = value;
        }
    }

    public float GetElapsed()
    {
        return _elapsedTime;
    }

    void PlayAnimation()
    {
        _animation.SetActiveRecursively(true);
        // Play() returns false when no clip could be played, and the object is then hidden again.
        if(!_animation.animation.Play())
        {
            _animation.SetActiveRecursively(false);
        }
    }
}
