/*
 * Loops a claw image through three timed phases. Start holds the start pose and switches to the
 * claw-down sprite, Drag moves the anchors and position from start to end, and End holds the end
 * pose, switches back to claw-up and returns to Start. Init sets both poses and begins the loop.
 * Update dispatches on the current state, and each state adds frame time to _currentTime and, when
 * its time is up, enters the next state with the timer reset. _spriteIsClawUp tracks the sprite on
 * screen so the sprite is assigned only when it changes.
 */
using UnityEngine;
using UnityEngine.UI;

public class ClawDragHelper : MonoBehaviour
{
    private RectTransform _myRectTransform;
    private Image _myImage;

    public float _startYAnchor;
    public float _endYAnchor;
    public Vector2 _startPosition;
    public Vector2 _endPosition;

    public Sprite clawUpSprite;
    public Sprite clawDownSprite;

    ClawDragState _myClawDragState;
    private float _currentTime;

    /// <summary>
    /// Phase lengths in seconds; the ClawDown and ClawUp values are points inside the Start and End
    /// phases at which the sprite switches.
    /// </summary>
    private float _startStateTime           = 0.8f;
    private float _startStateClawDownTime   = 0.4f;
    private float _dragStateTime            = 1.0f;
    private float _endStateTime             = 0.6f;
    private float _endStateClawUpTime       = 0.2f;

    /// <summary>
    /// Starts true, so if the image does not begin with the up sprite, the ChangeToClawUp call in
    /// Init leaves it unchanged.
    /// </summary>
    private bool _spriteIsClawUp             = true;

    void Awake()
    {
        _myRectTransform  = GetComponent<RectTransform>();
        _myImage          = GetComponentInChildren<Image>();
    }

    public void Init(float startPositionX, float startPositionY, float startYAnchor, float endPositionX, float endPositionY, float endYAnchor)
    {
        _startYAnchor           = startYAnchor;
        _endYAnchor             = endYAnchor;
        _startPosition          = new Vector2(startPositionX, startPositionY);
        _endPosition            = new Vector2(endPositionX, endPositionY);

        // Needs Awake to have run, because EnterStartState writes to _myRectTransform.
        ChangeToClawUp();
        EnterStartState();
    }

	// Update is called once per frame
	void Update ()
    {
	    switch(_myClawDragState)
        {
            case ClawDragState.None:
                break;
            case ClawDragState.Start:
                StartStateUpdate();
                break;
            case ClawDragState.Drag:
                DragStateUpdate();
                break;
            case ClawDragState.End:
                EndStateUpdate();
                break;
            default:
                  Debug.Log("There is something wrong!");
                break;
        }
	}

    void StartStateUpdate()
    {
        _currentTime += Time.deltaTime;

        // The longer limit is tested first so the state change wins; for example at 0.5s only the
        // sprite switch runs, and past 0.8s Drag begins.
        if (_currentTime > _startStateTime)
        {
            EnterDragState();
        }
        else if(_currentTime > _startStateClawDownTime)
        {
            ChangeToClawDown();
        }
    }

    void DragStateUpdate()
    {
        _currentTime += Time.deltaTime;

        if (_currentTime > _dragStateTime)
        {
            EnterEndState();
        }
        else
        {
            // Stays within 0 to 1 because larger times went to EnterEndState above; at 0.25s the
            // claw is a quarter of the way along.
            float lerp = _currentTime / _dragStateTime;
            // Min and max anchors are set to one point, centred horizontally, so the rect is
            // anchored at a point rather than stretched.
            _myRectTransform.anchorMax = new Vector2(0.5f, Mathf.Lerp(_startYAnchor, _endYAnchor, lerp));
            _myRectTransform.anchorMin = new Vector2(0.5f, Mathf.Lerp(_startYAnchor, _endYAnchor, lerp));
            _myRectTransform.anchoredPosition = Vector2.Lerp(_startPosition, _endPosition, lerp);
        }
    }

    void EndStateUpdate()
    {
        _currentTime += Time.deltaTime;

        if (_currentTime > _endStateTime)
        {
            EnterStartState();
        }
        else if (_currentTime > _endStateClawUpTime)
        {
            ChangeToClawUp();
        }
    }

    void EnterStartState()
    {
        _myClawDragState = ClawDragState.Start;
        _currentTime = 0f;
        _myRectTransform.anchorMax = new Vector2(0.5f, _startYAnchor);
        _myRectTransform.anchorMin = new Vector2(0.5f, _startYAnchor);
        _myRectTransform.anchoredPosition = _startPosition;
    }

    void EnterDragState()
    {
        _myClawDragState = ClawDragState.Drag;
        _currentTime = 0f;
    }

    void EnterEndState()
    {
        _myClawDragState = ClawDragState.End;
        _currentTime = 0f;
        // Snaps to the exact end pose, since the last Drag frame can stop short of a fraction of
        // 1.
        _myRectTransform.anchorMax = new Vector2(0.5f, _endYAnchor);
        _myRectTransform.anchorMin = new Vector2(0.5f, _endYAnchor);
        _myRectTransform.anchoredPosition = _endPosition;
    }

    void ChangeToClawDown()
    {
        // StartStateUpdate calls this every frame between 0.4s and 0.8s, so the flag keeps the
        // sprite from being reassigned each time.
        if (_spriteIsClawUp)
        {
            _myImage.sprite = clawDownSprite;
            _spriteIsClawUp = false;
        }
    }

    void ChangeToClawUp()
    {
        if (!_spriteIsClawUp)
        {
            _myImage.sprite = clawUpSprite;
            _spriteIsClawUp = true;
        }
    }
}
