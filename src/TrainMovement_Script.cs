/*
 * Moves the train forward along its own facing at mfTrainSpeed while the game is InGame, with
 * TrainPart bobbing and rolling through looping iTween tweens started on enable. A horn plays at
 * random intervals of 1.5 to 3 seconds. Instance points to the active train, and only the instance
 * it refers to clears it.
 */
using UnityEngine;
using UnityEngine.UI;

public class TrainMovement_Script : MonoBehaviour
{
	public	static  TrainMovement_Script Instance;

	public	float	  mfTrainSpeed;

	public	GameObject	  TrainPart;

	public	float		  ShakeAmount;

	public	Transform	  SpawnPos;

	private Vector3		  Mypos;
	private Vector3		  Myrot;

	public	Transform     targetPoint;

	private GameObject    NewJeep;

	[Header("Player")]

	public	Transform		_ParentPlayer;

	public	GameObject		_Player;

	public  GameObject		_CreatePoint;



	void Awake()
	{
		Instance = this;
	}

	void OnDisable()
	{
		if (Instance == this)
		{
			Instance = null;
		}
	}

	void OnEnable()
	{
		if(Instance == null)
		{
			Instance = this;
		}
		// Baseline pose captured before the tweens start; MovementFunction writes it back every
		// frame.
		Mypos = TrainPart.transform.localPosition;
		Myrot = TrainPart.transform.eulerAngles;

		BodyMoveFunction();
	}

	private float _fSoundTimer;

	void Start()
	{
		_fSoundTimer = 1.5f;
	}

	void Update()
	{
		if (StaticVariables.mPopUpState == ePOPUP_STATE.InGame)
		{
			MovementFunction();

			_fSoundTimer -= Time.deltaTime;

			if(_fSoundTimer <= 0)
			{
				_fSoundTimer = UnityEngine.Random.Range(1.5f,3.0f);

				if (SoundsHandler.Instance)
				{
					SoundsHandler.Instance.OnPlayEffect(eEffectSoundSource.TrainHorn);
				}
			}
		}
	
	}

	public void EnablePlayer()
	{
		if (_Player != null)
		{
			// Position and rotation are set after parenting so the player matches _CreatePoint in
			// world space.
			GameObject _goPlayer = Instantiate (_Player,_CreatePoint.transform.position,Quaternion.identity);	
			_goPlayer.transform.parent = _ParentPlayer;
			_goPlayer.transform.position = _CreatePoint.transform.position;
			_goPlayer.transform.rotation = _CreatePoint.transform.rotation;
		}
	}



	private	void MovementFunction()
	{
		transform.position += transform.forward * Time.deltaTime * mfTrainSpeed;

		TrainPart.transform.localPosition = Mypos;
		TrainPart.transform.eulerAngles = Myrot;
	}

	private void BodyMoveFunction()
	{
		// Ping-pongs over 0.3 s, raising TrainPart by ShakeAmount in local space and rolling it 1
		// degree on z.
		iTween.MoveTo(TrainPart,
			iTween.Hash(
				"y", Mypos.y + ShakeAmount,
				"time", 0.3f,
				"easetype", iTween.EaseType.easeInOutSine,
				"looptype", iTween.LoopType.pingPong,
				"islocal", true
		));
		iTween.RotateTo(TrainPart,
			iTween.Hash(
				"z", Myrot.z + 1,
				"time", 0.3f,
				"easetype", iTween.EaseType.easeInOutSine,
				"looptype", iTween.LoopType.pingPong,
				"islocal", true
				
			));
	}

}
