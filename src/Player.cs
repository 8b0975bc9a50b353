/*
 * Drives the player character. Awake sets the static Instance, IdleCamera and a fresh
 * isBasicControlsEnabled flag. Start wires three observable pipelines: a forward raycast each
 * fixed step that picks the interaction target, swipe rotation of body and camera, and joystick
 * movement. It then turns the joystick on. The flag gates movement, rotation and the interaction
 * button, StartUsingJoy and StopUsingJoy toggle it together with the joystick object, and
 * FixedUpdate pushes gravity through the CharacterController every step.
 */
using UniRx;
using Tools;
using UnityEngine;

public class Player : MonoBehaviour
{
	[SerializeField]
	[Range(0f, 90f)]
	private float cameraClamp = 55f;
	public static BoolReactiveProperty isBasicControlsEnabled;

	[SerializeField]
	[Range(0f, 100f)]
	private float _targetMaxRange;

	[SerializeField]
	[Range(0f, 180f)]
	private float _angularSensivity;

	[SerializeField]
	private GameObject _joystick;
	public GameObject _trimmer;

	[Range(0f, 100f)]
	public float Velocity;

	private CharacterController _charControl;

	private IObservable<Vector3> _joystickInput;

	public static IObservable<IGameInteraction> ObservableTarget { get; private set; }

	public static TaskSystem.ITask CurrentTask;
	public static Player Instance
	{
		get;
		private set;
	}

	public static Camera IdleCamera { get; private set; }

	public IGameInteraction Target { get; private set; }

	private void Awake()
	{
		isBasicControlsEnabled = new BoolReactiveProperty(true);
		Instance = this;
		IdleCamera = GetComponentInChildren<Camera>(true);
		_charControl = GetComponent<CharacterController>();
		// FindObjectsOfType skips inactive objects, so only activators active at this moment are
		// stored, and EnableActivators toggles exactly this set.
		_minigamesActivators = FindObjectsOfType<Activator>();
	}

	private void Start()
    {
		TargetingInitialization();
		SwipeRotationInitialization();
		JoystickInitialization();
		StartUsingJoy();
	}

	private void FixedUpdate()
	{
		_charControl.Move(Physics.gravity * Time.fixedDeltaTime);
	}

	private void JoystickInitialization()
	{
		_joystickInput = Observable.EveryFixedUpdate()
			.Select(_ =>
			{
				var vertical = UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.GetAxis("Vertical");
				var horizontal = UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.GetAxis("Horizontal");

				// Direction is relative to the player's facing. The distance moved is this vector
				// times fixedDeltaTime and Velocity; for example, full forward with Velocity 5
				// moves 0.1 units per 0.02 s step.
				return transform.forward * vertical + transform.right * horizontal;
			});
		_joystickInput.Subscribe().AddTo(this);
		_joystickInput
			.Where(_ => isBasicControlsEnabled.Value)
			.Subscribe(v =>
			  {
				  _charControl.Move(v * Time.fixedDeltaTime * Velocity);
			  })
			.AddTo(this);
	}

	public void StartUsingJoy()
	{
		isBasicControlsEnabled.Value = true;
		_joystick.SetActive(true);
	}

	public void StopUsingJoy()
	{
		isBasicControlsEnabled.Value = false;
		_joystick.SetActive(false);
	}

	private void TargetingInitialization()
	{
		// Filled in by the raycast step and read by the next Select, so those two steps must stay
		// in this order.
		RaycastHit hitRes = default(RaycastHit);
		var targetingObservable = Observable.EveryFixedUpdate()
				.Select(_ => Physics.Raycast(Utility.RayForward(Camera.main), out hitRes, _targetMaxRange))
				.Select(hit => hit ? hitRes.collider : null)
				.Where(x =>
		{
			if (!x)
			{
				UIManager.InteractionButton.SetActive(false);
			}
			return x;
		}).Select(c =>
		 {
			 // Target is null when the hit collider has no IGameInteraction, and the Do step then
			 // hides the button.
			 Target = c.GetComponent<IGameInteraction>();
			 return Target;
		 })
				.Do(x =>
				{
					UIManager.InteractionButton.SetActive(x != null && isBasicControlsEnabled.Value);
				})
				.Publish();
		// Connected once so that all ObservableTarget subscribers share one raycast per fixed
		// step; the connection is disposed along with this object.
		ObservableTarget = targetingObservable;
		targetingObservable.Connect().AddTo(this);
	}

	private void SwipeRotationInitialization()
	{
		TouchControls.ObservableDrag
			.Where(_ => isBasicControlsEnabled.Value)
			.Where(v2 => v2.sqrMagnitude > 1)
			.Subscribe(v2 =>
			{
				// Only drags with squared length above 1 reach this point. Normalising means only
				// the drag's direction, not its speed, sets how far the body yaws and the camera
				// pitches.
				v2.Normalize();
				transform.rotation *= Quaternion.Euler(Vector3.up * _angularSensivity * Time.fixedDeltaTime * v2.x);
				IdleCamera.transform.rotation *= Quaternion.Euler(Vector3.right * _angularSensivity * Time.fixedDeltaTime * -v2.y);
				IdleCamera.transform.localRotation = Utility.ClampRotationAroundXAxis(IdleCamera.transform.localRotation, cameraClamp);
			}).AddTo(this);
	}

	Activator[] _minigamesActivators;
	public static void EnableActivators(bool state)
	{
		foreach (var item in Instance._minigamesActivators)
		{
			item.gameObject.SetActive(state);
		}
	}

	#region Callbacks
	public void InteractionCallback()
	{
		if (Target != null)
			Target.Interaction(); 
	}
	
	public void ExitCallback()
	{
		StaticSceneManager.MiniGames.FinishMiniGame();
	}

	#endregion
}
