using UnityEngine;
/// <summary>
/// Scrolls right at speed.x, follows the player's height, zooms out with player speed and stays
/// inside the LevelBounds limits.
/// </summary>
public class CameraTank : MonoBehaviour {

    public Vector2 speed;
    public GameObject Mainchar;   
    public Vector3 referencePosition;
    public Vector3 CameraOffset;

    protected Transform _player;
    protected Controller _controller;
    protected LevelLimits _levelBounds;
    protected LevelLimits _cameraBounds;

    protected float _xMin;
    protected float _xMax;
    protected float _yMin;
    protected float _yMax;

    public bool FollowsPlayer { get; set; }
    [Header("Distances")]
    [Space(10)]
    public float HorizontalLookDistance = 3f;
    public float LookAheadTrigger = 0.1f;

    [Space(10)]
    [Header("Movement Speed")]
    public float ResetSpeed = 0.5f;
    public float CameraSpeed = 0.3f;

    [Space(10)]
    [Header("Camera Zoom")]
    [Range(1, 20)]
    public float MinimumZoom = 5f;
    [Range(1, 20)]
    public float MaximumZoom = 10f;
    public float ZoomSpeed = 0.4f;

    protected Vector3 _lookDirectionModifier = new Vector3(0, 0, 0);
    protected float _offsetZ;
    protected Vector3 _lastPlayerPosition;
    protected Vector3 _currentVelocity;
    protected Vector3 _lookAheadPos;

    protected float _shakeIntensity;
    protected float _shakeDecay;
    protected float _shakeDuration;

    protected float _currentZoom;

    protected Camera _camera;
    bool checkPlayer;
    Vector3 box;
    float xMoveDelta;
    protected virtual void Start()
    {
        _camera = GetComponent<Camera>();
        FollowsPlayer = true;
        _currentZoom = MinimumZoom;


        // we get the player
        _player = PersistentSingleton<GameManager>.Instance.Player.transform;

        // if there's no character controller on our target, nothing happens
        if (_player.GetComponent<Controller>() == null)
        {
            // Setup stops here without a Controller, leaving _controller and _levelBounds unset.
            return;
        }
        // we store it
        _controller = _player.GetComponent<Controller>();
        // we get the level bondaries
		_levelBounds = GameObject.FindGameObjectWithTag("LevelBounds").GetComponent<LevelLimits>();
        _lastPlayerPosition = _player.position;

        // we store the initial position
        _offsetZ = (transform.position - _player.position).z;
        // we reset our parent
        transform.parent = null;
        // zooms to adapt to boundaries
        Zoom();
    }
   Vector3 pos;
    protected virtual void FixedUpdate()
    {
        // x advances from the camera's own position, so scrolling keeps its pace whatever the
        // player does. y follows the player. This is computed even when FollowsPlayer is off.
        pos = new Vector3(transform.position.x + speed.x * Time.deltaTime, _player.transform.position.y, 0);
        if (!FollowsPlayer)
        {
            return;
        }
        // we apply our zoom
        Zoom();      
        // we determine if player is going up or down
        float lookAheadFactor = (_player.position - _lastPlayerPosition).y;
        // if it's time to change the direction of our look forward
        bool lookAheadReached = Mathf.Abs(lookAheadFactor) > LookAheadTrigger;
        if (lookAheadReached)
        {
            _lookAheadPos = Vector3.up * Mathf.Sign(lookAheadFactor);
        }
        else
        {
            _lookAheadPos = Vector3.MoveTowards(_lookAheadPos, Vector3.zero, Time.deltaTime * ResetSpeed);
        }
        Vector3 _aheadTargetPos = pos + _lookAheadPos + Vector3.forward * _offsetZ + CameraOffset;
        // _currentVelocity must persist between calls; the target is reached in about CameraSpeed
        // seconds.
        Vector3 _newPos = Vector3.SmoothDamp(transform.position, _aheadTargetPos, ref _currentVelocity, CameraSpeed);
        // we add camera shake 
        Vector3 shake = new Vector3(0f, 0f, 0f);
        // if we have to shake, we shake
        if (_shakeDuration > 0)
        {
            // Amplitude shrinks with the remaining duration. Intensity 0.5, duration 1, decay 2
            // starts at up to 0.5 units and ends after 0.5 s.
            shake = Random.insideUnitSphere * _shakeIntensity * _shakeDuration;
            _shakeDuration -= _shakeDecay * Time.deltaTime;
        }
        _newPos += shake;
        // we make sure the camera stays within the level boundaries
        float clampedX = Mathf.Clamp(_newPos.x, _xMin, _xMax);
        float clampedY = Mathf.Clamp(_newPos.y, _yMin, _yMax);
        // Depth is not clamped.
        float clampedZ =  _newPos.z;

        // we assign the new, clamped position to our camera
        transform.position = new Vector3(clampedX, clampedY, clampedZ);
       
        _lastPlayerPosition = _player.position;
    }
    // makes sure the camera fits within the level boundaries depending ont the current zoom
    protected virtual void Zoom()
    {
        float speedY = Mathf.Abs(_controller.Speed.x);
        float tempZoom = 0f;
        // Speed 0 gives MinimumZoom and 10 gives MaximumZoom: Min 5, Max 10 and speed 4 give 7.
        // Faster than 10 goes past MaximumZoom. tempZoom restarts at 0 each call.
        _currentZoom = Mathf.SmoothDamp(_currentZoom, speedY / 10 * (MaximumZoom - MinimumZoom) + MinimumZoom, ref tempZoom, ZoomSpeed);
        _camera.orthographicSize = _currentZoom;
        GetLevelBounds();
    }
    // computes the level boundaries based on the current zoom
    protected virtual void GetLevelBounds()
    {
        // orthographicSize is half the view height. Size 5 with aspect 16/9 gives a 10 by 17.8
        // view, so the centre stays 8.9 from the side limits and 5 from the top and bottom limits.
        float y = Camera.main.orthographicSize * 2;
        float x = y * Camera.main.aspect;
        _xMin = _levelBounds.LeftLimit + x / 2;
        _xMax = _levelBounds.RightLimit - x / 2;
        _yMin = _levelBounds.BottomLimit + y / 2;
        _yMax = _levelBounds.TopLimit - y / 2;
    }
    // triggers a camera shake
    public virtual void Shake(Vector3 shakeParameters)
    {
        // x is intensity, y is duration, z is decay per second.
        _shakeIntensity = shakeParameters.x;
        _shakeDuration = shakeParameters.y;
        _shakeDecay = shakeParameters.z;
    }
	public void SetPositionCameraTank(Vector3 x)
	{
		transform.position = new Vector3 (x.x, x.y,-10);
	}
}
